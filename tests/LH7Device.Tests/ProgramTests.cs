using System;
using System.IO;
using System.Reflection;
using Common.Device;
using SelleZo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LH7Device.Tests
{
	public class ProgramTests
	{
		private static IDeviceInfo GetDeviceInfo(params string[] args)
		{
			var method = typeof(DeviceManager).Assembly.GetType("SelleZo.Program").GetMethod("GetDeviceInfo");
			return (IDeviceInfo)method.Invoke(null, new object[] { args });
		}

		[Fact]
		public void TheProgramFindsTheSeriesInDevicesAndSelectsItBySwitchOrFile()
		{
			if (!DeviceManager.IsInitialized)
			{
				DeviceManager.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices"), SearchOption.TopDirectoryOnly);
			}

			var info = GetDeviceInfo("/LH7");
			Assert.Equal("LH7Device.DeviceInfo", info.GetType().FullName);
			Assert.Equal("LH7", info.SeriesCode);

			// A parameter file of this series, named without a leading "/", selects it by its extension.
			var file = Path.GetRandomFileName() + info.Extension;
			File.WriteAllText(file, string.Empty);
			try
			{
				Assert.Same(info, GetDeviceInfo(file));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
