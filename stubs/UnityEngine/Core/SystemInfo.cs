// Stand-in for UnityEngine.SystemInfo: a device id stable per machine and user (settable), and a device model.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
		public static string deviceModel = "PC";
	}
}
