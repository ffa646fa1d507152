/*
 * Holds the user settings that are stored as XML in SystemConfig.xml under the Config folder next
 * to the executable; Load and Save without an argument use that path.
 */
using RalveTor;
using RalveTor.Communicator;
using RalveTor.IO;
using SelleZo.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;

namespace SelleZo
{
	public class SystemConfig
	{
		public const string FileName = "SystemConfig.xml";
		public string RecordingPath { get; set; } = String.Empty;
		public int? TreeDistance { get; set; }
		public int? HelpDistance { get; set; }
		public CommunicateType CommunicationType { get; set; } = CommunicateType.Ethernet;

		public SystemConfig()
		{
		}
		public SystemConfig(int treeDist, int helpDist)
		{
			this.TreeDistance = treeDist;
			this.HelpDistance = helpDist;
		}


		public void Save()
		{
			this.Save(Path.Combine(DirectoryHierarchy.ConfigDirectory, FileName));
		}

		public void Save(string path)
		{
			try
			{
				XmlFileSerializer.Serialize(path, this);
			}
			catch (Exception e)
			{
				// Any serializer failure reaches the caller as an InvalidOperationException, with
				// the original exception as its inner exception.
				throw new InvalidOperationException(Resources.Exception_FileWriteError, e);
			}
		}

		public static SystemConfig Load()
		{
			return SystemConfig.Load(Path.Combine(DirectoryHierarchy.ConfigDirectory, FileName));
		}

		public static SystemConfig Load(string path)
		{
			// Load does not throw on a missing or unreadable file: the error is only traced, and
			// defaults are returned, namely Ethernet, an empty recording path and null distances.
			SystemConfig config = null;
			try
			{
				config = XmlFileSerializer.Deserialize<SystemConfig>(path);
			}
			catch (Exception e)
			{
				Trace.WriteLine(new InvalidOperationException(Resources.Exception_FileReadError, e));
			}

			return config ?? new SystemConfig();
		}
	}
}
