using System;
using System.IO;
using Xunit;

namespace SelleZo.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void DeviceIsPickedBySwitchThenFileThenLH1()
		{
			var lh1 = Plugins.Get("LH1");
			var lh7 = Plugins.Get("LH7");
			// Relative names: the rule skips every argument that starts with "/".
			var lh1File = Guid.NewGuid() + lh1.Extension;
			var lh7File = Guid.NewGuid() + lh7.Extension;
			File.WriteAllText(lh1File, string.Empty);
			File.WriteAllText(lh7File, string.Empty);

			// A series switch, in any case, comes before a file's extension.
			Assert.Same(lh7, Program.GetDeviceInfo(new[] { lh1File, "/lh7" }));
			// Then the extension of the first existing file that is not a switch.
			Assert.Same(lh7, Program.GetDeviceInfo(new[] { "/FactoryMode", lh7File }));
			// Otherwise the LH1 series: a missing file and an unknown switch are ignored.
			Assert.Same(lh1, Program.GetDeviceInfo(new[] { "/XX", lh7File + ".gone" }));
		}
	}
}
