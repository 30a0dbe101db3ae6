/*
 * Keeps the printer name, font, orientation, paper source and paper size for a print job, and
 * moves them between two places. The first is a semicolon-separated string, read by
 * GetDruckSettings and written by SetDruckSettings in the same field order. The second is a
 * PrintDialog, filled by SetPrinterDialogDefaultValue before it is shown and read back by
 * GetPrinterDialogDefaultValue. A printer preset given through SetPrinterName must be set before
 * GetDruckSettings to take precedence over the stored printer.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ReportProgram
{
    public class DruckSettings
    {
        float fontSize = 10;
        string fontName = "Arial";
        string printerName = "";
        string paperSource = "";
        string paperSize = "";
        /// <summary>
        /// Printer preset; when not empty it replaces the first field of the parsed string.
        /// </summary>
        string mstrPrinterVorgabe = "";
        bool landScape = false;

        public string SetPrinterName { set { mstrPrinterVorgabe = value; } }

        public void GetDruckSettings(string prSet, string printerDevicename = "")
        {
            if (!string.IsNullOrEmpty(prSet))
            {
                // Fields are read by position as printer;font;size;landscape;source;size, e.g.
                // "P1;Arial;12;True;Tray 1;A4". Extra fields are ignored and missing ones keep
                // their current values. float.Parse and bool.Parse throw on text they can't read,
                // and the size is parsed with the current culture, matching the culture-dependent
                // ToString in SetDruckSettings.
                string[] sPara = prSet.Split(';');
                for (int i = 0; i < sPara.Count(); i++)
                {
                    switch (i)
                    {
                        case 0: if (mstrPrinterVorgabe == "") printerName = sPara[0]; else printerName = mstrPrinterVorgabe; break;
                        case 1: fontName = sPara[1]; break;
                        case 2: fontSize = float.Parse(sPara[2]); break;
                        case 3: landScape = bool.Parse(sPara[3]); break;
                        case 4: paperSource = sPara[4]; break;
                        case 5: paperSize = sPara[5]; break;
                    }

                }
            }
            // A size of zero, from the string or left over, falls back to 10.
            if (fontSize == 0) fontSize = 10;
            if (!string.IsNullOrEmpty(printerDevicename))
            {
                // AUSINIDATEI keeps the printer from the string, STANDARD clears it to empty, and
                // any other value names the printer directly.
                switch (printerDevicename)
                {
                    case "AUSINIDATEI": break;
                    case "STANDARD": printerName = ""; break;
                    default: printerName = printerDevicename; break;
                }
            }
        }

        public float FontSize
        {
            get { return fontSize; }
        }

        public string PrinterName
        {
            get { return printerName; }
            set { printerName = value; }
        }

        public bool LandScape
        {
            get { return landScape; }
            set { landScape = value; }
        }

        public string FontName
        {
            get { return fontName; }
        }

        public string PaperSource
        {
            get { return paperSource; }
        }

        public string PaperSize
        {
            get { return paperSize; }
        }

        public string SetDruckSettings()
        {
            return printerName + ";" +
                         fontName + ";" +
                         fontSize.ToString() + ";" +
                         landScape.ToString() + ";" +
                         paperSource + ";" +
                         paperSize;
        }

        public void SetPrinterDialogDefaultValue(PrintDialog prDialog)
        {
            try
            {
                prDialog.PrinterSettings.PrinterName = printerName;
                prDialog.PrinterSettings.DefaultPageSettings.Landscape = landScape;
                // Source and size are matched by name; without a match the dialog keeps its
                // current default.
                if (paperSource != "")
                {
                    for (int i = 0; i < prDialog.PrinterSettings.PaperSources.Count; i++)
                    {
                        var ps = prDialog.PrinterSettings.PaperSources[i];
                        if (ps.SourceName == paperSource)
                        {
                            prDialog.PrinterSettings.DefaultPageSettings.PaperSource = ps;
                            break;
                        }
                    }
                }
                // Writes the stored name onto whichever source is selected now, matched or not.
                prDialog.PrinterSettings.DefaultPageSettings.PaperSource.SourceName = paperSource;
                if (paperSize != "")
                {
                    for (int i = 0; i < prDialog.PrinterSettings.PaperSizes.Count; i++)
                    {
                        var ps = prDialog.PrinterSettings.PaperSizes[i];
                        if (ps.PaperName == paperSize)
                        {
                            prDialog.PrinterSettings.DefaultPageSettings.PaperSize = ps;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is shown to the user, and the settings after the failing step are
                // not applied.
                MessageBox.Show(e.Message);
            }
        }

        public void GetPrinterDialogDefaultValue(PrintDialog prDialog)
        {
            // Font name and size are not part of the dialog and stay as they were.
            printerName = prDialog.PrinterSettings.PrinterName;
            landScape = prDialog.PrinterSettings.DefaultPageSettings.Landscape;
            paperSource = prDialog.PrinterSettings.DefaultPageSettings.PaperSource.SourceName;
            paperSize = prDialog.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
        }
    }
}
