namespace System
{
	/// <summary>
	/// Extensions of <see cref="bool"/>.
	/// </summary>
	public static class ExtensionOfBoolean
	{
		/// <summary>
		/// Runs the action when the value is true.
		/// </summary>
		public static void DoTrue(this bool value, Action action)
		{
			if (value)
			{
				action();
			}
		}
	}
}
