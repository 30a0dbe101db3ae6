/*
 * Holds program-wide settings as static properties that start with the values given here. Code
 * anywhere can read or replace them at any time. Each colour setter turns an "r;g;b" string into a
 * colour through GetColorFromRgb and passes the property's current value as the fallback, so an
 * unreadable string leaves that colour as it was. ConnectionString and
 * ColorTextBoxUeberschriftForeColor store nothing themselves and only forward to other properties.
 * InitDatagridValues fills the grid properties that have no initial value and copies the selection
 * colour as it stands at that moment, so it should run after SetColorAuswahlBackColor if the grid
 * is meant to get the configured colour.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace OwnFunctions
{
    /// <summary>
    /// Programmweite Einstellungen: Start, ColorSetzen und die Dialoge setzen sie, ColorInForm,
    /// OpenHandbuch, Layer und die Dialoge lesen sie. Farben beginnen mit den Vorgaben, die Start
    /// an die Set*-Methoden gibt ("r;g;b").
    /// </summary>
    public static class GlobalParam
    {
        #region Programm und Pfade
        public static string ProgVersion { get; set; } = "";
        /// <summary>Version des Programms (ProduktVersion in den ELSTER-Daten).</summary>
        public static string ProducerVersion { get; set; } = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Only the fourth version part, e.g. "4" for version 1.2.3.4.
        /// </summary>
        public static string appRevsion { get; set; } = Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
        /// <summary>Produktname; OpenHandbuch wählt damit LohnHdb.mdb.</summary>
        public static string CodeProduktName { get; set; } = "LOHN";
        /// <summary>Höchstzahl der geladenen Mandanten; Mandantennummern sind dreistellig.</summary>
        public static int CodeMandanten { get; set; } = 999;
        /// <summary>Benutzer-Nr., die die Dialoge an BenutzerVerw.ModAdminRecht geben.</summary>
        public static int glngzertifikat { get; set; } = 0;
        public static string gstrProdId { get; set; } = "";
        public static string gstrModId { get; set; } = "";
        public static string ApplicationPath { get; set; } = "";
        /// <summary>Dieselbe Verbindung wie DatenManager.GlobalParam.ConnectionString.</summary>
        public static string ConnectionString
        {
            // Get and set go straight to DatenManager.GlobalParam, so both classes always see one
            // value and nothing is stored here.
            get => DatenManager.GlobalParam.ConnectionString;
            set => DatenManager.GlobalParam.ConnectionString = value;
        }
        public static string UserName { get; set; } = "";
        public static string FirmenName { get; set; } = "";
        public static int Dealer { get; set; } = 0;
        public static int MandNr { get; set; } = 0;
        public static bool DeuvTest { get; set; } = false;
        public static bool AktiveAn { get; set; } = false;
        public static bool DakotaStartCheck { get; set; } = false;
        public static bool F1Hinweis { get; set; } = true;
        public static bool SteuerVersionAb20220601 { get; set; } = false;

        public static string DataBasePfad { get; set; } = "";
        /// <summary>
        /// Verzeichnis von DataBasePfad mit abschließendem "\" (Dateinamen werden direkt angehängt).
        /// </summary>
        public static string DataBasePfadOnly
        {
            get
            {
                // An empty directory stays empty instead of becoming "\". A file name appended to
                // it then stays relative and does not point at the drive root. If the helper
                // returns "C:\Daten", the result is "C:\Daten\".
                string strVerzeichnis = ClsFunktionen.GetPadAusDateiNamen(DataBasePfad);
                return strVerzeichnis == "" ? "" : strVerzeichnis + "\\";
            }
        }
        #endregion

        #region Fenster und Schnellstart
        public static int ScaleAuswertungen { get; set; } = 0;
        public static int ScaleErfassung { get; set; } = 0;
        public static int ScaleGrid { get; set; } = 0;
        public static int ScaleStammDaten { get; set; } = 0;
        public static string SchnellStartProg { get; set; } = "";
        /// <summary>
        /// Default size of a quick-start button, 120 by 120.
        /// </summary>
        public static int SchnellBtBreite { get; set; } = 120;
        public static int SchnellBtHöhe { get; set; } = 120;
        public static bool MandantenSchnellStart { get; set; } = true;
        public static bool InfoSchnellStart { get; set; } = true;
        public static bool SchnellStartleiste { get; set; } = true;
        #endregion

        #region Drucken
        public static string PrinterDeciveName { get; set; } = "";
        /// <summary>
        /// Line width for printing, starting at 2 as a float.
        /// </summary>
        public static float DruckLineWidth { get; set; } = 2;
        public static Color ColorLineDruck { get; set; } = Color.Black;
        #endregion

        #region Farben
        public static bool FarbVerlauf { get; set; } = false;
        /// <summary>
        /// These initial colours are used until a Set* method is called. They also remain whenever
        /// every stored value for them turns out to be unreadable.
        /// </summary>
        public static Color ColorForm { get; set; } = Color.FromArgb(248, 248, 248);
        public static Color ColorGroup { get; set; } = Color.FromArgb(230, 230, 230);
        public static Color ColorLabelForeColor { get; set; } = Color.FromArgb(40, 0, 64);
        public static Color ColorLabelBackColor { get; set; } = Color.FromArgb(224, 224, 244);
        public static Color ColorTextBoxFocsFarbe { get; set; } = Color.FromArgb(255, 254, 224);
        public static Color ColorToolbarBackColor { get; set; } = Color.FromArgb(224, 224, 224);
        public static Color ColorUeberschriftForeColor { get; set; } = Color.FromArgb(64, 0, 64);
        public static Color ColorTextBoxUeberschriftBackColor { get; set; } = Color.FromArgb(224, 224, 244);
        public static Color ColorButtonBackColorFarbe { get; set; } = Color.FromArgb(185, 185, 255);
        public static Color ColorButtonForeColorFarbe { get; set; } = Color.FromArgb(0, 0, 0);
        public static Color ColorAuswahlBackColorFarbe { get; set; } = Color.FromArgb(209, 209, 209);
        /// <summary>
        /// A system colour, not a fixed RGB value like the colours around it.
        /// </summary>
        public static Color ColorInfoPanelBackColor { get; set; } = SystemColors.GradientInactiveCaption;
        public static Color ColorInfoLabelBackColor { get; set; } = SystemColors.GradientInactiveCaption;
        public static Color ColorInfoLabelForeColor { get; set; } = Color.Black;
        public static Color ColorSchnellStartHG { get; set; } = Color.FromArgb(217, 217, 217);
        public static Color ColorSchnellStartAusw { get; set; } = Color.FromArgb(201, 201, 228);
        public static Color ColorSchnellStartProgramme { get; set; } = Color.FromArgb(255, 255, 255);
        public static Color ColorMandantenSchnellStart { get; set; } = Color.FromArgb(201, 201, 228);
        public static Color ColorInfoSchnellStart { get; set; } = Color.FromArgb(201, 201, 228);

        /// <summary>
        /// Dieselbe Überschriftfarbe, die ColorInForm als ColorUeberschriftForeColor liest.
        /// </summary>
        public static Color ColorTextBoxUeberschriftForeColor
        {
            // Reads and writes ColorUeberschriftForeColor, so setting either property changes
            // both.
            get => ColorUeberschriftForeColor;
            set => ColorUeberschriftForeColor = value;
        }

        /// <summary>
        /// "r;g;b" als Farbe; bei einem unlesbaren Wert die Vorgabe.
        /// </summary>
        public static Color GetColorFromRgb(string strRgb, Color cDefault)
        {
            // Null is treated like an empty string. Splitting that gives a single element, which
            // fails the length check below and leads to the default.
            string[] arrWerte = (strRgb ?? "").Split(';');
            int r, g, b;
            // Exactly three parts, each an integer from 0 to 255 after trimming. For example "
            // 255; 128 ;0" gives (255,128,0). "255;128" (two parts), "256;0;0" (out of range) and
            // "a;b;c" (not numbers) all return cDefault.
            if (arrWerte.Length == 3 && int.TryParse(arrWerte[0].Trim(), out r) && int.TryParse(arrWerte[1].Trim(), out g) &&
                int.TryParse(arrWerte[2].Trim(), out b) && r >= 0 && r <= 255 && g >= 0 && g <= 255 && b >= 0 && b <= 255)
            {
                // The three-argument overload always yields an opaque colour with alpha 255.
                return Color.FromArgb(r, g, b);
            }
            return cDefault;
        }

        /// <summary>
        /// Every Set* method follows this pattern: the current value is the fallback, so a bad
        /// string changes nothing, and after several calls the last readable string wins.
        /// </summary>
        public static void SetColorSchnellStartHG(string strRgb) { ColorSchnellStartHG = GetColorFromRgb(strRgb, ColorSchnellStartHG); }
        public static void SetColorSchnellStartAusw(string strRgb) { ColorSchnellStartAusw = GetColorFromRgb(strRgb, ColorSchnellStartAusw); }
        public static void SetColorSchnellStartProgramme(string strRgb) { ColorSchnellStartProgramme = GetColorFromRgb(strRgb, ColorSchnellStartProgramme); }
        public static void SetColorMandantenSchnellStart(string strRgb) { ColorMandantenSchnellStart = GetColorFromRgb(strRgb, ColorMandantenSchnellStart); }
        public static void SetColorInfoSchnellStart(string strRgb) { ColorInfoSchnellStart = GetColorFromRgb(strRgb, ColorInfoSchnellStart); }
        public static void SetFormBackColor(string strRgb) { ColorForm = GetColorFromRgb(strRgb, ColorForm); }
        public static void SetGropupBackColor(string strRgb) { ColorGroup = GetColorFromRgb(strRgb, ColorGroup); }
        public static void SetLabelForeColor(string strRgb) { ColorLabelForeColor = GetColorFromRgb(strRgb, ColorLabelForeColor); }
        public static void SetLabelBackColor(string strRgb) { ColorLabelBackColor = GetColorFromRgb(strRgb, ColorLabelBackColor); }
        public static void SetTextBoxFocusBackColor(string strRgb) { ColorTextBoxFocsFarbe = GetColorFromRgb(strRgb, ColorTextBoxFocsFarbe); }
        public static void SetToolbarBackColor(string strRgb) { ColorToolbarBackColor = GetColorFromRgb(strRgb, ColorToolbarBackColor); }
        public static void SetUeberschriftForeColor(string strRgb) { ColorUeberschriftForeColor = GetColorFromRgb(strRgb, ColorUeberschriftForeColor); }
        public static void SetUeberschriftBackColor(string strRgb) { ColorTextBoxUeberschriftBackColor = GetColorFromRgb(strRgb, ColorTextBoxUeberschriftBackColor); }
        public static void SetButtonBackColor(string strRgb) { ColorButtonBackColorFarbe = GetColorFromRgb(strRgb, ColorButtonBackColorFarbe); }
        public static void SetButtonForeColor(string strRgb) { ColorButtonForeColorFarbe = GetColorFromRgb(strRgb, ColorButtonForeColorFarbe); }
        public static void SetColorAuswahlBackColor(string strRgb) { ColorAuswahlBackColorFarbe = GetColorFromRgb(strRgb, ColorAuswahlBackColorFarbe); }
        /// <summary>
        /// Printing line colour, even though it is kept in the printing region, uses the same
        /// parsing and fallback.
        /// </summary>
        public static void SetColorLineDruck(string strRgb) { ColorLineDruck = GetColorFromRgb(strRgb, ColorLineDruck); }

        /// <summary>
        /// "1" schaltet den Farbverlauf ein, alles andere aus.
        /// </summary>
        public static void SetFarbVerlauf(string strWert)
        {
            // Exact comparison: " 1", "true", "" and null all switch the colour gradient off.
            FarbVerlauf = strWert == "1";
        }
        #endregion

        #region DataGridView
        /// <summary>
        /// Start values for the header and cell borders; InitDatagridValues does not touch these
        /// two.
        /// </summary>
        public static DataGridViewHeaderBorderStyle DgvHeaderBorderStyle { get; set; } = DataGridViewHeaderBorderStyle.Raised;
        public static DataGridViewCellBorderStyle DgvCellBorderStyle { get; set; } = DataGridViewCellBorderStyle.Raised;
        /// <summary>
        /// Until InitDatagridValues runs, these hold the default values: BorderStyle.None,
        /// FontStyle.Regular and Color.Empty for every colour.
        /// </summary>
        public static BorderStyle DgvBorderStyle { get; set; }
        public static FontStyle DgvHeaderFontStyle { get; set; }
        public static FontStyle DgvCellFontStyle { get; set; }
        public static Color DgvHeaderHinterGrundColor { get; set; }
        public static Color DgvHeaderVorderGrundColor { get; set; }
        public static Color DgvErsteZeileColorHinterGrund { get; set; }
        public static Color DgvErsteZeileColorVorderGrund { get; set; }
        public static Color DgvZweiteZeileColorHinterGrund { get; set; }
        public static Color DgvZweiteZeileColorVorderGrund { get; set; }
        public static Color DgvColumnSelectedBackColor { get; set; }
        public static Color DgvColumnSelectedForeColor { get; set; }
        public static Color DgvColumnUnSelectedBackColor { get; set; }
        public static Color DgvColumnUnSelectedForeColor { get; set; }

        /// <summary>
        /// Grundwerte der Tabellen: Systemfarben, die gewählte Spalte in der Auswahlfarbe. Die
        /// Rahmenarten von Kopf und Zellen setzt Start vorher selbst.
        /// </summary>
        public static void InitDatagridValues()
        {
            // Overwrites all thirteen grid properties that have no initial value, so calling it
            // again undoes earlier changes to them.
            DgvBorderStyle = BorderStyle.FixedSingle;
            DgvHeaderFontStyle = FontStyle.Regular;
            DgvCellFontStyle = FontStyle.Regular;
            DgvHeaderHinterGrundColor = SystemColors.Control;
            DgvHeaderVorderGrundColor = SystemColors.ControlText;
            // The first and second row get the same colours, so alternate rows look alike until
            // one of these properties is changed.
            DgvErsteZeileColorHinterGrund = SystemColors.Window;
            DgvErsteZeileColorVorderGrund = SystemColors.WindowText;
            DgvZweiteZeileColorHinterGrund = SystemColors.Window;
            DgvZweiteZeileColorVorderGrund = SystemColors.WindowText;
            // Copies the current selection colour. A later SetColorAuswahlBackColor does not
            // update the grid, so the order of these two calls matters.
            DgvColumnSelectedBackColor = ColorAuswahlBackColorFarbe;
            DgvColumnSelectedForeColor = SystemColors.WindowText;
            DgvColumnUnSelectedBackColor = SystemColors.Window;
            DgvColumnUnSelectedForeColor = SystemColors.WindowText;
        }
        #endregion
    }
}
