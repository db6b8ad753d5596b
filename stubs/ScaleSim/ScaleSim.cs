/*
 * Stand-in for the NorvaTec scale, a device that is not rebuilt here. It speaks the scale's serial
 * protocol, as NorvaTec.Client reads it, on its end of the virtual cable (a pty that socat pairs
 * with the client's port): an I:NorvaTec line at power-up, weight frames about ten a second while a
 * client has said ALOHA, CFG and INF replies, ZERO, TARE and PT with their refusals, and a small
 * alibi memory of its own. The load on the platform is set by lines typed into its console.
 *
 *   mono ScaleSim.exe <pty path> [--two-range] [--capacity N]
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace NorvaTec.ScaleSim
{
    static class Program
    {
        // Masses are kept in steps of the last decimal (DP=3, so grams of a kg scale).
        const int Dp = 3;
        const int CalibrationCount = 3;
        const int ConfigurationCount = 7;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static readonly object sync = new object();
        static bool twoRange;
        static long max1, d1, max2, d2, min;
        static string config, info;

        static long load;
        static bool stable = true, overload;
        static long zero;
        static long tare;
        static bool presetTare;
        static bool streaming;
        static StreamWriter output;

        static int capacity = 100;
        static uint nextId = 1;
        static readonly List<string[]> memory = new List<string[]>();

        static void Main(string[] args)
        {
            string port = args[0];
            twoRange = args.Contains("--two-range");
            int at = Array.IndexOf(args, "--capacity");
            if (at >= 0) capacity = int.Parse(args[at + 1], Inv);

            min = 40;
            if (twoRange)
            {
                max1 = 6000; d1 = 2; max2 = 15000; d2 = 5;
                config = "CFG,CL=3;MN=0.04;MX=6;D=0.002;M2=15;D2=0.005;RG=2;U=kg;DP=3;OM=0";
            }
            else
            {
                max1 = max2 = 15000; d1 = d2 = 5;
                config = "CFG,CL=3;MN=0.04;MX=15;D=0.005;RG=1;U=kg;DP=3;OM=0";
            }
            info = "INF,VN=NorvaTec;MD=NorvaTec Gen1;SN=SIM-0001;YR=2026;FW=0.9.2;CK=5A3C;CC=" + CalibrationCount + ";GC=" + ConfigurationCount;

            new Thread(() => SerialLoop(port)) { IsBackground = true }.Start();
            new Thread(StreamLoop) { IsBackground = true }.Start();

            Console.Error.WriteLine("NorvaTec scale stand-in on " + port + (twoRange ? " (two ranges)" : " (one range)") + ", alibi capacity " + capacity);
            Console.Error.WriteLine("Type a load in kg and Enter: '2.5' stable, '2.5 u' unstable, 'ol' overload.");
            string line;
            while ((line = Console.ReadLine()) != null) SetLoad(line.Trim().ToLowerInvariant());
            // With no console left to read (started in the background), the scale keeps running.
            Thread.Sleep(Timeout.Infinite);
        }

        static void SetLoad(string text)
        {
            string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            decimal kg;
            lock (sync)
            {
                if (text == "ol") overload = true;
                else if (parts.Length > 0 && decimal.TryParse(parts[0], NumberStyles.Number, Inv, out kg))
                {
                    load = (long)Math.Round(kg * 1000);
                    stable = parts.Length < 2 || parts[1] != "u";
                    overload = false;
                }
                else Console.Error.WriteLine("? " + text);
            }
        }

        // The cable may be pulled and plugged back (socat stopped and started): the pty is opened
        // again whenever it reappears.
        static void SerialLoop(string port)
        {
            bool poweredUp = false;
            while (true)
            {
                if (!File.Exists(port)) { Thread.Sleep(200); continue; }
                try
                {
                    using (FileStream input = new FileStream(port, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
                    using (FileStream sink = new FileStream(port, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                    {
                        lock (sync) output = new StreamWriter(sink, Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
                        if (!poweredUp) Send("I:NorvaTec Gen1 FW 0.9.2");
                        poweredUp = true;
                        StreamReader reader = new StreamReader(input, Encoding.ASCII);
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.Trim().Length > 0) Handle(line.Trim());
                        }
                    }
                }
                catch (IOException) { }
                lock (sync) { output = null; streaming = false; }
                Thread.Sleep(200);
            }
        }

        static void StreamLoop()
        {
            while (true)
            {
                Thread.Sleep(100);
                lock (sync) { if (streaming) Send(Frame()); }
            }
        }

        static void Send(string line)
        {
            lock (sync)
            {
                try { if (output != null) output.WriteLine(line); }
                catch (IOException) { output = null; }
            }
        }

        static void Handle(string line)
        {
            lock (sync)
            {
                string[] words = line.Split(' ');
                string arg = words.Length > 1 ? words[words.Length - 1] : "";
                if (line == "ALOHA") streaming = true;
                else if (line == "BYE") streaming = false;
                else if (line == "PING" || words[0] == "TIME") { }
                else if (line == "GET CONFIG") Send(config);
                else if (line == "GET INFO") Send(info);
                else if (line == "ZERO") Acknowledge(Zero());
                else if (line == "TARE") Acknowledge(Tare());
                else if (words[0] == "PT" && words.Length == 2) Acknowledge(PresetTare(arg));
                else if (line.StartsWith("ALIBI SAVE ") && words.Length == 3) Send(AlibiSave(arg));
                else if (line.StartsWith("ALIBI GET ") && words.Length == 3) Send(AlibiGet(arg));
                else if (line == "ALIBI INFO") Send(AlibiInfo());
                else Send("E:CMD");
            }
        }

        // An accepted command's new state goes out in a frame before its acknowledgement.
        static void Acknowledge(string reply)
        {
            if (reply.StartsWith("OK:") && streaming) Send(Frame());
            Send(reply);
        }

        static long Gross()
        {
            long raw = load - zero;
            long d = twoRange && raw > max1 ? d2 : d1;
            return (long)Math.Round((decimal)raw / d, MidpointRounding.AwayFromZero) * d;
        }

        static bool Overloaded(long gross)
        {
            return overload || gross > max2 + 9 * d2;
        }

        static string Flags(long gross, bool frame)
        {
            string flags = "";
            if (tare > 0) flags += presetTare ? "P" : "T";
            if (gross - tare == 0) flags += "Z";
            if (gross < min) flags += "M";
            if (!stable && frame) flags += "W";
            if (twoRange && frame && gross > max1) flags += "2";
            return flags.Length > 0 ? flags : "-";
        }

        static string Mass(long lsb)
        {
            return (lsb / 1000m).ToString("F" + Dp, Inv);
        }

        static string Frame()
        {
            long gross = Gross();
            long shown = gross - tare;
            string status = Overloaded(gross) ? "OL" : (stable ? "ST" : "US");
            string body = status + "," + (tare > 0 ? "NT" : "GS") + "," + (shown < 0 ? "-" : "+") +
                Mass(Math.Abs(shown)) + ",kg," + Flags(gross, true);
            int xor = 0;
            foreach (char ch in body) xor ^= ch;
            return body + "*" + xor.ToString("X2");
        }

        static string Zero()
        {
            if (!stable) return "E:ZERO,U";
            if (tare > 0) return "E:ZERO,T";
            // The zero may move by 4 % of Max from the power-up zero.
            if (Math.Abs(load) * 100 > max2 * 4) return "E:ZERO,R";
            zero = load;
            return "OK:ZERO";
        }

        static string Tare()
        {
            if (!stable) return "E:TARE,U";
            long gross = Gross();
            if (Overloaded(gross) || gross > max2) return "E:TARE,R";
            if (gross <= 0)
            {
                if (tare == 0) return "E:TARE,R";
                tare = 0;
                presetTare = false;
                return "OK:TARE";
            }
            tare = gross;
            presetTare = false;
            return "OK:TARE";
        }

        static string PresetTare(string text)
        {
            decimal kg;
            if (!decimal.TryParse(text, NumberStyles.AllowDecimalPoint, Inv, out kg) || kg <= 0) return "E:PT,V";
            if (!stable) return "E:PT,U";
            decimal lsb = kg * 1000;
            if (lsb > max2) return "E:PT,R";
            if (lsb != Math.Floor(lsb) || (long)lsb % d1 != 0) return "E:PT,D";
            if (tare > 0 && !presetTare) return "E:PT,T";
            tare = (long)lsb;
            presetTare = true;
            return "OK:PT";
        }

        static string AlibiSave(string pcTime)
        {
            uint ts;
            if (!uint.TryParse(pcTime, NumberStyles.None, Inv, out ts)) return "E:CMD";
            if (!stable) return "AL,E,U";
            long gross = Gross();
            if (Overloaded(gross)) return "AL,E,R";
            if (gross <= 0) return "AL,E,Z";

            uint id = nextId++;
            string flags = Flags(gross, false);
            long net = gross - tare;
            uint crc = Crc(id, gross, tare, ts, flags, net);
            string payload = string.Format(Inv, "ID={0};G={1};T={2};N={3};U=kg;F={4};TS={5};CC={6};GC={7};AV=2;CR={8:X8}",
                id, Mass(gross), Mass(tare), Mass(net), flags, ts, CalibrationCount, ConfigurationCount, crc);
            // When the memory is full the oldest record is overwritten.
            if (memory.Count >= capacity) memory.RemoveAt(0);
            memory.Add(new[] { id.ToString(Inv), payload });
            return "AL,OK," + payload;
        }

        static string AlibiGet(string id)
        {
            string[] record = memory.FirstOrDefault(r => r[0] == id);
            return record == null ? "ALR,E,NF" : "ALR," + record[1] + ";V=1";
        }

        static string AlibiInfo()
        {
            string first = memory.Count > 0 ? memory[0][0] : "0";
            string last = memory.Count > 0 ? memory[memory.Count - 1][0] : "0";
            return "ALI,CAP=" + capacity + ";FI=" + first + ";LI=" + last + ";EE=1";
        }

        // The record's checksum: a little-endian image of 28 bytes (ID, gross, tare, PC time, the two
        // counters, decimals, unit code, status bits, layout version, net), run through a reflected
        // CRC-32 with polynomial EDB88320, started from 7EC0A11B and inverted at the end.
        static uint Crc(uint id, long gross, long tare, uint ts, string flags, long net)
        {
            MemoryStream image = new MemoryStream();
            BinaryWriter w = new BinaryWriter(image);
            w.Write(id);
            w.Write((int)gross);
            w.Write((int)tare);
            w.Write(ts);
            w.Write((ushort)CalibrationCount);
            w.Write((ushort)ConfigurationCount);
            w.Write((byte)Dp);
            w.Write((byte)1);  // kg
            byte status = 0;
            if (flags.Contains("T")) status |= 1;
            if (flags.Contains("M")) status |= 2;
            if (flags.Contains("Z")) status |= 4;
            if (flags.Contains("P")) status |= 8;
            w.Write(status);
            w.Write((byte)2);
            w.Write((int)net);
            w.Flush();

            uint crc = 0x7EC0A11B;
            foreach (byte b in image.ToArray())
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
