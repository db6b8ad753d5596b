/*
 * Stand-in for the USB-serial adapter's driver installer, which is not shipped here. The start
 * script places it as drivers/usb/FTDI232RL_Setup.exe beside NorvaTec.Client.exe, so that the
 * client's USB Driver menu has something to run. It installs nothing: it says that it is a
 * stand-in and stays open until it is closed, as the real installer waits for the user.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorvaTec.UsbDriverSetup
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form window = new Form { Text = "FTDI232RL_Setup (zamena)", ClientSize = new Size(420, 110), StartPosition = FormStartPosition.CenterScreen };
            window.Controls.Add(new Label { Text = "Ovo je zamena za instaler USB drajvera. Ništa se ne instalira.", Location = new Point(12, 16), Size = new Size(400, 40) });
            Button close = new Button { Text = "Zatvori", Location = new Point(318, 70), Size = new Size(90, 28) };
            close.Click += (sender, e) => window.Close();
            window.Controls.Add(close);
            Application.Run(window);
        }
    }
}
