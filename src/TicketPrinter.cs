/*
 * Builds and prints the weighing ticket. BuildLines turns a saved alibi record and the scale's
 * marking line into the ticket's text lines, and Print sends them to the default printer in a
 * monospace font. Print is meant for a worker thread: it never throws and returns null on success
 * or the reason in Serbian.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace NorvaTec.Client
{
    // Tiket merenja: zaglavlje, vreme, broj merenja, mase, merna oznaka i kontrolna suma.
    public static class TicketPrinter
    {
        private const string FontName = "Courier New";
        private const float FontSize = 10F;

        public static List<string> BuildLines(AlibiRecord record, string marking, bool copy)
        {
            List<string> lines = new List<string>();
            lines.Add("NorvaTec - merni listić");
            lines.Add("Datum i vreme: " + record.Timestamp.ToString("dd.MM.yyyy  HH:mm:ss"));
            lines.Add("Broj merenja:  " + record.Id);
            lines.Add("Bruto:         " + record.Gross + " " + record.Unit);
            if (record.IsTare || record.IsPresetTare)
            {
                lines.Add("Tara:          " + record.Tare + " " + record.Unit + (record.IsPresetTare ? " PT" : ""));
                lines.Add("Neto:          " + record.Net + " " + record.Unit);
            }
            if (marking.Length > 0) lines.Add(marking);
            lines.Add("CR " + record.Crc);
            if (copy) lines.Add("*** KOPIJA ***");
            return lines;
        }

        public static string Print(List<string> lines)
        {
            try
            {
                using (PrintDocument document = new PrintDocument())
                using (Font font = new Font(FontName, FontSize))
                {
                    if (!document.PrinterSettings.IsValid) return "Štampač nije pronađen.";

                    document.DocumentName = "NorvaTec tiket";
                    document.PrintController = new StandardPrintController();
                    document.PrintPage += (sender, e) =>
                    {
                        float y = e.MarginBounds.Top;
                        foreach (string line in lines)
                        {
                            e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
                            y += font.GetHeight(e.Graphics);
                        }
                    };
                    document.Print();
                }
                return null;
            }
            catch (Exception ex)
            {
                return "Štampa nije uspela: " + ex.Message;
            }
        }
    }
}
