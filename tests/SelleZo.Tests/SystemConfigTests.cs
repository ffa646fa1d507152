/*
 * Saves and loads SystemConfig at a temporary XML path. It covers a round trip, defaults for a
 * malformed or absent file, and the error for an unwritable path.
 */
using System;
using System.IO;
using RalveTor.Communicator;
using SelleZo.Properties;
using Xunit;

namespace SelleZo.Tests
{
	public class SystemConfigTests
	{
		/// <summary>
		/// xUnit creates one instance per test, so each test gets its own GUID path.
		/// </summary>
		private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

		[Fact]
		public void SavedSettingsLoadBack()
		{
			new SystemConfig(180, 420) { CommunicationType = CommunicateType.Engineering }.Save(this._path);

			var config = SystemConfig.Load(this._path);

			Assert.Equal(180, config.TreeDistance);
			Assert.Equal(420, config.HelpDistance);
			Assert.Equal(CommunicateType.Engineering, config.CommunicationType);
		}

		[Fact]
		public void BrokenOrMissingFileGivesDefaults()
		{
			File.WriteAllText(this._path, "<SystemConfig><TreeDistance>");

			foreach (var config in new[] { SystemConfig.Load(this._path), SystemConfig.Load(this._path + ".missing") })
			{
				// The defaults are no distances and the Ethernet link.
				Assert.Null(config.TreeDistance);
				Assert.Null(config.HelpDistance);
				Assert.Equal(CommunicateType.Ethernet, config.CommunicationType);
			}
		}

		[Fact]
		public void FailedWriteIsReported()
		{
			// A directory at the file's path makes the write fail.
			Directory.CreateDirectory(this._path);

			var ex = Assert.Throws<InvalidOperationException>(() => new SystemConfig().Save(this._path));
			// The failure comes out as InvalidOperationException carrying the program's
			// write-error text.
			Assert.Equal(Resources.Exception_FileWriteError, ex.Message);
		}
	}
}
