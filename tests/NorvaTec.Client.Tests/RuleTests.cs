/*
 * The rules and error paths the jobs rest on: the marking line, config.ini, the alibi replies and
 * their checksums, the weight frames' checksum and the link's own traffic, refusal reasons, the
 * keypad's entry, the integrity check and a print with no printer. Replies that no sound scale
 * gives come from the scripted line (Peer).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace NorvaTec.Client.Tests
{
    /// <summary>
    /// Same bench collection as JobTests, so the link, cables and settings are never used by two
    /// tests at once.
    /// </summary>
    [Collection("bench")]
    public class RuleTests : IDisposable
    {
        private readonly Bench bench;

        public RuleTests(Bench bench)
        {
            this.bench = bench;
        }

        /// <summary>
        /// Points the saved port at the scripted line and starts the link directly, with no form.
        /// It returns once the link has a fresh frame: the stable 1 kg that UsePeer sets.
        /// </summary>
        private Peer Linked()
        {
            Peer peer = bench.UsePeer();
            ScaleLink.Start();
            Ui.WaitFor(() => ScaleLink.IsConnected && ScaleLink.IsFrameFresh, "the link to the scripted line");
            return peer;
        }

        public void Dispose()
        {
            // Each test ends by stopping the link, so the next test starts from a stopped state.
            ScaleLink.Stop();
        }

        [Fact]
        public void Marking_joins_ranges_in_grams_below_a_kilogram_and_stops_at_an_incomplete_range()
        {
            Dictionary<string, string> cfg = new Dictionary<string, string>
            {
                { "CL", "2" }, { "MN", "0.02" }, { "RG", "3" }, { "MX", "0.6" }, { "D", "0.001" }, { "M2", "3" }, { "D2", "0.002" }, { "M3", "6" }
            };
            // The first Max, 0.6 kg, is below a kilogram, so every range is written in grams: 0.6
            // kg and 3 kg become 600/3000g. RG asks for three ranges, but M3 has no D3, so only
            // two are listed.
            Assert.Equal("Klasa II    Max 600/3000g    Min 20/40g    e=d=1/2g", Metrology.Describe(cfg));

            Dictionary<string, string> oneRange = new Dictionary<string, string> { { "CL", "5" }, { "MN", "0.04" }, { "MX", "15" }, { "D", "0.005" } };
            // Class 5 gets no class label in this line. Removing MN then leaves an incomplete
            // marking, which gives an empty string.
            Assert.Equal("Max 15kg    Min 40g    e=d=5g", Metrology.Describe(oneRange));
            oneRange.Remove("MN");
            Assert.Equal("", Metrology.Describe(oneRange));
        }

        [Fact]
        public void Fullscreen_takes_yes_and_no_words_and_falls_back_to_true()
        {
            try
            {
                // With no config file, the setting is fullscreen.
                File.Delete(AppConfig.FilePath);
                Assert.True(AppConfig.Fullscreen);
                // A section header, a comment line, a key with spaces and the value Ne parse to
                // false. The next write spells the key Fullscreen, so the key matches regardless
                // of case.
                File.WriteAllText(AppConfig.FilePath, "[prikaz]\n; kiosk\nfullscreen = Ne\n");
                Assert.False(AppConfig.Fullscreen);
                // An unrecognised value falls back to true.
                File.WriteAllText(AppConfig.FilePath, "Fullscreen=maybe\n");
                Assert.True(AppConfig.Fullscreen);
            }
            finally
            {
                // The file is deleted in finally, so other tests see no config.
                File.Delete(AppConfig.FilePath);
            }
        }

        [Fact]
        public async Task Alibi_refuses_a_wrong_checksum_or_id_and_explains_error_replies()
        {
            Peer peer = Linked();
            const string record = "ID=7;G=1.000;T=0.000;N=1.000;U=kg;F=-;TS=1;CC=3;GC=7;AV=2;CR=00000000";
            // SaveAsync checks the returned record's CR against its fields. This record fails that
            // check, so the save is refused and the message names ID 7.
            peer.Replies["ALIBI SAVE"] = "AL,OK," + record;
            Assert.Equal("Kontrolna suma zapisa ID 7 se ne slaže. Merenje nije odštampano.", (await Alibi.SaveAsync()).Error);
            // The error code U is explained in words rather than passed through.
            peer.Replies["ALIBI SAVE"] = "AL,E,U";
            Assert.Equal("Vaga nije stabilna. Sačekajte da se teret smiri.", (await Alibi.SaveAsync()).Error);

            // GetAsync(8) receives a record whose ID is 7 and rejects the reply as malformed.
            // Asked for 7, the same reply comes back as a record, with CrcMatches false and,
            // because of V=0, DeviceValid false.
            peer.Replies["ALIBI GET"] = "ALR," + record + ";V=0";
            Assert.Equal("Odgovor vage nije ispravan.", (await Alibi.GetAsync(8)).Error);
            AlibiRecord read = (await Alibi.GetAsync(7)).Record;
            Assert.False(read.CrcMatches);
            Assert.False(read.DeviceValid);

            // LCK on both GET and INFO is explained as service mode. An INFO error carries no
            // memory warning.
            peer.Replies["ALIBI GET"] = "ALR,E,LCK";
            Assert.Contains("servisnom režimu", (await Alibi.GetAsync(7)).Error);
            peer.Replies["ALIBI INFO"] = "ALI,E,LCK";
            AlibiInfo info = await Alibi.GetInfoAsync();
            Assert.Contains("servisnom režimu", info.Error);
            Assert.Null(info.Warning);
            // An unknown code such as Q is quoted inside the general message.
            Assert.Equal("Vaga nije sačuvala merenje (Q).", Alibi.DescribeError("Q"));
        }

        [Fact]
        public void Alibi_memory_warns_at_a_tenth_free_and_when_full()
        {
            // 899 of 1000 used leaves 101 free, more than a tenth, so there is no warning. 900
            // used leaves exactly 100, a tenth, which warns. Ids 501 to 1500 are 1000 records, the
            // full capacity.
            Assert.Null(new AlibiInfo { Capacity = 1000, FirstId = 1, LastId = 899 }.Warning);
            Assert.Equal("Alibi memorija: još 100 merenja do prepisivanja najstarijih. Pozovite servis radi arhiviranja.",
                new AlibiInfo { Capacity = 1000, FirstId = 1, LastId = 900 }.Warning);
            AlibiInfo full = new AlibiInfo { Capacity = 1000, FirstId = 501, LastId = 1500 };
            Assert.True(full.IsFull);
            Assert.StartsWith("Alibi memorija je puna", full.Warning);
        }

        [Fact]
        public void Link_drops_weight_frames_with_a_wrong_or_missing_checksum()
        {
            Peer peer = Linked();
            string good = Peer.Checksummed("ST,GS,+5.000,kg,-");
            int sum = Convert.ToInt32(good.Substring(good.Length - 2), 16);
            // sum ^ 1 flips the lowest bit of the checksum, for example 3A to 3B, so the frame is
            // wrong only in its checksum. The next frame has no checksum at all.
            peer.Frame = good.Substring(0, good.Length - 2) + (sum ^ 1).ToString("X2");
            Thread.Sleep(600);
            peer.Frame = "ST,GS,+5.000,kg,-";
            Thread.Sleep(600);
            // Each bad frame streams for 600 ms, several frames at ten a second. The weight must
            // stay at the 1 kg taken before them.
            Assert.Equal("1.000", ScaleLink.CurrentFrame.Weight);

            peer.Frame = good;
            Ui.WaitFor(() => ScaleLink.CurrentFrame.Weight == "5.000", "the checksummed frame taken");
        }

        [Fact]
        public void Link_greets_and_asks_then_pings_and_greets_a_scale_that_powers_up()
        {
            Peer peer = Linked();
            Ui.WaitFor(() => { lock (peer.Received) return peer.Received.Contains("PING"); }, "a PING", 4000);
            string[] sent;
            lock (peer.Received) sent = peer.Received.ToArray();
            // After connecting, the link sends ALOHA, then TIME with Unix seconds no more than ten
            // seconds old, then GET CONFIG, GET INFO and PING, in that order.
            Assert.Equal("ALOHA", sent[0]);
            Assert.StartsWith("TIME ", sent[1]);
            Assert.InRange(long.Parse(sent[1].Substring(5)), (long)ScaleLink.UnixNow() - 10, ScaleLink.UnixNow());
            Assert.Equal(new[] { "GET CONFIG", "GET INFO", "PING" }, sent.Skip(2).Take(3));

            lock (peer.Received) peer.Received.Clear();
            // An I: line from the scale makes the link greet it again from ALOHA. PINGs are
            // filtered out, because they may interleave with the greeting.
            peer.Send("I:NorvaTec Gen1 FW 0.9.2");
            Ui.WaitFor(() => { lock (peer.Received) return peer.Received.Contains("GET CONFIG"); }, "the greeting answered");
            lock (peer.Received) sent = peer.Received.Where(line => line != "PING").ToArray();
            Assert.Equal("ALOHA", sent[0]);
            Assert.StartsWith("TIME ", sent[1]);
            Assert.Equal("GET CONFIG", sent[2]);
        }

        [Fact]
        public void Link_counts_as_lost_after_five_seconds_of_silence()
        {
            Peer peer = Linked();
            // A null Frame stops the stream, so the line goes silent. At 4 s the link must still
            // count as connected; within the next 4 s it must count as lost.
            peer.Frame = null;
            Thread.Sleep(4000);
            Assert.True(ScaleLink.IsConnected);
            Ui.WaitFor(() => !ScaleLink.IsConnected, "the link lost", 4000);
        }

        [Fact]
        public async Task Link_stopped_while_connecting_stays_stopped()
        {
            Peer peer = bench.UsePeer();
            // With no frames, the link stays in its connecting state.
            peer.Frame = null;
            ScaleLink.Start();
            Ui.WaitFor(() => ScaleLink.State == "Povezivanje", "the port being opened");
            // Stop runs on another thread while the link is connecting, and frames resume at once.
            // This checks that a frame arriving during the stop does not reconnect the link.
            Task stopping = Task.Run(() => ScaleLink.Stop());
            peer.Frame = Peer.Checksummed("ST,GS,+1.000,kg,-");
            await stopping;
            // 6 s is longer than the 5 s silence window, so any late connection would show.
            Thread.Sleep(6000);
            Assert.False(ScaleLink.IsConnected);
            Assert.Equal("Komunikacija zaustavljena", ScaleLink.State);
        }

        [Fact]
        public void Refusals_name_their_reason_and_pass_unknown_codes_through()
        {
            // DescribeReason is called by name through Ui.Call. Known codes map to words, while an
            // unknown code such as E:TARE,Q comes back unchanged.
            Assert.Equal("vrednost mora biti deljiva sa podeokom d.", Ui.Call(typeof(frmMain), "DescribeReason", "E:PT,D"));
            Assert.Equal("aktivna je tara.", Ui.Call(typeof(frmMain), "DescribeReason", "E:ZERO,T"));
            Assert.Equal("E:TARE,Q", Ui.Call(typeof(frmMain), "DescribeReason", "E:TARE,Q"));
        }

        [Fact]
        public void Keypad_entry_keeps_one_dot_a_leading_zero_the_decimals_and_eight_characters()
        {
            // An empty port keeps the form offline, so only key handling is tested.
            AppSettings.Write("port", "");
            frmMain main = Ui.Get(() => { frmMain f = new frmMain(); f.Show(); return f; });
            try
            {
                // Keys.None with a character drives the typed-character path. ".1.2345" becomes
                // 0.123: a leading zero is added, the second dot is dropped, and decimals past the
                // third are dropped.
                foreach (char key in ".1.2345") Ui.Press(main, Keys.None, key);
                Assert.Equal("0.123", Ui.Get(() => Ui.Field<string>(main, "tareEntry")));
                Ui.Press(main, Keys.Escape, (char)27);
                // Nine digits are cut to eight characters.
                foreach (char key in "123456789") Ui.Press(main, Keys.None, key);
                Assert.Equal("12345678", Ui.Get(() => Ui.Field<string>(main, "tareEntry")));
            }
            finally
            {
                Ui.Close(main);
            }
        }

        [Fact]
        public void Integrity_check_refuses_a_missing_or_wrong_signature()
        {
            try
            {
                // A missing signature file and one holding a 64-character signature that is not
                // the right one must both fail.
                File.Delete(SoftwareId.SigPath);
                Assert.False(SoftwareId.IsAuthentic());
                File.WriteAllText(SoftwareId.SigPath, new string('0', 64));
                Assert.False(SoftwareId.IsAuthentic());
            }
            finally
            {
                // The signature file is deleted in finally, so later tests see none.
                File.Delete(SoftwareId.SigPath);
            }
            // AppIdText must read: name, version 1.0.0, two spaces, CK, then eight uppercase hex
            // digits.
            Assert.Matches("^NorvaTec.Client 1\\.0\\.0  CK [0-9A-F]{8}$", SoftwareId.AppIdText);
        }

        [Fact]
        public void Ticket_marks_a_copy_leaves_out_tare_without_one_and_reports_a_missing_printer()
        {
            // A record with no tare yields no Tara or Neto lines. The copy flag adds KOPIJA as the
            // last line, right after the CR line.
            List<string> ticket = TicketPrinter.BuildLines(new AlibiRecord { Id = 4, Gross = "2.000", Unit = "kg", Crc = "0A0B0C0D" }, "", true);
            Assert.DoesNotContain(ticket, line => line.StartsWith("Tara") || line.StartsWith("Neto"));
            Assert.Equal(new[] { "CR 0A0B0C0D", "*** KOPIJA ***" }, ticket.Skip(ticket.Count - 2));

            // Printing looks its printers up once per domain and its CUPS server once per thread.
            string error = null;
            // CUPS_SERVER points at a socket that does not exist, so the lookup finds no printer.
            // It is cleared in finally for later tests.
            Environment.SetEnvironmentVariable("CUPS_SERVER", "/nonexistent/cups.sock");
            try
            {
                // A new thread and a new AppDomain ensure that printer lookups made by earlier
                // prints are not reused.
                Thread thread = new Thread(() =>
                {
                    AppDomain domain = AppDomain.CreateDomain("no printer", null, AppDomain.CurrentDomain.SetupInformation);
                    // NoPrinter derives from MarshalByRefObject, so Print runs inside the new
                    // domain and only the resulting string crosses back.
                    error = ((NoPrinter)domain.CreateInstanceAndUnwrap(typeof(NoPrinter).Assembly.FullName, typeof(NoPrinter).FullName)).Print();
                    // Unloading drops the domain together with the printer state it looked up.
                    AppDomain.Unload(domain);
                });
                thread.Start();
                thread.Join();
            }
            finally
            {
                Environment.SetEnvironmentVariable("CUPS_SERVER", null);
            }
            Assert.Equal("Štampač nije pronađen.", error);
        }

        /// <summary>
        /// Used only to run TicketPrinter.Print inside another AppDomain.
        /// </summary>
        public class NoPrinter : MarshalByRefObject
        {
            public string Print()
            {
                return TicketPrinter.Print(new List<string> { "NorvaTec" });
            }
        }
    }
}
