using System;
using System.IO;
using System.Linq;
using Common.Device;
using Xunit;

// The tests share the plug-ins, the stand-in's port and the display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelleZo.Tests
{
	/// <summary>
	/// Loads the plug-ins from Devices/ beside the tests once, the way Program.Main does.
	/// </summary>
	internal static class Plugins
	{
		private static readonly object Lock = new object();

		public static IDeviceInfo Get(string seriesCode)
		{
			lock (Lock)
			{
				if (!DeviceManager.IsInitialized)
				{
					DeviceManager.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices"), SearchOption.TopDirectoryOnly);
				}
			}
			return DeviceManager.Devices.Single(r => r.SeriesCode == seriesCode);
		}
	}
}
