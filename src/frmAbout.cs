/*
 * The About dialog: the logo, the program's name, its identification text from SoftwareId and the
 * maker line that the kiosk frame's status strip also shows, with one OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorvaTec.Client.Properties;

namespace NorvaTec.Client
{
    // O programu: naziv, identifikacija softvera i proizvođač.
    public class frmAbout : Form
    {
        private System.ComponentModel.IContainer components = null;

        public frmAbout()
        {
            InitializeComponent();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            lblVersion.Text = SoftwareId.AppIdText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private PictureBox picLogo;
        private Label lblName;
        private Label lblVersion;
        private Label lblMaker;
        private Button cmdOk;

        private void InitializeComponent()
        {
            this.picLogo = new PictureBox();
            this.lblName = new Label();
            this.lblVersion = new Label();
            this.lblMaker = new Label();
            this.cmdOk = new Button();
            ((System.ComponentModel.ISupportInitialize)this.picLogo).BeginInit();
            this.SuspendLayout();

            this.picLogo.Image = Resources.LogoNorvatec;
            this.picLogo.Location = new Point(16, 16);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(64, 64);
            this.picLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font("Segoe UI", 15F, FontStyle.Bold);
            this.lblName.Location = new Point(96, 16);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(170, 28);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "NorvaTec.Client";
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(98, 52);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(200, 15);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "NorvaTec.Client";
            this.lblMaker.AutoSize = true;
            this.lblMaker.Location = new Point(98, 74);
            this.lblMaker.Name = "lblMaker";
            this.lblMaker.Size = new Size(270, 15);
            this.lblMaker.TabIndex = 3;
            this.lblMaker.Text = "Primer Sistemi - https://primer-sistemi.example";
            this.cmdOk.DialogResult = DialogResult.OK;
            this.cmdOk.Location = new Point(294, 108);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new Size(90, 28);
            this.cmdOk.TabIndex = 4;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;

            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 150);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblMaker);
            this.Controls.Add(this.cmdOk);
            this.Font = new Font("Segoe UI", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "O programu";
            this.Load += new EventHandler(this.frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)this.picLogo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
