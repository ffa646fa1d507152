namespace System
{
	/// <summary>
	/// Extensions of <see cref="string"/>.
	/// </summary>
	public static class ExtensionOfString
	{
		/// <summary>
		/// Whether the text is null or empty.
		/// </summary>
		public static bool IsNullOrEmpty(this string text)
		{
			return string.IsNullOrEmpty(text);
		}
	}
}
