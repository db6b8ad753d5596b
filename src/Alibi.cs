/*
 * Talks to the scale's tamper-evident weighing memory through ScaleLink. SaveAsync asks the scale
 * to store the current weighing, stamped with the PC clock. GetAsync reads one stored record back
 * by ID, and GetInfoAsync reports the capacity and the occupied ID range. Replies are key=value
 * payloads split by ScaleLink.ParseValues. Parse turns them into an AlibiRecord and recomputes the
 * checksum locally from the same fields the scale hashed, so a record whose text differs fails
 * CrcMatches. Every failure path returns a result object with an operator message instead of
 * throwing, so callers check Success or Error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace NorvaTec.Client
{
    // Alibi zapis sa vage: merenje koje je firmver zapisao u uređajnu memoriju.
    public class AlibiRecord
    {
        public uint Id { get; set; }
        /// <summary>
        /// Seconds since 1970 UTC as sent with ALIBI SAVE; it enters the checksum as four bytes and
        /// drives Timestamp.
        /// </summary>
        public uint PcTime { get; set; }
        /// <summary>
        /// Both counters are cut to 16 bits when hashed in ComputeCrc.
        /// </summary>
        public int CalibrationCount { get; set; }
        public int ConfigurationCount { get; set; }
        /// <summary>
        /// Masses stay as the scale's decimal text; ComputeCrc turns them back into scaled
        /// integers, so the exact digit count after the dot matters.
        /// </summary>
        public string Gross { get; set; } = "";
        public string Tare { get; set; } = "";
        public string Net { get; set; } = "";
        public string Unit { get; set; } = "";
        /// <summary>
        /// Single flag letters; no flags is an empty string, because Parse maps the scale's "-" to
        /// empty.
        /// </summary>
        public string Flags { get; set; } = "";
        /// <summary>
        /// Upper-case hex, compared against ComputeCrc formatted as X8.
        /// </summary>
        public string Crc { get; set; } = "";
        /// <summary>
        /// Layout version; 2 and above put net mass into the checksum, 1 hashes zeros there.
        /// </summary>
        public int Version { get; set; } = 1;
        public bool CrcMatches { get; set; }
        /// <summary>
        /// Stays true when the reply carries no V key.
        /// </summary>
        public bool DeviceValid { get; set; } = true;

        /// <summary>
        /// Flags are tested with Contains, so letter order and extra letters don't matter; these
        /// four letters also form the status byte in ComputeCrc.
        /// </summary>
        public bool IsTare { get { return Flags.Contains("T"); } }
        public bool IsBelowMin { get { return Flags.Contains("M"); } }
        public bool IsZero { get { return Flags.Contains("Z"); } }
        public bool IsPresetTare { get { return Flags.Contains("P"); } }
        public DateTime Timestamp
        {
            get
            {
                DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // Example: PcTime 86400 is one day after the epoch at 00:00 UTC, then shown in the
                // PC's local time zone.
                return unixEpoch.AddSeconds(PcTime).ToLocalTime();
            }
        }
    }

    public class AlibiResult
    {
        public AlibiRecord Record { get; set; }
        public string Error { get; set; }  // lokalizovana poruka operateru
        /// <summary>
        /// Every path in Alibi sets exactly one of Record or Error, so Success equals having a
        /// record.
        /// </summary>
        public bool Success { get { return Record != null && Error == null; } }
    }

    public class AlibiInfo
    {
        public int Capacity { get; set; }
        public uint FirstId { get; set; }
        public uint LastId { get; set; }
        public bool MemoryPresent { get; set; }
        public string Error { get; set; }
        /// <summary>
        /// Counts IDs from FirstId to LastId inclusive; FirstId 0 means empty memory. Example:
        /// FirstId 101 and LastId 600 give 500 used.
        /// </summary>
        public int Used { get { return FirstId == 0 ? 0 : (int)(LastId - FirstId + 1); } }
        /// <summary>
        /// Clamped at zero, so Used above Capacity never gives a negative free count.
        /// </summary>
        public int Free { get { return Math.Max(0, Capacity - Used); } }
        /// <summary>
        /// Needs a successful read and a known capacity; otherwise the memory is never reported
        /// full.
        /// </summary>
        public bool IsFull { get { return Error == null && Capacity > 0 && Free == 0; } }

        // Upozorenje se diže kad je slobodno 10 % kapaciteta ili manje.
        public string Warning
        {
            get
            {
                if (Error != null || Capacity == 0) return null;
                if (IsFull) return "Alibi memorija je puna - najstarija merenja se prepisuju. Pozovite servis radi arhiviranja.";
                // Example: with Capacity 1000, Free 100 warns (100*10 <= 1000) and Free 101 does
                // not.
                if (Free * 10 <= Capacity) return string.Format("Alibi memorija: još {0} merenja do prepisivanja najstarijih. Pozovite servis radi arhiviranja.", Free);
                return null;
            }
        }
    }

    public static class Alibi
    {
        /// <summary>
        /// Starting value of the checksum register in ComputeCrc; changing it makes every received
        /// CR value mismatch.
        /// </summary>
        private const uint Key = 0x7EC0A11B;
        /// <summary>
        /// Applies to each request on its own; no matching reply within this time gives a "no
        /// answer" error.
        /// </summary>
        private const int TimeoutMs = 3000;
        private const string LockedMessage = "Firmver vage dozvoljava čitanje alibi memorije samo u servisnom režimu (potreban v0.9.0 ili noviji).";

        // Upis se obavlja komandom ALIBI SAVE; vaga odgovara sa AL,OK ili AL,E.
        public static async Task<AlibiResult> SaveAsync()
        {
            // The PC time travels with the command and comes back as TS. The predicate accepts
            // both the OK and the error reply, so an error is not mistaken for a timeout.
            string reply = await ScaleLink.SendAndWait("ALIBI SAVE " + ScaleLink.UnixNow(), line => line.StartsWith("AL,OK,") || line.StartsWith("AL,E,"), TimeoutMs);
            if (reply == null) return new AlibiResult { Error = "Vaga nije odgovorila. Merenje nije sačuvano." };
            // Dropping the five characters "AL,E," leaves the reason code for DescribeError.
            if (reply.StartsWith("AL,E,")) return new AlibiResult { Error = DescribeError(reply.Substring(5)) };

            // Drops "AL,OK," and parses the rest as key=value pairs.
            AlibiRecord record = Parse(reply.Substring(6));
            if (record == null) return new AlibiResult { Error = "Odgovor vage nije ispravan. Merenje nije odštampano." };
            // A checksum mismatch is returned as an error even though the scale confirmed the
            // save.
            if (!record.CrcMatches) return new AlibiResult { Error = string.Format("Kontrolna suma zapisa ID {0} se ne slaže. Merenje nije odštampano.", record.Id) };

            return new AlibiResult { Record = record };
        }

        public static async Task<AlibiResult> GetAsync(uint id)
        {
            // Any ALR line counts as the reply, error replies included; known errors are matched
            // exactly below.
            string reply = await ScaleLink.SendAndWait("ALIBI GET " + id, line => line.StartsWith("ALR,"), TimeoutMs);
            if (reply == null) return new AlibiResult { Error = "Vaga nije odgovorila." };
            if (reply == "ALR,E,NF") return new AlibiResult { Error = string.Format("Merenje broj {0} ne postoji ili je prepisano novijim merenjima.", id) };
            if (reply == "ALR,E,EE") return new AlibiResult { Error = "Alibi memorija nije pronađena. Pozovite servis." };
            if (reply == "ALR,E,LCK") return new AlibiResult { Error = LockedMessage };

            // An unlisted error such as "ALR,E,XX" has no "=" pairs, so Parse returns null and the
            // generic invalid-reply error follows.
            AlibiRecord record = Parse(reply.Substring(4));
            // An ID mismatch is rejected so a reply for another request isn't shown as this one.
            // Unlike SaveAsync, a checksum mismatch still returns the record, and CrcMatches and
            // DeviceValid are left for the caller.
            if (record == null || record.Id != id) return new AlibiResult { Error = "Odgovor vage nije ispravan." };
            return new AlibiResult { Record = record };
        }

        public static async Task<AlibiInfo> GetInfoAsync()
        {
            string reply = await ScaleLink.SendAndWait("ALIBI INFO", line => line.StartsWith("ALI,"), TimeoutMs);
            if (reply == null) return new AlibiInfo { Error = "Vaga nije odgovorila." };
            if (reply == "ALI,E,LCK") return new AlibiInfo { Error = LockedMessage };

            // Missing or non-numeric keys read as 0, so a bare reply gives Capacity 0, which turns
            // off Warning and IsFull.
            Dictionary<string, string> values = ScaleLink.ParseValues(reply.Substring(4));
            return new AlibiInfo
            {
                Capacity = (int)GetUInt(values, "CAP"),
                FirstId = GetUInt(values, "FI"),
                LastId = GetUInt(values, "LI"),
                MemoryPresent = GetUInt(values, "EE") == 1
            };
        }

        /// <summary>
        /// Maps the one-letter reason of an AL,E reply to operator text; unknown codes are echoed
        /// in parentheses.
        /// </summary>
        public static string DescribeError(string reason)
        {
            switch (reason)
            {
                case "U": return "Vaga nije stabilna. Sačekajte da se teret smiri.";
                case "R": return "Masa je van mernog opsega.";
                case "Z": return "Masa mora biti veća od nule.";
                case "S": return "Nula pri uključenju je van opsega. Skinite teret sa vage.";
                case "C": return "Vaga nije kalibrisana.";
                case "A": return "Greška merenja. Pozovite servis.";
                case "K": return "Greška temperaturne kompenzacije. Pozovite servis.";
                case "E": return "Alibi memorija nije pronađena. Pozovite servis.";
                case "W": return "Upis u alibi memoriju nije uspeo. Pozovite servis.";
                default: return "Vaga nije sačuvala merenje (" + reason + ").";
            }
        }

        /// <summary>
        /// ID, G and CR are required, and without any of them there is no record. Other missing
        /// fields become empty text or 0.
        /// </summary>
        private static AlibiRecord Parse(string payload)
        {
            Dictionary<string, string> v = ScaleLink.ParseValues(payload);
            if (!v.ContainsKey("ID") || !v.ContainsKey("G") || !v.ContainsKey("CR")) return null;

            AlibiRecord record = new AlibiRecord
            {
                Id = GetUInt(v, "ID"),
                Gross = Get(v, "G"),
                Tare = Get(v, "T"),
                Net = Get(v, "N"),
                Unit = Get(v, "U"),
                Flags = Get(v, "F") == "-" ? "" : Get(v, "F"),
                PcTime = GetUInt(v, "TS"),
                CalibrationCount = (int)GetUInt(v, "CC"),
                ConfigurationCount = (int)GetUInt(v, "GC"),
                Crc = Get(v, "CR").ToUpperInvariant(),
                // Stariji firmver ne šalje AV niti N: zapis se verifikuje po v1 poretku bez neto mase.
                Version = v.ContainsKey("AV") ? (int)GetUInt(v, "AV") : 1
            };

            // The checksum is recomputed from the parsed fields and compared as eight upper-case
            // hex digits. Example: 0x0000ABCD formats as "0000ABCD", so the scale's reply must
            // keep the leading zeros.
            record.CrcMatches = ComputeCrc(record).ToString("X8") == record.Crc;
            // V is optional; "1" marks the record valid on the device and any other value marks it
            // invalid.
            if (v.ContainsKey("V")) record.DeviceValid = v["V"] == "1";
            return record;
        }

        /// <summary>
        /// Rebuilds the 28-byte image in the machine's byte order (little-endian on Windows). It
        /// then runs a bitwise reflected CRC-32 with polynomial 0xEDB88320, seeded with Key and
        /// inverted at the end.
        /// </summary>
        private static uint ComputeCrc(AlibiRecord record)
        {
            // Broj decimala se uzima iz bruto mase.
            int decimals = Decimals(record.Gross);

            // [4] ID [4] G [4] T [4] TS [2] CC [2] GC [1] decimale [1] jedinica [1] status [1] AV [4] N (v2, inače nule)
            List<byte> bytes = new List<byte>(28);
            bytes.AddRange(BitConverter.GetBytes(record.Id));
            // Tare is scaled to gross's decimals. Example: gross "12.50" and tare "2.5" give 1250
            // and 250.
            bytes.AddRange(BitConverter.GetBytes(ToLsb(record.Gross, decimals)));
            bytes.AddRange(BitConverter.GetBytes(ToLsb(record.Tare, decimals)));
            bytes.AddRange(BitConverter.GetBytes(record.PcTime));
            // Example: a count of 70000 hashes as 4464 after the 16-bit cast.
            bytes.AddRange(BitConverter.GetBytes((ushort)record.CalibrationCount));
            bytes.AddRange(BitConverter.GetBytes((ushort)record.ConfigurationCount));
            bytes.Add((byte)decimals);
            // g maps to 0 and t to 2; every other unit, kg included, maps to 1.
            bytes.Add(UnitCode(record.Unit));

            // Bits T=1, M=2, Z=4, P=8; other flag letters do not enter the checksum.
            byte statusFlags = 0;
            if (record.IsTare) statusFlags |= 0x01;
            if (record.IsBelowMin) statusFlags |= 0x02;
            if (record.IsZero) statusFlags |= 0x04;
            if (record.IsPresetTare) statusFlags |= 0x08;
            bytes.Add(statusFlags);

            bytes.Add((byte)record.Version);
            // Version 1 hashes four zero bytes in the net slot, so the image is always 28 bytes.
            bytes.AddRange(record.Version >= 2 ? BitConverter.GetBytes(ToLsb(record.Net, decimals)) : new byte[4]);

            uint crc = Key;
            foreach (byte b in bytes)
            {
                // Each byte is XORed into the low end and shifted out bit by bit. The mask -(crc &
                // 1) is all ones when the low bit is set, which applies the polynomial without a
                // branch.
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc >> 1) ^ (uint)(-(int)(crc & 1) & unchecked((int)0xEDB88320));
            }
            return ~crc;
        }

        /// <summary>
        /// Digits after the first dot: "12.50" gives 2 and "12" gives 0.
        /// </summary>
        private static int Decimals(string value)
        {
            int dot = value.IndexOf('.');
            return dot < 0 ? 0 : value.Length - dot - 1;
        }

        // Masa se na vagi čuva kao int32 u jedinicama poslednje decimale: -1234 sa dp=2 je "-12.34".
        private static int ToLsb(string value, int dp)
        {
            if (string.IsNullOrEmpty(value)) return 0;
            bool negative = value.StartsWith("-");
            // Sign and dot are removed before parsing, so "-12.34" parses as 1234 and is negated
            // on return.
            long digits = long.Parse(value.TrimStart('-', '+').Replace(".", ""), CultureInfo.InvariantCulture);
            // Pads with zeros up to dp: "2.5" with dp 2 becomes 250. More decimals than dp are not
            // reduced.
            for (int i = Decimals(value); i < dp; i++) digits *= 10;
            return (int)(negative ? -digits : digits);
        }

        private static byte UnitCode(string unit) { return unit == "g" ? (byte)0 : (unit == "t" ? (byte)2 : (byte)1); }
        private static string Get(Dictionary<string, string> v, string key) { string s; return v.TryGetValue(key, out s) ? s : ""; }
        /// <summary>
        /// Missing or unparsable values become 0.
        /// </summary>
        private static uint GetUInt(Dictionary<string, string> v, string key) { uint n; return uint.TryParse(Get(v, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0; }
    }
}
