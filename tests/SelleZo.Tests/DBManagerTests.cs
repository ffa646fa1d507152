/*
 * Saves an LH1 device with an address, a name and raw record bytes through DBManager, then loads
 * the file into a newly created device and checks that all three come back.
 */
using System;
using System.IO;
using System.Linq;
using SelleZo.Data;
using Xunit;

namespace SelleZo.Tests
{
	public class DBManagerTests
	{
		[Fact]
		public void SavedDeviceLoadsIntoAFreshOne()
		{
			var info = Plugins.Get("LH1");
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + info.Extension);
			// Address 3 is set only here, so the fresh device can only get it from the file.
			var device = info.CreateDevice(3);
			device.Initialize(null);
			device.Setup();
			device.NodeName = "Boiler 3";
			// The record is found again in the fresh device by its ReferenceCode.
			var record = device.Collection.Collection.Last();
			record.Data = new byte[] { 0x12, 0x34 };

			DBManager.SaveDevice(path, device);
			var fresh = info.CreateDevice();
			fresh.Initialize(null);
			fresh.Setup();
			DBManager.LoadDevice(path, fresh, info);

			Assert.Equal(3, fresh.Address);
			Assert.Equal("Boiler 3", fresh.NodeName);
			Assert.Equal(new byte[] { 0x12, 0x34 }, fresh.Collection[record.ReferenceCode].Data);
		}
	}
}
