/*
 * Starts the client: a named mutex held for the whole run keeps one copy working, a second launch
 * only brings the first copy forward, and no form opens unless the integrity check passes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using NorvaTec.Client.Properties;

namespace NorvaTec.Client
{
   static class Program
   {
      [STAThread]
      static void Main()
      {
         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault(false);

         // The using holds the mutex until Application.Run returns, and a null result means
         // another copy owns it.
         using(Mutex instance = SingleInstance.Acquire("NorvaTec.Client"))
         {
            if(instance == null)
            {
               if(!SingleInstance.ActivateExisting())
                  MessageBox.Show("NorvaTec.Client je već pokrenut.", "NorvaTec.Client",
                                  MessageBoxButtons.OK, MessageBoxIcon.Information);
               return;
            }

            if(!SoftwareId.IsAuthentic())
            {
               MessageBox.Show("Provera integriteta softvera nije uspela.\n\nProgram je izmenjen, oštećen ili nedostaje fajl NorvaTec.Client.sig. Vaga se ne sme koristiti dok servis ne instalira ispravnu verziju.\n\n" + SoftwareId.AppIdText,
                               "NorvaTec - greška integriteta", MessageBoxButtons.OK, MessageBoxIcon.Stop);
               return;
            }

            // The cast gives both branches of the conditional one type.
            Form frm = AppConfig.Fullscreen ? (Form)new frmKiosk() : new frmMain();
            Application.Run(frm);
         }
      }
   }
}
