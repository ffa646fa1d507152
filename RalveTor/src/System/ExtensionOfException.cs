using System.Linq;

namespace System
{
	/// <summary>
	/// Extensions of <see cref="Exception"/>.
	/// </summary>
	public static class ExtensionOfException
	{
		/// <summary>
		/// The message to show a user: the exception's message followed by those of its inner
		/// exceptions, one a line.
		/// </summary>
		public static string GetMessage(this Exception exception)
		{
			if (exception is AggregateException aggregate)
			{
				return string.Join(Environment.NewLine, aggregate.Flatten().InnerExceptions.Select(r => r.GetMessage()));
			}

			return exception.InnerException == null
				? exception.Message
				: exception.Message + Environment.NewLine + exception.InnerException.GetMessage();
		}
	}
}
