using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace RalveTor.Diagnostics
{
	/// <summary>
	/// Writes every trace line, with its time, to a log file in <see cref="FolderPath"/>. With
	/// <see cref="SplitType.Day"/> each day gets its own file, and files older than
	/// <see cref="KeepSpan"/> days are deleted when a new one begins.
	/// </summary>
	public class FileLogTraceListener : TraceListener
	{
		/// <summary>
		/// The period each log file covers.
		/// </summary>
		public enum SplitType
		{
			/// <summary>One file for all time.</summary>
			None,

			/// <summary>One file a day.</summary>
			Day,
		}

		private const string DayFormat = "yyyyMMdd";

		private readonly object sync = new object();

		private string currentPath;

		private bool lineStart = true;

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
			lock (this.sync)
			{
				var now = DateTime.Now;
				var path = Path.Combine(this.FolderPath, this.Split == SplitType.Day
					? this.BaseFileName + "_" + now.ToString(DayFormat, CultureInfo.InvariantCulture) + ".log"
					: this.BaseFileName + ".log");
				if (path != this.currentPath)
				{
					Directory.CreateDirectory(this.FolderPath);
					this.currentPath = path;
					this.DeleteOldFiles(now.Date);
				}

				var stamp = this.lineStart ? now.ToString("HH:mm:ss.fff ", CultureInfo.InvariantCulture) : string.Empty;
				File.AppendAllText(path, stamp + message);
				this.lineStart = message.EndsWith("\n", StringComparison.Ordinal);
			}
		}

		public override void WriteLine(string message)
		{
			this.Write(message + Environment.NewLine);
		}

		private void DeleteOldFiles(DateTime today)
		{
			if (this.Split != SplitType.Day)
			{
				return;
			}

			var limit = today.AddDays(-this.KeepSpan);
			foreach (var file in Directory.GetFiles(this.FolderPath, this.BaseFileName + "_*.log"))
			{
				var stamp = Path.GetFileNameWithoutExtension(file).Substring(this.BaseFileName.Length + 1);
				if (DateTime.TryParseExact(stamp, DayFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) && day < limit)
				{
					File.Delete(file);
				}
			}
		}
	}
}
