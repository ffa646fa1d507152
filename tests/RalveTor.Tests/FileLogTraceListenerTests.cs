/*
 * Runs FileLogTraceListener with daily files and a seven-day KeepSpan in a new temporary folder,
 * then checks today's file and which older files are deleted.
 */
using System;
using System.IO;
using RalveTor.Diagnostics;
using Xunit;

namespace RalveTor.Tests
{
	public class FileLogTraceListenerTests
	{
		[Fact]
		public void WritesTodaysFileAndDeletesFilesPastKeepSpan()
		{
			var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Log");
			Directory.CreateDirectory(folder);
			string Name(int daysAgo) => Path.Combine(folder, "App_" + DateTime.Today.AddDays(-daysAgo).ToString("yyyyMMdd") + ".log");
			// Eight days old is past KeepSpan 7 and must be removed. Seven days old is the
			// boundary and must stay.
			File.WriteAllText(Name(8), "old");
			File.WriteAllText(Name(7), "kept");

			var listener = new FileLogTraceListener { BaseFileName = "App", FolderPath = folder, Split = FileLogTraceListener.SplitType.Day, KeepSpan = 7 };
			listener.WriteLine("first");
			// Write adds no line end, so it joins the following WriteLine and three calls give two
			// lines.
			listener.Write("second");
			listener.WriteLine(" line");

			var lines = File.ReadAllLines(Name(0));
			Assert.Equal(2, lines.Length);
			Assert.EndsWith(" first", lines[0]);
			Assert.EndsWith(" second line", lines[1]);
			Assert.False(File.Exists(Name(8)));
			Assert.True(File.Exists(Name(7)));
		}
	}
}
