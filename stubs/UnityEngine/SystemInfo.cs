// Stand-in for UnityEngine.SystemInfo (Unity engine API): what the machine running the stand-in reports.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "Host (" + RuntimeInformation.OSArchitecture + ")"; }
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		/// <summary>Stand-in only: the id of another device that the host plays (null: this machine).</summary>
		public static string StandInDevice { get; set; }

		/// <summary>A hash of the machine and user names: the same on every run on this machine.</summary>
		public static string deviceUniqueIdentifier
		{
			get {
				if (StandInDevice != null) {
					return StandInDevice;
				}
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		public static string operatingSystem
		{
			get { return RuntimeInformation.OSDescription; }
		}

		/// <summary>In megabytes.</summary>
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}
}
