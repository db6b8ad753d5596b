/*
 * Keeps the user's own settings, such as the last working serial port, in settings.ini under a
 * NorvaTec folder in the user's application-data folder. The file has config.ini's key=value form
 * and is read through AppConfig; Write rewrites it with every other key kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NorvaTec.Client
{
    // Podešavanja korisnika (npr. poslednji ispravan port) koja program sam pamti.
    public static class AppSettings
    {
        public static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorvaTec", "settings.ini"); }
        }

        public static string Read(string key, string fallback)
        {
            string value;
            return AppConfig.Load(FilePath).TryGetValue(key, out value) ? value : fallback;
        }

        public static void Write(string key, string value)
        {
            Dictionary<string, string> values = AppConfig.Load(FilePath);
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
