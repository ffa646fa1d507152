using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LH7Device
{
	using Common;
	using Common.Device;
	using LH7Device.Config;
	using RalveTor.Communicator;
	using RalveTor.Controls;

	/// <summary>
	/// The LH7 series as the program loads it from Devices/: its identity, its connection settings
	/// (the engineering cable only) and the devices it creates.
	/// </summary>
	public class DeviceInfo : IDeviceInfo
	{
		public event EventHandler ConfigChanged;

		public string SeriesCode => Properties.Resources.DeviceInfo_SeriesCode;

		public string Extension => Properties.Resources.DeviceInfo_Extension;

		public string ManualFileName => Properties.Resources.DeviceInfo_ManualFileName;

		public string HelpFileName => Properties.Resources.DeviceInfo_HelpFileName;

		/// <summary>
		/// The series has no device picture of its own, so its icon stands for it.
		/// </summary>
		public Image DeviceImage => Properties.Resources.lh7.ToBitmap();

		public Icon DeviceIcon => Properties.Resources.lh7;

		public ConnectionConfig Config { get; private set; } = new ConnectionConfig();

		public string ProductName { get; set; } = string.Empty;

		public DeviceInfo()
		{
			this.Config.ConfigChanged += this.CommunicationConfig_Changed;
		}

		public IEnumerable<CommunicateType> ValidCommunication()
		{
			yield return CommunicateType.Engineering;
		}

		public Form GetConfigForm(string productName)
		{
			// The form edits the live Config, whose commit raises ConfigChanged here.
			return new ConnectionConfigForm(this.Config) { Product = productName };
		}

		public void ValidatePort()
		{
			// A changed port number is kept only if the engineering link opens on it.
			var target = SerialPortUtility.GetPorts().FirstOrDefault(r => r.IsEngineerPort);
			if (target != null)
			{
				if (this.Config.Engineering.PortNo != target.PortNo)
				{
					this.Config.Engineering.PortNo = target.PortNo;
					if (this.CanConnect(CommunicateType.Engineering))
					{
						this.Config.Commit();
						return;
					}

					this.Config.Revert();
				}
				else if (this.CanConnect(CommunicateType.Engineering))
				{
					return;
				}
			}

			throw new InvalidOperationException(Properties.Resources.Exception_EngineerCableNotFound);
		}

		public ICommunication Create(CommunicateType type)
		{
			return this.Config.Create(type);
		}

		public IDevice CreateDevice()
		{
			return this.CreateDevice(1, this.SeriesCode, this.SeriesCode);
		}

		public IDevice CreateDevice(int slave)
		{
			return this.CreateDevice(slave, $"{this.SeriesCode}-{slave}", this.SeriesCode);
		}

		public IDevice CreateDevice(int slave, string name, string model)
		{
			return new Device(name, slave, model, this.SeriesCode);
		}

		/// <summary>
		/// Reads the model text at 49551 as Device.ReadAll does; null when there is no link or no
		/// answer at that slave.
		/// </summary>
		public IDevice SearchModule(ICommunication comm, int slave, CancellationToken token)
		{
			if (comm == null)
			{
				return null;
			}

			try
			{
				var manager = new ParameterManager(token);
				manager.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, slave, 13);
				var model = new string(manager.Parameters
					.Where(r => r.ReferenceCode.IsRanged(49551, 49557))
					.OrderBy(r => r.ReferenceCode)
					.SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray())).ToArray()).Trim('\0');
				return this.CreateDevice(slave, $"{this.SeriesCode}-{slave}", model);
			}
			catch (CommErrorException error) when (error.ErrorType == CommErrorType.Timeout)
			{
				return null;
			}
		}

		public IEngineerForm CreateEngineerForm(ICommunication comm, string productName)
		{
			throw new NotSupportedException("The LH7 series has no engineer form.");
		}

		public void Load(DirectoryInfo directory)
		{
			this.Config.ConfigChanged -= this.CommunicationConfig_Changed;
			this.Config = ConnectionConfig.Load(directory);
			this.Config.ConfigChanged += this.CommunicationConfig_Changed;
		}

		public void Save(DirectoryInfo directory)
		{
			this.Config.Save(directory);
		}

		private bool CanConnect(CommunicateType type)
		{
			using (var comm = this.Create(type))
			{
				try
				{
					comm.Open();
					return true;
				}
				catch (Exception)
				{
					return false;
				}
				finally
				{
					comm.Close();
				}
			}
		}

		/// <summary>
		/// Re-raises the config's event with this object as the sender.
		/// </summary>
		private void CommunicationConfig_Changed(object sender, EventArgs e)
		{
			this.ConfigChanged?.Invoke(this, e);
		}
	}
}
