/*
 * Builds a proposed PDF file name and, if configured, lets the user edit it in an InputBox before
 * returning it. The name is made of an optional prefix from the configured day and time formats,
 * then a year-month part, the PdfText, the PdfTextErg text and a MandNr/MandName part, joined by
 * underscores. Layout flags and formats come from the PdfDruckVerwaltung section of the INI
 * settings through InitPdfDruckSettings. The per-document values arrive through write-only static
 * properties, so a caller sets them, calls GetPdfClipBordtext, and calls InitValues before the
 * next document because every value stays in static state. PdfDatumsFormat is a separate helper
 * that passes a value through ClsFunktionen.DTOS.
 */
using System;
using System.Windows.Forms;
using DatenManager;

namespace OwnFunctions
{
    public static class ClsPdfDateiName
    {
        private static string strPlatzhalterZeit = "";//Jahr, Monat...
        private static string strPlatzHalterMandNr = "";//Stellen für Mandant, wenn der Name geteilt werden soll
        private static bool blnMandAmAnfang = false;//Wird der Mandant am Anfang angezeigt
        private static bool blnZeitAmAnfang = false;//Wird die Zeit am Anfang angezeigt
        private static bool blnMandErg = false;//Wird der Mandant im Dateinamen ergänzt
        private static string strDatumsFormat = "";//Format für das Tagesdatum
        private static string strZeitFormat = "";//Format für die Zeit (Z.B. hh-mm-s)
        /// <summary>
        /// GetPdfClipBordtext checks this flag; while it is false, each call goes through
        /// InitPdfDruckSettings before building the name.
        /// </summary>
        private static bool blnInit = false;
        /// <summary>
        /// Starts as true, so the edit dialog is shown unless the PdfInputBox setting holds
        /// something other than "1".
        /// </summary>
        private static bool blnPdfInputBox = true;
        /// <summary>
        /// A year of 0 drops the whole year-month part from the name; the month is only substituted
        /// when the year is above 0.
        /// </summary>
        private static int mintJahr=0;
        private static int mintMonat=0;
        private static int mintMandNr = 0;
        /// <summary>
        /// Per-document values, filled through the setters below; they keep their values across
        /// calls until InitValues or the setters overwrite them.
        /// </summary>
        private static string mstrPdfText="";
        private static string mstrPdfTextErg = "";
        private static string mstrPdfPfad = "";
        private static string mstrMandName = "";
        public static string PdfText
        {
            set
            {
                mstrPdfText = value;
            }
        }
        /// <summary>
        /// The stored path always ends in a backslash when it is not blank, so a file name can be
        /// appended directly; for example "Out" becomes "Out\". Blank or whitespace values are
        /// stored unchanged.
        /// </summary>
        public static string PdfPfad
        {
            set
            {
                mstrPdfPfad = value;
                if (!String.IsNullOrWhiteSpace(mstrPdfPfad))
                {
                    if (ClsFunktionen.Right(mstrPdfPfad,1) != "\\")
                    {
                        mstrPdfPfad = mstrPdfPfad + "\\";
                    }
                }
            }
        }
        public static string MandName
        {
            set
            {
                mstrMandName = value;
            }
        }
        /// <summary>
        /// In GetPdfClipBordtext this value becomes strPrefix, which in all four layouts comes
        /// directly after PdfText.
        /// </summary>
        public static string PdfTextErg
        {
            set
            {
                mstrPdfTextErg = value.Replace(".","-");//Punkt in RDL-Teil auch in Minus umwandeln
            }
        }
        public static int Jahr
        {
            set
            {
                mintJahr = value;
            }
        }
        public static int Monat
        {
            set
            {
                mintMonat = value;
            }
        }
        public static int MandNr
        {
            set
            {
                mintMandNr = value;
            }
        }
        /// <summary>
        /// The four format strings are read only while they are still blank, so once loaded they
        /// keep their values; the flags are re-evaluated on every call. Only the exact setting text
        /// "1" turns a flag on; missing entries fall back to "mm_jjjj" for JahrMonat, off for the
        /// layout flags and on for PdfInputBox.
        /// </summary>
        public static void InitPdfDruckSettings()
        {
            if (strDatumsFormat.Trim() == "")
            {
                strDatumsFormat = IniFiles.GetSetting("PdfDruckVerwaltung", "TagesDatumsFormat","");
            }
            if (strZeitFormat.Trim() == "")
            {
                strZeitFormat = IniFiles.GetSetting("PdfDruckVerwaltung", "ZeitDatumsFormat", "");
            }
            if (strPlatzhalterZeit.Trim() == "")
            {
                strPlatzhalterZeit = IniFiles.GetSetting("PdfDruckVerwaltung", "JahrMonat", "mm_jjjj");
            }
            if (strPlatzHalterMandNr.Trim() == "")
            {
                strPlatzHalterMandNr = IniFiles.GetSetting("PdfDruckVerwaltung", "Mandant", "");
            }
            if (IniFiles.GetSetting("PdfDruckVerwaltung", "JahrAnAnfang", "0") == "1")
            {
                blnZeitAmAnfang = true;
            }
            else
            {
                blnZeitAmAnfang = false;
            }
            if (IniFiles.GetSetting("PdfDruckVerwaltung", "MandAnAnfang", "0") == "1")
            {
                blnMandAmAnfang = true;
            }
            else
            {
                blnMandAmAnfang = false;
            }
            if (IniFiles.GetSetting("PdfDruckVerwaltung", "JahrAnAnfang", "0") == "1")
            {
                blnZeitAmAnfang = true;
            }
            else
            {
                blnZeitAmAnfang = false;
            }
            if (IniFiles.GetSetting("PdfDruckVerwaltung", "MehrereMandanten", "0") == "1")
            {
                blnMandErg = true;
            }
            else
            {
                blnMandErg = false;
            }
            if (IniFiles.GetSetting("PdfDruckVerwaltung", "PdfInputBox", "1") == "1")
            {
                blnPdfInputBox = true;
            }
            else
            {
                blnPdfInputBox = false;
            }
        }
        /// <summary>
        /// Clears only the per-document values; the formats and flags loaded by
        /// InitPdfDruckSettings are left as they are.
        /// </summary>
        public static void InitValues()
        {
            mintJahr = 0;
            mintMonat = 0;
            mstrPdfText = "";
            mstrPdfTextErg = "";
            mstrPdfPfad = "";
            mstrMandName = "";
            mintMandNr = 0;
        }
        public static String GetPdfClipBordtext()
        {
            String strExportDateiname = "";
            String zeichen = "_";
            string strJahrErg = "";
            string strMonatErg = "";
            string strMandErg = "";
            string strTagesDatum = "";
            string strMandFull = "";
            string strPrefix = "";
            int j = 0;
            int k = 0;
            string tmp = "";
            if (!blnInit)
            {
                InitPdfDruckSettings();
            }
            // The year and month substitutions below overwrite the static template, so it is saved
            // here and put back just before returning; otherwise the next call would no longer
            // find jjjj or mm to replace.
            string strVorlageZeit = strPlatzhalterZeit;
            if (mstrPdfTextErg != "") strPrefix = mstrPdfTextErg;

            // With a day format configured, the prefix is the text
            // ClsFunktionen.ModGetTagesDatumLtFormat returns for it; a configured time format
            // appends its text directly, with no separator.
            if (String.IsNullOrEmpty(strDatumsFormat))
            {
                if (!String.IsNullOrEmpty(strExportDateiname))
                {
                    strTagesDatum = ClsFunktionen.ModGetTagesDatumLtFormat(strExportDateiname);
                }
            }
            else
            {
                strTagesDatum = ClsFunktionen.ModGetTagesDatumLtFormat(strDatumsFormat);
            }
            if (!String.IsNullOrEmpty(strZeitFormat))
            {
                strTagesDatum = strTagesDatum + ClsFunktionen.ModGetTimeLtFormat(strZeitFormat);
            }

            // Year substitution: with mintJahr 1234 the four-digit text is "1234", so a template
            // "mm_jjjj" becomes "mm_1234".
            if (mintJahr>0)
            {

                strJahrErg = mintJahr.ToString("0000");
                if (ClsFunktionen.InStr(strPlatzhalterZeit.ToLower(), "jjjj", 0, true) > 0)
                {

                    strPlatzhalterZeit = strPlatzhalterZeit.Replace("jjjj", strJahrErg);
                }
                else
                {

                    // Two-digit fallback: Mid takes the third and fourth characters, so year 1234
                    // puts "34" in place of "jj".
                    if (ClsFunktionen.InStr(strPlatzhalterZeit.ToLower(), "jj", 0, true) > 0)
                    {
                        strPlatzhalterZeit = strPlatzhalterZeit.Replace("jj", ClsFunktionen.Mid(strJahrErg,3,2));
                    }
                }
                // Month 5 is written as "05", so "mm_1234" becomes "05_1234".
                if (mintMonat > 0)
                {

                    strMonatErg = mintMonat.ToString("00");
                    if (ClsFunktionen.InStr(strPlatzhalterZeit.ToLower(), "mm", 0, true) > 0)
                    {
                        strPlatzhalterZeit = strPlatzhalterZeit.Replace("mm", strMonatErg);
                    }
                }
            }
            else
            {

                // Without a year the time part is empty, and each layout below skips blank parts.
                strPlatzhalterZeit = "";
            }

            // The MandNr/MandName part is built only when the MehrereMandanten setting is "1";
            // otherwise strMandErg stays empty and is skipped.
            if (blnMandErg)
            {

                if (ClsFunktionen.InStr(strPlatzHalterMandNr, "n", 0, true) > 0)
                {

                    // The longest pattern is tried first so "nnn" is not partly replaced as "nn".
                    // For example "M-nnn" with MandNr 7 gives "M-007"; the format only pads, so
                    // 1234 gives "M-1234".
                    if (ClsFunktionen.InStr(strPlatzHalterMandNr, "nnn", 0, true) > 0)
                    {
                        strMandErg = strPlatzHalterMandNr.Replace("nnn", mintMandNr.ToString("000"));
                    }
                    else
                    {

                        if (ClsFunktionen.InStr(strPlatzHalterMandNr, "nn", 0, true) > 0)
                        {
                            strMandErg = strPlatzHalterMandNr.Replace("nn", mintMandNr.ToString("00"));
                        }
                        else
                        {

                            if (ClsFunktionen.InStr(strPlatzHalterMandNr, "n", 0, true) > 0)
                            {

                                strMandErg = strPlatzHalterMandNr.Replace("n", mintMandNr.ToString("0"));
                            }
                        }
                    }
                }
                else
                {
                    // Name pattern: each "x" takes the next character of MandName, tracked by j,
                    // and other characters are copied as they are. Once the name runs out,
                    // remaining "x" are copied literally, so "xxxx" with the name "AB" gives
                    // "ABxx".
                    j = 1;
                    for (k = 1; k <= strPlatzHalterMandNr.Length; k += 1)
                    {

                        tmp = ClsFunktionen.Mid(strPlatzHalterMandNr, k, 1);
                        if (tmp == "x" && j <= mstrMandName.Length)
                        {

                            strMandErg = strMandErg + ClsFunktionen.Mid(mstrMandName, j, 1);
                            j = j + 1;
                            continue;
                        }

                        strMandErg = strMandErg + tmp;
                    }
                }
            }
            // The four orders are: Mand_Zeit_Text_Erg, Zeit_Text_Erg_Mand, Mand_Text_Erg_Zeit and
            // Text_Erg_Zeit_Mand, where Erg is the PdfTextErg value and parts that are blank are
            // left out with their separator.
            if (blnZeitAmAnfang)//Jahr uns Monat am Anfang
            {

                if (blnMandAmAnfang)//Mandant am Anfang
                {

                    strMandFull = strMandErg;
                    if (strPlatzhalterZeit.Trim() != "")
                    {
                        strMandFull = strMandFull + zeichen + strPlatzhalterZeit;
                    }
                    if (mstrPdfText.Trim() != "")
                    {
                        strMandFull = strMandFull + zeichen + mstrPdfText;
                    }
                    if (strPrefix.Trim() != "")
                    {
                        strMandFull = strMandFull + zeichen + strPrefix;
                    }
                }
                else//Mandant am Ende
                {

                    strMandFull = strPlatzhalterZeit;
                    if (mstrPdfText.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + mstrPdfText;
                    }

                    if (strPrefix.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + strPrefix;
                    }

                    if (strMandErg.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + strMandErg;
                    }
                }
            }
            else
            {

                if (blnMandAmAnfang)
                {

                    strMandFull = strMandErg;
                    if (mstrPdfText.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + mstrPdfText;
                    }

                    if (strPrefix.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + strPrefix;
                    }

                    if (strPlatzhalterZeit.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + strPlatzhalterZeit;
                    }
                }
                else
                {

                    strMandFull = mstrPdfText;
                    if (strPrefix.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + strPrefix;
                    }

                    if (strPlatzhalterZeit.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + strPlatzhalterZeit;
                    }

                    if (strMandErg.Trim() != "")
                    {

                        strMandFull = strMandFull + zeichen + strMandErg;
                    }
                }
            }
            // The day and time prefix is put in front without a separator, so any separator has to
            // be part of the configured formats.
            if (strTagesDatum != "")
            {

                strMandFull = strTagesDatum + strMandFull;
            }

            // The folder is only prepended when the dialog is shown; with the dialog turned off
            // the bare name is returned.
            if (blnPdfInputBox)
            {

                if (ClsFunktionen.Trim(mstrPdfPfad) != "")
                {
                    strMandFull = mstrPdfPfad + strMandFull;
                    InputBox diag = new InputBox("Dateiname für PDF-Datei: " + ClsFunktionen.CrLf() + "Speicherung in:" + ClsFunktionen.CrLf() + strMandFull, strMandFull);
                    diag.ShowDialog();
                    // Cancelling keeps the proposed name, including the folder if one was
                    // prepended.
                    if (!diag.Abbruch)
                    {
                        strMandFull = diag.Text;
                    }
                }
                else
                {
                    InputBox diag = new InputBox("Dateiname für PDF-Datei", strMandFull);
                    diag.ShowDialog();
                    if (!diag.Abbruch)
                    {
                        strMandFull = diag.Text;
                    }
                }
            }
            // Restores the template saved at the start so jjjj and mm are available again for the
            // next document.
            strPlatzhalterZeit = strVorlageZeit;
            return strMandFull;
        }
        /// <summary>
        /// Blank or whitespace input gives ""; otherwise the value is converted by
        /// ClsFunktionen.DTOS and every slash in the result becomes a dot.
        /// </summary>
        public static string PdfDatumsFormat(string strValue)
        {
            if (String.IsNullOrWhiteSpace(strValue)) return "";
            string strd = strValue;
            if (strd != "")
            {
                strd = ClsFunktionen.DTOS(strd);
                strd = strd.Replace("/", ".");
            }
            return (strd);
        }
    }
}// END_OF_MODULE
