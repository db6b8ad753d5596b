/*
 * Shows the user manual by reading UTF-8 HTML from an embedded resource into a WebBrowser on Load,
 * with a short message page when the resource is missing. In-page anchor links are caught in
 * Navigating and turned into scrolling to the element with that id. One button prints the shown
 * HTML through the browser's print dialog, and the other copies a PDF that sits next to the
 * executable to a place the user picks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace NorvaTec.Client
{
    // Uputstvo za rukovanje softverom - HTML iz ugrađenog resursa.
    // Linkovi ka sidrima unutar stranice hvataju se kroz Navigating i preusmeravaju
    // u ScrollIntoView.
    public class frmManual : Form
    {
        /// <summary>
        /// Must match the embedded resource name exactly; otherwise the stream is null and the
        /// fallback page is shown.
        /// </summary>
        private const string HtmlResource = "NorvaTec.Client.Manual.html";
        private const string PdfFileName = "NorvaTec_Gen1_Korisnicko_uputstvo.pdf";

        private FlowLayoutPanel pnlTop;
        private Button cmdSavePdf;
        private Button cmdPrint;
        private WebBrowser browser;
        private IContainer components = null;

        public frmManual()
        {
            InitializeComponent();
        }

        private void frmManual_Load(object sender, EventArgs e)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(HtmlResource))
            {
                if (stream == null)
                {
                    browser.DocumentText = "<html><body><p>Uputstvo nije pronađeno u programu.</p></body></html>";
                    return;
                }

                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    browser.DocumentText = reader.ReadToEnd();
                }
            }
        }

        private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Navigating also fires for the DocumentText load itself, before a Document exists;
            // such navigations pass through.
            if (browser.Document == null || e.Url == null) return;
            // Only links with a fragment are intercepted; all other URLs navigate normally.
            if (string.IsNullOrEmpty(e.Url.Fragment)) return;

            e.Cancel = true;
            // Substring(1) drops the leading '#', so "#section2" looks up "section2"; an unknown
            // id just cancels the navigation.
            var el = browser.Document.GetElementById(e.Url.Fragment.Substring(1));
            if (el != null) el.ScrollIntoView(true);
        }

        private void cmdSavePdf_Click(object sender, EventArgs e)
        {
            // The PDF is read from the application base directory, not from the embedded
            // resources.
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PdfFileName);
            if (!File.Exists(source))
            {
                MessageBox.Show(this, "PDF uputstva nije pronađen:\n" + source,
                    "Uputstvo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (var dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = PdfFileName })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    // Overwrite is on, so choosing an existing file replaces it; copy failures are
                    // shown to the user instead of being thrown.
                    File.Copy(source, dialog.FileName, true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "PDF ne može da se sačuva: " + ex.Message,
                        "Uputstvo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            // Prints the HTML currently rendered in the browser, not the PDF.
            browser.ShowPrintDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlTop = new FlowLayoutPanel();
            cmdSavePdf = new Button();
            cmdPrint = new Button();
            browser = new WebBrowser();
            pnlTop.SuspendLayout();
            SuspendLayout();

            // pnlTop
            pnlTop.Controls.Add(cmdSavePdf);
            pnlTop.Controls.Add(cmdPrint);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Location = new Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Padding = new Padding(6, 6, 6, 0);
            pnlTop.Size = new Size(900, 40);
            pnlTop.TabIndex = 0;
            pnlTop.WrapContents = false;

            // cmdSavePdf
            cmdSavePdf.Location = new Point(9, 6);
            cmdSavePdf.Margin = new Padding(3, 0, 3, 0);
            cmdSavePdf.Name = "cmdSavePdf";
            cmdSavePdf.Size = new Size(110, 28);
            cmdSavePdf.TabIndex = 1;
            cmdSavePdf.Text = "Sačuvaj PDF...";
            cmdSavePdf.UseVisualStyleBackColor = true;
            cmdSavePdf.Click += cmdSavePdf_Click;

            // cmdPrint
            cmdPrint.Location = new Point(125, 6);
            cmdPrint.Margin = new Padding(3, 0, 3, 0);
            cmdPrint.Name = "cmdPrint";
            cmdPrint.Size = new Size(90, 28);
            cmdPrint.TabIndex = 2;
            cmdPrint.Text = "Štampaj";
            cmdPrint.UseVisualStyleBackColor = true;
            cmdPrint.Click += cmdPrint_Click;

            // browser
            browser.AllowWebBrowserDrop = false;
            browser.Dock = DockStyle.Fill;
            browser.IsWebBrowserContextMenuEnabled = false;
            browser.Location = new Point(0, 40);
            browser.MinimumSize = new Size(20, 20);
            browser.Name = "browser";
            browser.ScriptErrorsSuppressed = true;
            browser.Size = new Size(900, 660);
            browser.TabIndex = 1;
            browser.Navigating += browser_Navigating;

            // frmManual
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(900, 700);
            Controls.Add(browser);
            Controls.Add(pnlTop);
            Font = new Font("Segoe UI", 9F);
            MinimumSize = new Size(640, 400);
            Name = "frmManual";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "NorvaTec.Client - Korisničko uputstvo";
            Load += frmManual_Load;
            pnlTop.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
