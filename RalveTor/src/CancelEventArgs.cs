namespace RalveTor
{
	/// <summary>
	/// Cancelable event data that carries one value.
	/// </summary>
	public class CancelEventArgs<T> : System.ComponentModel.CancelEventArgs
	{
		public CancelEventArgs(T value)
		{
			Value = value;
		}

		/// <summary>
		/// The value the event reports.
		/// </summary>
		public T Value { get; }
	}
}
