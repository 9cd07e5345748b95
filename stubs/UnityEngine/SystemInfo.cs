// Stand-in for the Unity engine: SystemInfo.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string s_Id;

        // stable for this machine and user, as Unity's is for a device
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_Id = Convert.ToHexString(h).ToLowerInvariant();
                }
                return s_Id;
            }
        }
    }
}
