/*
 * Starts the application. A named mutex detects an instance that is already running; a second
 * launch passes its arguments to that instance over an IPC remoting channel and exits. On first
 * launch, it sets up a daily-split file log kept for seven days and loads the system config and
 * device definitions. It then picks a device from the arguments and builds the workspace form or
 * the single-device form. It publishes that form on the channel and keeps a splash shown for at
 * least three seconds before running the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Common.Device;
using RalveTor;
using SelleZo.Properties;
using static SelleZo.SimpleForm;

namespace SelleZo
{
	public static class ApplicationColors
	{
		static Color _edit = Color.FromArgb(0xFF, 0xFF, 0xC0);
		/// <summary>
		/// Set from _edit, the colour (255, 255, 192).
		/// </summary>
		public static Color EditColor = _edit;
	}

	static class Program
	{
		/// <summary>
		/// The contract a second launch uses to reach the running instance's published form.
		/// GetSeriesCode tells which device that instance edits, and Wakeup forwards the new
		/// launch's arguments.
		/// </summary>
		public interface IRemoteObject
		{
			void Wakeup(params string[] parameters);

			string GetSeriesCode();
		}

		/// <summary>
		/// False until CheckFactoryMode runs in Main, before the splash appears.
		/// </summary>
		public static bool FactoryMode { get; private set; }

		[STAThread]
		static void Main(string[] args)
		{
			var logListenr = new RalveTor.Diagnostics.FileLogTraceListener
			{
				BaseFileName = Path.GetFileNameWithoutExtension(Application.ExecutablePath),
				FolderPath = DirectoryHierarchy.LogDirectory,
				Split = RalveTor.Diagnostics.FileLogTraceListener.SplitType.Day,
				KeepSpan = 7,
			};
			Trace.Listeners.Add(logListenr);
			var portName = "LH_CONFIG";
			var objName = "MainForm.rem";
			var url = $"ipc://{portName}/{objName}";

			// Named after the assembly's full name and created unowned, so ownership is taken only
			// by WaitOne in MultipleStarted.
			using (var mutex = new System.Threading.Mutex(false, Assembly.GetExecutingAssembly().FullName))
			{
				try
				{
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);

					// True when another instance holds the mutex; this process has then already
					// forwarded or reported and simply exits.
					if (MultipleStarted(mutex, url, args))
					{
						return;
					}

					CheckFactoryMode();
					splashWindow.ShowThread();

					var sw = System.Diagnostics.Stopwatch.StartNew();
					// 시스템 설정.
					var sysConfig = SystemConfig.Load();

					if (DeviceManager.IsInitialized == false)
					{
						DeviceManager.Load(Path.Combine(DirectoryHierarchy.Startup, "Devices"), SearchOption.TopDirectoryOnly);
					}
					// 제조사 정보 불러오기.
					foreach (var device in DeviceManager.Devices)
					{
						// Each device gets the product name before Load reads its settings from
						// the config directory.
						device.ProductName = Resources.General_ProductName;
						device.Load(new DirectoryInfo(DirectoryHierarchy.ConfigDirectory));
					}

					IDeviceInfo deviceInfo = GetDeviceInfo(args);
					// The /WorkSpace switch starts the multi-device editor instead of the single-device form.
					var form = CheckWorkSpaceMode() ? (Form)new MainForm(sysConfig) : new SimpleForm(sysConfig, deviceInfo);
					RegistChannel(portName, objName, form);

					// Keeps the splash visible for at least three seconds in total; when loading
					// already took longer, remaining is zero or negative and no wait happens.
					var remaining = 3000 - (int)sw.ElapsedMilliseconds;
					if (0 < remaining)
					{
						System.Threading.Thread.Sleep(remaining);
					}
					splashWindow.CloseThread();
					Application.Run(form);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
					MessageBox.Show(ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// Keeps the held mutex reachable until the form closes, so later launches keep
					// seeing this instance.
					GC.KeepAlive(mutex);
					mutex.Close();
				}
			}
		}

		static void CheckFactoryMode()
		{
			// Scans the full command line case-insensitively, including the executable path.
			FactoryMode = Environment.GetCommandLineArgs().Any(r => r.Equals("/FactoryMode", StringComparison.CurrentCultureIgnoreCase));
		}

		static bool CheckWorkSpaceMode()
		{
			return Environment.GetCommandLineArgs().Any(r => r.Equals("/WorkSpace", StringComparison.CurrentCultureIgnoreCase));
		}

		public static IDeviceInfo GetDeviceInfo(string[] args)
		{
			// First choice is a switch naming a series code, such as "/LH1". Next is an existing
			// non-switch file, matched by its extension. The last fallback is LH1, and the result
			// is null if no LH1 device was loaded.
			IDeviceInfo rv = DeviceManager.Devices.FirstOrDefault(r => args.Any(arg => arg.Equals($"/{r.SeriesCode}", StringComparison.CurrentCultureIgnoreCase)));
			if (rv == null)
			{
				var fileName = args.FirstOrDefault(r => !r.StartsWith("/") && File.Exists(r));
				if (string.IsNullOrEmpty(fileName) == false)
				{
					var extension = Path.GetExtension(fileName);
					rv = DeviceManager.Devices.FirstOrDefault(r => r.Extension == extension);
				}
			}
			if (rv == null)
			{
				rv = DeviceManager.Devices.FirstOrDefault(r => r.SeriesCode == "LH1");
			}

			return rv;
		}

		static void RegistChannel(string portName, string uri, Form form)
		{
			// A zero lease makes the marshalled form live for the whole process instead of
			// expiring between calls.
			LifetimeServices.LeaseTime = TimeSpan.Zero;
			LifetimeServices.RenewOnCallTime = TimeSpan.Zero;
			var properties = new Dictionary<string, object>
			{
				["portName"] = portName,
				["authorizedGroup"] = WindowsIdentity.GetCurrent().Name,
				["exclusiveAddressUse"] = true,
			};
			// Low filtering limits which types the binary formatter deserializes from callers.
			var serverProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Low };
			var channel = new IpcChannel(properties, null, serverProvider);
			ChannelServices.RegisterChannel(channel, false);
			RemotingServices.Marshal(form, uri);
		}

		static bool MultipleStarted(Mutex mutex, string channelURL, string[] args)
		{
			// A zero timeout tests the mutex without blocking; success means no other instance
			// exists and this process now owns it.
			if (mutex.WaitOne(0, false))
			{
				return false;
			}

			var _args = new List<string>(args);
			var fileName = args.FirstOrDefault(r => File.Exists(r));
			if (string.IsNullOrEmpty(fileName) == false)
			{
				var extension = Path.GetExtension(fileName);
				// Pads the extension, dot included, to four characters: ".ab" becomes ".ab1" so it
				// can equal "." plus a series code; ".abcd" is unchanged.
				extension = extension.PadRight(4, '1');
				_args.Add(extension);
			}
			else if (args.Any(r => r.StartsWith("/VELBEVEX", StringComparison.CurrentCultureIgnoreCase)) == false)
			{
				// Mirrors the LH1 default of GetDeviceInfo so the series check below can match.
				_args.Add("/LH1");
			}

			try
			{
				var remoteObject = (IRemoteObject)RemotingServices.Connect(typeof(IRemoteObject), channelURL);
				var seriesCode = remoteObject.GetSeriesCode();
				// Same series as the running instance: the user is told it is already started, and
				// the instance is woken with the original arguments.
				if (_args.Any(arg => arg.Equals($"/{seriesCode}", StringComparison.CurrentCultureIgnoreCase)))
				{
					Trace.WriteLine(Resources.General_Started);
					MessageBox.Show(Resources.General_Started, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					remoteObject.Wakeup(args);
				}
				else if (_args.Any(arg => arg.Equals($".{seriesCode}", StringComparison.CurrentCultureIgnoreCase)))
				{
					// A file whose extension matches the running series is handed over without a
					// message.
					remoteObject.Wakeup(args);
				}
				else
				{
					Trace.WriteLine(Resources.General_Simultaneous);
					MessageBox.Show(Resources.General_Simultaneous, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				// A connection failure is logged and shown; the second launch still exits because
				// another instance holds the mutex.
				Trace.WriteLine(ex);
				MessageBox.Show(ex.Message, Resources.General_ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Reached on every path past the mutex check, including a failed connection.
			return true;
		}
	}
}
