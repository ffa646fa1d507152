namespace System.Windows.Forms
{
	/// <summary>
	/// Extensions of <see cref="DialogResult"/>.
	/// </summary>
	public static class ExtensionOfDialogResult
	{
		/// <summary>
		/// Runs the action when the dialog was closed with OK.
		/// </summary>
		public static void DoOK(this DialogResult result, Action action)
		{
			if (result == DialogResult.OK)
			{
				action();
			}
		}
	}
}
