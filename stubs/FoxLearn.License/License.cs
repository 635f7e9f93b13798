// Stand-in for the licence-key library, which no package registry serves. It is a licence check,
// so it always refuses: ValidKey accepts no key and DisassembleKey decodes none. It makes no key.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FoxLearn.License
{
    public enum LicenseType
    {
        TRIAL,
        FULL
    }

    public class LicenseInfo
    {
        public string ProductKey { get; set; } = "";
    }

    public class KeyValuesClass
    {
        public int Header { get; set; }
        public int Footer { get; set; }
        public int ProductCode { get; set; }
        public int Version { get; set; }
        public LicenseType Type { get; set; }
        public DateTime Expiration { get; set; }
    }

    public static class ComputerInfo
    {
        /// <summary>
        /// An id of this computer, from its name, processor count and operating system.
        /// </summary>
        public static string GetComputerId()
        {
            string source = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion;
            using (SHA256 sha = SHA256.Create())
            {
                string hex = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(source))).Replace("-", "");
                return string.Format("{0}-{1}-{2}-{3}", hex.Substring(0, 4), hex.Substring(4, 4), hex.Substring(8, 4), hex.Substring(12, 4));
            }
        }
    }

    public class KeyManager
    {
        public KeyManager(string computerId)
        {
        }

        /// <summary>
        /// Reads the key saved at path into ProductKey: 1 when read, 0 when there is no file.
        /// </summary>
        public int LoadSuretyFile(string path, ref LicenseInfo info)
        {
            if (!File.Exists(path))
            {
                return 0;
            }
            info.ProductKey = File.ReadAllText(path).Trim();
            return 1;
        }

        public void SaveSuretyFile(string path, LicenseInfo info)
        {
            File.WriteAllText(path, info.ProductKey);
        }

        public bool ValidKey(ref string productKey)
        {
            return false;
        }

        public bool DisassembleKey(string productKey, ref KeyValuesClass values)
        {
            return false;
        }
    }
}
