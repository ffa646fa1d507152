// Test helper: the engineering cable and the controller stand-in for one COM port number, started
// by a test and stopped again. Linked into each test project that talks to a device (see
// StandIn.targets); that project picks its own port number.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Stubs
{
	/// <summary>
	/// Makes the cable (socat: COM&lt;n&gt; in the current folder, where the link classes open it,
	/// and DEV&lt;n&gt; for the controller) and runs the controller stand-in in this process on
	/// DEV&lt;n&gt; and on Modbus TCP at 127.0.0.1:15020+n, which the USB driver stand-in also reaches.
	/// </summary>
	public class StandIn : IDisposable
	{
		private readonly Process _cable;

		/// <summary>
		/// Starts the stand-ins for slave address 1 with the model text at 49551 (none when null)
		/// and the presets given, written as for <see cref="Controller.Preload"/>.
		/// </summary>
		public StandIn(int port, string model, params string[] presets)
		{
			PortName = "COM" + port;
			TcpPort = 15020 + port;
			var device = "DEV" + port;
			File.Delete(PortName);
			File.Delete(device);
			_cable = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={PortName} pty,raw,echo=0,link={device}") { UseShellExecute = false });
			for (var i = 0; i < 100 && !(File.Exists(PortName) && File.Exists(device)); i++)
			{ Thread.Sleep(50); }

			Controller = new Controller(1);
			if (model != null)
			{ Controller.Preload("49551:" + model); }
			Array.ForEach(presets, Controller.Preload);
			Controller.ListenSerial(device);
			Controller.ListenTcp(TcpPort);
			Environment.SetEnvironmentVariable("CUSBD_PORT", TcpPort.ToString());
		}

		/// <summary>The port name the link classes open: COM&lt;n&gt;.</summary>
		public string PortName { get; private set; }

		/// <summary>The controller's Modbus TCP port on 127.0.0.1.</summary>
		public int TcpPort { get; private set; }

		/// <summary>The controller: its registers can be read and preset by reference code.</summary>
		public Controller Controller { get; private set; }

		/// <summary>Stops the controller and the cable.</summary>
		public void Dispose()
		{
			Controller.Dispose();
			if (!_cable.HasExited)
			{ _cable.Kill(); }
			_cable.WaitForExit();
			_cable.Dispose();
			File.Delete(PortName);
			File.Delete("DEV" + PortName.Substring(3));
		}
	}
}
