/*
 * Checks the DeviceFunction extension methods that convert register addresses, choose a write
 * function from a register count and give reply sizes, each against fixed expected values.
 */
using RalveTor.Communicator;
using Xunit;

namespace RalveTor.Tests
{
	/// <summary>
	/// Register addressing, write function choice and reply sizes.
	/// </summary>
	public class DeviceFunctionTests
	{
		[Fact]
		public void AddressesMapBetweenAbsoluteAndRelative()
		{
			// Both 40010 and 400010 map to relative 9, so a five-digit and a six-digit absolute
			// address are accepted alike.
			Assert.Equal(9, DeviceFunction.AnalogConfigRead.GetRelativeCode(40010));
			Assert.Equal(9, DeviceFunction.AnalogConfigRead.GetRelativeCode(400010));
			Assert.Equal(30004, DeviceFunction.AnalogInputRead.GetAbsoluteCode(3));
			Assert.Equal(10001, DeviceFunction.DigitalInputRead.GetAbsoluteCode(0));
		}

		[Fact]
		public void WriteFunctionFollowsTheCount()
		{
			Assert.Equal(DeviceFunction.AnalogConfigWrite, DeviceFunction.MultiAnalogWrite.GetWriteFunction(1));
			Assert.Equal(DeviceFunction.MultiAnalogWrite, DeviceFunction.AnalogConfigWrite.GetWriteFunction(64));
			// 64 registers is the last count served by MultiAnalogWrite, and 65 moves to
			// LargeMultiAnalogWrite.
			Assert.Equal(DeviceFunction.LargeMultiAnalogWrite, DeviceFunction.AnalogConfigWrite.GetWriteFunction(65));
			Assert.Equal(DeviceFunction.MultiDigitalWrite, DeviceFunction.DigitalConfigWrite.GetWriteFunction(2));
			// A read function comes back unchanged, whatever the count.
			Assert.Equal(DeviceFunction.AnalogConfigRead, DeviceFunction.AnalogConfigRead.GetWriteFunction(10));
		}

		[Fact]
		public void ReplySizeFollowsTheFunction()
		{
			// For ten registers, 23 matches 3 + 10 × 2. The ten-bit read needs 5, and the large
			// read needs one byte more than the plain one.
			Assert.Equal(23, DeviceFunction.AnalogConfigRead.GetSize(10));
			Assert.Equal(5, DeviceFunction.DigitalBitRead.GetSize(10));
			Assert.Equal(24, DeviceFunction.LargeAnalogInputRead.GetSize(10));
			Assert.Equal(6, DeviceFunction.MultiAnalogWrite.GetSize(0));
			// None has no reply size, so GetSize throws.
			Assert.Throws<System.ComponentModel.InvalidEnumArgumentException>(() => DeviceFunction.None.GetSize(1));
		}
	}
}
