// Stand-in of the Unity engine: SystemInfo (what this machine is).
using System;
using System.IO;

namespace UnityEngine
{
	public static class SystemInfo
	{
		static string sDeviceId;

		// A device id kept in the persistent folder, made once.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (sDeviceId != null) return sDeviceId;
				string file = Path.Combine(Application.persistentDataPath, "device-id");
				if (File.Exists(file)) sDeviceId = File.ReadAllText(file).Trim();
				if (string.IsNullOrEmpty(sDeviceId))
				{
					sDeviceId = Guid.NewGuid().ToString("N");
					File.WriteAllText(file, sDeviceId);
				}
				return sDeviceId;
			}
		}

		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "Stand-in " + System.Runtime.InteropServices.RuntimeInformation.OSArchitecture; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		/// <summary>
		/// Always 0 here; Unity reports the processor frequency in MHz.
		/// </summary>
		public static int processorFrequency { get { return 0; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string graphicsDeviceName { get { return "None"; } }
		public static bool graphicsMultiThreaded { get { return false; } }
		public static int supportsStencil { get { return 1; } }
	}
}
