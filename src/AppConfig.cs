/*
 * Reads settings from config.ini next to the executable. The only setting exposed is Fullscreen,
 * which is true unless the file holds a recognised false value. The file is read again on every
 * property access, so edits apply on the next read, and read or permission errors fall back to
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace NorvaTec.Client
{
    // config.ini pored programa: za sada jedini ključ je Fullscreen.
    public static class AppConfig
    {
        public static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini"); }
        }

        public static bool Fullscreen
        {
            get { return ReadBool("Fullscreen", true); }
        }

        private static bool ReadBool(string key, bool fallback)
        {
            string value;
            // Keys match case-insensitively because Load builds an OrdinalIgnoreCase dictionary.
            if (!Load().TryGetValue(key, out value)) return fallback;

            // Serbian and English words are accepted, case-insensitively and with surrounding
            // spaces trimmed.
            switch (value.Trim().ToLowerInvariant())
            {
                case "1":
                case "true":
                case "da":
                case "yes":
                    return true;
                case "0":
                case "false":
                case "ne":
                case "no":
                    return false;
            }
            // Unrecognised text such as "maybe" gives the fallback instead of false.
            return fallback;
        }

        private static Dictionary<string, string> Load()
        {
            return Load(FilePath);
        }

        // AppSettings čita settings.ini istog oblika.
        internal static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                if (!File.Exists(path)) return values;

                // Komentari, prazne linije i zaglavlja sekcija se preskaču.
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#") || line.StartsWith("["))
                    {
                        continue;
                    }

                    int equals = line.IndexOf('=');
                    // Only the first "=" splits, so values may contain "="; lines without a key
                    // before "=" are skipped, and a repeated key keeps its last value.
                    if (equals > 0) values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return values;
        }
    }
}
