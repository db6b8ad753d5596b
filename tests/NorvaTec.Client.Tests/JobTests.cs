/*
 * One test for each job of the program, run as a user runs it: the forms are created as the
 * program creates them behind its integrity check, driven through their menus, buttons and keys,
 * and the scale-link jobs talk to the scale stand-in over the virtual cable.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NorvaTec.Client.Tests
{
    /// <summary>
    /// Joins the bench collection shared with RuleTests, so xUnit runs these tests one at a time
    /// against the same virtual cables, scale process and saved settings, never in parallel.
    /// </summary>
    [Collection("bench")]
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Near-black foreground of a lit indicator label; the tests compare indicator colours with
        /// it to tell a lit indicator from a dark one.
        /// </summary>
        private static readonly Color IndicatorOn = Color.FromArgb(25, 25, 25);
        private readonly Bench bench;
        /// <summary>
        /// Set by Open or OpenOffline and closed in Dispose.
        /// </summary>
        private frmMain main;

        public JobTests(Bench bench)
        {
            this.bench = bench;
        }

        // frmMain as Program.Main opens it, with the scale stand-in just powered up, once it shows
        // the weight and takes commands.
        private frmMain Open(string load, string options = "")
        {
            // Scale restarts the scale process with this load and saves its port, so the form
            // created next connects to it without any menu step.
            bench.Scale(load, options);
            main = Ui.Get(() => { frmMain f = new frmMain(); f.Show(); return f; });
            // Both conditions must hold, for up to 15 s: a fresh frame and an enabled Zero button.
            // Each test then starts only once the link carries weight and the form takes commands.
            Ui.WaitFor(() => ScaleLink.IsFrameFresh && Ui.Field<Button>(main, "cmdZero").Enabled, "the weight from the scale stand-in", 15000);
            return main;
        }

        private frmMain OpenOffline()
        {
            // An empty port setting leaves the form with no port to open, for jobs that need no
            // scale.
            AppSettings.Write("port", "");
            return main = Ui.Get(() => { frmMain f = new frmMain(); f.Show(); return f; });
        }

        private static void See(Form form, string control, string text, int ms = 10000)
        {
            // The failure text is built lazily, so a timeout reports what the control really
            // showed at that moment.
            Ui.WaitFor(() => Ui.Field<Control>(form, control).Text.Contains(text),
                () => control + " showing \"" + text + "\", not \"" + Ui.Field<Control>(form, control).Text + "\"", ms);
        }

        private void See(string control, string text, int ms = 10000)
        {
            See(main, control, text, ms);
        }

        // A load typed into the scale stand-in, once the client shows its weight.
        private void Settle(string load, string weight)
        {
            bench.Load(load);
            // Waits on the link's own frame, not on a label, so the next step acts on a weight the
            // client has already taken.
            Ui.WaitFor(() => ScaleLink.CurrentFrame.Weight == weight, "the weight " + weight);
        }

        // Keypad clicks open no dialog, so they run at once, in order with the keys pressed after.
        private void Type(string keys)
        {
            // '.' maps to cmdKeyDot and each digit to cmdKey plus that digit. Any other character
            // names no button.
            foreach (char key in keys) Ui.Do(() => Ui.Field<Button>(main, key == '.' ? "cmdKeyDot" : "cmdKey" + key).PerformClick());
        }

        public void Dispose()
        {
            // Modal dialogs left open by a failed test are closed first, then the main form if it
            // still exists. The next test in the collection then starts without this test's forms.
            Ui.Do(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close();
            });
            if (main != null) Ui.Do(() => { if (!main.IsDisposed) main.Close(); });
        }

        // Program.Main as a launch runs it; returns the message it stops with, once it has returned.
        private static string Launch()
        {
            // Program is looked up by name, because the test reaches it only through reflection.
            Type program = typeof(frmMain).Assembly.GetType("NorvaTec.Client.Program");
            bool returned = false;
            // Main is posted to the UI thread rather than run here. That leaves this thread free
            // to read the message box Main shows, and then to see Main return.
            Ui.Post(() => { Ui.Call(program, "Main"); returned = true; });
            string message = Ui.MessageBoxText();
            Ui.WaitFor(() => returned, "Program.Main returning");
            return message;
        }

        [Fact]
        public void Start_stops_at_the_integrity_check_and_leaves_a_running_copy_alone()
        {
            // Holding the same named mutex makes this process look like a running copy to the
            // first launch.
            using (Mutex running = SingleInstance.Acquire("NorvaTec.Client"))
            {
                Assert.NotNull(running);
                Assert.Equal("NorvaTec.Client je već pokrenut.", Launch());
                // Released before the second launch, which gets past the single-copy check and
                // stops at the integrity check. Its message must also carry AppIdText.
                running.ReleaseMutex();
            }

            string refusal = Launch();
            Assert.Contains("Provera integriteta softvera nije uspela.", refusal);
            Assert.Contains(SoftwareId.AppIdText, refusal);
            // Neither refusal may leave a main or kiosk form open.
            Assert.DoesNotContain(Ui.OpenForms(), f => f is frmMain || f is frmKiosk);
        }

        [Fact]
        public void Kiosk_fills_the_screen_and_hosts_the_main_form_centred()
        {
            // The scale process gives the kiosk's hosted form a port to connect to.
            bench.Scale("0");
            frmKiosk kiosk = Ui.Get(() => { frmKiosk k = new frmKiosk(); k.Show(); return k; });
            Ui.Do(() =>
            {
                // The kiosk must cover the whole screen under the mouse pointer.
                Assert.Equal(Screen.FromPoint(Cursor.Position).Bounds, kiosk.Bounds);
                Panel body = Ui.Field<Panel>(kiosk, "pnlBody");
                frmMain hosted = Ui.Field<frmMain>(kiosk, "main");
                Assert.Same(body, hosted.Parent);
                // Centring uses integer halves. For example, a 600×400 form in a 1024×768 body
                // sits at Left 212 and Top 184.
                Assert.Equal((body.ClientSize.Width - hosted.Width) / 2, hosted.Left);
                Assert.Equal((body.ClientSize.Height - hosted.Height) / 2, hosted.Top);
                Assert.NotNull(Ui.Field<PictureBox>(kiosk, "picIcon").Image);
                Assert.Equal(SoftwareId.AppIdText + "   |   Primer Sistemi - https://primer-sistemi.example",
                    Ui.Field<ToolStripStatusLabel>(kiosk, "lblVersion").Text);
                // Only the date part of the clock is checked, as dd.MM.yyyy, so the passing
                // seconds cannot fail the test.
                Assert.StartsWith(DateTime.Now.ToString("dd.MM.yyyy"), Ui.Field<ToolStripStatusLabel>(kiosk, "lblClock").Text);
            });
            Ui.WaitFor(() => ScaleLink.IsConnected, "the kiosk's link");
            Type resources = typeof(frmMain).Assembly.GetType("NorvaTec.Client.Properties.Resources");
            // Every static resource property found with BindingFlags.NonPublic whose type lives in
            // System.Drawing, such as images and icons, must load to a non-null value.
            foreach (PropertyInfo art in resources.GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType.Namespace == "System.Drawing"))
                Assert.True(art.GetValue(null) != null, art.Name + " loads");

            // Closing the kiosk must also stop the link, which the IsRunning check below confirms.
            Ui.Click(kiosk, "cmdClose");
            Ui.WaitFor(() => kiosk.IsDisposed, "the kiosk closed");
            Assert.False(ScaleLink.IsRunning);
        }

        [Fact]
        public void Link_uses_the_saved_port_and_comes_back_after_the_cable_is_pulled()
        {
            Open("1.5");
            // The status line must carry the port, firmware, checksum and serial number reported
            // by the scale process. Config MX of 15 matches its 15 kg maximum.
            See("lblStatus", "Povezano /dev/ttyUSB9  |  FW 0.9.2 CK 5A3C  |  SN SIM-0001");
            Assert.Equal("15", ScaleLink.Config["MX"]);

            // Unplug kills the cable's socat, so the device node disappears, as when a USB cable
            // is pulled.
            bench.Unplug();
            See("lblStatus", "Veza izgubljena");
            See("lblMessage", "Nema veze sa vagom.");
            See("lblWeight", "------");

            // A second setting is saved before reconnecting. It checks that saving the port on
            // connecting keeps the other keys in the settings file.
            AppSettings.Write("jezik", "sr");
            // One second of slack, so a save stamped in the same second as the plug still counts.
            DateTime plugged = DateTime.Now.AddSeconds(-1);
            bench.Plug();
            // 20 s leaves time for the client's retries to find the recreated port.
            See("lblWeight", "1.500", 20000);
            Ui.WaitFor(() => ScaleLink.State == "Povezano", "the port saved on connecting");
            Assert.True(File.GetLastWriteTime(AppSettings.FilePath) >= plugged, "the port saved again");
            Assert.Equal(Bench.SimPort, AppSettings.Read("port", ""));
            Assert.Equal("sr", AppSettings.Read("jezik", ""));
        }

        [Fact]
        public void Display_shows_weight_unit_indicators_marking_and_state()
        {
            Open("2.5");
            See("lblWeight", "2.500");
            Ui.Do(() =>
            {
                Assert.Equal("kg", Ui.Field<Label>(main, "lblUnit").Text);
                Assert.Equal(IndicatorOn, Ui.Field<Label>(main, "lblStable").ForeColor);
                // Net and zero indicators stay dark for a gross reading off zero.
                Assert.NotEqual(IndicatorOn, Ui.Field<Label>(main, "lblNet").ForeColor);
                Assert.NotEqual(IndicatorOn, Ui.Field<Label>(main, "lblZero").ForeColor);
                // A single-range scale shows no range label.
                Assert.Equal("", Ui.Field<Label>(main, "lblRange").Text);
                Assert.Equal("Klasa III    Max 15kg    Min 40g    e=d=5g", Ui.Field<Label>(main, "lblInfo").Text);
            });

            // 0.02 kg is 20 g, below the 40 g Min in the marking, so the below-Min message must
            // appear.
            bench.Load("0.02");
            See("lblMessage", "Masa je ispod Min.");
            bench.Load("ol");
            See("lblWeight", "OL");
            See("lblMessage", "Preopterećenje! Skinite teret sa vage.");

            // The scale process restarts with two ranges. Refresh makes the client reconnect and
            // read the new configuration.
            bench.Scale("8", "--two-range");
            Ui.Menu(main, "mnuRefresh");
            // 8 kg lies above the first range's 6 kg Max, so the reading is in WR2 and the marking
            // lists both ranges.
            See("lblRange", "WR2", 15000);
            See("lblInfo", "Klasa III    Max 6/15kg    Min 40/100g    e=d=2/5g");
        }

        [Fact]
        public void Communication_menu_stops_starts_refreshes_and_exits()
        {
            Open("1");
            // Stop must blank the weight and leave Start enabled.
            Ui.Menu(main, "mnuStop");
            See("lblStatus", "Komunikacija zaustavljena");
            See("lblWeight", "------");
            Ui.WaitFor(() => Ui.Field<ToolStripMenuItem>(main, "mnuStart").Enabled, "Start enabled");

            Ui.Menu(main, "mnuStart");
            See("lblWeight", "1.000");

            Ui.Menu(main, "mnuRefresh");
            // Refresh must show as the link dropping and coming back, not only as a re-read.
            Ui.WaitFor(() => !ScaleLink.IsConnected, "the link dropped by Refresh");
            Ui.WaitFor(() => ScaleLink.IsConnected, "the link back after Refresh");
            See("lblWeight", "1.000");

            Ui.Menu(main, "mnuExit");
            Ui.WaitFor(() => main.IsDisposed, "the window closed");
            Assert.False(ScaleLink.IsRunning);
        }

        [Fact]
        public void Zero_sets_zero_and_reports_an_unstable_scale()
        {
            Open("0.1");
            // The Z key zeroes the 0.1 kg load and lights the zero indicator.
            Ui.Press(main, Keys.Z);
            See("lblWeight", "0.000");
            Assert.Equal(IndicatorOn, Ui.Get(() => Ui.Field<Label>(main, "lblZero").ForeColor));

            // After zeroing at 0.1 kg, an unstable 0.2 kg load reads 0.100. Zero is then refused
            // with instability as the reason.
            Settle("0.2 u", "0.100");
            Ui.Click(main, "cmdZero");
            See("lblMessage", "Nuliranje nije moguće: vaga nije stabilna.");
        }

        [Fact]
        public void Tare_and_a_typed_preset_tare_are_set_or_refused_with_the_reason()
        {
            Open("2.5");
            // T tares the 2.5 kg load, so the reading becomes 0 net and the net indicator lights.
            Ui.Press(main, Keys.T);
            See("lblWeight", "0.000");
            Assert.Equal(IndicatorOn, Ui.Get(() => Ui.Field<Label>(main, "lblNet").ForeColor));

            // An unstable 3 kg load reads 0.500 net, and the tare refusal names instability.
            Settle("3 u", "0.500");
            Ui.Click(main, "cmdTare");
            See("lblMessage", "Tariranje nije moguće: vaga nije stabilna.");

            // With the load removed, the 2.5 kg tare reads -2.500. Pressing Tare then clears it.
            // The test waits for gross weight and an idle command state before typing.
            Settle("0", "-2.500");
            Ui.Click(main, "cmdTare");
            Ui.WaitFor(() => !ScaleLink.CurrentFrame.IsNet && !Ui.Field<bool>(main, "commandBusy"), "the tare cleared");
            // 1.25 typed on the keypad becomes a preset tare, so with nothing on the scale the
            // reading is -1.250.
            Type("1.25");
            Ui.Click(main, "cmdTare");
            See("lblPresetTare", "1.250 kg PT");
            See("lblWeight", "-1.250");

            // 0.001 kg is not a multiple of the 5 g division, so the refusal gives that reason.
            Type("0.001");
            Ui.Click(main, "cmdTare");
            See("lblMessage", "Tara nije prihvaćena: vrednost mora biti deljiva sa podeokom d.");
        }

        [Fact]
        public void Keypad_and_keyboard_enter_and_clear_a_preset_tare_and_keys_flash()
        {
            OpenOffline();
            Button one = Ui.Field<Button>(main, "cmdKey1");
            Color color = Ui.Get(() => one.BackColor);
            // The colour is read in the same UI call as the key press, so the test sees the flash
            // before it ends.
            Assert.NotEqual(color, Ui.Get(() =>
            {
                Ui.Press(main, Keys.D1, '1');
                return one.BackColor;
            }));
            Ui.WaitFor(() => one.BackColor == color, "the key's flash ending");

            // The comma is taken as the decimal point after the 1 pressed above, so the entry
            // shows 1.5 with an underscore cursor.
            Ui.Press(main, Keys.Oemcomma, ',');
            Ui.Press(main, Keys.NumPad5, '5');
            See("lblPresetTare", "PT: 1.5_ kg");
            Ui.Press(main, Keys.Escape, (char)27);
            Ui.WaitFor(() => Ui.Field<Label>(main, "lblPresetTare").Text == "", "Esc clearing the entry");

            // The next steps check the three ways to clear an entry: Escape above, Backspace on a
            // single digit, and the C button.
            Type("7");
            See("lblPresetTare", "PT: 7_ kg");
            Ui.Press(main, Keys.Back, '\b');
            Ui.WaitFor(() => Ui.Field<Label>(main, "lblPresetTare").Text == "", "Backspace clearing the entry");
            Type("8");
            Ui.Click(main, "cmdKeyClear");
            Ui.WaitFor(() => Ui.Field<Label>(main, "lblPresetTare").Text == "", "C clearing the entry");
        }

        [Fact]
        public void Print_saves_the_weighing_and_prints_its_ticket()
        {
            Open("3");
            // Typing 1 and then pressing T sets a 1 kg preset tare instead of taring the load.
            Type("1");
            Ui.Press(main, Keys.T);
            See("lblPresetTare", "1.000 kg PT");
            // One second back, so a PDF stamped in the same second as the print still counts.
            DateTime since = DateTime.Now.AddSeconds(-1);

            // P saves the weighing and prints it; the message carries the new record number, 1.
            Ui.Press(main, Keys.P);
            See("lblMessage", "Odštampano. Broj merenja: 1");

            string ticket = Ticket(since);
            Assert.Matches(new Regex(@"Broj merenja:\s+1\s"), ticket);
            Assert.Matches(new Regex(@"Tara:\s+1\.000 kg PT"), ticket);
            // 3 kg gross minus the 1 kg preset tare gives 2 kg net on the ticket.
            Assert.Matches(new Regex(@"Neto:\s+2\.000 kg"), ticket);
            Assert.Contains("Klasa III", ticket);
        }

        // The text of the first ticket that the PDF printer wrote after the given time.
        private static string Ticket(DateTime since)
        {
            // The two folders where a PDF printer may write: PDF under the user's home, and the
            // anonymous cups-pdf spool.
            string[] folders = { Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"), "/var/spool/cups-pdf/ANONYMOUS" };
            string pdf = null;
            Stopwatch waited = Stopwatch.StartNew();
            while (pdf == null && waited.ElapsedMilliseconds < 20000)
            {
                Thread.Sleep(200);
                // Only files written since the given time that already hold bytes count. The loop
                // polls every 200 ms for up to 20 s.
                pdf = folders.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.pdf"))
                    .FirstOrDefault(f => File.GetLastWriteTime(f) >= since && new FileInfo(f).Length > 0);
            }
            Assert.True(pdf != null, "no ticket PDF from the printer");
            // The extra wait lets the printer finish a file that already has some bytes but may
            // not be complete.
            Thread.Sleep(500);
            // pdftotext -layout keeps the ticket's columns and writes the text to standard output,
            // where the \s+ patterns in the test match it.
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = text.StandardOutput.ReadToEnd();
            text.WaitForExit();
            return output;
        }

        [Fact]
        public void Mplus_saves_without_printing_and_warns_as_the_alibi_memory_fills()
        {
            // --capacity 10 makes the alibi memory hold ten records, so a tenth free is a single
            // record.
            Open("2", "--capacity 10");
            for (int id = 1; id <= 9; id++)
            {
                // Odd ids use F9 and even ids use M, so both keys are checked to save without
                // printing.
                Ui.Press(main, id % 2 == 0 ? Keys.M : Keys.F9);
                See("lblMessage", "Sačuvano u alibi memoriju. Broj merenja: " + id);
                // The loop waits until no command is busy and M+ is enabled, so no key press is
                // lost while a save is running.
                Ui.WaitFor(() => !Ui.Field<bool>(main, "commandBusy") && Ui.Field<Button>(main, "cmdMplus").Enabled, "M+ ready again");
            }
            // After nine saves, one slot is left, and the warning must say so.
            See("lblMessage", "Broj merenja: 9  Alibi memorija: još 1 merenja do prepisivanja najstarijih.");

            // The tenth save fills the memory. A message box warns first, then the save still
            // completes with id 10.
            Ui.Press(main, Keys.M);
            Assert.Equal("Alibi memorija je puna - najstarija merenja se prepisuju. Pozovite servis radi arhiviranja.", Ui.MessageBoxText());
            See("lblMessage", "Sačuvano u alibi memoriju. Broj merenja: 10");
        }

        [Fact]
        public void Alibi_dialog_reads_a_saved_record_back_verified_and_needs_a_scale()
        {
            Open("4.2");
            // M saves the 4.2 kg reading as record 1.
            Ui.Press(main, Keys.M);
            See("lblMessage", "Broj merenja: 1");

            Ui.Menu(main, "mnuAlibi");
            frmAlibi alibi = Ui.WaitForm<frmAlibi>();
            // The default capacity is 100, with one record used after the save above.
            See(alibi, "lblInfo", "Kapacitet: 100    Zauzeto: 1    Slobodno: 99");
            Ui.Do(() => Ui.Field<TextBox>(alibi, "txtId").Text = "1");
            Ui.Click(alibi, "cmdShow");
            // Record 1 must come back verified, with a gross weight of 4.200.
            See(alibi, "txtRecord", "Zapis je ispravan");
            Assert.Matches(new Regex(@"Bruto:\s+4\.200"), Ui.Text(alibi, "txtRecord"));

            // Id 7 was never saved and "x" is not an integer. Each case gets its own text in the
            // record box.
            Ui.Do(() => Ui.Field<TextBox>(alibi, "txtId").Text = "7");
            Ui.Click(alibi, "cmdShow");
            See(alibi, "txtRecord", "Merenje broj 7 ne postoji ili je prepisano novijim merenjima.");
            Ui.Do(() => Ui.Field<TextBox>(alibi, "txtId").Text = "x");
            Ui.Click(alibi, "cmdShow");
            See(alibi, "txtRecord", "Upišite broj merenja (ceo broj).");
            Ui.Close(alibi);

            // With the link stopped, the alibi menu shows a message box instead of the dialog.
            Ui.Menu(main, "mnuStop");
            Ui.WaitFor(() => !ScaleLink.IsConnected, "the link stopped");
            Ui.Menu(main, "mnuAlibi");
            Assert.Equal("Vaga nije povezana.", Ui.MessageBoxText());
        }

        [Fact]
        public void Nameplate_shows_the_scales_markings_and_copies_them()
        {
            Open("0");
            Ui.Menu(main, "mnuMarkings");
            frmMarkings plate = Ui.WaitForm<frmMarkings>();
            See(plate, "lblStatus", "Podaci su očitani sa vage.");
            Assert.Equal("NorvaTec Gen1", Ui.Text(plate, "lblTitle"));

            // Copy puts rows of three tab-separated fields on the clipboard, and the test checks
            // three of those rows.
            Ui.Click(plate, "cmdCopy");
            string copied = null;
            // The clipboard is polled, because the copied text may arrive after the click.
            Ui.WaitFor(() => (copied = Clipboard.GetText()).Contains("Serijski broj\tSIM-0001\t7.1.2 D"), "the markings on the clipboard");
            Assert.Contains("Max\t15kg\t7.1.1 B", copied);
            Assert.Contains("Brojač kalibracija (CC)\t3\t4.1.2.4", copied);
        }

        [Fact]
        public void Manual_opens_with_its_embedded_page_whose_contents_links_find_their_sections()
        {
            OpenOffline();
            Ui.Menu(main, "mnuManual");
            frmManual manual = Ui.WaitForm<frmManual>();

            string html;
            // The page is read from the assembly's embedded resource rather than from the form.
            using (Stream stream = typeof(frmManual).Assembly.GetManifestResourceStream("NorvaTec.Client.Manual.html"))
            using (StreamReader reader = new StreamReader(stream)) html = reader.ReadToEnd();
            // Each in-page target found by href="#..." must also appear as an id, so no contents
            // link points nowhere.
            string[] links = Regex.Matches(html, "href=\"#([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.NotEmpty(links);
            foreach (string link in links) Assert.Contains("id=\"" + link + "\"", html);
            // The PDF manual must also be deployed beside the test binaries.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NorvaTec_Gen1_Korisnicko_uputstvo.pdf")));
            Ui.Close(manual);
        }

        [Fact]
        public void About_shows_the_program_and_its_identification()
        {
            OpenOffline();
            Ui.Menu(main, "mnuAbout");
            frmAbout about = Ui.WaitForm<frmAbout>();
            Assert.Equal(SoftwareId.AppIdText, Ui.Text(about, "lblVersion"));
            Assert.NotNull(Ui.Get(() => Ui.Field<PictureBox>(about, "picLogo").Image));
            Ui.Click(about, "cmdOk");
            // OK must hide the form; the test checks visibility, not disposal.
            Ui.WaitFor(() => !about.Visible, "About closed by OK");
        }

        [Fact]
        public void Usb_driver_menu_runs_the_installer_or_reports_it_missing()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "drivers", "usb");
            // The drivers/usb folder is removed first, so the menu finds no installer.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            OpenOffline();
            Ui.Menu(main, "mnuUsbDriver");
            Assert.StartsWith("Instaler USB drajvera nije pronađen:", Ui.MessageBoxText());

            Directory.CreateDirectory(folder);
            // The built installer is copied to the place the menu looks in.
            File.Copy(Path.Combine(Bench.Root, "stubs", "UsbDriverSetup", "bin", "Debug", "net48", "FTDI232RL_Setup.exe"), Path.Combine(folder, "FTDI232RL_Setup.exe"));
            try
            {
                Ui.Menu(main, "mnuUsbDriver");
                // The test does not rely on the menu waiting; it detects the installer by its
                // running process.
                Ui.WaitFor(() => Installers().Length > 0, "the installer running");
            }
            finally
            {
                // The kill happens in finally, so a failed wait leaves no installer window open.
                // The folder is then removed for later tests.
                foreach (string pid in Installers()) Process.GetProcessById(int.Parse(pid)).Kill();
                Directory.Delete(folder, true);
            }
        }

        private static string[] Installers()
        {
            // pgrep -f matches the whole command line, so it also finds the installer when it runs
            // as an argument of a host process such as mono. Each output line is one process id.
            Process pgrep = Process.Start(new ProcessStartInfo("pgrep", "-f FTDI232RL_Setup.exe") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = pgrep.StandardOutput.ReadToEnd();
            pgrep.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
