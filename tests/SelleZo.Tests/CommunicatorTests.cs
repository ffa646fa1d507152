/*
 * Points the LH1 plug-in's engineering link at COM14 through its settings file, then drives
 * Communicator against a StandIn controller on that port. One test queues a full device read and
 * waits for it to finish. The other queues actions that throw and checks how each
 * CommErrorException code becomes the message raised through ExceptionOccurrenced.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Device;
using RalveTor.Communicator;
using SelleZo.Properties;
using Stubs;
using Xunit;

namespace SelleZo.Tests
{
	/// <summary>
	/// The communicator on the engineering link to the controller stand-in on COM14.
	/// </summary>
	public class CommunicatorTests
	{
		private const int Port = 14;

		private static IDeviceInfo EngineeringOnPort()
		{
			// The plug-in's own settings file points its engineering link at the stand-in.
			var info = Plugins.Get("LH1");
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
			// The file sets only the engineering port number, which is all these tests need
			// changed.
			File.WriteAllText(Path.Combine(dir.FullName, "LHConnectConfig.xml"), $"<ConnectionConfig><Engineering><PortNo>{Port}</PortNo></Engineering></ConnectionConfig>");
			info.Load(dir);
			return info;
		}

		[Fact]
		public void QueuedActionRunsOnTheDevice()
		{
			var info = EngineeringOnPort();
			using (new StandIn(Port, "LH1-TEST", "40001=1", "40206=125"))
			{
				var device = info.CreateDevice();
				device.Initialize(null);
				device.Setup();
				var communicator = new Communicator(CultureInfo.InvariantCulture, info) { CommunicationType = CommunicateType.Engineering };
				// Queued actions run apart from the test, so this event marks when the read has
				// finished.
				var done = new ManualResetEvent(false);
				communicator.StartComm();
				communicator.AddCommunication(comm =>
				{
					device.ReadAll(comm);
					done.Set();
				});

				// The sixty-second limit makes a stalled queue fail the test instead of hanging
				// it.
				Assert.True(done.WaitOne(60000));
				communicator.StopComm();
				Assert.Equal("LH1-TEST", device.Model);
				// The raw 125 reads back as 12.5, so this register carries one decimal place.
				Assert.Equal(12.5, device.Collection[40206].Value);
			}
		}

		[Fact]
		public void DeviceErrorCodesBecomeTheProgramsMessages()
		{
			var info = EngineeringOnPort();
			using (new StandIn(Port, "LH1"))
			{
				var communicator = new Communicator(CultureInfo.InvariantCulture, info) { CommunicationType = CommunicateType.Engineering };
				var messages = new BlockingCollection<string>();
				communicator.ExceptionOccurrenced += (sender, e) => messages.Add(e.Value.Message);
				communicator.StartComm();
				// Codes 17, 18 and 7 map to program texts, while 2 has no mapping and keeps the
				// exception's own message "refused".
				foreach (var code in new byte[] { 17, 18, 7, 2 })
				{
					// The action throws instead of talking to the device, and the communicator
					// reports the error through ExceptionOccurrenced.
					communicator.AddCommunication(comm => throw new CommErrorException("refused", CommErrorType.ReadCommandError, null, 1, 3, code));
				}

				// Waits up to 30 s for each of the four messages, and a missing one becomes null
				// and fails the comparison.
				var shown = Enumerable.Range(0, 4).Select(r => messages.TryTake(out var message, 30000) ? message : null).ToArray();
				communicator.StopComm();
				Assert.Equal(new[] { Resources.Exception_OutofRangeParameter, Resources.Exception_InvalidParameter, Resources.Exception_RetryDevice, "refused" }, shown);
			}
		}
	}
}
