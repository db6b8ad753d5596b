/*
 * Builds the scale's legal marking text from the configuration dictionary the scale sends. The
 * text has the accuracy class, then Max, Min and the interval for up to three ranges, joined with
 * slashes. Ranges reads MN as the base minimum and per-range Max and interval pairs. Join switches
 * small kilogram values to grams, and Describe returns an empty string when no range can be built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NorvaTec.Client
{
    // Jedna merna oznaka vage za jedan opseg: Max, Min i podeok e.
    public sealed class RangeMarking
    {
        public int Index { get; set; }
        public decimal Max { get; set; }
        public decimal Min { get; set; }
        /// <summary>
        /// Printed as "e=d=", so one value serves as both interval and display step.
        /// </summary>
        public decimal E { get; set; }
    }

    public static class Metrology
    {
        // Oznaka se izgrađuje iz konfiguracije vage; bez MN nema oznake.
        public static string Describe(IReadOnlyDictionary<string, string> cfg)
        {
            List<RangeMarking> ranges = Ranges(cfg);
            if (ranges.Count == 0) return "";

            // Units default to kg when U is missing or empty.
            string unit = Get(cfg, "U", "kg");
            string symbol = ClassSymbol(cfg);
            string line = "Max " + Join(ranges.Select(r => r.Max), unit) +
                "    Min " + Join(ranges.Select(r => r.Min), unit) +
                "    e=d=" + Join(ranges.Select(r => r.E), unit);
            // Example: CL 3, MN 0.04, MX 15 and D 0.005 give "Klasa III    Max 15kg    Min 40g
            // e=d=5g".
            return symbol.Length > 0 ? "Klasa " + symbol + "    " + line : line;
        }

        // Stari firmver bez MN daje praznu listu i oznaka se ne štampa.
        public static List<RangeMarking> Ranges(IReadOnlyDictionary<string, string> cfg)
        {
            List<RangeMarking> ranges = new List<RangeMarking>();
            decimal min;
            if (cfg == null || !TryNumber(Get(cfg, "MN", ""), out min)) return ranges;

            int count;
            // A missing or non-integer RG means one range; the loop caps at three, and zero or
            // negative gives none.
            count = int.TryParse(Get(cfg, "RG", "1"), out count) ? count : 1;
            for (int i = 0; i < count && i < 3; i++)
            {
                decimal max;
                decimal d;
                if (!TryNumber(Get(cfg, RangeKeys[i, 0], ""), out max) ||
                    !TryNumber(Get(cfg, RangeKeys[i, 1], ""), out d) || d <= 0)
                {
                    break;  // nepotpun ili nevažeći opseg prekida listu
                }

                // min_i = MIN / e_1 * e_i
                decimal firstE = ranges.Count > 0 ? ranges[0].E : d;
                ranges.Add(new RangeMarking { Index = i + 1, Max = max, E = d, Min = min / firstE * d });
            }
            return ranges;
        }

        public static string ClassSymbol(IReadOnlyDictionary<string, string> cfg)
        {
            // Unknown or missing CL gives no symbol, and Describe then leaves out the "Klasa"
            // prefix.
            switch (Get(cfg, "CL", ""))
            {
                case "2": return "II";
                case "3": return "III";
                case "4": return "IIII";
                default: return "";
            }
        }

        // Kad je prva vrednost ispod kilograma, vrednosti se ispisuju u gramima: "2.5/25g", ne "0.0025/0.025kg".
        public static string Join(IEnumerable<decimal> values, string unit)
        {
            List<decimal> list = values.ToList();
            // The first value alone decides, and grams then apply to every value. Example: Max 0.6
            // and 3 kg print as "600/3000g".
            bool grams = unit == "kg" && list[0] < 1m;
            return string.Join("/", list.Select(v => Trim(grams ? v * 1000 : v))) + (grams ? "g" : unit);
        }

        /// <summary>
        /// Up to six decimals with trailing zeros dropped and a dot separator whatever the culture:
        /// 2.500 becomes "2.5".
        /// </summary>
        public static string Trim(decimal value) { return value.ToString("0.######", CultureInfo.InvariantCulture); }

        private static bool TryNumber(string text, out decimal value) { return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value); }
        /// <summary>
        /// An empty value counts as missing and returns the fallback.
        /// </summary>
        public static string Get(IReadOnlyDictionary<string, string> cfg, string key, string fallback) { string v; return cfg != null && cfg.TryGetValue(key, out v) && v.Length > 0 ? v : fallback; }

        private static readonly string[,] RangeKeys = { { "MX", "D" }, { "M2", "D2" }, { "M3", "D3" } };
    }
}
