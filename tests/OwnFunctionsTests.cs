/*
 * Checks the OwnFunctions helpers against fixed examples: how dates convert between the shown and
 * stored text forms, how Lohn.ini is read and written, how the PDF file name is built, the
 * VB-style string functions, tax number padding and where the log file goes. xUnit builds a new
 * instance for each test, so the constructor gives each test a fresh temporary folder and points
 * the static IniFiles.IniPath at a Lohn.ini inside it, and Dispose deletes that folder afterwards.
 * The Collection attribute keeps these tests from running in parallel with other tests that change
 * the same static path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Layer;
using OwnFunctions;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// Rules of OwnFunctions that the jobs rest on: stored/shown dates, Lohn.ini, the PDF file name,
    /// the VB-style string positions and the database folder for the log file.
    /// </summary>
    [Collection("Lohn.ini")]
    public class OwnFunctionsTests : IDisposable
    {
        private readonly string mstrVerzeichnis;

        public OwnFunctionsTests()
        {
            // The "N" format writes the Guid as 32 hex digits with no hyphens, so each test gets
            // its own folder name.
            mstrVerzeichnis = Path.Combine(Path.GetTempPath(), "OwnFunctionsTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mstrVerzeichnis);
            IniFiles.IniPath = Path.Combine(mstrVerzeichnis, "Lohn.ini");
        }

        public void Dispose()
        {
            // The recursive delete also removes the Lohn.ini and log files the tests wrote into
            // the folder.
            Directory.Delete(mstrVerzeichnis, true);
        }

        [Fact]
        public void DatumPlusMinus_InDerTextBox_GehtUeberMonatsUndJahresEnde()
        {
            TextBox tb = new TextBox { Text = "28.02.2024" };
            // Passing true adds one day and false takes one away. 2024 is a leap year, so 28.02
            // becomes 29.02 and then 01.03, and 01.01.2025 steps back over the year end.
            TextBoxValidation.AddOrSubtractFromDatum(tb, true);
            Assert.Equal("29.02.2024", tb.Text);
            TextBoxValidation.AddOrSubtractFromDatum(tb, true);
            Assert.Equal("01.03.2024", tb.Text);
            tb.Text = "01.01.2025";
            TextBoxValidation.AddOrSubtractFromDatum(tb, false);
            Assert.Equal("31.12.2024", tb.Text);
        }

        [Fact]
        public void ModEOM_UndModNextDatum_GebenDenErstenDesFolgemonats()
        {
            // ModEOM returns the last day of the month in the stored yyyy/MM/dd form; 2023 is not
            // a leap year, so February ends on the 28th.
            Assert.Equal("2023/02/28", ClsFunktionen.ModEOM(2, 2023));
            Assert.Equal("2024/02/29", ClsFunktionen.ModEOM(2, 2024));
            // Adding 1 to 2025/12/31 gives 2026/01/01, which crosses the year end.
            Assert.Equal("2026/01/01", ClsFunktionen.ModNextDatum(ClsFunktionen.ModEOM(12, 2025), 1));
        }

        [Fact]
        public void DtosUndCtod_WandelnZwischenGespeichertUndAngezeigt()
        {
            Assert.Equal("2024/03/01", ClsFunktionen.DTOS("01.03.2024"));
            Assert.Equal("01.03.2024", ClsFunktionen.CTOD("2024/03/01"));
            // a stored date stays as it is (ClsAllgLohnFunktionen writes DTOS(DtosToday()))
            Assert.Equal(ClsFunktionen.DtosToday(), ClsFunktionen.DTOS(ClsFunktionen.DtosToday()));
            Assert.Equal("", ClsFunktionen.DTOS(""));
            // An impossible date such as 30 February gives an empty string rather than an
            // exception.
            Assert.Equal("", ClsFunktionen.CTOD("2024/02/30"));
            // the stored text sorts like the date
            Assert.True(ClsFunktionen.StringCompareKleiner(ClsFunktionen.DTOS("31.12.2012"), "2013/01/01"));
            Assert.Equal("2024.03.01", ClsPdfDateiName.PdfDatumsFormat("01.03.2024"));
        }

        [Fact]
        public void IniFiles_FehlenderSchluesselGibtVorgabe_GeschriebenerWirdGelesen()
        {
            // The file does not exist yet, so the default that is passed in comes back.
            Assert.Equal("18", IniFiles.GetSetting("Uebersichten", "Height", "18"));
            IniFiles.Write("SchnellStart", "BtBreite", "90");
            IniFiles.Write("FarbenSettings", "FarbVerlauf", "1");
            IniFiles.Write("SchnellStart", "SchnellStartLeiste", "0");
            // Writing a key that already exists replaces its value where it stands; the check
            // below shows only one BtBreite line.
            IniFiles.Write("SchnellStart", "BtBreite", "100");
            Assert.Equal("100", IniFiles.GetSetting("SchnellStart", "BtBreite", "120"));
            Assert.Equal("1", IniFiles.GetSetting("FarbenSettings", "FarbVerlauf", "0"));
            // Start reads the section as "Schnellstart": ini names ignore case
            Assert.Equal("0", IniFiles.GetSetting("Schnellstart", "SchnellStartLeiste", "1"));
            Assert.Equal("18", IniFiles.GetSetting("SchnellStart", "Height", "18"));
            // Sections keep the order in which they were first written, and so do the keys inside
            // each section.
            Assert.Equal(new[] { "[SchnellStart]", "BtBreite=100", "SchnellStartLeiste=0", "[FarbenSettings]", "FarbVerlauf=1" },
                File.ReadAllLines(IniFiles.IniPath));
        }

        [Fact]
        public void Fenster_LageUndGroesseWerdenGespeichertUndNurGespeicherteGesetzt()
        {
            // The bounds are stored under the form's Name, so the second form with the same Name
            // gets them back.
            using (Form frm = new Form { Name = "ElsterLstbProt", StartPosition = FormStartPosition.Manual, Bounds = new System.Drawing.Rectangle(40, 50, 600, 400) })
            {
                IniFiles.FensterSaveSetting(frm);
            }
            using (Form frm = new Form { Name = "ElsterLstbProt", StartPosition = FormStartPosition.Manual })
            {
                IniFiles.FensterGetSetting(frm);
                Assert.Equal(new System.Drawing.Rectangle(40, 50, 600, 400), frm.Bounds);
            }
            // Nothing is stored for this Name, so FensterGetSetting leaves the width at 321.
            using (Form frm = new Form { Name = "OpenHandbuch", Width = 321 })
            {
                IniFiles.FensterGetSetting(frm);
                Assert.Equal(321, frm.Width);
            }
        }

        [Fact]
        public void PdfDateiName_FolgtDenEinstellungenInLohnIni()
        {
            IniFiles.Write("PdfDruckVerwaltung", "PdfInputBox", "0");
            IniFiles.Write("PdfDruckVerwaltung", "MehrereMandanten", "1");
            IniFiles.Write("PdfDruckVerwaltung", "Mandant", "nnn");
            // A stored "0" reads as false.
            Assert.False(ClsFunktionen.PdfInputBox);
            // JahrMonat is missing: the default "mm_jjjj" applies
            Assert.Equal("Elstam_03_2024_007",
                ClsFunktionen.ModGetPdfClipBordtext("Elstam", "Meier", 7, "", 2024, 3, "", "", false, false, false, "", "", ""));
            Assert.Equal("ElstamDatenabholung_000", ClsFunktionen.ModGetPdfClipBordtext("ElstamDatenabholung", "Meier"));
        }

        [Fact]
        public void VbFunktionen_ZaehlenPositionenAbEins()
        {
            // Positions count from 1, and 0 means the text was not found.
            Assert.Equal(1, ClsFunktionen.InStr("</Elster>", "</Elster>"));
            Assert.Equal(0, ClsFunktionen.InStr("abc", "x"));
            Assert.Equal(0, ClsFunktionen.InStr("abcABC", "A", 4));
            // With false the case is ignored, so "B" at position 5 matches.
            Assert.Equal(5, ClsFunktionen.InStr("abcABC", "b", 3, false));
            Assert.Equal("ster>", ClsFunktionen.Mid("</Elster>", 5));
            Assert.Equal("El", ClsFunktionen.Mid("</Elster>", 3, 2));
            // A start past the end gives an empty string.
            Assert.Equal("", ClsFunktionen.Mid("abc", 4, 1));
            // With true the result is trimmed: " ab " becomes "ab".
            Assert.Equal("ab", ClsFunktionen.Left(" ab  x", 4, true));
            Assert.Equal("abc", ClsFunktionen.Left("abc", 10));
            // Val skips leading spaces and reads digits up to the first non-digit; if the text
            // starts with a letter, it gives 0.
            Assert.Equal(12, ClsFunktionen.Val(" 12ab"));
            Assert.Equal(0, ClsFunktionen.Val("x1"));
            // The number is padded on the left with zeros to a width of 8.
            Assert.Equal("00000042", ClsFunktionen.Str_mit_nullen(42, 8));
        }

        [Fact]
        public void OrdnungsNummerOk_KurzeBloeckeWerdenAufgefuellt()
        {
            string strONr = "";
            string strFehler = "";
            // Bavaria with a one-digit office: district and case are padded as well
            Assert.True(CsElsterOrdnungsNr.OrdnungsNummerOk("9/15/8155", 2, ref strONr, ref strFehler), strFehler);
            Assert.Equal("9009001508155", strONr);
            // Saarland with a one-digit district: the case is padded as well
            Assert.True(CsElsterOrdnungsNr.OrdnungsNummerOk("5 123", 11, ref strONr, ref strFehler), strFehler);
            Assert.Equal("1100000500123", strONr);
        }

        [Fact]
        public void LogDatei_LiegtImDatenbankVerzeichnis()
        {
            // ModLogDatei writes into the folder that holds the database file.
            GlobalParam.DataBasePfad = Path.Combine(mstrVerzeichnis, "Lohn.mdb");
            ClsAllgLohnFunktionen.ModLogDatei("Anmeldung gesendet");
            string strHeute = ClsFunktionen.DtosToday();
            // The name is built from the stored date as day, month and two-digit year, so
            // 2024/03/01 gives log010324.txt.
            string strDatei = Path.Combine(mstrVerzeichnis, "log" + strHeute.Substring(8, 2) + strHeute.Substring(5, 2) + strHeute.Substring(2, 2) + ".txt");
            // Trim removes the line break that the log file may add after the entry.
            Assert.Equal("Anmeldung gesendet", File.ReadAllText(strDatei).Trim());
        }
    }
}
