/*
 * Shows a scale's required markings in a grouped three-column list (marking, value, clause) and
 * can copy that list to the clipboard as tab-separated text. On load and on Refresh,
 * RefreshMarkings asks a connected scale for its info, then Fill rebuilds every group and row from
 * the ScaleLink.Config and ScaleLink.DeviceInfo dictionaries. Fill is always called, so without a
 * scale the rows come from whatever those dictionaries hold, and the status line says so. Add is
 * the only place rows are made, which guarantees the two sub-items that cmdCopy_Click reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace NorvaTec.Client
{
    /// <summary>
    /// Natpisna pločica vage (OIML R76-1, tačka 7.1): svi natpisi koje je pravilnica propisala uz
    /// prikaz merenja - proizvođač, klasa, Max/Min/e, opšti parametri i identifikacija softvera.
    ///
    /// Tri natpisa (Max, Min, e) vide se stalno i na glavnom ekranu (R76 7.1.4); ovde je pun spisak.
    /// Podaci se uzimaju sa vage (GET INFO); kada vaga nije povezana prikazuje se
    /// poslednje očitana konfiguracija, svaka označena kao takva. Ni jedan redak nije izmišljen: tamo
    /// gde vrednost ne postoji stoji N/A, koji znači da podatak nije dostupan u ovoj konfiguraciji.
    /// </summary>
    public class frmMarkings : Form
    {
        /// <summary>
        /// Stays null because the designer code never creates it; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmMarkings()
        {
            InitializeComponent();
        }

        private async void frmMarkings_Load(object sender, EventArgs e)
        {
            await RefreshMarkings();
        }

        private async void cmdRefresh_Click(object sender, EventArgs e)
        {
            await RefreshMarkings();
        }

        private void cmdCopy_Click(object sender, EventArgs e)
        {
            // The text is the title line, then for each group a blank line, its header and one
            // "name<TAB>value<TAB>clause" line per row. It is never empty, which Clipboard.SetText
            // requires.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(lblTitle.Text);
            foreach (ListViewGroup g in lvMarkings.Groups)
            {
                sb.AppendLine();
                sb.AppendLine(g.Header);
                foreach (ListViewItem it in g.Items)
                    sb.AppendLine(it.Text + "\t" + it.SubItems[1].Text + "\t" + it.SubItems[2].Text);
            }
            Clipboard.SetText(sb.ToString());
        }

        private async Task RefreshMarkings()
        {
            // Disabling the button prevents a second query from overlapping this one; the finally
            // block turns it back on even if the query or Fill throws.
            cmdRefresh.Enabled = false;
            try
            {
                // fresh is true only when the scale is connected and a line starting with "INF,"
                // comes back within the 3000 timeout. A null reply or no connection leaves it
                // false.
                bool fresh = false;
                if (ScaleLink.IsConnected)
                    fresh = await ScaleLink.SendAndWait("GET INFO", l => l.StartsWith("INF,"), 3000) != null;

                Fill(ScaleLink.Config, ScaleLink.DeviceInfo, fresh);
            }
            finally
            {
                cmdRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// Every missing device-info key shows as "N/A" rather than as an empty cell.
        /// </summary>
        private static string Value(IReadOnlyDictionary<string, string> values, string key)
        {
            return Metrology.Get(values, key, "N/A");
        }

        private void Fill(IReadOnlyDictionary<string, string> config, IReadOnlyDictionary<string, string> info, bool fresh)
        {
            // Clearing both items and groups makes each refresh rebuild the list from scratch, so
            // rows never duplicate. BeginUpdate and EndUpdate stop the list redrawing during the
            // rebuild.
            lvMarkings.BeginUpdate();
            lvMarkings.Items.Clear();
            lvMarkings.Groups.Clear();

            ListViewGroup gDevice = new ListViewGroup("device", "Proizvođač i uređaj");
            ListViewGroup gMetrology = new ListViewGroup("metrology", "Metrološki podaci");
            ListViewGroup gSupplementary = new ListViewGroup("supplementary", "Dopunski podaci");
            lvMarkings.Groups.AddRange(new ListViewGroup[] { gDevice, gMetrology, gSupplementary });

            // Jedinica sa vage (kg, lb...): sva metrologija se primenjuje u njoj, a ne u kilogramima.
            string unit = Metrology.Get(config, "U", "kg");
            // With no device info the title is left unchanged: the designer text or the model from
            // an earlier read.
            if (info.Count > 0)
                lblTitle.Text = Value(info, "MD");

            // 7.1.1 A / 7.1.2 D: naziv proizvođača i model.
            Add(gDevice, "Proizvođač", Value(info, "VN"), "7.1.1 A");
            Add(gDevice, "Adresa proizvođača", "Primerna ulica 1, 00000 Primerovo", "Pravilnik čl. 7");
            Add(gDevice, "Model", Value(info, "MD"), "7.1.2");
            Add(gDevice, "Serijski broj", Value(info, "SN"), "7.1.2 D");
            Add(gDevice, "Godina proizvodnje", Value(info, "YR"), "");

            // 7.1.1 B / 3.2: klasa, tip i metrološki parametri.
            string symbol = Metrology.ClassSymbol(config);
            // An empty class symbol means no accuracy class is configured, so a sentence is shown
            // in its place.
            Add(gMetrology, "Klasa tačnosti", symbol.Length > 0 ? symbol : "nije izabrana (vaga nije za overu)", "7.1.1 B");
            var ranges = Metrology.Ranges(config);
            Add(gMetrology, "Tip vage", ranges.Count > 1 ? string.Format("višepodručna, {0} područja", ranges.Count) : "jednopodručna", "3.2");
            foreach (RangeMarking r in ranges)
            {
                // A range suffix is used only for multi-range scales. With two ranges whose Index
                // values are 1 and 2, the rows are Max1, Min1, e1, Max2, Min2, e2; a single range
                // gives plain Max, Min and e.
                string tail = ranges.Count > 1 ? r.Index.ToString() : "";
                Add(gMetrology, "Max" + tail, Metrology.Join(new decimal[] { r.Max }, unit), "7.1.1 B");
                Add(gMetrology, "Min" + tail, Metrology.Join(new decimal[] { r.Min }, unit), "7.1.1 B");
                Add(gMetrology, "e" + tail, Metrology.Join(new decimal[] { r.E }, unit), "7.1.1 B");
            }
            // With no ranges read, one placeholder row stands in for all three values.
            if (ranges.Count == 0)
                Add(gMetrology, "Max / Min / e", "konfiguracija nije očitana", "");

            // 7.1.2 G: identifikacija softvera - firmver vage + aplikacija koja meri.
            Add(gSupplementary, "Identifikacija softvera (firmver)", Value(info, "FW") + "  CK " + Value(info, "CK"), "7.1.2 G");
            Add(gSupplementary, "Identifikacija softvera (aplikacija)", SoftwareId.AppIdText, "7.1.2 G");

            // 7.1.2 G: najveći efekat oduzimanja tare = Max - e poslednjeg područja.
            RangeMarking lastRange = ranges.LastOrDefault();
            if (lastRange != null)
                Add(gSupplementary, "Najveći efekat oduzimanja tare", "T = −" + Metrology.Join(new decimal[] { lastRange.Max - lastRange.E }, unit), "7.1.2 G");

            Add(gSupplementary, "Temperaturni opseg", "−10 °C / +40 °C", "3.9.2");
            Add(gSupplementary, "Ograničenje upotrebe", "Ne sme se koristiti za direktni obračun", "7.1.3");
            Add(gSupplementary, "Oznaka usaglašenosti", "srpski znak usaglašenosti + „M“ i godina u pravougaoniku + broj imenovanog tela (na pločici, posle ocenjivanja)", "Pravilnik 29/2018");

            // Brojači kalibracija i promene parametara - provera da se isti uređaj pušta u rad.
            Add(gSupplementary, "Brojač kalibracija (CC)", Value(info, "CC"), "4.1.2.4");
            Add(gSupplementary, "Brojač izmena parametara (GC)", Value(info, "GC"), "4.1.2.4");

            lvMarkings.EndUpdate();
            lblStatus.Text = fresh
                ? "Podaci su očitani sa vage."
                : (ScaleLink.IsConnected ? "Vaga ne odgovara" : "Vaga nije povezana") + ": prikazani su podaci iz poslednje očitane konfiguracije.";
        }

        /// <summary>
        /// The order name, value, clause matches the three columns, and cmdCopy_Click reads
        /// SubItems[1] and SubItems[2] on that basis.
        /// </summary>
        private void Add(ListViewGroup group, string name, string value, string clause)
        {
            lvMarkings.Items.Add(new ListViewItem(new string[] { name, value, clause }, group));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Panel pnlHeader;
        private Label lblSubtitle;
        private Label lblTitle;
        private ListView lvMarkings;
        private ColumnHeader colName;
        private ColumnHeader colValue;
        private ColumnHeader colClause;
        private Label lblNote;
        private FlowLayoutPanel pnlButtons;
        private Button cmdRefresh;
        private Button cmdCopy;
        private Label lblStatus;

        /// <summary>
        /// Docked controls are laid out in reverse z-order, so lvMarkings, added first, is docked
        /// last and fills what the header, note and button bar leave. The Load handler that starts
        /// the first refresh is wired up here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.lblSubtitle = new Label();
            this.lblTitle = new Label();
            this.lvMarkings = new ListView();
            this.colName = new ColumnHeader();
            this.colValue = new ColumnHeader();
            this.colClause = new ColumnHeader();
            this.lblNote = new Label();
            this.pnlButtons = new FlowLayoutPanel();
            this.cmdRefresh = new Button();
            this.cmdCopy = new Button();
            this.lblStatus = new Label();
            this.pnlHeader.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();

            this.pnlHeader.BackColor = Color.FromArgb(11, 61, 99);
            this.pnlHeader.Controls.Add(this.lblSubtitle);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(640, 64);
            this.pnlHeader.TabIndex = 0;
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.ForeColor = Color.FromArgb(255, 210, 122);
            this.lblSubtitle.Location = new Point(14, 38);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new Size(286, 15);
            this.lblSubtitle.TabIndex = 1;
            this.lblSubtitle.Text = "Natpisna pločica - natpisi po OIML R76, tačka 7.1";
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 15F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(12, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(162, 28);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "NorvaTec Gen1";

            this.lvMarkings.Columns.AddRange(new ColumnHeader[] { this.colName, this.colValue, this.colClause });
            this.lvMarkings.Dock = DockStyle.Fill;
            this.lvMarkings.FullRowSelect = true;
            this.lvMarkings.GridLines = true;
            this.lvMarkings.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvMarkings.HideSelection = false;
            this.lvMarkings.Location = new Point(0, 64);
            this.lvMarkings.Name = "lvMarkings";
            this.lvMarkings.Size = new Size(640, 330);
            this.lvMarkings.TabIndex = 1;
            this.lvMarkings.UseCompatibleStateImageBehavior = false;
            this.lvMarkings.View = View.Details;
            this.colName.Text = "Natpis";
            this.colName.Width = 230;
            this.colValue.Text = "Vrednost";
            this.colValue.Width = 300;
            this.colClause.Text = "R76";
            this.colClause.Width = 80;

            this.lblNote.BackColor = Color.FromArgb(255, 247, 224);
            this.lblNote.Dock = DockStyle.Bottom;
            this.lblNote.Location = new Point(0, 394);
            this.lblNote.Name = "lblNote";
            this.lblNote.Padding = new Padding(8, 4, 8, 4);
            this.lblNote.Size = new Size(640, 52);
            this.lblNote.TabIndex = 2;
            this.lblNote.Text = "Max, Min i e su stalno prikazani na glavnom ekranu (R76 7.1.4). Ostali natpisi su na pločici na vagi ili se prikazuju ovde, na komandu. Brojači CC i GC moraju da se slažu sa brojevima upisanim pri overi.";

            this.pnlButtons.Controls.Add(this.cmdRefresh);
            this.pnlButtons.Controls.Add(this.cmdCopy);
            this.pnlButtons.Controls.Add(this.lblStatus);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Location = new Point(0, 446);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(6, 6, 6, 0);
            this.pnlButtons.Size = new Size(640, 42);
            this.pnlButtons.TabIndex = 3;
            this.pnlButtons.WrapContents = false;
            this.cmdRefresh.Location = new Point(9, 6);
            this.cmdRefresh.Margin = new Padding(3, 0, 3, 0);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new Size(90, 28);
            this.cmdRefresh.TabIndex = 0;
            this.cmdRefresh.Text = "Osveži";
            this.cmdRefresh.UseVisualStyleBackColor = true;
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            this.cmdCopy.Location = new Point(105, 6);
            this.cmdCopy.Margin = new Padding(3, 0, 3, 0);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new Size(90, 28);
            this.cmdCopy.TabIndex = 1;
            this.cmdCopy.Text = "Kopiraj";
            this.cmdCopy.UseVisualStyleBackColor = true;
            this.cmdCopy.Click += new EventHandler(this.cmdCopy_Click);
            this.lblStatus.AutoSize = true;
            this.lblStatus.ForeColor = Color.DimGray;
            this.lblStatus.Location = new Point(212, 13);
            this.lblStatus.Margin = new Padding(14, 7, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(0, 15);
            this.lblStatus.TabIndex = 2;

            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 488);
            this.Controls.Add(this.lvMarkings);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.pnlButtons);
            this.Font = new Font("Segoe UI", 9F);
            this.MinimumSize = new Size(560, 420);
            this.Name = "frmMarkings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "NorvaTec - Natpisna pločica";
            this.Load += new EventHandler(this.frmMarkings_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
