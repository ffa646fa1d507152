namespace System
{
	/// <summary>
	/// Extensions of <see cref="EventHandler"/>.
	/// </summary>
	public static class ExtensionOfEventHandler
	{
		/// <summary>
		/// Raises the event; an event with no subscribers does nothing.
		/// </summary>
		public static void Raise(this EventHandler handler, object sender, EventArgs e)
		{
			handler?.Invoke(sender, e);
		}
	}
}
