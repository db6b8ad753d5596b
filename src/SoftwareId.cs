/*
 * Identifies the running program for the nameplate, the status line and the integrity check:
 * AppIdText is the program's name, version and the start of its executable's SHA-256, and
 * IsAuthentic compares the whole SHA-256 with the one in NorvaTec.Client.sig beside the executable.
 * A missing or unreadable .sig counts as a failed check.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace NorvaTec.Client
{
    // Identifikacija softvera (R76 7.1.2 G) i provera integriteta izvršnog fajla.
    public static class SoftwareId
    {
        private static string hash;

        public static string ExePath
        {
            get { return typeof(SoftwareId).Assembly.Location; }
        }

        public static string SigPath
        {
            get { return Path.Combine(Path.GetDirectoryName(ExePath), "NorvaTec.Client.sig"); }
        }

        public static string AppIdText
        {
            get
            {
                AssemblyName name = typeof(SoftwareId).Assembly.GetName();
                return name.Name + " " + name.Version.ToString(3) + "  CK " + Hash().Substring(0, 8);
            }
        }

        // Potpis sadrži SHA-256 programa u heksadecimalnom obliku.
        public static bool IsAuthentic()
        {
            try
            {
                return string.Equals(File.ReadAllText(SigPath).Trim(), Hash(), StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Hash()
        {
            if (hash != null) return hash;
            using (SHA256 sha = SHA256.Create())
            using (FileStream exe = File.OpenRead(ExePath))
            {
                hash = BitConverter.ToString(sha.ComputeHash(exe)).Replace("-", "");
            }
            return hash;
        }
    }
}
