using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace NorvaTec.Client
{
    public class frmMain : Form
    {
        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuCommunication;
        private System.Windows.Forms.ToolStripMenuItem mnuStart;
        private System.Windows.Forms.ToolStripMenuItem mnuStop;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuRefresh;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuUsbDriver;
        private System.Windows.Forms.ToolStripSeparator mnuSeparatorExit;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuMarkings;
        private System.Windows.Forms.ToolStripMenuItem mnuAlibi;
        private System.Windows.Forms.ToolStripSeparator mnuSeparatorHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuManual;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.ToolStripMenuItem mnuLanguage;
        private System.Windows.Forms.ToolStripMenuItem mnuLanguageSr;
        private System.Windows.Forms.ToolStripMenuItem mnuLanguageEn;
        private System.Windows.Forms.ToolStripMenuItem mnuLanguageDe;
        private System.Windows.Forms.ToolStripMenuItem mnuLanguageIt;
        private System.Windows.Forms.ToolStripMenuItem mnuLanguageSl;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblSoftware;
        private System.Windows.Forms.Label lblClock;
        private System.Windows.Forms.Panel pnlDisplay;
        private static readonly Color IndicatorOn = Color.FromArgb(25, 25, 25);
        private static readonly Color IndicatorOff = Color.FromArgb(205, 205, 205);
        private System.Windows.Forms.Label lblStable;
        private System.Windows.Forms.Label lblNet;
        private System.Windows.Forms.Label lblPresetTare;
        private System.Windows.Forms.Label lblZero;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Label lblWeight;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button cmdZero;
        private System.Windows.Forms.Button cmdTare;
        private System.Windows.Forms.Button cmdPrint;
        private System.Windows.Forms.Button cmdMplus;
        private string presetTare;
        private System.Windows.Forms.Button cmdKey1;
        private System.Windows.Forms.Button cmdKey2;
        private System.Windows.Forms.Button cmdKey3;
        private System.Windows.Forms.Button cmdKey4;
        private System.Windows.Forms.Button cmdKey5;
        private System.Windows.Forms.Button cmdKey6;
        private System.Windows.Forms.Button cmdKey7;
        private System.Windows.Forms.Button cmdKey8;
        private System.Windows.Forms.Button cmdKey9;
        private System.Windows.Forms.Button cmdKeyDot;
        private System.Windows.Forms.Button cmdKey0;
        private System.Windows.Forms.Button cmdKeyClear;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblUseRestriction;
        private System.Windows.Forms.Label lblLogo;
        private System.Windows.Forms.Label lblLogoSub;
        private System.Windows.Forms.Timer tmrUi;

        private const int MaxEntryLength = 8;
        private const int MessageMs = 4000;

        private string tareEntry = "";
        private string message = "";
        private DateTime messageUntil = DateTime.MinValue;
        private bool commandBusy;
        private bool linkChanging;
        private bool alibiFullWarned;
        private Button flashedKey;
        private Color flashedColor;
        private System.Windows.Forms.ToolTip tipMain;
        private System.Windows.Forms.Timer tmrKeyFlash;
        private System.ComponentModel.IContainer components = null;

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = "NorvaTec.Client";
            lblSoftware.Text = SoftwareId.AppIdText;

            ScaleLink.Start();
            tmrUi.Start();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopLink();
        }

        public void StopLink()
        {
            tmrUi.Stop();
            ScaleLink.Stop();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Form f = TopLevelControl as Form;
            (f ?? this).Close();
        }

        private void tmrUi_Tick(object sender, EventArgs e)
        {
            bool connected = ScaleLink.IsConnected;
            bool flowing = connected && ScaleLink.IsContinuousOutput && ScaleLink.IsFrameFresh;
            WeightFrame f = flowing ? ScaleLink.CurrentFrame : WeightFrame.Empty;

            lblWeight.Text = flowing ? f.DisplayText : "------";
            lblWeight.ForeColor = flowing ? Color.Black : Color.Gray;

            string unit = flowing && f.Unit.Length > 0 ? f.Unit : UnitFromConfig();
            lblUnit.Text = flowing && f.IsStable ? unit : "";

            SetIndicator(lblStable, flowing && f.IsStable);
            SetIndicator(lblNet, flowing && f.IsNet);
            SetIndicator(lblZero, flowing && f.IsZero);

            // Ručna tara važi dok vaga tako kaže; nestaje kad nestane tara.
            if (flowing && !f.IsPresetTare) presetTare = null;

            lblPresetTare.Text = tareEntry.Length > 0
                ? "PT: " + tareEntry + "_ " + unit
                : flowing && f.IsPresetTare
                    ? (presetTare != null ? FormatTare(presetTare) + " " + unit + " PT" : "PT")
                    : "";

            lblRange.Text = flowing && Metrology.Ranges(ScaleLink.Config).Count > 1
                ? "WR" + f.ActiveRange.ToString()
                : "";

            string info = Metrology.Describe(ScaleLink.Config);
            lblInfo.Text = info.Length > 0 ? info : "Max --    Min --    e=d=--";

            lblStatus.Text = StatusText(connected);

            lblClock.Visible = TopLevel;
            if (TopLevel) lblClock.Text = DateTime.Now.ToString("dd.MM.yyyy  HH:mm:ss");

            if (DateTime.Now < messageUntil) lblMessage.Text = message;
            else lblMessage.Text = StateMessage(connected, flowing, f);

            bool ready = flowing && !commandBusy;
            cmdZero.Enabled = ready;
            cmdTare.Enabled = ready;
            cmdPrint.Enabled = ready;
            cmdMplus.Enabled = ready;
            mnuStart.Enabled = !ScaleLink.IsRunning && !linkChanging;
            mnuStop.Enabled = ScaleLink.IsRunning && !linkChanging;
            mnuRefresh.Enabled = !linkChanging;
        }

        // Zaustavljanje veze ide u pozadinu; Start/Stop/Refresh su zaključani dok traje.
        private async void mnuStart_Click(object sender, EventArgs e)
        {
            await ChangeLink(false, true);
        }

        private async void mnuStop_Click(object sender, EventArgs e)
        {
            await ChangeLink(true, false);
        }

        private async void mnuRefresh_Click(object sender, EventArgs e)
        {
            await ChangeLink(true, true);
        }

        private async System.Threading.Tasks.Task ChangeLink(bool stop, bool start)
        {
            linkChanging = true;
            try
            {
                if (stop) await System.Threading.Tasks.Task.Run(() => ScaleLink.Stop());
                if (start) ScaleLink.Start();
            }
            finally { linkChanging = false; }
        }

        private void mnuUsbDriver_Click(object sender, EventArgs e)
        {
            string installer = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "drivers", "usb", "FTDI232RL_Setup.exe");
            if (!System.IO.File.Exists(installer))
            {
                MessageBox.Show(this, "Instaler USB drajvera nije pronađen:\n" + installer,
                    "USB Driver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Instaler čeka korisnika dok ga ne zatvori: forma koja je uvek na vrhu
            //  bi ga sakrila iza sebe.
            Form window = TopLevelControl as Form;
            bool wasTop = window != null && window.TopMost;
            if (wasTop) window.TopMost = false;

            try
            {
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = installer,
                    UseShellExecute = true,
                    Verb = "runas"
                });

                if (wasTop && p != null)
                {
                    p.EnableRaisingEvents = true;
                    p.Exited += delegate
                    {
                        window.BeginInvoke((Action)(() => window.TopMost = true));
                        p.Dispose();
                    };
                    return;
                }
                if (p != null) p.Dispose();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show(this, "Instalacija USB drajvera je otkazana.",
                    "USB Driver", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (wasTop) window.TopMost = true;
        }

        private void mnuManual_Click(object sender, EventArgs e)
        {
            using (frmManual f = new frmManual())
            {
                f.ShowDialog(this);
            }
        }

        private void mnuMarkings_Click(object sender, EventArgs e)
        {
            using (frmMarkings dlg = new frmMarkings()) { dlg.ShowDialog(this); }
        }

        private void mnuAlibi_Click(object sender, EventArgs e)
        {
            if (!ScaleLink.IsConnected)
            {
                MessageBox.Show(this, "Vaga nije povezana.", "Alibi memorija",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (frmAlibi f = new frmAlibi()) { f.ShowDialog(this); }
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            using (frmAbout f = new frmAbout())
            {
                f.ShowDialog(this);
            }
        }

        private static void SetIndicator(Label label, bool on)
        {
            label.ForeColor = on ? IndicatorOn : IndicatorOff;
        }

        private static string UnitFromConfig()
        {
            string unit;
            return ScaleLink.Config.TryGetValue("U", out unit) && unit.Length > 0 ? unit : "kg";
        }

        private static string StatusText(bool connected)
        {
            if (!connected) return ScaleLink.State;

            IReadOnlyDictionary<string, string> info = ScaleLink.DeviceInfo;

            string fw;
            string firmware = info.TryGetValue("FW", out fw) ? "  |  FW " + fw : "";

            string ck;
            string checksum = info.TryGetValue("CK", out ck) ? " CK " + ck : "";

            string sn;
            string serial = info.TryGetValue("SN", out sn) ? "  |  SN " + sn : "";

            return "Povezano " + ScaleLink.PortName + firmware + checksum + serial;
        }

        private static string StateMessage(bool connected, bool hasFrame, WeightFrame frame)
        {
            if (!connected) return "Nema veze sa vagom.";
            if (!ScaleLink.IsContinuousOutput) return "Vaga nije podešena za neprekidan prikaz mase (OM). Pozovite servis.";
            if (!hasFrame) return "Vaga ne šalje masu.";

            if (frame.IsAdcFault || frame.IsDataFault) return "Greška merenja. Pozovite servis.";
            if (frame.IsCalibrationUnlocked) return "SERVISNI REŽIM - vaga nije zaštićena i ne sme se koristiti u prometu.";
            if (frame.IsNotCalibrated) return "Vaga nije kalibrisana.";
            if (frame.IsStartZeroError) return "Nula pri uključenju van opsega. Skinite teret sa vage.";
            if (frame.IsTempCompError) return "Greška temperaturne kompenzacije. Pozovite servis.";
            if (frame.IsOverload) return "Preopterećenje! Skinite teret sa vage.";
            if (frame.IsUnderload) return "Masa je ispod nule više od 20 d. Proverite prijemnik tereta.";
            if (frame.IsBelowMin && !frame.IsZero) return "Masa je ispod Min.";

            return "";
        }

        private void ShowMessage(string text)
        {
            message = text;
            messageUntil = DateTime.Now.AddMilliseconds(MessageMs);
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            Button key = null;
            switch (e.KeyCode)
            {
                case Keys.Z: key = cmdZero; break;
                case Keys.T: key = cmdTare; break;
                case Keys.P: key = cmdPrint; break;
                case Keys.M:
                case Keys.F9: key = cmdMplus; break;
            }

            if (key != null)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;

                if (!key.Enabled) return;

                FlashKey(key);
                key.PerformClick();
                return;
            }

            Button flashed = KeypadButton(e.KeyCode);
            if (flashed != null) FlashKey(flashed);
        }

        private Button KeypadButton(Keys code)
        {
            if (code >= Keys.D0 && code <= Keys.D9) return DigitButton(code - Keys.D0);
            if (code >= Keys.NumPad0 && code <= Keys.NumPad9) return DigitButton(code - Keys.NumPad0);

            switch (code)
            {
                case Keys.Decimal:
                case Keys.OemPeriod:
                case Keys.Oemcomma: return cmdKeyDot;
                case Keys.Back:
                case Keys.Escape:
                case Keys.Delete: return cmdKeyClear;
            }

            return null;
        }

        private Button DigitButton(int digit)
        {
            Button[] keys = { cmdKey0, cmdKey1, cmdKey2, cmdKey3, cmdKey4,
                              cmdKey5, cmdKey6, cmdKey7, cmdKey8, cmdKey9 };
            return keys[digit];
        }

        // Taster koji rukuje tastaturom zatamni se i vrati nazad, kao da ga je čovek kliknuo.
        private void FlashKey(Button key)
        {
            EndFlash();

            flashedKey = key;
            flashedColor = key.BackColor;
            key.BackColor = ControlPaint.Dark(flashedColor, 0.15f);

            tmrKeyFlash.Start();
        }

        private void EndFlash()
        {
            tmrKeyFlash.Stop();
            if (flashedKey != null) flashedKey.BackColor = flashedColor;
            flashedKey = null;
        }

        private void tmrKeyFlash_Tick(object sender, EventArgs e)
        {
            EndFlash();
        }

        private void frmMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == ',')
            {
                AppendEntry(e.KeyChar == ',' ? '.' : e.KeyChar);
            }
            else if (e.KeyChar == '\b' || e.KeyChar == 27)
            {
                tareEntry = "";
            }
            else
            {
                return;
            }

            e.Handled = true;
        }

        private void Keypad_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            if (b == cmdKeyClear)
            {
                tareEntry = "";
                return;
            }

            AppendEntry(b.Text[0]);
        }

        private void AppendEntry(char c)
        {
            if (tareEntry.Length >= MaxEntryLength) return;

            if (c == '.')
            {
                if (tareEntry.Contains(".")) return;
                if (tareEntry.Length == 0) tareEntry = "0";
            }
            else if (tareEntry.Contains(".") &&
                     tareEntry.Length - tareEntry.IndexOf('.') > DecimalPlaces())
            {
                return;
            }

            tareEntry += c;
        }

        // Broj upisan na tastaturu piše se prema podeoku vage, ali mu poruka dodaje
        // jedinicu - onu koja važi za prikaz i tiket.
        private static string FormatTare(string value)
        {
            decimal d;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out d)
                ? d.ToString("F" + DecimalPlaces().ToString(), CultureInfo.InvariantCulture)
                : value;
        }

        private static int DecimalPlaces()
        {
            string dp;
            int n;
            return ScaleLink.Config.TryGetValue("DP", out dp) && int.TryParse(dp, out n) ? n : 3;
        }

        private async void cmdZero_Click(object sender, EventArgs e)
        {
            string reply = await RunCommand("ZERO", "ZERO");
            if (reply == null) return;

            if (reply.StartsWith("E:")) ShowMessage("Nuliranje nije moguće: " + DescribeReason(reply));
        }

        private async void cmdTare_Click(object sender, EventArgs e)
        {
            if (tareEntry.Length > 0)
            {
                string value = tareEntry.TrimEnd('.');
                tareEntry = "";

                string ptReply = await RunCommand("PT " + value, "PT");
                if (ptReply == null) return;

                if (ptReply == "E:CMD")
                    ShowMessage("Firmver vage ne podržava ručnu taru (potreban v0.9.0 ili noviji).");
                else if (ptReply.StartsWith("E:"))
                    ShowMessage("Tara nije prihvaćena: " + DescribeReason(ptReply));
                else
                    presetTare = value;
                return;
            }

            string reply = await RunCommand("TARE", "TARE");
            if (reply == null) return;

            if (reply.StartsWith("E:")) ShowMessage("Tariranje nije moguće: " + DescribeReason(reply));
            else presetTare = null;
        }


        private async void cmdPrint_Click(object sender, EventArgs e)
        {
            // Štampa tiketa ide samo uz stabilan prikaz
            if (!ScaleLink.CurrentFrame.IsStable)
            {
                ShowMessage("Vaga nije stabilna. Sačekajte da se teret smiri.");
                return;
            }

            commandBusy = true;

            try
            {
                // Merenje se upisuje u memoriju pre štampe.
                AlibiResult saved = await Alibi.SaveAsync();

                if (!saved.Success)
                {
                    ShowMessage(saved.Error);
                    return;
                }

                List<string> ticket = TicketPrinter.BuildLines(
                    saved.Record, Metrology.Describe(ScaleLink.Config), false);

                // Štampa ide u pozadinu da se merenje ne zaledi.
                string error = await System.Threading.Tasks.Task.Run(() => TicketPrinter.Print(ticket));

                // Merenje je već upisano, zato poruka kaže šta se zapravo desilo.
                if (error != null)
                {
                    MessageBox.Show(this, error + "\n\nMerenje je sačuvano u memoriji vage pod brojem "
                        + saved.Record.Id + ".\n\n" + String.Join("\n", ticket),
                        "Štampa", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                ShowMessage("Odštampano. Broj merenja: " + saved.Record.Id);
                await WarnAlibiCapacity();
            }
            finally
            {
                commandBusy = false;
            }
        }

        // M samo sačuva merenje u alibi memoriju, bez štampe.
        private async void cmdMplus_Click(object sender, EventArgs e)
        {
            if (!ScaleLink.CurrentFrame.IsStable)
            {
                ShowMessage("Vaga nije stabilna. Sačekajte da se teret smiri.");
                return;
            }

            commandBusy = true;
            try
            {
                AlibiResult saved = await Alibi.SaveAsync();

                if (!saved.Success)
                {
                    ShowMessage(saved.Error);
                    return;
                }

                ShowMessage("Sačuvano u alibi memoriju. Broj merenja: " + saved.Record.Id);
                await WarnAlibiCapacity();
            }
            finally
            {
                commandBusy = false;
            }
        }

        private async System.Threading.Tasks.Task WarnAlibiCapacity()
        {
            AlibiInfo info = await Alibi.GetInfoAsync();
            if (info.Warning == null) return;

            if (info.IsFull && !alibiFullWarned)
            {
                alibiFullWarned = true;
                MessageBox.Show(this, info.Warning, "Alibi memorija",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else ShowMessage(message + "  " + info.Warning);
        }

        private async System.Threading.Tasks.Task<string> RunCommand(string command, string name)
        {
            commandBusy = true;

            try
            {
                string reply = await ScaleLink.SendAndWait(command,
                    line => line == "OK:" + name || line.StartsWith("E:" + name) || line == "E:CMD", 3000);

                if (reply == null) ShowMessage("Vaga nije odgovorila.");
                return reply;
            }
            finally
            {
                commandBusy = false;
            }
        }

        // Šifre grešaka firmvera pretvaraju se u razlog za korisnika.
        private static string DescribeReason(string reply)
        {
            int comma = reply.LastIndexOf(',');
            string code = comma >= 0 ? reply.Substring(comma + 1) : "";

            switch (code)
            {
                case "U": return "vaga nije stabilna.";
                case "R": return "van dozvoljenog opsega.";
                case "T": return "aktivna je tara.";
                case "S": return "vaga se još smiruje posle uključenja.";
                case "A": return "greška merenja.";
                case "D": return "vrednost mora biti deljiva sa podeokom d.";
                case "V": return "neispravna vrednost.";
                default: return reply;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuCommunication = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStart = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUsbDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparatorExit = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMarkings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAlibi = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparatorHelp = new System.Windows.Forms.ToolStripSeparator();
            this.mnuManual = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguageSr = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguageEn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguageDe = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguageIt = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLanguageSl = new System.Windows.Forms.ToolStripMenuItem();
            this.lblRange = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblSoftware = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblClock = new System.Windows.Forms.Label();
            this.pnlDisplay = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblWeight = new System.Windows.Forms.Label();
            this.lblZero = new System.Windows.Forms.Label();
            this.lblPresetTare = new System.Windows.Forms.Label();
            this.lblNet = new System.Windows.Forms.Label();
            this.lblStable = new System.Windows.Forms.Label();
            this.cmdZero = new System.Windows.Forms.Button();
            this.cmdTare = new System.Windows.Forms.Button();
            this.cmdPrint = new System.Windows.Forms.Button();
            this.cmdKey1 = new System.Windows.Forms.Button();
            this.cmdKey2 = new System.Windows.Forms.Button();
            this.cmdKey3 = new System.Windows.Forms.Button();
            this.cmdKey4 = new System.Windows.Forms.Button();
            this.cmdKey5 = new System.Windows.Forms.Button();
            this.cmdKey6 = new System.Windows.Forms.Button();
            this.cmdKey7 = new System.Windows.Forms.Button();
            this.cmdKey8 = new System.Windows.Forms.Button();
            this.cmdKey9 = new System.Windows.Forms.Button();
            this.cmdKeyDot = new System.Windows.Forms.Button();
            this.cmdKey0 = new System.Windows.Forms.Button();
            this.cmdKeyClear = new System.Windows.Forms.Button();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblUseRestriction = new System.Windows.Forms.Label();
            this.lblLogo = new System.Windows.Forms.Label();
            this.lblLogoSub = new System.Windows.Forms.Label();
            this.tmrUi = new System.Windows.Forms.Timer(this.components);
            this.cmdMplus = new System.Windows.Forms.Button();
            this.tipMain = new System.Windows.Forms.ToolTip(this.components);
            this.tmrKeyFlash = new System.Windows.Forms.Timer(this.components);
            this.mnuMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlDisplay.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.AutoSize = false;
            this.mnuMain.BackColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.mnuMain.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mnuMain.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCommunication,
            this.mnuHelp});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(1125, 30);
            this.mnuMain.TabIndex = 0;
            this.mnuMain.Text = "mnuMain";
            // 
            // mnuCommunication
            // 
            this.mnuCommunication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStart,
            this.mnuStop,
            this.mnuSeparator1,
            this.mnuRefresh,
            this.mnuSeparator2,
            this.mnuUsbDriver,
            this.mnuSeparatorExit,
            this.mnuExit});
            this.mnuCommunication.ForeColor = System.Drawing.Color.DimGray;
            this.mnuCommunication.Image = global::NorvaTec.Client.Properties.Resources.IconCommunication;
            this.mnuCommunication.Name = "mnuCommunication";
            this.mnuCommunication.Size = new System.Drawing.Size(137, 26);
            this.mnuCommunication.Text = "Komunikacija";
            // 
            // mnuStart
            // 
            this.mnuStart.Image = global::NorvaTec.Client.Properties.Resources.IconCommStart;
            this.mnuStart.Name = "mnuStart";
            this.mnuStart.Size = new System.Drawing.Size(168, 26);
            this.mnuStart.Text = "Start";
            this.mnuStart.Click += new System.EventHandler(this.mnuStart_Click);
            // 
            // mnuStop
            // 
            this.mnuStop.Image = global::NorvaTec.Client.Properties.Resources.IconCommStop;
            this.mnuStop.Name = "mnuStop";
            this.mnuStop.Size = new System.Drawing.Size(168, 26);
            this.mnuStop.Text = "Stop";
            this.mnuStop.Click += new System.EventHandler(this.mnuStop_Click);
            // 
            // mnuSeparator1
            // 
            this.mnuSeparator1.Name = "mnuSeparator1";
            this.mnuSeparator1.Size = new System.Drawing.Size(165, 6);
            // 
            // mnuRefresh
            // 
            this.mnuRefresh.Image = global::NorvaTec.Client.Properties.Resources.IconRefresh;
            this.mnuRefresh.Name = "mnuRefresh";
            this.mnuRefresh.Size = new System.Drawing.Size(168, 26);
            this.mnuRefresh.Text = "Osveži";
            this.mnuRefresh.Click += new System.EventHandler(this.mnuRefresh_Click);
            // 
            // mnuSeparator2
            // 
            this.mnuSeparator2.Name = "mnuSeparator2";
            this.mnuSeparator2.Size = new System.Drawing.Size(165, 6);
            // 
            // mnuUsbDriver
            // 
            this.mnuUsbDriver.Image = global::NorvaTec.Client.Properties.Resources.IconUsbDriver;
            this.mnuUsbDriver.Name = "mnuUsbDriver";
            this.mnuUsbDriver.Size = new System.Drawing.Size(168, 26);
            this.mnuUsbDriver.Text = "USB Driver";
            this.mnuUsbDriver.Click += new System.EventHandler(this.mnuUsbDriver_Click);
            // 
            // mnuSeparatorExit
            // 
            this.mnuSeparatorExit.Name = "mnuSeparatorExit";
            this.mnuSeparatorExit.Size = new System.Drawing.Size(165, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Image = global::NorvaTec.Client.Properties.Resources.IconCommStop;
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(168, 26);
            this.mnuExit.Text = "Izlaz";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);

            // ---------------------------------------------------------------------------------- mnuHelp
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMarkings,
            this.mnuAlibi,
            this.mnuSeparatorHelp,
            this.mnuLanguage,
            this.mnuManual,
            this.mnuAbout});
            this.mnuHelp.ForeColor = System.Drawing.Color.White;
            this.mnuHelp.Image = global::NorvaTec.Client.Properties.Resources.IconHelp;
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(34, 26);
            
            // mnuMarkings
            // 
            this.mnuMarkings.Image = global::NorvaTec.Client.Properties.Resources.IconNameplate;
            this.mnuMarkings.Name = "mnuMarkings";
            this.mnuMarkings.Size = new System.Drawing.Size(224, 26);
            this.mnuMarkings.Text = "Natpisna pločica";
            this.mnuMarkings.Click += new System.EventHandler(this.mnuMarkings_Click);
            //
            // mnuAlibi
            //
            this.mnuAlibi.Image = global::NorvaTec.Client.Properties.Resources.IconAlibi;
            this.mnuAlibi.Name = "mnuAlibi";
            this.mnuAlibi.Size = new System.Drawing.Size(224, 26);
            this.mnuAlibi.Text = "Alibi memorija";
            this.mnuAlibi.Click += new System.EventHandler(this.mnuAlibi_Click);
            // 
            // mnuSeparatorHelp
            // 
            this.mnuSeparatorHelp.Name = "mnuSeparatorHelp";
            this.mnuSeparatorHelp.Size = new System.Drawing.Size(221, 6);
            // 
            // mnuLanguage
            // 
            this.mnuLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLanguageSr,
            this.mnuLanguageEn,
            this.mnuLanguageDe,
            this.mnuLanguageIt,
            this.mnuLanguageSl});
            this.mnuLanguage.Image = global::NorvaTec.Client.Properties.Resources.IconLanguage;
            this.mnuLanguage.Name = "mnuLanguage";
            this.mnuLanguage.Size = new System.Drawing.Size(224, 26);
            this.mnuLanguage.Text = "Jezik";
            // 
            // mnuLanguageSr
            // 
            this.mnuLanguageSr.Checked = true;
            this.mnuLanguageSr.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuLanguageSr.Image = global::NorvaTec.Client.Properties.Resources.IconFlagSr;
            this.mnuLanguageSr.Name = "mnuLanguageSr";
            this.mnuLanguageSr.Size = new System.Drawing.Size(184, 26);
            this.mnuLanguageSr.Text = "Srpski";

            // mnuLanguageEn
            // 
            this.mnuLanguageEn.Image = global::NorvaTec.Client.Properties.Resources.IconFlagEn;
            this.mnuLanguageEn.Name = "mnuLanguageEn";
            this.mnuLanguageEn.Size = new System.Drawing.Size(184, 26);
            this.mnuLanguageEn.Text = "English";

            // mnuLanguageDe
            // 
            this.mnuLanguageDe.Image = global::NorvaTec.Client.Properties.Resources.IconFlagDe;
            this.mnuLanguageDe.Name = "mnuLanguageDe";
            this.mnuLanguageDe.Size = new System.Drawing.Size(184, 26);
            this.mnuLanguageDe.Text = "Deutsch";

            // mnuLanguageIt
            // 
            this.mnuLanguageIt.Image = global::NorvaTec.Client.Properties.Resources.IconFlagIt;
            this.mnuLanguageIt.Name = "mnuLanguageIt";
            this.mnuLanguageIt.Size = new System.Drawing.Size(184, 26);
            this.mnuLanguageIt.Text = "Italiano";

            // mnuLanguageSl
            // 
            this.mnuLanguageSl.Image = global::NorvaTec.Client.Properties.Resources.IconFlagSl;
            this.mnuLanguageSl.Name = "mnuLanguageSl";
            this.mnuLanguageSl.Size = new System.Drawing.Size(184, 26);
            this.mnuLanguageSl.Text = "Slovenščina";

            // tmrKeyFlash
            // 
            this.tmrKeyFlash.Interval = 150;
            this.tmrKeyFlash.Tick += new System.EventHandler(this.tmrKeyFlash_Tick);

            // mnuManual
            // 
            this.mnuManual.Image = global::NorvaTec.Client.Properties.Resources.IconManual;
            this.mnuManual.Name = "mnuManual";
            this.mnuManual.Size = new System.Drawing.Size(224, 26);
            this.mnuManual.Text = "Help";
            this.mnuManual.Click += new System.EventHandler(this.mnuManual_Click);

            // mnuAbout
            // 
            this.mnuAbout.Image = global::NorvaTec.Client.Properties.Resources.IconHelp;
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(224, 26);
            this.mnuAbout.Text = "&About";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            
            // lblRange
            // 
            this.lblRange.Font = new System.Drawing.Font("Segoe UI", 11.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblRange.Location = new System.Drawing.Point(530, 8);
            this.lblRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(75, 30);
            this.lblRange.TabIndex = 7;
            this.lblRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.pnlBottom.Controls.Add(this.lblClock);
            this.pnlBottom.Controls.Add(this.lblSoftware);
            this.pnlBottom.Controls.Add(this.lblStatus);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 590);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(4);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.pnlBottom.Size = new System.Drawing.Size(1125, 35);
            this.pnlBottom.TabIndex = 1;
            // 
            // lblSoftware
            // 
            this.lblSoftware.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSoftware.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSoftware.ForeColor = System.Drawing.Color.White;
            this.lblSoftware.Location = new System.Drawing.Point(740, 0);
            this.lblSoftware.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSoftware.Name = "lblSoftware";
            this.lblSoftware.Size = new System.Drawing.Size(370, 35);
            this.lblSoftware.TabIndex = 1;
            this.lblSoftware.Text = "NorvaTec.Client";
            this.lblSoftware.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(15, 0);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(420, 35);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Čekam uređaj";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblClock
            // 
            this.lblClock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblClock.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblClock.ForeColor = System.Drawing.Color.White;
            this.lblClock.Location = new System.Drawing.Point(435, 0);
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new System.Drawing.Size(305, 35);
            this.lblClock.TabIndex = 2;
            this.lblClock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlDisplay
            // 
            this.pnlDisplay.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.pnlDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDisplay.Controls.Add(this.lblMessage);
            this.pnlDisplay.Controls.Add(this.lblUnit);
            this.pnlDisplay.Controls.Add(this.lblWeight);
            this.pnlDisplay.Controls.Add(this.lblZero);
            this.pnlDisplay.Controls.Add(this.lblRange);
            this.pnlDisplay.Controls.Add(this.lblPresetTare);
            this.pnlDisplay.Controls.Add(this.lblNet);
            this.pnlDisplay.Controls.Add(this.lblStable);
            this.pnlDisplay.Location = new System.Drawing.Point(30, 60);
            this.pnlDisplay.Margin = new System.Windows.Forms.Padding(4);
            this.pnlDisplay.Name = "pnlDisplay";
            this.pnlDisplay.Size = new System.Drawing.Size(700, 284);
            this.pnlDisplay.TabIndex = 2;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMessage.ForeColor = System.Drawing.Color.FromArgb(200, 20, 40);
            this.lblMessage.Location = new System.Drawing.Point(12, 245);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(672, 30);
            this.lblMessage.TabIndex = 6;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnit
            // 
            this.lblUnit.Font = new System.Drawing.Font("Bahnschrift Light Condensed", 42F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUnit.Location = new System.Drawing.Point(595, 140);
            this.lblUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(98, 95);
            this.lblUnit.TabIndex = 5;
            this.lblUnit.Text = "kg";
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblWeight
            // 
            this.lblWeight.Font = new System.Drawing.Font("Bahnschrift Light Condensed", 110F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblWeight.Location = new System.Drawing.Point(8, 38);
            this.lblWeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.Size = new System.Drawing.Size(590, 208);
            this.lblWeight.TabIndex = 4;
            this.lblWeight.Text = "------";
            this.lblWeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblZero
            // 
            this.lblZero.Font = new System.Drawing.Font("Segoe UI", 11.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblZero.Location = new System.Drawing.Point(608, 8);
            this.lblZero.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblZero.Name = "lblZero";
            this.lblZero.Size = new System.Drawing.Size(78, 30);
            this.lblZero.TabIndex = 3;
            this.lblZero.Text = "-0-";
            this.lblZero.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblPresetTare
            // 
            this.lblPresetTare.Font = new System.Drawing.Font("Segoe UI", 11.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPresetTare.Location = new System.Drawing.Point(225, 8);
            this.lblPresetTare.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPresetTare.Name = "lblPresetTare";
            this.lblPresetTare.Size = new System.Drawing.Size(300, 30);
            this.lblPresetTare.TabIndex = 2;
            this.lblPresetTare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNet
            // 
            this.lblNet.Font = new System.Drawing.Font("Segoe UI", 11.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNet.Location = new System.Drawing.Point(120, 8);
            this.lblNet.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNet.Name = "lblNet";
            this.lblNet.Size = new System.Drawing.Size(75, 30);
            this.lblNet.TabIndex = 1;
            this.lblNet.Text = "NET";
            this.lblNet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStable
            // 
            this.lblStable.Font = new System.Drawing.Font("Segoe UI", 11.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblStable.Location = new System.Drawing.Point(12, 8);
            this.lblStable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStable.Name = "lblStable";
            this.lblStable.Size = new System.Drawing.Size(100, 30);
            this.lblStable.TabIndex = 0;
            this.lblStable.Text = "STABLE";
            this.lblStable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdZero
            // 
            this.cmdZero.BackColor = System.Drawing.Color.FromArgb(198, 214, 0);
            this.cmdZero.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdZero.FlatAppearance.BorderSize = 6;
            this.cmdZero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdZero.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdZero.Image = global::NorvaTec.Client.Properties.Resources.BtnZero;
            this.cmdZero.Location = new System.Drawing.Point(30, 368);
            this.cmdZero.Margin = new System.Windows.Forms.Padding(4);
            this.cmdZero.Name = "cmdZero";
            this.cmdZero.Size = new System.Drawing.Size(163, 90);
            this.cmdZero.TabIndex = 3;
            this.cmdZero.TabStop = false;
            this.tipMain.SetToolTip(this.cmdZero, "Nula (Z)");
            this.cmdZero.UseVisualStyleBackColor = false;
            this.cmdZero.Click += new System.EventHandler(this.cmdZero_Click);
            // 
            // cmdTare
            // 
            this.cmdTare.BackColor = System.Drawing.Color.FromArgb(198, 214, 0);
            this.cmdTare.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdTare.FlatAppearance.BorderSize = 6;
            this.cmdTare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdTare.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdTare.Image = global::NorvaTec.Client.Properties.Resources.BtnTare;
            this.cmdTare.Location = new System.Drawing.Point(209, 368);
            this.cmdTare.Margin = new System.Windows.Forms.Padding(4);
            this.cmdTare.Name = "cmdTare";
            this.cmdTare.Size = new System.Drawing.Size(163, 90);
            this.cmdTare.TabIndex = 4;
            this.cmdTare.TabStop = false;
            this.tipMain.SetToolTip(this.cmdTare, "Tara; sa upisanim brojem ručna tara (T)");
            this.cmdTare.UseVisualStyleBackColor = false;
            this.cmdTare.Click += new System.EventHandler(this.cmdTare_Click);
            // 
            // cmdPrint
            // 
            this.cmdPrint.BackColor = System.Drawing.Color.FromArgb(198, 214, 0);
            this.cmdPrint.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdPrint.FlatAppearance.BorderSize = 6;
            this.cmdPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPrint.Font = new System.Drawing.Font("Arial Black", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdMplus.BackColor = System.Drawing.Color.FromArgb(198, 214, 0);
            this.cmdMplus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdMplus.FlatAppearance.BorderSize = 6;
            this.cmdMplus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdMplus.Image = global::NorvaTec.Client.Properties.Resources.BtnMplus;
            this.cmdMplus.Location = new System.Drawing.Point(388, 368);
            this.cmdMplus.Margin = new System.Windows.Forms.Padding(4);
            this.cmdMplus.Name = "cmdMplus";
            this.cmdMplus.Size = new System.Drawing.Size(163, 90);
            this.cmdMplus.TabIndex = 7;
            this.cmdMplus.TabStop = false;
            this.tipMain.SetToolTip(this.cmdMplus, "Sačuvaj merenje u alibi memoriju bez štampe (M ili F9)");
            this.cmdMplus.UseVisualStyleBackColor = false;
            this.cmdMplus.Click += new System.EventHandler(this.cmdMplus_Click);
            this.cmdPrint.Image = global::NorvaTec.Client.Properties.Resources.BtnPrint;
            this.cmdPrint.Location = new System.Drawing.Point(567, 368);
            this.cmdPrint.Margin = new System.Windows.Forms.Padding(4);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(163, 90);
            this.cmdPrint.TabIndex = 5;
            this.cmdPrint.TabStop = false;
            this.tipMain.SetToolTip(this.cmdPrint, "Sačuvaj merenje i štampaj tiket (P)");
            this.cmdPrint.UseVisualStyleBackColor = false;
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // cmdKey1
            // 
            this.cmdKey1.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey1.FlatAppearance.BorderSize = 6;
            this.cmdKey1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey1.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey1.ForeColor = System.Drawing.Color.Black;
            this.cmdKey1.Location = new System.Drawing.Point(765, 60);
            this.cmdKey1.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey1.Name = "cmdKey1";
            this.cmdKey1.Size = new System.Drawing.Size(105, 90);
            this.cmdKey1.TabIndex = 10;
            this.cmdKey1.TabStop = false;
            this.cmdKey1.Text = "1";
            this.cmdKey1.UseVisualStyleBackColor = false;
            this.cmdKey1.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey2
            // 
            this.cmdKey2.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey2.FlatAppearance.BorderSize = 6;
            this.cmdKey2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey2.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey2.ForeColor = System.Drawing.Color.Black;
            this.cmdKey2.Location = new System.Drawing.Point(880, 60);
            this.cmdKey2.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey2.Name = "cmdKey2";
            this.cmdKey2.Size = new System.Drawing.Size(105, 90);
            this.cmdKey2.TabIndex = 11;
            this.cmdKey2.TabStop = false;
            this.cmdKey2.Text = "2";
            this.cmdKey2.UseVisualStyleBackColor = false;
            this.cmdKey2.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey3
            // 
            this.cmdKey3.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey3.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey3.FlatAppearance.BorderSize = 6;
            this.cmdKey3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey3.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey3.ForeColor = System.Drawing.Color.Black;
            this.cmdKey3.Location = new System.Drawing.Point(995, 60);
            this.cmdKey3.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey3.Name = "cmdKey3";
            this.cmdKey3.Size = new System.Drawing.Size(105, 90);
            this.cmdKey3.TabIndex = 12;
            this.cmdKey3.TabStop = false;
            this.cmdKey3.Text = "3";
            this.cmdKey3.UseVisualStyleBackColor = false;
            this.cmdKey3.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey4
            // 
            this.cmdKey4.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey4.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey4.FlatAppearance.BorderSize = 6;
            this.cmdKey4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey4.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey4.ForeColor = System.Drawing.Color.Black;
            this.cmdKey4.Location = new System.Drawing.Point(765, 162);
            this.cmdKey4.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey4.Name = "cmdKey4";
            this.cmdKey4.Size = new System.Drawing.Size(105, 90);
            this.cmdKey4.TabIndex = 13;
            this.cmdKey4.TabStop = false;
            this.cmdKey4.Text = "4";
            this.cmdKey4.UseVisualStyleBackColor = false;
            this.cmdKey4.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey5
            // 
            this.cmdKey5.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey5.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey5.FlatAppearance.BorderSize = 6;
            this.cmdKey5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey5.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey5.ForeColor = System.Drawing.Color.Black;
            this.cmdKey5.Location = new System.Drawing.Point(880, 162);
            this.cmdKey5.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey5.Name = "cmdKey5";
            this.cmdKey5.Size = new System.Drawing.Size(105, 90);
            this.cmdKey5.TabIndex = 14;
            this.cmdKey5.TabStop = false;
            this.cmdKey5.Text = "5";
            this.cmdKey5.UseVisualStyleBackColor = false;
            this.cmdKey5.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey6
            // 
            this.cmdKey6.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey6.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey6.FlatAppearance.BorderSize = 6;
            this.cmdKey6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey6.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey6.ForeColor = System.Drawing.Color.Black;
            this.cmdKey6.Location = new System.Drawing.Point(995, 162);
            this.cmdKey6.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey6.Name = "cmdKey6";
            this.cmdKey6.Size = new System.Drawing.Size(105, 90);
            this.cmdKey6.TabIndex = 15;
            this.cmdKey6.TabStop = false;
            this.cmdKey6.Text = "6";
            this.cmdKey6.UseVisualStyleBackColor = false;
            this.cmdKey6.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey7
            // 
            this.cmdKey7.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey7.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey7.FlatAppearance.BorderSize = 6;
            this.cmdKey7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey7.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey7.ForeColor = System.Drawing.Color.Black;
            this.cmdKey7.Location = new System.Drawing.Point(765, 265);
            this.cmdKey7.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey7.Name = "cmdKey7";
            this.cmdKey7.Size = new System.Drawing.Size(105, 90);
            this.cmdKey7.TabIndex = 16;
            this.cmdKey7.TabStop = false;
            this.cmdKey7.Text = "7";
            this.cmdKey7.UseVisualStyleBackColor = false;
            this.cmdKey7.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey8
            // 
            this.cmdKey8.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey8.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey8.FlatAppearance.BorderSize = 6;
            this.cmdKey8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey8.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey8.ForeColor = System.Drawing.Color.Black;
            this.cmdKey8.Location = new System.Drawing.Point(880, 265);
            this.cmdKey8.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey8.Name = "cmdKey8";
            this.cmdKey8.Size = new System.Drawing.Size(105, 90);
            this.cmdKey8.TabIndex = 17;
            this.cmdKey8.TabStop = false;
            this.cmdKey8.Text = "8";
            this.cmdKey8.UseVisualStyleBackColor = false;
            this.cmdKey8.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey9
            // 
            this.cmdKey9.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey9.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey9.FlatAppearance.BorderSize = 6;
            this.cmdKey9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey9.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey9.ForeColor = System.Drawing.Color.Black;
            this.cmdKey9.Location = new System.Drawing.Point(995, 265);
            this.cmdKey9.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey9.Name = "cmdKey9";
            this.cmdKey9.Size = new System.Drawing.Size(105, 90);
            this.cmdKey9.TabIndex = 18;
            this.cmdKey9.TabStop = false;
            this.cmdKey9.Text = "9";
            this.cmdKey9.UseVisualStyleBackColor = false;
            this.cmdKey9.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKeyDot
            // 
            this.cmdKeyDot.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKeyDot.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKeyDot.FlatAppearance.BorderSize = 6;
            this.cmdKeyDot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKeyDot.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKeyDot.ForeColor = System.Drawing.Color.Black;
            this.cmdKeyDot.Location = new System.Drawing.Point(765, 368);
            this.cmdKeyDot.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKeyDot.Name = "cmdKeyDot";
            this.cmdKeyDot.Size = new System.Drawing.Size(105, 90);
            this.cmdKeyDot.TabIndex = 19;
            this.cmdKeyDot.TabStop = false;
            this.cmdKeyDot.Text = ".";
            this.cmdKeyDot.UseVisualStyleBackColor = false;
            this.cmdKeyDot.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKey0
            // 
            this.cmdKey0.BackColor = System.Drawing.Color.FromArgb(255, 228, 0);
            this.cmdKey0.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKey0.FlatAppearance.BorderSize = 6;
            this.cmdKey0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKey0.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKey0.ForeColor = System.Drawing.Color.Black;
            this.cmdKey0.Location = new System.Drawing.Point(880, 368);
            this.cmdKey0.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKey0.Name = "cmdKey0";
            this.cmdKey0.Size = new System.Drawing.Size(105, 90);
            this.cmdKey0.TabIndex = 20;
            this.cmdKey0.TabStop = false;
            this.cmdKey0.Text = "0";
            this.cmdKey0.UseVisualStyleBackColor = false;
            this.cmdKey0.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // cmdKeyClear
            // 
            this.cmdKeyClear.BackColor = System.Drawing.Color.FromArgb(220, 20, 60);
            this.cmdKeyClear.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.cmdKeyClear.FlatAppearance.BorderSize = 6;
            this.cmdKeyClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdKeyClear.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmdKeyClear.ForeColor = System.Drawing.Color.FromArgb(60, 0, 0);
            this.cmdKeyClear.Location = new System.Drawing.Point(995, 368);
            this.cmdKeyClear.Margin = new System.Windows.Forms.Padding(4);
            this.cmdKeyClear.Name = "cmdKeyClear";
            this.cmdKeyClear.Size = new System.Drawing.Size(105, 90);
            this.cmdKeyClear.TabIndex = 21;
            this.cmdKeyClear.TabStop = false;
            this.cmdKeyClear.Text = "C";
            this.cmdKeyClear.UseVisualStyleBackColor = false;
            this.cmdKeyClear.Click += new System.EventHandler(this.Keypad_Click);
            // 
            // pnlInfo
            // 
            this.pnlInfo.BackColor = System.Drawing.Color.FromArgb(110, 110, 110);
            this.pnlInfo.Controls.Add(this.lblInfo);
            this.pnlInfo.Controls.Add(this.lblUseRestriction);
            this.pnlInfo.Location = new System.Drawing.Point(75, 495);
            this.pnlInfo.Margin = new System.Windows.Forms.Padding(4);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Padding = new System.Windows.Forms.Padding(6);
            this.pnlInfo.Size = new System.Drawing.Size(625, 70);
            this.pnlInfo.TabIndex = 6;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(206, 206, 206);
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(613, 36);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Max --    Min --    e=d=--";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUseRestriction
            // 
            this.lblUseRestriction.BackColor = System.Drawing.Color.FromArgb(206, 206, 206);
            this.lblUseRestriction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblUseRestriction.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUseRestriction.ForeColor = System.Drawing.Color.FromArgb(200, 20, 40);
            this.lblUseRestriction.Location = new System.Drawing.Point(6, 42);
            this.lblUseRestriction.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUseRestriction.Name = "lblUseRestriction";
            this.lblUseRestriction.Size = new System.Drawing.Size(613, 22);
            this.lblUseRestriction.TabIndex = 1;
            this.lblUseRestriction.Text = "Ne sme se koristiti za direktni obračun";
            this.lblUseRestriction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLogo
            // 
            this.lblLogo.Font = new System.Drawing.Font("Arial Black", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLogo.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.lblLogo.Location = new System.Drawing.Point(750, 485);
            this.lblLogo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new System.Drawing.Size(345, 62);
            this.lblLogo.TabIndex = 7;
            this.lblLogo.Text = "NorvaTec";
            this.lblLogo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLogoSub
            // 
            this.lblLogoSub.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLogoSub.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.lblLogoSub.Location = new System.Drawing.Point(750, 542);
            this.lblLogoSub.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLogoSub.Name = "lblLogoSub";
            this.lblLogoSub.Size = new System.Drawing.Size(338, 22);
            this.lblLogoSub.TabIndex = 8;
            this.lblLogoSub.Text = "Elvenia";
            this.lblLogoSub.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tmrUi
            // 
            this.tmrUi.Tick += new System.EventHandler(this.tmrUi_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(178, 178, 178);
            this.ClientSize = new System.Drawing.Size(1125, 625);
            this.Controls.Add(this.lblLogoSub);
            this.Controls.Add(this.lblLogo);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.cmdKeyClear);
            this.Controls.Add(this.cmdKey0);
            this.Controls.Add(this.cmdKeyDot);
            this.Controls.Add(this.cmdKey9);
            this.Controls.Add(this.cmdKey8);
            this.Controls.Add(this.cmdKey7);
            this.Controls.Add(this.cmdKey6);
            this.Controls.Add(this.cmdKey5);
            this.Controls.Add(this.cmdKey4);
            this.Controls.Add(this.cmdKey3);
            this.Controls.Add(this.cmdKey2);
            this.Controls.Add(this.cmdKey1);
            this.Controls.Add(this.cmdPrint);
            this.Controls.Add(this.cmdMplus);
            this.Controls.Add(this.cmdTare);
            this.Controls.Add(this.cmdZero);
            this.Controls.Add(this.pnlDisplay);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.mnuMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::NorvaTec.Client.Properties.Resources.AppIcon;
            this.KeyPreview = true;
            this.MainMenuStrip = this.mnuMain;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NorvaTec.Client";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmMain_KeyPress);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlDisplay.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
