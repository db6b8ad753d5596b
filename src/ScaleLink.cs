/*
 * Owns the one serial connection to the scale. A one-second timer runs SupervisorTick, which finds
 * and opens a port and then watches it, while a background thread per open port reads lines into
 * HandleLine. Weight lines replace CurrentFrame, CFG and INF lines replace Config and DeviceInfo,
 * and every non-weight line is raised through LineReceived, which SendAndWait uses for request and
 * reply. The port and its name are guarded by portLock, and frames and dictionaries are swapped
 * whole through volatile fields. A port is accepted only after a weight frame arrives, and the
 * link counts as lost after five seconds of silence or when the port disappears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace NorvaTec.Client
{
    // Veza sa vagom preko serijskog porta (115200). Vaga može da se iskopča/uključi u svakom
    // trenutku - ScaleLink to sam opaža i ponovo se povezuje bez ručnog restarta.
    public static class ScaleLink
    {
        public const int BaudRate = 115200;
        /// <summary>
        /// How long Open waits for the first weight frame before giving up on a port.
        /// </summary>
        private const int ConnectWaitMs = 5000;
        /// <summary>
        /// Silence longer than this makes IsConnected false and makes SupervisorTick close the
        /// port.
        /// </summary>
        private const int LinkLostMs = 5000;
        private const int ReconnectIntervalMs = 3000;
        private const int KeepAliveIntervalMs = 1000;
        private const int TimeSyncIntervalMs = 60000;
        public const int FrameStaleMs = 1000;

        /// <summary>
        /// Groups: 1 is the checksummed body, 2 status, 3 GS or NT, 4 sign, 5 number, 6 unit, 7
        /// flags, 8 an optional trailing integer and 9 an optional two-hex-digit XOR checksum.
        /// </summary>
        private static readonly Regex protocolV2Regex = new Regex(@"^((ST|US|OL|UL|ER),(GS|NT),([+-])(\d+(?:\.\d+)?),([A-Za-z]+),([A-Z0-9-]+)(?:,(-?\d+))?)(?:\*([0-9A-F]{2}))?$", RegexOptions.Compiled);
        private static readonly Regex comRegex = new Regex(@"\((COM\d+)\)", RegexOptions.Compiled);
        private static readonly object portLock = new object();
        /// <summary>
        /// Restarted by ReadLoop on every non-empty line and reset in Open, so a new port isn't
        /// judged by the old timing.
        /// </summary>
        private static readonly Stopwatch lastLine = new Stopwatch();
        private static SerialPort port;
        private static Thread readThread;
        private static volatile bool reading;
        private static Timer supervisor;
        /// <summary>
        /// 1 while a tick or Stop runs; ticks that overlap a slow connect attempt return at once.
        /// </summary>
        private static int supervisorBusy;
        private static DateTime nextAttemptUtc = DateTime.MinValue;
        private static DateTime nextKeepAliveUtc = DateTime.MinValue;
        private static DateTime nextTimeSyncUtc = DateTime.MinValue;
        /// <summary>
        /// WeightFrame.Empty also means "nothing received yet"; Open polls for a change and Close
        /// restores it.
        /// </summary>
        private static volatile WeightFrame currentFrame = WeightFrame.Empty;
        private static volatile IReadOnlyDictionary<string, string> config = new Dictionary<string, string>();
        private static volatile IReadOnlyDictionary<string, string> deviceInfo = new Dictionary<string, string>();

        public static string PortName { get; private set; } = "";
        public static string State { get; private set; } = "Čekam uređaj";

        public static event Action<string> LineReceived;

        public static WeightFrame CurrentFrame { get { return currentFrame; } }

        // Merenje starije od sekunde ne prikazujemo kao važeće.
        public static bool IsFrameFresh { get { return currentFrame != WeightFrame.Empty && (Stopwatch.GetTimestamp() - Interlocked.Read(ref frameTimestamp)) * 1000L / Stopwatch.Frequency < FrameStaleMs; } }
        public static IReadOnlyDictionary<string, string> Config { get { return config; } }
        public static IReadOnlyDictionary<string, string> DeviceInfo { get { return deviceInfo; } }

        // Bez ključa OM ili sa OM=0 vaga šalje merenja neprekidno.
        public static bool IsContinuousOutput
        {
            get
            {
                string om;
                // Any OM value other than "0", e.g. OM=1, means the scale does not stream.
                return !config.TryGetValue("OM", out om) || om == "0";
            }
        }

        // Veza važi dok je port otvoren i vaga se javila u poslednjih LinkLostMs.
        public static bool IsConnected
        {
            get
            {
                // Checked under portLock so Close can't detach the port mid-check; a stopwatch
                // that isn't running means nothing has been heard since the port opened.
                lock (portLock) { return port != null && port.IsOpen && lastLine.IsRunning && lastLine.ElapsedMilliseconds < LinkLostMs; }
            }
        }

        public static bool IsRunning { get { return supervisor != null; } }

        public static void Start()
        {
            // Calling Start again keeps the existing timer.
            if (supervisor != null) return;
            nextAttemptUtc = DateTime.MinValue;
            State = "Čekam uređaj";
            // First tick after 200 ms, then one every second.
            supervisor = new Timer(SupervisorTick, null, 200, 1000);
        }

        public static void Stop()
        {
            if (supervisor != null) supervisor.Dispose();
            supervisor = null;
            // A tick that is still finding or opening a port is waited out, so the port it opens
            // is closed here and it leaves no state behind.
            while (Interlocked.Exchange(ref supervisorBusy, 1) == 1) Thread.Sleep(50);
            // BYE is sent only from here; a lost link or a failed connect closes without it.
            Close(true);
            State = "Komunikacija zaustavljena";
            Interlocked.Exchange(ref supervisorBusy, 0);
        }

        public static bool Send(string command)
        {
            lock (portLock)
            {
                if (port == null || !port.IsOpen) return false;
                // Writes share portLock with Open and Close, and a write error gives false instead
                // of an exception, so SendAndWait returns null at once.
                try { port.Write(command + "\n"); return true; }
                catch (Exception) { return false; }
            }
        }

        // Timeout se računa od slanja komande.
        public static async Task<string> SendAndWait(string command, Func<string, bool> isReply, int timeoutMs)
        {
            TaskCompletionSource<string> reply = new TaskCompletionSource<string>();
            // Runs on the read thread; TrySetResult keeps only the first matching line.
            Action<string> handler = line =>
            {
                if (isReply(line)) reply.TrySetResult(line);
            };

            // The handler is attached before sending so a reply that arrives at once isn't missed.
            LineReceived += handler;
            try
            {
                if (!Send(command)) return null;
                Task finished = await Task.WhenAny(reply.Task, Task.Delay(timeoutMs));
                // On timeout null is returned, and a late reply is dropped because the handler is
                // removed in finally.
                return finished == reply.Task ? reply.Task.Result : null;
            }
            finally
            {
                LineReceived -= handler;
            }
        }

        // Vreme u UTC sekundama od 1970. koje PC šalje vagi.
        public static uint UnixNow()
        {
            // Fractions of a second are truncated.
            return (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        private static void SupervisorTick(object state)
        {
            // Skips the tick while the previous one is still running, e.g. while Open waits up to
            // five seconds for a frame.
            if (Interlocked.Exchange(ref supervisorBusy, 1) == 1) return;
            try
            {
                // A tick the stopped timer had already queued does nothing.
                if (supervisor == null) return;
                bool connected;
                lock (portLock) { connected = port != null && port.IsOpen; }

                if (connected)
                {
                    // The port counts as lost when Windows no longer lists it or nothing has
                    // arrived for LinkLostMs. Reconnecting is then tried after one second instead
                    // of the usual three.
                    if (!SerialPort.GetPortNames().Contains(PortName) || lastLine.ElapsedMilliseconds > LinkLostMs)
                    {
                        State = "Veza izgubljena";
                        Close(false);
                        nextAttemptUtc = DateTime.UtcNow.AddMilliseconds(1000);
                    }
                    else if (DateTime.UtcNow >= nextTimeSyncUtc)
                    {
                        // Time sync takes priority over PING, so each tick sends at most one of
                        // them and a PING waits a tick.
                        nextTimeSyncUtc = DateTime.UtcNow.AddMilliseconds(TimeSyncIntervalMs);
                        Send("TIME " + UnixNow());
                    }
                    else if (DateTime.UtcNow >= nextKeepAliveUtc)
                    {
                        nextKeepAliveUtc = DateTime.UtcNow.AddMilliseconds(KeepAliveIntervalMs);
                        Send("PING");
                    }
                    return;
                }

                // While disconnected, port discovery runs at most once every ReconnectIntervalMs.
                if (DateTime.UtcNow < nextAttemptUtc) return;
                nextAttemptUtc = DateTime.UtcNow.AddMilliseconds(ReconnectIntervalMs);

                string candidate = ResolvePort();
                if (candidate == null)
                {
                    State = "Čekam uređaj";
                    return;
                }

                State = "Povezivanje";
                if (Open(candidate))
                {
                    // The working port is stored so ResolvePort prefers it later, even when
                    // several adapters are attached.
                    AppSettings.Write("port", candidate);
                    State = "Povezano";
                }
                else
                {
                    State = "Uređaj ne odgovara";
                }
            }
            catch (Exception)
            {
                // Any unexpected error only sets State; the timer keeps ticking and retries.
                State = "Greška veze";
            }
            finally
            {
                // Cleared in finally, so a failed tick never blocks the ones after it.
                Interlocked.Exchange(ref supervisorBusy, 0);
            }
        }

        // Snimljeni `port` dobija prednost samo dok i dalje stoji u listi portova; u suprotnom se traže
        // FTDI portovi i jedan se uzima samo ako postoji tačno jedan.
        private static string ResolvePort()
        {
            string[] all = SerialPort.GetPortNames();
            string saved = AppSettings.Read("port", "");
            // A saved port is used whenever it is listed, without checking that it matches the
            // adapter query.
            if (!string.IsNullOrEmpty(saved) && all.Contains(saved)) return saved;

            List<string> found = FindFtdiPorts();
            // Zero or several candidates give null, so with two adapters and no saved port nothing
            // opens until only one remains.
            return found.Count == 1 ? found[0] : null;
        }

        // Samo FTDI uređaji (VID 0403 ili FTDIBUS) bez greške drajvera.
        private static List<string> FindFtdiPorts()
        {
            List<string> result = new List<string>();
            try
            {
                // Matches USB vendor ID 0403 or FTDIBUS device IDs; the C# escaping yields a
                // doubled backslash, which the WQL string reads as one backslash.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name, ConfigManagerErrorCode FROM Win32_PnPEntity WHERE DeviceID LIKE 'USB\\\\VID_0403%' OR DeviceID LIKE 'FTDIBUS%'"))
                using (ManagementObjectCollection devices = searcher.Get())
                {
                    foreach (ManagementObject device in devices)
                    using (device)
                    {
                        // The COM name comes from the display name, e.g. "USB Serial Port (COM5)"
                        // gives COM5. Devices with a driver error code are skipped and duplicates
                        // removed.
                        Match match = comRegex.Match(device["Name"] as string ?? "");
                        if (match.Success && Convert.ToInt32(device["ConfigManagerErrorCode"] ?? 0) == 0 && !result.Contains(match.Groups[1].Value)) result.Add(match.Groups[1].Value); // 0 = device OK
                    }
                }
            }
            catch (Exception)
            {
            }
            // A failed WMI query leaves the list empty, which ResolvePort treats as no device.
            return result;
        }

        private static bool Open(string name)
        {
            try
            {
                // The 500 ms read timeout lets ReadLoop wake regularly and check the reading flag.
                SerialPort newPort = new SerialPort(name, BaudRate)
                {
                    ReadTimeout = 500,
                    WriteTimeout = 500,
                    NewLine = "\n",
                    ReadBufferSize = 65536
                };
                // Opened outside portLock, so a slow open doesn't block Send or IsConnected.
                newPort.Open();

                lock (portLock)
                {
                    port = newPort;
                    PortName = name;
                    lastLine.Reset();
                }
                reading = true;
                // Each read thread is bound to its own SerialPort instance, so an old thread never
                // reads from a newer port.
                readThread = new Thread(() => ReadLoop(newPort)) { IsBackground = true };
                readThread.Start();

                // Port se prihvata tek kad sa njega stigne prvo merenje.
                Send("ALOHA");

                // Polls every 100 ms for up to ConnectWaitMs. currentFrame was Empty before Open
                // ran, so only a frame from this port ends the wait.
                Stopwatch waited = Stopwatch.StartNew();
                while (currentFrame == WeightFrame.Empty && waited.ElapsedMilliseconds < ConnectWaitMs) Thread.Sleep(100);
                if (currentFrame == WeightFrame.Empty)
                {
                    Close(false);
                    return false;
                }

                // Schedules are set here, so the supervisor's first periodic TIME comes a minute
                // after this one.
                nextTimeSyncUtc = DateTime.UtcNow.AddMilliseconds(TimeSyncIntervalMs);
                nextKeepAliveUtc = DateTime.UtcNow.AddMilliseconds(KeepAliveIntervalMs);
                Send("TIME " + UnixNow());
                Send("GET CONFIG");
                Send("GET INFO");
                return true;
            }
            catch (Exception)
            {
                Close(false);
                return false;
            }
        }

        // Zatvaranje porta ume da kasni, pa se na njega čeka najviše dve sekunde. BYE se šalje samo na zahtev.
        private static void Close(bool sayBye)
        {
            SerialPort old;
            lock (portLock)
            {
                // The port is detached under the lock first, so Send and IsConnected stop using it
                // before the slow close.
                old = port;
                port = null;
            }

            // Clearing reading ends ReadLoop after its current read returns. Clearing the frame
            // makes IsFrameFresh false and prepares the wait in the next Open.
            reading = false;
            currentFrame = WeightFrame.Empty;
            if (old == null) return;

            if (sayBye && old.IsOpen)
            {
                // The short pause gives the BYE line time to leave before the port closes.
                try { old.Write("BYE\n"); Thread.Sleep(50); }
                catch (Exception) {}
            }

            // Close runs on a pool task with a two-second wait, so a hanging driver can't block
            // the supervisor.
            Task closing = Task.Run(() =>
            {
                try { old.Close(); } catch (Exception) {}
            });
            closing.Wait(2000);

            // The join is skipped when Close runs on the read thread itself, which would otherwise
            // wait on itself.
            if (readThread != null && readThread != Thread.CurrentThread && readThread.IsAlive) readThread.Join(1000);
            readThread = null;
        }

        private static void ReadLoop(SerialPort source)
        {
            // Counts errors other than timeouts in a row; five end the thread, and the silence
            // that follows makes the supervisor close the port.
            int errors = 0;
            while (reading)
            {
                try
                {
                    if (!source.IsOpen) return;
                    // ReadLine blocks up to ReadTimeout; a timeout is ordinary idle time and does
                    // not count as an error.
                    string line = source.ReadLine().Trim();
                    errors = 0;
                    if (line.Length == 0) continue;

                    // Only non-empty lines refresh the link timer.
                    lastLine.Restart();
                    HandleLine(line);
                }
                catch (TimeoutException)
                {
                }
                catch (Exception)
                {
                    if (!reading || !source.IsOpen) return;
                    if (++errors >= 5) return;
                    Thread.Sleep(200);
                }
            }
        }

        private static void HandleLine(string line)
        {
            // Weight-shaped lines, accepted or rejected, stop here and never reach LineReceived.
            if (TryParseWeight(line)) return;

            // Replacing the whole dictionary means readers of Config never see a partly filled
            // map.
            if (line.StartsWith("CFG,")) config = ParseValues(line.Substring(4));
            else if (line.StartsWith("INF,")) deviceInfo = ParseValues(line.Substring(4));
            else if (line.StartsWith("I:NorvaTec"))
            {
                // An identification line gets the same greeting, time and config request as Open,
                // but without GET INFO.
                Send("ALOHA");
                Send("TIME " + UnixNow());
                Send("GET CONFIG");
            }

            // The delegate is copied first so a SendAndWait unsubscribing meanwhile can't null it;
            // exceptions from subscribers are swallowed to keep the read thread alive.
            Action<string> handler = LineReceived;
            if (handler != null)
            {
                try { handler(line); }
                catch (Exception) {}
            }
        }

        // Status merenja se čita iz flag-znakova; linija bez kontrolne sume ili sa pogrešnom se odbacuje.
        private static bool TryParseWeight(string line)
        {
            Match v2 = protocolV2Regex.Match(line);
            if (!v2.Success) return false;
            // Returns true for any line shaped like a weight frame so HandleLine drops it; a frame
            // is stored only when the checksum is present and matches.
            if (!v2.Groups[9].Success) return true;

            int xor = 0;
            // XOR of every character in group 1, compared as two upper-case hex digits with the
            // text after "*".
            foreach (char ch in v2.Groups[1].Value) xor ^= ch;
            if (xor.ToString("X2") != v2.Groups[9].Value) return true;

            string status = v2.Groups[2].Value;
            string flags = v2.Groups[7].Value;
            string weightText = v2.Groups[5].Value;
            decimal magnitude;
            if (!decimal.TryParse(weightText, NumberStyles.Number, CultureInfo.InvariantCulture, out magnitude)) return true;
            // Example: "-0.00" counts as non-negative, so a zero reading never shows a minus sign.
            bool negative = v2.Groups[4].Value == "-" && magnitude != 0m;
            int dot = weightText.IndexOf('.');
            // Reformats with the received number of decimals and drops leading zeros: "0012.50"
            // becomes "12.50".
            weightText = magnitude.ToString("F" + (dot < 0 ? 0 : weightText.Length - dot - 1).ToString(), CultureInfo.InvariantCulture);

            WeightFrame frame = new WeightFrame
            {
                Status = status,
                IsStable = status == "ST",
                IsOverload = status == "OL",
                IsUnderload = status == "UL",
                ActiveRange = flags.Contains("3") ? 3 : (flags.Contains("2") ? 2 : 1),
                IsError = status == "ER",
                IsNet = v2.Groups[3].Value == "NT",
                IsTare = flags.Contains("T"),
                IsPresetTare = flags.Contains("P"),
                IsZero = flags.Contains("Z"),
                IsBelowMin = flags.Contains("M"),
                IsNotCalibrated = flags.Contains("C"),
                IsStartZeroError = flags.Contains("S"),
                IsSettling = flags.Contains("W"),
                IsTempCompError = flags.Contains("K") || flags.Contains("N"),
                IsCalibrationUnlocked = flags.Contains("J"),
                IsAdcFault = flags.Contains("A"),
                IsDataFault = flags.Contains("D"),
                IsNegative = negative,
                Unit = v2.Groups[6].Value.ToLowerInvariant(),
                Weight = negative ? "-" + weightText : weightText
            };
            currentFrame = frame;
            // Written atomically to match the Interlocked.Read in IsFrameFresh.
            Interlocked.Exchange(ref frameTimestamp, Stopwatch.GetTimestamp());
            return true;
        }

        private static long frameTimestamp;

        /// <summary>
        /// Splits "KEY=value;KEY=value" into a case-insensitive map. Parts without a key before "="
        /// are skipped, the first "=" splits, and a repeated key keeps its last value. Example:
        /// "ID=5;G=1.20;F=-" gives ID 5, G 1.20 and F "-".
        /// </summary>
        public static Dictionary<string, string> ParseValues(string payload)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in payload.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0) values[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
            }
            return values;
        }
    }
}
