/*
 * Exercises ConnectionConfig through DeviceInfo. Edits stay pending until Commit, which raises
 * ConfigChanged and clears IsModify. Save and Load round-trip the committed values through
 * LHConnectConfig.xml in a given folder. Revert drops uncommitted edits, timeouts are clamped to
 * 200-99999, and an unreadable file yields the defaults.
 */
using System.IO;
using CyvoNex;
using CyvoNex.Config;
using RalveTor.Communicator.Protocol;
using Xunit;

namespace CyvoNex.Tests
{
	/// <summary>
	/// The communication settings of the LH1 plug-in, saved to and loaded from LHConnectConfig.xml.
	/// </summary>
	public class ConfigTests
	{
		/// <summary>
		/// A fresh, randomly named folder under the temp path, so tests don't share a config file;
		/// each test deletes it at the end.
		/// </summary>
		private static DirectoryInfo NewFolder()
		{
			var folder = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			folder.Create();
			return folder;
		}

		[Fact]
		public void SaveAndLoadKeepTheCommittedSettings()
		{
			var folder = NewFolder();
			var info = new DeviceInfo();
			var changed = 0;
			info.ConfigChanged += (sender, ev) => changed++;
			info.Config.Serial.PortNo = 5;
			info.Config.Serial.Protocol = ProtocolType.ASCII;
			info.Config.Serial.Baudrate = BaudrateType._38400bps;
			info.Config.Engineering.PortNo = 12;
			info.Config.Engineering.Timeout = 800;
			Assert.True(info.Config.IsModify());
			info.Config.Commit();
			// Five edits and one Commit raise ConfigChanged once.
			Assert.Equal(1, changed);
			info.Save(folder);

			Assert.True(File.Exists(Path.Combine(folder.FullName, "LHConnectConfig.xml")));
			var loaded = new DeviceInfo();
			loaded.Load(folder);
			Assert.Equal(5, loaded.Config.Serial.PortNo);
			Assert.Equal(ProtocolType.ASCII, loaded.Config.Serial.Protocol);
			// The ASCII protocol forces 7E1, and the loaded file keeps it.
			Assert.Equal(CharaType._7E1, loaded.Config.Serial.Character);
			Assert.Equal(BaudrateType._38400bps, loaded.Config.Serial.Baudrate);
			Assert.Equal(12, loaded.Config.Engineering.PortNo);
			Assert.Equal(800, loaded.Config.Engineering.Timeout);
			// A freshly loaded config counts as committed.
			Assert.False(loaded.Config.IsModify());
			folder.Delete(true);
		}

		[Fact]
		public void RevertRestoresTheCommittedValues()
		{
			var config = new ConnectionConfig();
			config.Serial.PortNo = 7;
			config.Engineering.RetryCount = 9;
			// With nothing committed, Revert goes back to the defaults: port 1 and retry count 3.
			config.Revert();
			Assert.Equal(1, config.Serial.PortNo);
			Assert.Equal(3, config.Engineering.RetryCount);
		}

		[Fact]
		public void SerialTimeoutIsClampedLikeTheEngineeringOne()
		{
			var config = new ConnectionConfig();
			// 50 is raised to the 200 floor; later, 123456 is cut to 99999.
			config.Serial.Timeout = 50;
			config.Engineering.Timeout = 50;
			Assert.Equal(200, config.Serial.Timeout);
			Assert.Equal(200, config.Engineering.Timeout);
			config.Serial.Timeout = 123456;
			Assert.Equal(99999, config.Serial.Timeout);
		}

		[Fact]
		public void ABrokenFileLoadsTheDefaults()
		{
			var folder = NewFolder();
			// Unclosed XML, so loading must fall back to defaults rather than throw.
			File.WriteAllText(Path.Combine(folder.FullName, ConnectionConfig.FileName), "<ConnectionConfig><Serial>");
			var config = ConnectionConfig.Load(folder);
			Assert.Equal(1, config.Serial.PortNo);
			Assert.Equal(ProtocolType.RTU, config.Serial.Protocol);
			Assert.Equal(1, config.Engineering.PortNo);
			folder.Delete(true);
		}
	}
}
