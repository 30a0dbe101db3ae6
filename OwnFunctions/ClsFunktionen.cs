using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace OwnFunctions
{
    /// <summary>
    /// VB- und dBase-artige Hilfsfunktionen. Positionen sind 1-basiert wie in VB; Datumswerte werden
    /// als Text yyyy/MM/dd gespeichert (DTOS) und als dd.MM.yyyy angezeigt (CTOD).
    /// </summary>
    public static class ClsFunktionen
    {
        private const string DTOS_FORMAT = "yyyy/MM/dd";
        private const string CTOD_FORMAT = "dd.MM.yyyy";
        private static readonly string[] arrMonate = { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli",
            "August", "September", "Oktober", "November", "Dezember" };

        #region Zeichenketten
        public static string Chr(int intCode)
        {
            return ((char)intCode).ToString();
        }

        public static string CrLf(int intAnzahl = 1)
        {
            return Wiederhole("\r\n", intAnzahl);
        }

        public static string VbCrLf(int intAnzahl = 1)
        {
            return CrLf(intAnzahl);
        }

        public static string Lf()
        {
            return "\n";
        }

        private static string Wiederhole(string strWert, int intAnzahl)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < intAnzahl; i++)
            {
                sb.Append(strWert);
            }
            return sb.ToString();
        }

        /// <summary>
        /// VB Mid: ab Position intStart (1-basiert) intLength Zeichen; Länge 0 = bis zum Ende.
        /// </summary>
        public static string Mid(string strValue, int intStart, int intLength = 0)
        {
            if (strValue == null || intStart < 1 || intStart > strValue.Length) return "";
            int intRest = strValue.Length - intStart + 1;
            if (intLength <= 0 || intLength > intRest) intLength = intRest;
            return strValue.Substring(intStart - 1, intLength);
        }

        /// <summary>
        /// 1-basierte Position von strSearchValue in strSearchIn, 0 wenn nicht gefunden; startPos ist
        /// 0-basiert (DatenManager.DataTranscation.InStr).
        /// </summary>
        public static int InStr(string strSearchIn, string strSearchValue, int startPos = 0, bool caseSensitive = true)
        {
            return DatenManager.DataTranscation.InStr(strSearchIn, strSearchValue, startPos, caseSensitive);
        }

        /// <summary>
        /// VB Left: die ersten intLength Zeichen; blnTrim entfernt danach führende/folgende Leerzeichen.
        /// </summary>
        public static string Left(string strValue, int intLength, bool blnTrim = false)
        {
            if (strValue == null || intLength <= 0) return "";
            string strRueck = strValue.Length > intLength ? strValue.Substring(0, intLength) : strValue;
            return blnTrim ? strRueck.Trim() : strRueck;
        }

        public static string Right(string strValue, int intLength)
        {
            if (strValue == null || intLength <= 0) return "";
            return strValue.Length > intLength ? strValue.Substring(strValue.Length - intLength) : strValue;
        }

        public static string Trim(string strValue)
        {
            return strValue == null ? "" : strValue.Trim();
        }

        public static int Len(string strValue)
        {
            return strValue == null ? 0 : strValue.Length;
        }

        public static string Space(int intAnzahl)
        {
            return intAnzahl > 0 ? new string(' ', intAnzahl) : "";
        }

        /// <summary>
        /// VB Val: die führende ganze Zahl des Textes (Vorzeichen erlaubt), 0 wenn keine Zahl vorne steht.
        /// </summary>
        public static int Val(string strValue)
        {
            string strWert = Trim(strValue);
            int i = 0;
            bool blnMinus = false;
            if (i < strWert.Length && (strWert[i] == '-' || strWert[i] == '+'))
            {
                blnMinus = strWert[i] == '-';
                i++;
            }
            long lngWert = 0;
            while (i < strWert.Length && strWert[i] >= '0' && strWert[i] <= '9' && lngWert <= int.MaxValue)
            {
                lngWert = lngWert * 10 + (strWert[i] - '0');
                i++;
            }
            if (lngWert > int.MaxValue) lngWert = int.MaxValue;
            return (int)(blnMinus ? -lngWert : lngWert);
        }

        public static string UCase(string strValue)
        {
            return strValue == null ? "" : strValue.ToUpper();
        }

        public static string LCase(string strValue)
        {
            return strValue == null ? "" : strValue.ToLower();
        }

        public static string IIf(bool blnBedingung, string strWahr, string strFalsch)
        {
            return blnBedingung ? strWahr : strFalsch;
        }

        /// <summary>
        /// Zahl links mit Nullen auf intLaenge Stellen aufgefüllt, z.B. (42, 8) = "00000042".
        /// </summary>
        public static string Str_mit_nullen(int lngWert, int intLaenge)
        {
            return lngWert.ToString(CultureInfo.InvariantCulture).PadLeft(intLaenge, '0');
        }

        public static string GuidNew()
        {
            return Guid.NewGuid().ToString("B").ToUpper();
        }

        public static string GetGUID()
        {
            return GuidNew();
        }
        #endregion

        #region Datum
        /// <summary>
        /// Heutiges Datum als yyyy/MM/dd, mit blnMitZeit zusätzlich " HH:mm:ss".
        /// </summary>
        public static string DtosToday(bool blnMitZeit = false)
        {
            return DateTime.Now.ToString(blnMitZeit ? DTOS_FORMAT + " HH:mm:ss" : DTOS_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// dd.MM.yyyy -> yyyy/MM/dd; ein schon gespeichertes yyyy/MM/dd bleibt, Leeres oder Ungültiges gibt "".
        /// </summary>
        public static string DTOS(string strDatum)
        {
            DateTime dat;
            if (LeseDatum(strDatum, out dat)) return dat.ToString(DTOS_FORMAT, CultureInfo.InvariantCulture);
            return "";
        }

        /// <summary>
        /// yyyy/MM/dd -> dd.MM.yyyy; ein schon angezeigtes dd.MM.yyyy bleibt, Leeres oder Ungültiges gibt "".
        /// </summary>
        public static string CTOD(string strDatum)
        {
            DateTime dat;
            if (LeseDatum(strDatum, out dat)) return dat.ToString(CTOD_FORMAT, CultureInfo.InvariantCulture);
            return "";
        }

        private static bool LeseDatum(string strDatum, out DateTime dat)
        {
            return DateTime.TryParseExact(Trim(strDatum), new[] { DTOS_FORMAT, CTOD_FORMAT, "d.M.yyyy" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out dat);
        }

        /// <summary>
        /// Heutiges Datum in Anzeigeform dd.MM.yyyy.
        /// </summary>
        public static string Date()
        {
            return DateTime.Now.ToString(CTOD_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Letzter Tag des Monats als yyyy/MM/dd; "" bei Monat/Jahr, die kein Datum ergeben.
        /// </summary>
        public static string ModEOM(int intMonat, int intJahr)
        {
            if (intMonat < 1 || intMonat > 12 || intJahr < 1 || intJahr > 9999) return "";
            return new DateTime(intJahr, intMonat, DateTime.DaysInMonth(intJahr, intMonat)).ToString(DTOS_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// yyyy/MM/dd plus intTage Tage (auch negativ), wieder als yyyy/MM/dd; "" bei ungültigem Datum.
        /// </summary>
        public static string ModNextDatum(string strDatum, int intTage)
        {
            DateTime dat;
            if (!LeseDatum(strDatum, out dat)) return "";
            return dat.AddDays(intTage).ToString(DTOS_FORMAT, CultureInfo.InvariantCulture);
        }

        public static bool StringCompareGroesser(string strA, string strB)
        {
            return string.CompareOrdinal(strA, strB) > 0;
        }

        public static bool StringCompareGeoesseGleich(string strA, string strB)
        {
            return string.CompareOrdinal(strA, strB) >= 0;
        }

        public static bool StringCompareKleiner(string strA, string strB)
        {
            return string.CompareOrdinal(strA, strB) < 0;
        }

        public static bool StringCompareKleinerGleich(string strA, string strB)
        {
            return string.CompareOrdinal(strA, strB) <= 0;
        }

        /// <summary>
        /// Gültige Uhrzeit hh:mm (00:00 bis 23:59).
        /// </summary>
        public static bool TimeKorrekt(string strZeit)
        {
            DateTime dat;
            return DateTime.TryParseExact(Trim(strZeit), new[] { "HH:mm", "H:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dat);
        }

        public static int YearNow()
        {
            return DateTime.Now.Year;
        }

        /// <summary>
        /// Deutscher Monatsname, mit blnKurz die ersten drei Buchstaben.
        /// </summary>
        public static string ModMonat(int intMonat, bool blnKurz)
        {
            if (intMonat < 1 || intMonat > 12) return "";
            return blnKurz ? arrMonate[intMonat - 1].Substring(0, 3) : arrMonate[intMonat - 1];
        }

        /// <summary>
        /// Tagesdatum nach einem Muster wie in VB (yyyy, mm = Monat, dd; auch jjjj und tt).
        /// </summary>
        public static string ModGetTagesDatumLtFormat(string strFormat)
        {
            string strNetFormat = strFormat.Replace('j', 'y').Replace('J', 'y').Replace('t', 'd').Replace('T', 'd').Replace('m', 'M');
            return DateTime.Now.ToString(strNetFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uhrzeit nach einem Muster wie in VB (hh = Stunde 0-23, mm oder nn = Minute, ss = Sekunde).
        /// </summary>
        public static string ModGetTimeLtFormat(string strFormat)
        {
            string strNetFormat = strFormat.Replace('h', 'H').Replace('n', 'm');
            return DateTime.Now.ToString(strNetFormat, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Dateien
        public static bool FileExistsCheck(string strPfad)
        {
            return File.Exists(strPfad);
        }

        /// <summary>
        /// Prüft, ob die Datei existiert; mit blnMeldung wird eine vorhandene Datei gemeldet.
        /// </summary>
        public static bool FileExists(string strPfad, bool blnMeldung = false)
        {
            bool blnVorhanden = File.Exists(strPfad);
            if (blnVorhanden && blnMeldung)
            {
                MessageBox.Show("Die Datei " + strPfad + " existiert bereits.", "Datei", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return blnVorhanden;
        }

        public static bool DirectoryExists(string strPfad)
        {
            return Directory.Exists(strPfad);
        }

        public static void DirectoryCreate(string strPfad)
        {
            Directory.CreateDirectory(strPfad);
        }

        /// <summary>
        /// Dateiauswahl ab dem Verzeichnis von strPfad; bei Abbruch bleibt strPfad.
        /// </summary>
        public static string GetFilePath(string strPfad, string strFilter)
        {
            using (OpenFileDialog oDlg = new OpenFileDialog())
            {
                oDlg.Filter = strFilter;
                string strVerzeichnis = GetPadAusDateiNamen(strPfad);
                if (DirectoryExists(strVerzeichnis))
                {
                    oDlg.InitialDirectory = strVerzeichnis;
                }
                if (oDlg.ShowDialog() == DialogResult.OK)
                {
                    return oDlg.FileName;
                }
            }
            return strPfad;
        }

        /// <summary>
        /// Verzeichnisteil eines Dateinamens (ohne abschließenden Trenner), "\" und "/" gelten als Trenner.
        /// </summary>
        public static string GetPadAusDateiNamen(string strDateiName)
        {
            if (strDateiName == null) return "";
            int intPos = strDateiName.LastIndexOfAny(new[] { '\\', '/' });
            return intPos < 0 ? "" : strDateiName.Substring(0, intPos);
        }

        /// <summary>
        /// Schreibt die Zeilen in die Datei strPfad; strDatei ist der Name der Liste.
        /// </summary>
        public static void ExportToCsv(string strPfad, List<string> lstZeilen, string strDatei)
        {
            File.WriteAllLines(strPfad, lstZeilen, Encoding.UTF8);
        }
        #endregion

        #region Oberfläche
        public static void LbVerarbStatusFill(Label lbStatus, bool blnAnzeigen, string strText)
        {
            lbStatus.Text = strText;
            lbStatus.Visible = blnAnzeigen;
            lbStatus.Refresh();
        }

        /// <summary>
        /// Zeigt die Datei im Anzeigefenster.
        /// </summary>
        public static void OpenDokFile(string strFileName, WebBrowserForm frmForm)
        {
            frmForm.ZeigeDatei(strFileName);
            frmForm.Show();
        }
        #endregion

        #region PDF-Druck
        /// <summary>
        /// Liest die Lohn.ini-Werte für den PDF-Dateinamen (steht in ClsPdfDateiName).
        /// </summary>
        public static void InitPdfDruckSettings()
        {
            ClsPdfDateiName.InitPdfDruckSettings();
        }

        /// <summary>
        /// Derselbe Schalter [PdfDruckVerwaltung] PdfInputBox, den ClsPdfDateiName liest.
        /// </summary>
        public static bool PdfInputBox
        {
            get => IniFiles.GetSetting("PdfDruckVerwaltung", "PdfInputBox", "1") == "1";
            set
            {
                if (value != PdfInputBox)
                {
                    IniFiles.Write("PdfDruckVerwaltung", "PdfInputBox", value ? "1" : "0");
                }
            }
        }

        /// <summary>
        /// Ein PDF-Drucker ist gewählt: der feste Drucker aus GlobalParam.PrinterDeciveName, sonst ein
        /// Drucker mit "PDF" im Namen.
        /// </summary>
        public static bool PdfDruckSelected(string strPrinterName)
        {
            if (string.IsNullOrEmpty(strPrinterName)) return false;
            if (!string.IsNullOrEmpty(GlobalParam.PrinterDeciveName))
            {
                return strPrinterName == GlobalParam.PrinterDeciveName;
            }
            return InStr(strPrinterName, "pdf", 0, false) > 0;
        }

        /// <summary>
        /// Setzt die Werte von ClsPdfDateiName und liefert dessen Dateinamen; ohne strText gilt der
        /// Programmname als Text. Die letzten sechs Parameter werden von ClsPdfDateiName nicht gebraucht.
        /// </summary>
        public static string ModGetPdfClipBordtext(string strProgramm, string strMandName, int intMandNr = 0, string strText = "",
            int intJahr = 0, int intMonat = 0, string strTextErg = "", string strPfad = "", bool bln1 = false, bool bln2 = false,
            bool bln3 = false, string str1 = "", string str2 = "", string str3 = "")
        {
            ClsPdfDateiName.InitValues();
            ClsPdfDateiName.MandName = strMandName;
            ClsPdfDateiName.MandNr = intMandNr;
            ClsPdfDateiName.PdfText = strText != "" ? strText : strProgramm;
            ClsPdfDateiName.Jahr = intJahr;
            ClsPdfDateiName.Monat = intMonat;
            ClsPdfDateiName.PdfTextErg = strTextErg;
            ClsPdfDateiName.PdfPfad = strPfad;
            return ClsPdfDateiName.GetPdfClipBordtext();
        }
        #endregion

        #region Datenbank
        /// <summary>
        /// Derselbe Schalter wie DatenManager.GlobalParam.SqlServer.
        /// </summary>
        public static bool SqlServer
        {
            get => DatenManager.GlobalParam.SqlServer;
            set => DatenManager.GlobalParam.SqlServer = value;
        }

        /// <summary>
        /// SQL, das eine Zahl als Text zeigt: cStr für die Jet-Datenbank, Convert für SQL Server.
        /// </summary>
        public static string ListFieldFormat(string strFeldName, bool blnSqlServer)
        {
            if (blnSqlServer)
            {
                return "Convert(Varchar," + strFeldName + ")";
            }
            return "cStr(" + strFeldName + ")";
        }

        /// <summary>
        /// RowFilter für die Suche in columnName: searchType 0 = gleich, 1 = beginnt mit, sonst enthält.
        /// Zahlenspalten werden auf Gleichheit geprüft.
        /// </summary>
        public static string FilterBedingung(DataView dv, string columnName, string suchBegriff, int searchType)
        {
            string strSpalte = "[" + columnName + "]";
            string strWert = (suchBegriff ?? "").Replace("'", "''");
            if (dv != null && dv.Table != null && dv.Table.Columns.Contains(columnName) &&
                dv.Table.Columns[columnName].DataType != typeof(string))
            {
                return strSpalte + " = " + Val(suchBegriff).ToString(CultureInfo.InvariantCulture);
            }
            switch (searchType)
            {
                case 0:
                    return strSpalte + " = '" + strWert + "'";
                case 1:
                    return strSpalte + " LIKE '" + strWert + "*'";
                default:
                    return strSpalte + " LIKE '*" + strWert + "*'";
            }
        }
        #endregion

        #region Programm
        /// <summary>
        /// Läuft das Programm beim Hersteller? Das lässt sich hier nicht feststellen; die Prüfung
        /// bleibt bestehen und antwortet nein.
        /// </summary>
        public static bool ModProgErsteller()
        {
            return false;
        }
        #endregion
    }
}
