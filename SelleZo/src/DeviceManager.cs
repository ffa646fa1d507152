/*
 * Finds device implementations by loading every DLL under a directory and creating one instance of
 * each public, non-abstract class that implements IDeviceInfo. The instances go into the shared
 * Devices list, which Communicator falls back to when it is given no device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Common.Device;

namespace SelleZo
{
	public static class DeviceManager
	{
		public static List<IDeviceInfo> Devices { get; private set; } = new List<IDeviceInfo>();
		public static List<Assembly> Assemblies { get; private set; } = new List<Assembly>();
		public static bool IsInitialized => Devices.Any();

		/// <summary>
		/// Each call appends, so loading the same directory twice adds its devices again; a file
		/// that fails to load or to list its types is skipped silently.
		/// </summary>
		public static void Load(string directory, SearchOption option)
		{
			var loadInfo = new DirectoryInfo(directory);
			if (loadInfo.Exists == false)
			{
				throw new DirectoryNotFoundException();
			}

			// Sorted by name as Windows lists them, so the first device is the same on every system.
			var assemblyFiles = loadInfo.GetFiles("*.dll", option).OrderBy(r => r.FullName, StringComparer.OrdinalIgnoreCase);
			foreach (var assemblyFile in assemblyFiles)
			{
				try
				{
					var assembly = Assembly.LoadFrom(assemblyFile.FullName);

					var types = assembly.GetTypes().
						Where(type => type.IsClass && type.IsPublic && !type.IsAbstract);

					var deviceTypes = types.
						Where(type => type.GetInterface(typeof(IDeviceInfo).FullName) != null);

					Devices.AddRange(
						deviceTypes.Select(r => (IDeviceInfo)assembly.CreateInstance(r.FullName)));

					// Assemblies records every file that has a public concrete class, even when
					// that file holds no device.
					if (0 < types.Count())
					{
						Assemblies.Add(assembly);
					}
				}
				catch
				{
				}
			}
		}
	}
}
