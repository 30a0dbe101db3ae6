/*
 * Exercises program parts through their own public entry points: against fresh SQLite databases
 * from JetTests, without any database for form, drawing and XML helpers, and through a filing
 * dialog whose send writes into the directory named by ELSTER_SERVER_DIR. Dialoge, which other
 * test classes also use, answers modal dialogs from a WinForms timer on the calling thread and
 * records their titles. That lets calls which show a message box or folder dialog return. Knopf
 * and Spalte read private form buttons and DataView columns for assertions. The three classes sit
 * in separate xUnit collections, because each touches its own static state: the main connection,
 * Lohn.ini and the ERiC settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatenManager;
using Layer;
using LorleLor;
using OwnFunctions;
using ReportProgram;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// The public parts that nothing in the program calls yet, each through its own entry
    /// points as a caller would use them.
    /// </summary>
    [Collection("Datenbank")]
    public class JobsTests
    {
        [Fact]
        public void Open_DatenbankAbschliessen_SperrtUndDieAbfrageGibtAufWunschFrei()
        {
            // The shipped database holds one TVersion row, unlocked.
            string strDb = JetTests.NeueDatenbank();
            JetTests.MitDatenbank(strDb, () =>
            {
                Open open = new Open();
                bool blnGeoeffnet = true;
                // On an unlocked database the check returns false and sets the ref flag to false.
                Assert.False(open.DatenbankIstAbgeschlossen("Anna", ref blnGeoeffnet));
                Assert.False(blnGeoeffnet);

                // Locking stores the locking user and the reason in TVersion, as the row read at
                // the end shows.
                Assert.True(open.DatenbankAbschliessen("Anna", "Jahresabschluss"));
                // Answering No keeps the database locked, so the check returns true after one
                // question titled Datenbanksperre.
                using (Dialoge dlg = new Dialoge(DialogResult.No))
                {
                    Assert.True(open.DatenbankIstAbgeschlossen("Bernd", ref blnGeoeffnet));
                    Assert.Equal(new[] { "Datenbanksperre" }, dlg.Titel);
                }
                Assert.False(blnGeoeffnet);

                // Answering Yes unlocks it: the check returns false, sets the flag true and
                // records the second user as OpenUser. The locking user and reason stay in the
                // row.
                using (Dialoge dlg = new Dialoge(DialogResult.Yes))
                {
                    Assert.False(open.DatenbankIstAbgeschlossen("Bernd", ref blnGeoeffnet));
                }
                Assert.True(blnGeoeffnet);
                DataTable dt = new Data().GetDataTable("SELECT * FROM TVersion");
                Assert.False((bool)dt.Rows[0]["Abgeschlossen"]);
                Assert.Equal("Anna", dt.Rows[0]["AbschlUser"]);
                Assert.Equal("Jahresabschluss", dt.Rows[0]["AbschlGrund"]);
                Assert.Equal("Bernd", dt.Rows[0]["OpenUser"]);
            });
        }

        [Fact]
        public void SocialInsuranceData_LaedtDbBsdKkUndSchlaegtNach()
        {
            // A private temp folder serves as the program folder that holds dbBsdKk.mdb.
            string strVerz = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strVerz);
            // Built from dbBsdKk.sql instead of Lohn.sql, then moved to the fixed file name the
            // class looks for.
            File.Move(JetTests.NeueDatenbank(
                "INSERT INTO LoBvBetriebsNummern VALUES (1234567, 'AOK Test', '10,30', '0815');" +
                "INSERT INTO LoKkBetriebsNummern VALUES ('01234567', '87654321', 'AOK');" +
                "INSERT INTO LoArbeitsagenturen VALUES ('101', 'Aachen'), ('102', 'Bonn');", "dbBsdKk.sql"),
                Path.Combine(strVerz, "dbBsdKk.mdb"));
            string strDb = JetTests.NeueDatenbank(
                "INSERT INTO LoDsbdRechtsForm VALUES ('gmbh,mbh', 'GMBH', '01', 'J', 'die Firmierung muss eine Angabe zur Rechtsform enthalten');");
            // The file is looked for next to the program, fixed when the class is first used.
            OwnFunctions.GlobalParam.ApplicationPath = strVerz;
            JetTests.MitDatenbank(strDb, () =>
            {
                string strFehler = "";
                Assert.True(SocialInsuranceData.OpenBsdKkMdb(ref strFehler), strFehler);
                Assert.True(SocialInsuranceData.OpenBnrDatei);

                // The filter column holds '10,30', so 30 passes and 20 does not.
                Assert.True(SocialInsuranceData.MeldeFilterOK(1234567, 30));
                Assert.False(SocialInsuranceData.MeldeFilterOK(1234567, 20));
                // A known number gives its stored value. The seven-digit '7654321' finds nothing
                // and gives an empty string.
                Assert.Equal("0815", SocialInsuranceData.DummyMnr("01234567"));
                Assert.Equal("", SocialInsuranceData.DummyMnr("7654321"));

                string strKassenArt = "", strRzBnr = "";
                // The first argument is a condition on BNR. A match fills both ref strings, while
                // the miss below returns false.
                Assert.True(SocialInsuranceData.StelleBnrBereit("BNR = '01234567'", ref strKassenArt, ref strRzBnr));
                Assert.Equal("AOK", strKassenArt);
                Assert.Equal("87654321", strRzBnr);
                Assert.False(SocialInsuranceData.StelleBnrBereit("BNR = '99999999'", ref strKassenArt, ref strRzBnr));
                // The value from GetDvKkBnr is set back unchanged before WLT_NR maps the number to
                // its stored partner number.
                SocialInsuranceData.SetDvKkBnr(SocialInsuranceData.GetDvKkBnr());
                Assert.Equal("87654321", SocialInsuranceData.WLT_NR("01234567"));

                // The agency list of the combo boxes: the "none" entry, then every agency.
                CsDataCombo combo = new CsDataCombo();
                combo.Class_Init_ArbAgenturen();
                // The none entry comes first with two leading spaces, and agencies show name
                // before number.
                Assert.Equal(new[] { "  - keine ArbAgentur", "Aachen - 101", "Bonn - 102" }, Spalte(combo.GetDataView(), "cboListField"));
                // A changed insurer row is saved into dbBsdKk.mdb with the commit.
                SocialInsuranceData.KkBnrDataSet.SetDataViewFieldValue("KassenArt", 0, "BKK");
                using (Dialoge dlg = new Dialoge(DialogResult.OK))
                {
                    // Saving the changed row returns true without any message box.
                    Assert.True(SocialInsuranceData.UpdateDtKkBnr());
                    Assert.Empty(dlg.Titel);
                }
                // After CommitTrans, the direct read below shows the change has reached the file.
                SocialInsuranceData.CommitTrans();
                // Opened with the SQLite driver directly, independent of the program's own
                // connections.
                using (Mono.Data.Sqlite.SqliteConnection cnn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(strVerz, "dbBsdKk.mdb")))
                {
                    cnn.Open();
                    Assert.Equal("BKK", new Mono.Data.Sqlite.SqliteCommand("SELECT KassenArt FROM LoKkBetriebsNummern", cnn).ExecuteScalar());
                }

                // The legal form check reads the main database.
                string strHinweis = "", strRf = "", strRfErg = "";
                bool blnPlausi = false;
                // The list 'gmbh,mbh' matches a company name ending in GmbH. That gives plausi
                // true plus the table's form code and result code.
                Assert.True(SocialInsuranceData.RechtsFormCheck("gmbh,mbh", "Muster Bau GmbH", ref strHinweis, ref blnPlausi, ref strRf, ref strRfErg));
                Assert.True(blnPlausi);
                Assert.Equal("GMBH", strRf);
                Assert.Equal("01", strRfErg);
                // A name without GmbH fails with the hint that the legal form is not in the name.
                Assert.False(SocialInsuranceData.RechtsFormCheck("gmbh,mbh", "Muster Bau AG", ref strHinweis, ref blnPlausi, ref strRf, ref strRfErg));
                Assert.StartsWith("Rechtsform ist nicht in Namen", strHinweis);
                // A list missing from LoDsbdRechtsForm fails with the not-found hint and clears
                // strRf.
                Assert.False(SocialInsuranceData.RechtsFormCheck("ag", "Muster Bau AG", ref strHinweis, ref blnPlausi, ref strRf, ref strRfErg));
                Assert.StartsWith("Rechtsform nicht in der Tabelle gefunden", strHinweis);
                Assert.Equal("", strRf);
            });
        }

        [Fact]
        public void CsDataCombo_ListenAusDerDatenbankUndFesteListen()
        {
            // Of the four rows, only the two with client 1 and 0 in the second column appear. The
            // rows labelled 'Monat 3' and 'Anderer Mandant' are filtered out.
            string strDb = JetTests.NeueDatenbank(
                "INSERT INTO LoKrankenkassen VALUES (1, 0, 12, 'BKK', 1, 0), (1, 0, 10, 'AOK', 0, 12), (1, 3, 11, 'Monat 3', 0, 0), (2, 0, 20, 'Anderer Mandant', 0, 0);");
            JetTests.MitDatenbank(strDb, () =>
            {
                CsDataCombo combo = new CsDataCombo();
                // The none entry comes first, followed by the numbers in ascending order, so KkNr
                // 12 sits at row 2.
                Assert.True(combo.Class_Init_Kk(1));
                Assert.Equal(new[] { "0 - keine Krankenkasse", "10 - AOK", "12 - BKK" }, Spalte(combo.GetDataView(), "cboListField"));
                Assert.Equal(2, combo.DataViewSearchRow("KkNr", "12", true));

                combo = new CsDataCombo();
                // With both flags set, the text turns to name then number, and only one of the
                // client's two entries remains.
                combo.Class_Init_Kk(1, true, true);
                Assert.Equal(new[] { "0 - keine Krankenkasse", "AOK - 10" }, Spalte(combo.GetDataView(), "cboListField"));

                combo = new CsDataCombo();
                combo.Class_Init_Monat();
                // Thirteen rows with month n at index n, so index 3 is March and index 0 comes
                // before January.
                Assert.Equal(13, combo.DataViewCount());
                Assert.Equal("3 - März", combo.GetDataView()[3]["cboListField"]);
            });
        }

        [Fact]
        public void CsDefaultValue_NeueZeileUndEinfuegeVorlage()
        {
            string strDb = JetTests.NeueDatenbank();
            JetTests.MitDatenbank(strDb, () =>
            {
                // A new row gets its defaults as DataSimple.SetDefaultValue hands it over.
                DataSimple ds = new DataSimple();
                ds.Open("SELECT * FROM LbBgGefahrenklassen WHERE MandNr = 1", "", false, false, "");
                int c = 0;
                // The new row's index comes back through c.
                ds.DataViewAddNewRow(ref c);
                ds.SetDefaultValue(c);
                // UnId gets a new Guid, while numbers default to 0, text to empty and booleans to
                // false.
                Assert.True(Guid.TryParse(ds.GetDataFieldValue("UnId", c), out Guid guid));
                Assert.Equal(0, ds.GetDataFieldIntValue("MandNr", c));
                Assert.Equal("", ds.GetDataFieldValue("Gefahrenklasse", c));
                Assert.False(ds.GetDataFieldBoolValue("InAktiv", c));

                csDefaultValue dv = new csDefaultValue();
                // Builds C# source text that assembles an INSERT: each column adds its name to
                // strFieldsAuflistung and a dummy value of its type to strSqlValue.
                string strVorlage = dv.MakeInsertSQL("LoKrankenkassen", false);
                // One line pair per column: the field list and a value fitting the column type.
                Assert.StartsWith("strFieldsAuflistung = \"(MandNr,\"\r\n", strVorlage);
                Assert.Contains("strFieldsAuflistung += \"KkNr,\"\r\nstrSqlValue += \"0,\"\r\n", strVorlage);
                Assert.Contains("strFieldsAuflistung += \"KkBez,\"\r\nstrSqlValue += \"'',\"\r\n", strVorlage);
                Assert.Contains("strFieldsAuflistung += \"Inaktiv,\"\r\nstrSqlValue += \"0,\"\r\n", strVorlage);
                // The last column closes both lists with ')', and the text ends with an empty
                // line.
                Assert.EndsWith("strFieldsAuflistung += \"KkArt)\"\r\nstrSqlValue += \"0)\"\r\n\r\n", strVorlage);

                // The same text goes to InsertSQL_<table> beside the database.
                OwnFunctions.GlobalParam.DataBasePfad = strDb;
                dv.MakeInsertAbfrage("LoKrankenkassen", false);
                // The file holds the same text plus one more newline.
                Assert.Equal(strVorlage + Environment.NewLine, File.ReadAllText(Path.Combine(Path.GetDirectoryName(strDb), "InsertSQL_LoKrankenkassen")));
            });
        }

        /// <summary>
        /// Collects one column as strings in the view's order, so sorting and filtering show up in
        /// the comparison.
        /// </summary>
        private static string[] Spalte(DataView dv, string strSpalte)
        {
            List<string> lst = new List<string>();
            foreach (DataRowView drv in dv)
            {
                lst.Add(drv[strSpalte].ToString());
            }
            return lst.ToArray();
        }

        /// <summary>
        /// A private control of a form, as the designer names it.
        /// </summary>
        internal static Button Knopf(Form frm, string strName)
        {
            // Reads the private field by its designer name. A missing name gives null, and
            // GetValue on it throws a NullReferenceException.
            return (Button)frm.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
        }

        /// <summary>
        /// Answers every modal dialog (MessageBox, FolderBrowserDialog) this thread opens while it
        /// lives, so that a test runs on instead of waiting; Titel lists the dialogs seen.
        /// </summary>
        internal sealed class Dialoge : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the thread that created it, so it keeps firing every
            /// 100 ms while that thread runs a modal dialog's message loop.
            /// </summary>
            private readonly Timer mTimer = new Timer { Interval = 100 };
            public readonly List<string> Titel = new List<string>();
            /// <summary>
            /// Forms whose button was clicked can stay open with DialogResult still None for a
            /// while; this list keeps them from being handled twice.
            /// </summary>
            private readonly List<Form> mGeklickt = new List<Form>();

            /// <summary>
            /// knoepfe holds button or tool strip item texts to click. A dialog without such a
            /// control just gets antwort as its DialogResult.
            /// </summary>
            public Dialoge(DialogResult antwort, params string[] knoepfe)
            {
                mTimer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Non-modal forms, forms of another thread, forms already answered and
                        // forms already clicked are skipped, so each dialog is recorded and
                        // answered once.
                        if (!f.Modal || f.InvokeRequired || f.DialogResult != DialogResult.None || mGeklickt.Contains(f)) continue;
                        Titel.Add(f.Text);
                        Button bt = null;
                        ToolStripItem ti = null;
                        // Only direct child controls are searched, so a button inside a panel is
                        // not found, and when several match, the last one wins.
                        foreach (Control c in f.Controls)
                        {
                            if (c is Button && Array.IndexOf(knoepfe, c.Text) >= 0) bt = (Button)c;
                            if (c is ToolStrip) foreach (ToolStripItem t in ((ToolStrip)c).Items) if (Array.IndexOf(knoepfe, t.Text) >= 0) ti = t;
                        }
                        // a click may open the next dialog: it runs after this tick, so the timer goes on
                        if (bt != null || ti != null) mGeklickt.Add(f);
                        if (bt != null) f.BeginInvoke((Action)bt.PerformClick);
                        else if (ti != null) f.BeginInvoke((Action)ti.PerformClick);
                        else f.DialogResult = antwort;
                        // At most one dialog is handled per tick; any others wait for the next
                        // tick.
                        return;
                    }
                };
                mTimer.Start();
            }

            public void Dispose()
            {
                // Disposing stops the ticks, and any dialog still open after that stays
                // unanswered.
                mTimer.Dispose();
            }
        }
    }

    /// <summary>
    /// The parts without a database; ColorSetzen writes Lohn.ini, hence the collection.
    /// </summary>
    [Collection("Lohn.ini")]
    public class JobsOhneDatenbankTests
    {
        [Fact]
        public void ColorSetzen_VorgabeUndUebernehmen_SchreibtLohnIniUndGlobalParam()
        {
            // IniPath is static, so it is saved and restored in finally while the test writes to
            // its own temp file.
            string strIniVorher = IniFiles.IniPath;
            string strIni = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N") + ".ini");
            IniFiles.IniPath = strIni;
            try
            {
                using (ColorSetzen frm = new ColorSetzen())
                {
                    frm.Show();
                    JobsTests.Knopf(frm, "button2").PerformClick();          // "Standardwerte 1"
                    JobsTests.Knopf(frm, "ButtonUebernahme").PerformClick();  // "Übernehmen"
                }
                // Colors are stored as R;G;B without alpha, for example 248;248;248.
                Assert.Equal("248;248;248", IniFiles.GetSetting("FarbenSettings", "FormBackColor", ""));
                Assert.Equal("230;230;230", IniFiles.GetSetting("FarbenSettings", "GroupBoxBackColor", ""));
                Assert.Equal("64;0;64", IniFiles.GetSetting("FarbenSettings", "UeberschriftForeColor", ""));
                Assert.Equal("185;185;255", IniFiles.GetSetting("FarbenSettings", "ButtonBackColor", ""));
                Assert.Equal("0", IniFiles.GetSetting("FarbenSettings", "FarbVerlauf", ""));
                // Applying also updates the GlobalParam colors. They are compared via ToArgb,
                // because Color equality also compares names.
                Assert.Equal(Color.FromArgb(230, 230, 230).ToArgb(), OwnFunctions.GlobalParam.ColorGroup.ToArgb());
                Assert.Equal(Color.FromArgb(64, 0, 64).ToArgb(), OwnFunctions.GlobalParam.ColorUeberschriftForeColor.ToArgb());
            }
            finally
            {
                IniFiles.IniPath = strIniVorher;
                File.Delete(strIni);
            }
        }

        [Fact]
        public void ColorSetzen_VorgabeBeiFarbverlauf_WirdNichtVonDenGespeichertenFarbenUeberschrieben()
        {
            string strIniVorher = IniFiles.IniPath;
            string strIni = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N") + ".ini");
            IniFiles.IniPath = strIni;
            try
            {
                // A stored FarbVerlauf of 1 and a custom form color set up the state that must not
                // overwrite a preset chosen later.
                IniFiles.Write("FarbenSettings", "FarbVerlauf", "1");
                OwnFunctions.GlobalParam.ColorForm = Color.FromArgb(10, 20, 30);
                using (ColorSetzen frm = new ColorSetzen())
                {
                    frm.Show();
                    // The Windows standard writes SystemColors.Control as the form color.
                    JobsTests.Knopf(frm, "ButtonStandard").PerformClick();    // "Windows-Standard"
                    JobsTests.Knopf(frm, "ButtonUebernahme").PerformClick();
                    Color c = SystemColors.Control;
                    Assert.Equal(c.R + ";" + c.G + ";" + c.B, IniFiles.GetSetting("FarbenSettings", "FormBackColor", ""));

                    ((CheckBox)frm.Controls.Find("checkBox1", true)[0]).Checked = true;
                    JobsTests.Knopf(frm, "button2").PerformClick();           // "Standardwerte 1"
                    JobsTests.Knopf(frm, "ButtonUebernahme").PerformClick();
                }
                Assert.Equal("248;248;248", IniFiles.GetSetting("FarbenSettings", "FormBackColor", ""));
                Assert.Equal("230;230;230", IniFiles.GetSetting("FarbenSettings", "GroupBoxBackColor", ""));
            }
            finally
            {
                IniFiles.IniPath = strIniVorher;
                File.Delete(strIni);
            }
        }

        [Fact]
        public void PieChart_Draw_FaerbtJedenAnteilNachSeinemWinkel()
        {
            // 1 of 4 sweeps 0..90 degrees (lower right), the rest 90..360 degrees.
            Bitmap bmp = new PieChart().Draw(new List<Tuple<string, float>>
            {
                Tuple.Create("A", 1f),
                Tuple.Create("B", 3f),
            });
            Assert.Equal(new Size(400, 400), bmp.Size);
            // Points well inside each slice are compared: (300,300) lies in the lower right part
            // swept by A, and (100,300) lies in B.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bmp.GetPixel(300, 300).ToArgb());
            Assert.Equal(Color.FromArgb(0, 94, 244).ToArgb(), bmp.GetPixel(100, 300).ToArgb());
            // A corner pixel outside the circle stays fully transparent, with alpha 0.
            Assert.Equal(0, bmp.GetPixel(2, 2).A);
        }

        [Fact]
        public void CbComboBox_Tippen_SuchtDenEintragUndTastenSetzenZurueck()
        {
            using (Form frm = new Form())
            {
                ComboBox cb = new ComboBox();
                frm.Controls.Add(cb);
                frm.Show();
                DataTable dt = new DataTable();
                dt.Columns.Add("KkNr");
                dt.Columns.Add("cboListField");
                dt.Rows.Add("0", "0 - keine Krankenkasse");
                dt.Rows.Add("10", "10 - AOK");
                dt.Rows.Add("12", "12 - BKK");
                cb.DataSource = dt;
                cb.ValueMember = "KkNr";
                cb.DisplayMember = "cboListField";

                string strSuche = "";
                // '1' finds the first entry starting with 1, '10 - ...' at index 1. The next key
                // appends, so "12" finds index 2.
                CbComboBox.CbKeyPress(cb, new KeyPressEventArgs('1'), ref strSuche, true);
                Assert.Equal(1, cb.SelectedIndex);
                CbComboBox.CbKeyPress(cb, new KeyPressEventArgs('2'), ref strSuche, true);
                Assert.Equal("12", strSuche);
                Assert.Equal(2, cb.SelectedIndex);
                // "129" matches nothing, so the selection falls back to index 0 and the search
                // text is cleared.
                CbComboBox.CbKeyPress(cb, new KeyPressEventArgs('9'), ref strSuche, true);
                Assert.Equal(0, cb.SelectedIndex);
                Assert.Equal("", strSuche);

                KeyEventArgs e = new KeyEventArgs(Keys.Down);
                // Down moves to the next entry and marks the key as handled.
                CbComboBox.CbKeyDown(cb, e, ref strSuche);
                Assert.Equal(1, cb.SelectedIndex);
                Assert.True(e.Handled);
                strSuche = "1";
                // Delete resets the selection to index 0 and clears the typed search text.
                CbComboBox.CbKeyDown(cb, new KeyEventArgs(Keys.Delete), ref strSuche);
                Assert.Equal(0, cb.SelectedIndex);
                Assert.Equal("", strSuche);
            }
        }

        [Fact]
        public void CsFolderButton_KnopfWaehltDenOrdnerFuerDasTextfeld()
        {
            using (Form frm = new Form())
            {
                Button bt = new Button();
                TextBox tb = new TextBox();
                frm.Controls.Add(bt);
                frm.Controls.Add(tb);
                frm.Show();
                // The button is wired to open a folder dialog for the text box. Dialoge is created
                // after the wiring but before the click.
                new CsFolderButton().FolderButtonClick(bt, tb);
                // DialogResult.None together with "OK" means the folder dialog is answered by
                // clicking its OK button.
                using (JobsTests.Dialoge dlg = new JobsTests.Dialoge(DialogResult.None, "OK"))
                {
                    bt.PerformClick();
                    // Exactly one dialog, the folder dialog, was seen.
                    Assert.Single(dlg.Titel);
                }
                // Without a previous value the dialog starts at "c:", and OK takes that.
                Assert.Equal("c:", tb.Text);
            }
        }

        [Fact]
        public void CsBindingFunktionen_ZeigtGespeichertesDatumDeutschUndSpeichertEsZurueck()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ArbEintritt");
            dt.Rows.Add("2024/03/15");
            using (Form frm = new Form())
            {
                TextBox tb = new TextBox();
                frm.Controls.Add(tb);
                CsBindingFunktionen bf = new CsBindingFunktionen();
                Binding b = new Binding("Text", dt, "ArbEintritt");
                // Format turns the stored 2024/03/15 into 15.03.2024 for display, and Parse turns
                // the typed text back.
                b.Format += bf.StringToDateString;
                b.Parse += bf.DateToString;
                tb.DataBindings.Add(b);
                frm.Show();
                Assert.Equal("15.03.2024", tb.Text);
                tb.Text = "01.12.2025";
                // WriteValue pushes the text through Parse into the row, so 01.12.2025 becomes
                // 2025/12/01.
                b.WriteValue();
                Assert.Equal("2025/12/01", dt.Rows[0]["ArbEintritt"]);
            }
        }

        [Fact]
        public void CsXmlFunktionen_MaskiertKuerztUndBautDatenteilTags()
        {
            // Surrounding spaces are trimmed and & becomes &amp;.
            Assert.Equal("Müller &amp; Söhne", CsXmlFunktionen.XmlFormat(" Müller & Söhne "));
            // Cut to the length first, then masked.
            Assert.Equal("a&lt;b", CsXmlFunktionen.XmlFormat("a<bcdef", 3));
            Assert.Equal("&apos;x&apos; &gt; &quot;y&quot;", CsXmlFunktionen.XmlZeichen("'x' > \"y\""));
            // The tag takes an optional prefix and ends with CRLF.
            Assert.Equal("<ns:Name>Wert</ns:Name>\r\n", CsXmlFunktionen.ModDatenteilTag("Name", "Wert", "ns:"));
            // A whitespace-only value, or an integer 0 without the flag, yields no tag at all.
            Assert.Equal("", CsXmlFunktionen.ModDatenteilTag("Name", "  "));
            Assert.Equal("", CsXmlFunktionen.ModDatenteilTagInteger("Zahl", 0, false));
            Assert.Equal("<Zahl>0</Zahl>\r\n", CsXmlFunktionen.ModDatenteilTagInteger("Zahl", 0, true));
            // Currency is written with a dot and two decimals, so 1234.5 becomes 1234.50.
            Assert.Equal("<Betrag>1234.50</Betrag>\r\n", CsXmlFunktionen.ModDatenteilTagCurrency("Betrag", 1234.5m, false, true));
            // 'Müller' gives 'Muelle', one character shorter than the full replacement 'Mueller'.
            Assert.Equal("Muelle", CsXmlFunktionen.modErsetzUmlaute("Müller"));
        }
    }

    /// <summary>
    /// The filing dialog through the ERiC stand-in (stubs/eric); EricErstell keeps its settings
    /// static, hence the collection.
    /// </summary>
    [Collection("ERiC")]
    public class JobsElsterTests
    {
        [Fact]
        public void FrmElster_LStA_PlausiVorschauUndSenden()
        {
            string strOrdner = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strOrdner);
            // The send writes into the directory named by ELSTER_SERVER_DIR, set here for the
            // whole process and cleared in finally.
            Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", Path.Combine(strOrdner, "server"));
            // The certificate only has to exist as a file at ZertPath.
            File.WriteAllText(Path.Combine(strOrdner, "firma.pfx"), "Zertifikat");
            try
            {
                using (FrmElster frm = new FrmElster())
                {
                    frm.LstAnmeldung = true;
                    frm.MeldeJahr = 2026;
                    frm.TestMerker = "700000001";
                    frm.ZertPath = Path.Combine(strOrdner, "firma.pfx");
                    frm.ZertPin = "123456";
                    // The & in the supplier string arrives as &amp; in the sent XML.
                    frm.DatenLieferant = "Muster & Sohn;Weg 1;12345;Ort";
                    frm.AppPath = strOrdner;
                    frm.DbPathOnly = strOrdner + "\\";
                    // This first record has no version and no tax case, and the check rejects it.
                    frm.ElsterXML = "<DatenTeil><Nutzdatenblock><Nutzdaten><Anmeldungssteuern art=\"LStA\"></Nutzdaten></Nutzdatenblock></DatenTeil>";
                    frm.Show();

                    // A record the check rejects: message, and preview and send stay locked.
                    using (JobsTests.Dialoge dlg = new JobsTests.Dialoge(DialogResult.OK))
                    {
                        JobsTests.Knopf(frm, "BtPlausi").PerformClick();
                        Assert.Equal(new[] { "Plausibilitätsprüfung" }, dlg.Titel);
                        Assert.False(JobsTests.Knopf(frm, "BtDruckVorschau").Enabled);
                        dlg.Titel.Clear();

                        // The dialog's own PDF name is the one the preview writes and the send files.
                        frm.ElsterXML = "<DatenTeil><Nutzdatenblock><Nutzdaten><Anmeldungssteuern art=\"LStA\" version=\"202601\"><Steuerfall><Kz42>1234.56</Kz42></Steuerfall></Anmeldungssteuern></Nutzdaten></Nutzdatenblock></DatenTeil>";
                        JobsTests.Knopf(frm, "BtPlausi").PerformClick();
                        Assert.True(JobsTests.Knopf(frm, "BtDruckVorschau").Enabled);
                        JobsTests.Knopf(frm, "BtDruckVorschau").PerformClick();
                        // The preview writes Staduev_Lsta_ok_1.pdf into strOrdner.
                        Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(strOrdner, "Staduev_Lsta_ok_1.pdf")));

                        // Sends and prints, and SendenOk reports whether the send succeeded.
                        JobsTests.Knopf(frm, "BtSendenUndDrucken").PerformClick();
                        Assert.True(frm.SendenOk);
                        // the send itself prints its protocol (not the preview's) and the form names the archived file
                        string strArchiv = Assert.Single(Directory.GetFiles(Path.Combine(strOrdner, "ElsterArchiv"), "Lst_*.pdf"));
                        Assert.Contains("(ELSTER-Protokoll) Tj", File.ReadAllText(strArchiv));
                        Assert.EndsWith(Path.GetFileName(strArchiv), ((TextBox)frm.GetType().GetField("TbPlausiErgebnis", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).Text);
                        // The server directory received exactly one incoming file for the send.
                        string strEingang = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(strOrdner, "server", "eingang"))));
                        Assert.Contains("<DatenArt>LStA</DatenArt>", strEingang);
                        Assert.Contains("<DatenLieferant>Muster &amp; Sohn;Weg 1;12345;Ort</DatenLieferant>", strEingang);
                        // Neither the preview nor the send showed a message box.
                        Assert.Empty(dlg.Titel);
                    }
                    frm.Close();
                }
            }
            finally
            {
                // This runs even when an assertion fails, so no later test sees the variable or
                // the folder.
                Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", null);
                Directory.Delete(strOrdner, true);
            }
        }
    }
}
