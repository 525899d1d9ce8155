// Stand-in for the Unity 4 engine: iPhoneSettings. The device id stands in as a hash of this machine's id.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class iPhoneSettings
	{
		static string s_Id;

		public static string uniqueIdentifier
		{
			get
			{
				if (s_Id != null) return s_Id;
				string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : System.Environment.MachineName;
				return s_Id = System.Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(machine))).ToLowerInvariant();
			}
		}
	}
}
