/*
 * Reads the scale's alibi memory. On load it shows the memory's capacity, use and ID range from
 * Alibi.GetInfoAsync, with its warning. A measurement number typed into the box is read back with
 * Alibi.GetAsync and shown with its checksum verdict, and the shown record can be printed again as
 * a ticket marked as a copy. Every outcome, errors included, is written into the record box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace NorvaTec.Client
{
    // Pregled alibi memorije vage: stanje memorije, čitanje zapisa po broju i štampa kopije.
    public class frmAlibi : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The record now shown, which the print button prints; null while none is shown.
        /// </summary>
        private AlibiRecord shown;

        public frmAlibi()
        {
            InitializeComponent();
        }

        private async void frmAlibi_Load(object sender, EventArgs e)
        {
            AlibiInfo info = await Alibi.GetInfoAsync();
            if (info.Error != null)
            {
                lblInfo.Text = info.Error;
                return;
            }

            lblInfo.Text = string.Format("Kapacitet: {0}    Zauzeto: {1}    Slobodno: {2}\nPrvi ID: {3}    Poslednji ID: {4}",
                info.Capacity, info.Used, info.Free, info.FirstId, info.LastId);
            lblWarning.Text = info.Warning ?? "";
        }

        private async void cmdShow_Click(object sender, EventArgs e)
        {
            uint id;
            if (!uint.TryParse(txtId.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out id))
            {
                txtRecord.Text = "Upišite broj merenja (ceo broj).";
                return;
            }

            cmdShow.Enabled = false;
            ShowRecord(null);
            try
            {
                AlibiResult result = await Alibi.GetAsync(id);
                if (!result.Success) txtRecord.Text = result.Error;
                else ShowRecord(result.Record);
            }
            finally
            {
                cmdShow.Enabled = true;
            }
        }

        private void ShowRecord(AlibiRecord record)
        {
            shown = record;
            cmdPrint.Enabled = record != null;
            if (record == null) return;

            bool valid = record.CrcMatches && record.DeviceValid;
            txtRecord.Text = string.Join(Environment.NewLine, new string[]
            {
                "ID:            " + record.Id,
                "Datum i vreme: " + record.Timestamp.ToString("dd.MM.yyyy  HH:mm:ss"),
                "Bruto:         " + record.Gross,
                "Tara:          " + record.Tare,
                "Neto:          " + record.Net,
                "Jedinica:      " + record.Unit,
                "Oznake:        " + (record.Flags.Length > 0 ? record.Flags : "-"),
                "CC:            " + record.CalibrationCount,
                "GC:            " + record.ConfigurationCount,
                "CR:            " + record.Crc,
                "",
                valid ? "Zapis je ispravan: kontrolna suma se slaže i vaga ga potvrđuje."
                      : "ZAPIS NIJE ISPRAVAN: kontrolna suma se ne slaže ili ga vaga ne potvrđuje."
            });
        }

        private async void cmdPrint_Click(object sender, EventArgs e)
        {
            if (shown == null) return;

            List<string> ticket = TicketPrinter.BuildLines(shown, Metrology.Describe(ScaleLink.Config), true);
            cmdPrint.Enabled = false;
            string error = await Task.Run(() => TicketPrinter.Print(ticket));
            cmdPrint.Enabled = shown != null;
            if (error != null)
                MessageBox.Show(this, error + "\n\n" + string.Join("\n", ticket), "Štampa",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Label lblInfo;
        private Label lblWarning;
        private FlowLayoutPanel pnlQuery;
        private Label lblId;
        private TextBox txtId;
        private Button cmdShow;
        private Button cmdPrint;
        private TextBox txtRecord;

        /// <summary>
        /// Docked controls are laid out in reverse z-order, so txtRecord, added first, fills what
        /// the info lines and the query bar leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lblWarning = new Label();
            this.pnlQuery = new FlowLayoutPanel();
            this.lblId = new Label();
            this.txtId = new TextBox();
            this.cmdShow = new Button();
            this.cmdPrint = new Button();
            this.txtRecord = new TextBox();
            this.pnlQuery.SuspendLayout();
            this.SuspendLayout();

            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Location = new Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(8, 6, 8, 0);
            this.lblInfo.Size = new Size(520, 48);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Čitam stanje alibi memorije...";
            this.lblWarning.Dock = DockStyle.Top;
            this.lblWarning.ForeColor = Color.FromArgb(200, 20, 40);
            this.lblWarning.Location = new Point(0, 48);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Padding = new Padding(8, 0, 8, 0);
            this.lblWarning.Size = new Size(520, 36);
            this.lblWarning.TabIndex = 1;

            this.pnlQuery.Controls.Add(this.lblId);
            this.pnlQuery.Controls.Add(this.txtId);
            this.pnlQuery.Controls.Add(this.cmdShow);
            this.pnlQuery.Controls.Add(this.cmdPrint);
            this.pnlQuery.Dock = DockStyle.Top;
            this.pnlQuery.Location = new Point(0, 84);
            this.pnlQuery.Name = "pnlQuery";
            this.pnlQuery.Padding = new Padding(6, 6, 6, 0);
            this.pnlQuery.Size = new Size(520, 40);
            this.pnlQuery.TabIndex = 2;
            this.pnlQuery.WrapContents = false;
            this.lblId.AutoSize = true;
            this.lblId.Margin = new Padding(3, 7, 3, 0);
            this.lblId.Name = "lblId";
            this.lblId.TabIndex = 0;
            this.lblId.Text = "Broj merenja:";
            this.txtId.Name = "txtId";
            this.txtId.Size = new Size(100, 23);
            this.txtId.TabIndex = 1;
            this.cmdShow.Margin = new Padding(3, 0, 3, 0);
            this.cmdShow.Name = "cmdShow";
            this.cmdShow.Size = new Size(90, 28);
            this.cmdShow.TabIndex = 2;
            this.cmdShow.Text = "Prikaži";
            this.cmdShow.UseVisualStyleBackColor = true;
            this.cmdShow.Click += new EventHandler(this.cmdShow_Click);
            this.cmdPrint.Enabled = false;
            this.cmdPrint.Margin = new Padding(3, 0, 3, 0);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new Size(120, 28);
            this.cmdPrint.TabIndex = 3;
            this.cmdPrint.Text = "Štampaj kopiju";
            this.cmdPrint.UseVisualStyleBackColor = true;
            this.cmdPrint.Click += new EventHandler(this.cmdPrint_Click);

            this.txtRecord.Dock = DockStyle.Fill;
            this.txtRecord.Font = new Font("Courier New", 10F);
            this.txtRecord.Location = new Point(0, 124);
            this.txtRecord.Multiline = true;
            this.txtRecord.Name = "txtRecord";
            this.txtRecord.ReadOnly = true;
            this.txtRecord.Size = new Size(520, 256);
            this.txtRecord.TabIndex = 3;

            this.AcceptButton = this.cmdShow;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(520, 380);
            this.Controls.Add(this.txtRecord);
            this.Controls.Add(this.pnlQuery);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.lblInfo);
            this.Font = new Font("Segoe UI", 9F);
            this.MinimumSize = new Size(480, 340);
            this.Name = "frmAlibi";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "NorvaTec - Alibi memorija";
            this.Load += new EventHandler(this.frmAlibi_Load);
            this.pnlQuery.ResumeLayout(false);
            this.pnlQuery.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
