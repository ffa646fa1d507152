using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace RalveTor.Diagnostics
{
	/// <summary>
	/// Writes every trace line, with its time, to a log file in <see cref="FolderPath"/>. Each day
	/// gets its own file, and files older than <see cref="KeepSpan"/> days are deleted when a new
	/// one begins.
	/// </summary>
	public class FileLogTraceListener : TraceListener
	{
		/// <summary>
		/// The period each log file covers.
		/// </summary>
		public enum SplitType
		{
			/// <summary>One file a day.</summary>
			Day,
		}

		private const string DayFormat = "yyyyMMdd";

		private readonly object _sync = new object();

		private string _currentPath;

		private bool _lineStart = true;

		/// <summary>
		/// The start of each log file's name.
		/// </summary>
		public string BaseFileName { get; set; }

		/// <summary>
		/// The folder of the log files; it is created when missing.
		/// </summary>
		public string FolderPath { get; set; }

		public SplitType Split { get; set; }

		/// <summary>
		/// How many periods back the log files are kept.
		/// </summary>
		public int KeepSpan { get; set; }

		public override void Write(string message)
		{
			lock (_sync)
			{
				var now = DateTime.Now;
				var path = Path.Combine(FolderPath, BaseFileName + "_" + now.ToString(DayFormat, CultureInfo.InvariantCulture) + ".log");
				if (path != _currentPath)
				{
					Directory.CreateDirectory(FolderPath);
					_currentPath = path;
					DeleteOldFiles(now.Date);
				}

				var stamp = _lineStart ? now.ToString("HH:mm:ss.fff ", CultureInfo.InvariantCulture) : string.Empty;
				File.AppendAllText(path, stamp + message);
				_lineStart = message.EndsWith("\n", StringComparison.Ordinal);
			}
		}

		public override void WriteLine(string message)
		{
			Write(message + Environment.NewLine);
		}

		private void DeleteOldFiles(DateTime today)
		{
			var limit = today.AddDays(-KeepSpan);
			foreach (var file in Directory.GetFiles(FolderPath, BaseFileName + "_*.log"))
			{
				var stamp = Path.GetFileNameWithoutExtension(file).Substring(BaseFileName.Length + 1);
				if (DateTime.TryParseExact(stamp, DayFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) && day < limit)
				{
					File.Delete(file);
				}
			}
		}
	}
}
