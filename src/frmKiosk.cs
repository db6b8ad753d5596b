/*
 * Hosts a frmMain instance as a non-top-level child inside a borderless frame with a white title
 * bar and a grey status strip that shows an id text and a clock updated once a second. On Load the
 * frame takes the bounds of the screen under the cursor, builds the title icon, starts the clock,
 * embeds main in pnlBody and centres it, and every later resize of pnlBody centres it again.
 * Closing main closes the frame, and closing the frame stops the clock and calls main.StopLink.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NorvaTec.Client.Properties;

namespace NorvaTec.Client
{
    // Host okvir za klijenta: naslovna traka (ikona + naslov) + donja traka sa verzijom i satom.
    // frmMain radi nepromenjen, ugrađen u telo forme i centriran.
    public class frmKiosk : Form
    {
        private Panel pnlTitle;
        private PictureBox picIcon;
        private Label lblTitle;
        private Button cmdMinimize;
        private Button cmdClose;
        private Panel pnlBody;
        private StatusStrip statusBar;
        private ToolStripStatusLabel lblVersion;
        private ToolStripStatusLabel lblSpring;
        private ToolStripStatusLabel lblClock;
        private Timer tmrClock;
        private IContainer components = null;

        /// <summary>
        /// Created with the frame and kept for its whole life; the IsDisposed checks guard calls
        /// made after main has closed.
        /// </summary>
        private readonly frmMain main = new frmMain();

        private static readonly Color FrameColor = Color.FromArgb(120, 120, 120);

        public frmKiosk()
        {
            InitializeComponent();
        }

        private void frmKiosk_Load(object sender, EventArgs e)
        {
            // Prozor se otvara preko celog ekrana na kome je kursor.
            Bounds = Screen.FromPoint(Cursor.Position).Bounds;
            lblTitle.Text = "NorvaTec.Client";
            // Pre-scaled to 18 pixels because picIcon uses CenterImage, which draws the image at
            // its own size.
            picIcon.Image = ScaledIcon(Resources.LogoNorvatec, 18);
            lblVersion.Text = SoftwareId.AppIdText + "   |   Primer Sistemi - https://primer-sistemi.example";
            UpdateClock();
            tmrClock.Start();

            // A form must stop being top-level before it can be added to another control's
            // Controls.
            main.TopLevel = false;
            main.MinimizeBox = false;
            // Closing the hosted form from inside also closes the frame, so the frame never stays
            // open empty.
            main.FormClosed += (s, args) => Close();
            pnlBody.Controls.Add(main);
            main.Show();
            CenterMain();
            main.Focus();
        }

        // WinForms PictureBox kod SizeMode=CenterImage ispisuje sliku u originalnoj veličini
        // (bez skaliranja), pa se pravi nov skaliran bitmap.
        private static Bitmap ScaledIcon(Image source, int size)
        {
            // One uniform scale keeps the aspect ratio: a 64x48 source with size 18 gives scale
            // 0.28125 and a 18x14 result, and Max(1, ...) keeps each side at least one pixel.
            float scale = Math.Min((float)size / source.Width, (float)size / source.Height);
            int w = Math.Max(1, (int)Math.Round(source.Width * scale));
            int h = Math.Max(1, (int)Math.Round(source.Height * scale));
            var bmp = new Bitmap(w, h);
            using (Graphics gfx = Graphics.FromImage(bmp))
            {
                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                gfx.DrawImage(source, 0, 0, w, h);
            }
            return bmp;
        }

        private void pnlBody_Resize(object sender, EventArgs e)
        {
            CenterMain();
        }

        private void CenterMain()
        {
            if (main.IsDisposed) return;
            // Clamped to 0 so that when main is larger than the panel its top-left corner stays
            // visible: panel 1000 wide and main 1200 gives -100, which becomes 0.
            main.Location = new Point(Math.Max(0, (pnlBody.ClientSize.Width - main.Width) / 2),
                                      Math.Max(0, (pnlBody.ClientSize.Height - main.Height) / 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(FrameColor))
            {
                // The minus 1 is needed because DrawRectangle includes the right and bottom edges;
                // the form's Padding(1) keeps docked children off this one-pixel frame.
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        private void cmdMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tmrClock_Tick(object sender, EventArgs e)
        {
            UpdateClock();
        }

        private void UpdateClock()
        {
            lblClock.Text = DateTime.Now.ToString("dd.MM.yyyy  HH:mm:ss");
        }

        private void frmKiosk_FormClosing(object sender, FormClosingEventArgs e)
        {
            tmrClock.Stop();
            // Skipped when main is already disposed, as can happen when main's own close started
            // this one.
            if (!main.IsDisposed) main.StopLink();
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
            components = new Container();
            pnlTitle = new Panel();
            picIcon = new PictureBox();
            lblTitle = new Label();
            cmdMinimize = new Button();
            cmdClose = new Button();
            pnlBody = new Panel();
            statusBar = new StatusStrip();
            lblVersion = new ToolStripStatusLabel();
            lblSpring = new ToolStripStatusLabel();
            lblClock = new ToolStripStatusLabel();
            tmrClock = new Timer(components);
            pnlTitle.SuspendLayout();
            ((ISupportInitialize)picIcon).BeginInit();
            statusBar.SuspendLayout();
            SuspendLayout();

            // pnlTitle
            pnlTitle.BackColor = Color.White;
            pnlTitle.Controls.Add(lblTitle);
            pnlTitle.Controls.Add(picIcon);
            pnlTitle.Controls.Add(cmdMinimize);
            pnlTitle.Controls.Add(cmdClose);
            pnlTitle.Dock = DockStyle.Top;
            pnlTitle.Location = new Point(1, 1);
            pnlTitle.Name = "pnlTitle";
            pnlTitle.Size = new Size(1278, 36);
            pnlTitle.TabIndex = 0;

            // picIcon
            picIcon.Dock = DockStyle.Left;
            picIcon.Location = new Point(0, 0);
            picIcon.Name = "picIcon";
            picIcon.Size = new Size(34, 36);
            picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            picIcon.TabIndex = 0;
            picIcon.TabStop = false;

            // lblTitle
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 238);
            lblTitle.ForeColor = Color.Black;
            lblTitle.Location = new Point(34, 0);
            lblTitle.Margin = new Padding(0);
            lblTitle.Name = "lblTitle";
            lblTitle.Padding = new Padding(0, 0, 0, 1);
            lblTitle.UseCompatibleTextRendering = true;
            lblTitle.Size = new Size(1146, 36);
            lblTitle.TabIndex = 1;
            lblTitle.Text = "NorvaTec.Client";
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;

            // cmdMinimize
            cmdMinimize.Dock = DockStyle.Right;
            cmdMinimize.FlatAppearance.BorderSize = 0;
            cmdMinimize.FlatAppearance.MouseOverBackColor = Color.FromArgb(229, 229, 229);
            cmdMinimize.FlatStyle = FlatStyle.Flat;
            cmdMinimize.Font = new Font("Segoe MDL2 Assets", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdMinimize.Location = new Point(1186, 0);
            cmdMinimize.Name = "cmdMinimize";
            cmdMinimize.Size = new Size(46, 36);
            cmdMinimize.TabIndex = 2;
            cmdMinimize.TabStop = false;
            cmdMinimize.Text = "\uE921";
            cmdMinimize.UseVisualStyleBackColor = true;
            cmdMinimize.Click += cmdMinimize_Click;

            // cmdClose
            cmdClose.Dock = DockStyle.Right;
            cmdClose.FlatAppearance.BorderSize = 0;
            cmdClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(232, 17, 35);
            cmdClose.FlatStyle = FlatStyle.Flat;
            cmdClose.Font = new Font("Segoe MDL2 Assets", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdClose.Location = new Point(1232, 0);
            cmdClose.Name = "cmdClose";
            cmdClose.Size = new Size(46, 36);
            cmdClose.TabIndex = 3;
            cmdClose.TabStop = false;
            cmdClose.Text = "\uE8BB";
            cmdClose.UseVisualStyleBackColor = true;
            cmdClose.Click += cmdClose_Click;

            // pnlBody
            pnlBody.Dock = DockStyle.Fill;
            pnlBody.Location = new Point(1, 37);
            pnlBody.Name = "pnlBody";
            pnlBody.Size = new Size(1278, 736);
            pnlBody.TabIndex = 1;
            pnlBody.Resize += pnlBody_Resize;

            // statusBar
            statusBar.BackColor = Color.FromArgb(150, 150, 150);
            statusBar.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 238);
            statusBar.ImageScalingSize = new Size(20, 20);
            statusBar.Items.AddRange(new ToolStripItem[] { lblVersion, lblSpring, lblClock });
            statusBar.Location = new Point(1, 773);
            statusBar.Name = "statusBar";
            statusBar.Size = new Size(1278, 26);
            statusBar.SizingGrip = false;
            statusBar.TabIndex = 2;

            // lblVersion
            lblVersion.ForeColor = Color.White;
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(120, 20);
            lblVersion.Text = "NorvaTec.Client";

            // lblSpring
            lblSpring.Name = "lblSpring";
            lblSpring.Size = new Size(998, 20);
            lblSpring.Spring = true;

            // lblClock
            lblClock.ForeColor = Color.White;
            lblClock.Name = "lblClock";
            lblClock.Size = new Size(140, 20);

            // tmrClock
            tmrClock.Interval = 1000;
            tmrClock.Tick += tmrClock_Tick;

            // frmKiosk
            AutoScaleDimensions = new SizeF(120F, 120F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.FromArgb(215, 215, 215);
            ClientSize = new Size(1280, 800);
            Controls.Add(pnlBody);
            Controls.Add(statusBar);
            Controls.Add(pnlTitle);
            FormBorderStyle = FormBorderStyle.None;
            Icon = Resources.AppIcon;
            Name = "frmKiosk";
            Padding = new Padding(1);
            StartPosition = FormStartPosition.Manual;
            Text = "NorvaTec.Client";
            FormClosing += frmKiosk_FormClosing;
            Load += frmKiosk_Load;
            pnlTitle.ResumeLayout(false);
            ((ISupportInitialize)picIcon).EndInit();
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
