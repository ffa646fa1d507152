namespace RalveTor
{
	/// <summary>
	/// Extensions of <see cref="string"/> that live outside the System namespace.
	/// </summary>
	public static class ExtensionOfString
	{
		/// <summary>
		/// Returns the alternative when the text is null or empty, else the text.
		/// </summary>
		public static string DoNullOrEmpty(this string text, string alternative)
		{
			return string.IsNullOrEmpty(text) ? alternative : text;
		}
	}
}
