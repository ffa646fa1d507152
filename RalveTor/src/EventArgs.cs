namespace RalveTor
{
	/// <summary>
	/// Event data that carries one value.
	/// </summary>
	public class EventArgs<T> : System.EventArgs
	{
		public EventArgs(T value)
		{
			Value = value;
		}

		/// <summary>
		/// The value the event reports.
		/// </summary>
		public T Value { get; }
	}
}
