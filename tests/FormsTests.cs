/*
 * Drives three dialogs without a user: each test shows the form, finds its private controls by
 * name through Feld, sets text and clicks buttons. It then checks what the dialog wrote to
 * Lohn.ini, GlobalParam, a DataSimple set or the form's own list. xUnit creates the class anew for
 * every test, so each test gets its own temp folder, and the constructor points IniFiles.IniPath
 * into it. Datenbank builds a fresh SQLite file there and opens it as the program's connection.
 * Dispose closes that connection before deleting the folder. RsWieElstamAnAbmeldung gets the
 * record set ElstamAnAbmeldung would hand over by calling its private RsCreate through reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Layer;
using Mono.Data.Sqlite;
using OwnFunctions;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// The dialogs Datenverzeichnis (Start's database-failure path), ElstamManuelleErg
    /// (ElstamAnAbmeldung's "Sonderfall: manuelle Aufnahme") and ElstamMock (ELSTERMOCK).
    /// </summary>
    [Collection("Lohn.ini")]
    public class FormsTests : IDisposable
    {
        /// <summary>
        /// The Guid in N format gives 32 hex digits without hyphens, so no two tests share a
        /// Lohn.ini or Lohn.mdb.
        /// </summary>
        private readonly string mstrTemp = Path.Combine(Path.GetTempPath(), "FormsTests-" + Guid.NewGuid().ToString("N"));

        public FormsTests()
        {
            Directory.CreateDirectory(mstrTemp);
            // Sends every IniFiles read and write to the test's folder. The Lohn.ini collection
            // keeps other classes that change this global from running at the same time.
            IniFiles.IniPath = Path.Combine(mstrTemp, "Lohn.ini");
        }

        public void Dispose()
        {
            // The connection is closed first so the database file in the folder is released before
            // the recursive delete.
            new Open().CloseConnection();
            Directory.Delete(mstrTemp, true);
        }

        [Fact]
        public void Datenverzeichnis_Uebernehmen_SchreibtDenPfadInLohnIniUndSetztDenConnectionString()
        {
            string strDb = Path.Combine(mstrTemp, "Neu.mdb");
            // Seeds Lohn.ini with a path that does not exist and the Jet provider, the state in
            // which the dialog is opened after a failed database start.
            IniFiles.Write("DBPATH", "DatenbankPfad", "/fehlt/Lohn.mdb");
            IniFiles.Write("DBPROVIDER", "DatenProvider", "Microsoft.Jet.OLEDB.4.0");
            using (CommonForms.Datenverzeichnis frm = new CommonForms.Datenverzeichnis())
            {
                // Showing the form lets its load-time code run; the next assert shows TbPfad then
                // holds the DBPATH value from the ini.
                frm.Show();
                // The old path is shown for correction.
                Assert.Equal("/fehlt/Lohn.mdb", Feld<TextBox>(frm, "TbPfad").Text);
                Feld<TextBox>(frm, "TbPfad").Text = strDb;
                // PerformClick runs the OK handler synchronously, so the ini entry and
                // GlobalParam.ConnectionString are already updated when it returns.
                Feld<Button>(frm, "BtOk").PerformClick();
            }
            Assert.Equal(strDb, IniFiles.GetSetting("DBPATH", "DatenbankPfad", ""));
            // StartsWith allows further parts after Mode. The prefix fixes the format: provider,
            // user Admin, the newly entered file as Data Source, then the share mode.
            Assert.StartsWith("Provider=Microsoft.Jet.OLEDB.4.0;User ID=Admin;Data Source=" + strDb + ";Mode=Share Deny None;", GlobalParam.ConnectionString);
        }

        [Fact]
        public void ManuelleErg_Anmeldung_NimmtEinenMitarbeiterDesMandantenInRsSetAuf()
        {
            DataSimple rs = RsWieElstamAnAbmeldung();
            int c = 0;
            // DataViewAddNewRow returns the new row's index in c (0 on the empty set), which then
            // addresses the PersonalNr cell. Employee 1 is thereby already in the set.
            rs.DataViewAddNewRow(ref c);
            rs.SetDataViewFieldIntValue("PersonalNr", c, 1);

            using (ElstamManuelleErg frm = new ElstamManuelleErg())
            {
                // MandNr limits the list to client 101, Dienst ends up in each new row's Dienst
                // field, and RsSet is the set that new rows are appended to; all three are set
                // before Show builds the list.
                frm.MandNr = 101;
                frm.Dienst = 3;
                frm.RsSet = rs;
                frm.Show();
                ListBox lb = Feld<ListBox>(frm, "ListBox1");
                // 1 is already in RsSet, 3 belongs to another client.
                Assert.Equal(new[] { "2 - Muster, Max", "4 - Teil, Tina" }, ListItems(lb));
                // ListAdd starts empty and collects the personnel numbers taken over, each
                // followed by a semicolon.
                Assert.Equal("", frm.ListAdd);

                // Selecting the first entry fills TbIdNr and TbDatum from that employee's stored
                // data. The stored yyyy/MM/dd entry date is shown in dd.MM.yyyy form.
                lb.SelectedIndex = 0;
                Assert.Equal("12345678901", Feld<TextBox>(frm, "TbIdNr").Text);
                Assert.Equal("01.03.2026", Feld<TextBox>(frm, "TbDatum").Text);
                Feld<TextBox>(frm, "TbRefGueltigAb").Text = "15.03.2026";
                // The take-over appends a row to RsSet, adds "2;" to ListAdd and removes the entry
                // from the list, leaving only employee 4.
                Feld<Button>(frm, "BtUebernehmen").PerformClick();

                Assert.Equal("2;", frm.ListAdd);
                Assert.Equal(new[] { "4 - Teil, Tina" }, ListItems(lb));
            }
            // Row 0 is the row seeded above, so row 1 is the new one. Dates are stored as
            // yyyy/MM/dd, including the reference date typed into TbRefGueltigAb. ArbAustritt
            // stays empty for an employee still employed, and tax class 100 gives HauptArbgeber
            // true.
            Assert.Equal(2, rs.DataRecordCount());
            Assert.Equal(101, rs.GetDataFieldIntValue("MandNr", 1));
            Assert.Equal(2, rs.GetDataFieldIntValue("PersonalNr", 1));
            Assert.Equal("Muster", rs.GetDataFieldValue("Name", 1));
            Assert.Equal("12345678901", rs.GetDataFieldValue("IDNR", 1));
            Assert.Equal(3, rs.GetDataFieldIntValue("Dienst", 1));
            Assert.Equal("1980/05/17", rs.GetDataFieldValue("GeburtsDatum", 1));
            Assert.Equal("2026/03/01", rs.GetDataFieldValue("ArbEintritt", 1));
            Assert.Equal("", rs.GetDataFieldValue("ArbAustritt", 1));
            Assert.Equal("2026/03/15", rs.GetDataFieldValue("RefGueltigAb", 1));
            Assert.True(rs.GetDataFieldBoolValue("HauptArbgeber", 1));
        }

        [Fact]
        public void ManuelleErg_Abmeldung_NimmtAustrittUndAnmeldedatumUndKeinenHauptarbeitgeberBeiKlasse600()
        {
            DataSimple rs = RsWieElstamAnAbmeldung();
            using (ElstamManuelleErg frm = new ElstamManuelleErg())
            {
                frm.MandNr = 101;
                frm.Dienst = 4;
                frm.RsSet = rs;
                frm.Show();
                ListBox lb = Feld<ListBox>(frm, "ListBox1");
                // With RsSet empty, all three client-101 employees are listed (1, 2, 4), so index
                // 2 selects employee 4, who has a leave date and tax class 600.
                lb.SelectedIndex = 2;
                // No TbRefGueltigAb is typed here; the expected RefGueltigAb equals employee 4's
                // stored ElstamAn date, which here coincides with the entry date.
                Feld<Button>(frm, "BtUebernehmen").PerformClick();
                Assert.Equal("4;", frm.ListAdd);
            }
            // Dienst 4 produces a deregistration row: ArbEintritt stays empty, ArbAustritt holds
            // the leave date, and tax class 600 leaves HauptArbgeber false.
            Assert.Equal(1, rs.DataRecordCount());
            Assert.Equal("", rs.GetDataFieldValue("ArbEintritt", 0));
            Assert.Equal("2026/06/30", rs.GetDataFieldValue("ArbAustritt", 0));
            Assert.Equal("2025/02/01", rs.GetDataFieldValue("RefGueltigAb", 0));
            Assert.False(rs.GetDataFieldBoolValue("HauptArbgeber", 0));
        }

        [Fact]
        public void ElstamMock_Plausi_PrueftDieTestanfrageMitDemTestzertifikatUndGibtDenVersandFrei()
        {
            // Client 101 gets its LoMandanten row plus a LoFirmenAllgemein row with name, street,
            // town and email.
            string strDb = Datenbank("INSERT INTO LoMandanten (MandNr, MandName) VALUES (101, 'Testfirma GmbH');" +
                "INSERT INTO LoFirmenAllgemein (MandNr, Name, Strasse, Ort, Email) VALUES (101, 'Testfirma GmbH', 'Hauptstr. 1', '12345 Musterstadt', 'lohn@example.de');");
            string strZert = Path.Combine(mstrTemp, "test.pfx");
            // The file holds a short text rather than key material; the plausibility check below
            // still passes with it.
            File.WriteAllText(strZert, "Zertifikat");
            // The two globals are saved here and restored in finally, because later tests in the
            // same collection read them.
            string strDataBasePfad = GlobalParam.DataBasePfad;
            string strApplicationPath = GlobalParam.ApplicationPath;
            GlobalParam.DataBasePfad = strDb;
            GlobalParam.ApplicationPath = mstrTemp;
            // The environment variable points to a subfolder of the test's folder and is cleared
            // again in finally.
            Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", Path.Combine(mstrTemp, "server"));
            // The client list is loaded before MandNr is set, so 101 is a known client when the
            // form opens.
            csMandanten.OpenMandanten(GlobalParam.CodeMandanten);
            GlobalParam.MandNr = 101;
            try
            {
                using (ElstamMock frm = new ElstamMock())
                {
                    frm.Show();
                    // Sending starts disabled; it becomes available only after the plausibility
                    // check below has succeeded.
                    Assert.False(Feld<Button>(frm, "BtVersenden").Enabled);
                    Feld<TextBox>(frm, "TbZertPfad").Text = strZert;
                    Feld<ComboBox>(frm, "CbMockRequest").Text = "02256378497";
                    // Dialoge answers every message box with OK and records its title, so the
                    // check's confirmation cannot block the test.
                    using (JobsTests.Dialoge dialoge = new JobsTests.Dialoge(DialogResult.OK))
                    {
                        Feld<Button>(frm, "BtPlausi").PerformClick();
                        Assert.Contains("Überprüfung", dialoge.Titel);
                    }
                    Assert.True(Feld<Button>(frm, "BtVersenden").Enabled);
                    // The form's log list records that the request with this number was started.
                    Assert.Contains("MockRequest 02256378497 gestartet", ListItems(Feld<ListBox>(frm, "ListBox1")));
                }
            }
            finally
            {
                GlobalParam.DataBasePfad = strDataBasePfad;
                GlobalParam.ApplicationPath = strApplicationPath;
                Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", null);
            }
        }

        /// <summary>
        /// An empty mRs of ElstamAnAbmeldung after its RsCreate, on a database of client 101 with
        /// employees 1, 2 and 4 and client 102 with employee 3.
        /// </summary>
        private DataSimple RsWieElstamAnAbmeldung()
        {
            // Client 101 has employees 1, 2 and 4, and client 102 has employee 3. Only employee 4
            // has a leave date, tax class 600 and a filled ElstamAn, which the deregistration test
            // relies on.
            Datenbank("INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Name, Vorname, GeburtsDatum, ArbEintritt, ArbAustritt) VALUES" +
                        " (101, 1, 'Eins', 'Erika', '1970/01/01', '2020/01/01', ''), (101, 2, 'Muster', 'Max', '1980/05/17', '2026/03/01', '')," +
                        " (102, 3, 'Fremd', 'Fritz', '1990/01/01', '2021/01/01', ''), (101, 4, 'Teil', 'Tina', '1985/07/07', '2025/02/01', '2026/06/30');" +
                        "INSERT INTO LoPersVerarbDaten (MandNr, PersonalNr, Jahr, Monat, IdNr, Steuerklasse, ElstamAn) VALUES" +
                        " (101, 1, 0, 0, '11111111111', 100, ''), (101, 2, 0, 0, '12345678901', 100, '')," +
                " (102, 3, 0, 0, '33333333333', 100, ''), (101, 4, 0, 0, '44444444444', 600, '2025/02/01');");
            ElstamAnAbmeldung anm = new ElstamAnAbmeldung();
            // RsCreate is private, so reflection builds the empty set with the columns
            // ElstamAnAbmeldung uses, and the private field mRs hands it back. If either is
            // renamed, GetMethod or GetField returns null and the call fails.
            typeof(ElstamAnAbmeldung).GetMethod("RsCreate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(anm, null);
            return (DataSimple)typeof(ElstamAnAbmeldung).GetField("mRs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(anm);
        }

        /// <summary>
        /// A new database from Lohn.sql with the given rows, opened as the program's connection.
        /// </summary>
        private string Datenbank(string strSql)
        {
            // The file name is fixed inside the test's own folder, and each test calls this method
            // only once.
            string strDb = Path.Combine(mstrTemp, "Lohn.mdb");
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + strDb))
            {
                cnn.Open();
                using (SqliteCommand cmd = cnn.CreateCommand())
                {
                    // The schema and the extra rows form one command text, and ExecuteNonQuery
                    // runs the statements one after another.
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lohn.sql")) + strSql;
                    cmd.ExecuteNonQuery();
                }
            }
            // CloseConnection leaves no connection object behind; OpenDatei makes a new one.
            new Open().CloseConnection();
            // The file is opened through the program's own Jet path, so the code under test sees
            // it as its database.
            Assert.True(new Open().OpenDatei("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDb + ";"));
            return strDb;
        }

        private static T Feld<T>(Form frm, string strName) where T : Control
        {
            // With searchAllChildren set to true, Find also reaches controls nested in panels or
            // group boxes. An unknown name gives an empty array, and the [0] then throws.
            return (T)frm.Controls.Find(strName, true)[0];
        }

        private static string[] ListItems(ListBox lb)
        {
            string[] arr = new string[lb.Items.Count];
            // CopyTo into a string array throws if any item is not a string, which suits lists
            // filled with text only.
            lb.Items.CopyTo(arr, 0);
            return arr;
        }
    }
}
