using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using DatenManager;
using Layer;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// The database path on an SQLite file made from DatenManager/Lohn.sql (copied next
    /// to the tests by build/jet.targets), through the Jet stand-in in stubs/OleDb. The tests share
    /// OpenDataBase.gConn, so they run in one collection.
    /// </summary>
    [Collection("Datenbank")]
    public class JetTests
    {
        /// <summary>
        /// A new database from a schema file (as the build makes Lohn.mdb); strDaten is run after it.
        /// </summary>
        internal static string NeueDatenbank(string strDaten = "", string strSchema = "Lohn.sql")
        {
            string strDb = Path.Combine(Path.GetTempPath(), "jet-" + Guid.NewGuid().ToString("N") + ".mdb");
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + strDb + "\"")
            {
                RedirectStandardInput = true,
                UseShellExecute = false
            };
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strSchema)) + strDaten);
                p.StandardInput.Close();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            return strDb;
        }

        /// <summary>
        /// The Jet connection string exactly as Start builds it from Lohn.ini.
        /// </summary>
        internal static string ConnString(string strDb)
        {
            MethodInfo mi = Type.GetType("Lohn.Start, Lohn").GetMethod("ConnectionString", BindingFlags.NonPublic | BindingFlags.Static);
            return (string)mi.Invoke(null, new object[] { "Microsoft.Jet.OLEDB.4.0", strDb });
        }

        /// <summary>
        /// Opens the main connection as Start does. A failure would show a message box, so the work
        /// runs with a time limit instead of hanging the run.
        /// </summary>
        internal static void MitDatenbank(string strDb, Action a)
        {
            Task t = Task.Run(() =>
            {
                OpenDataBase.CloseConnection();
                Assert.True(new Open().OpenDatei(ConnString(strDb)));
                a();
            });
            Assert.True(t.Wait(TimeSpan.FromSeconds(60)), "Zeitüberschreitung (Meldungsfenster?)");
        }

        [Fact]
        public void StartPfad_LeereDatenbank_LegtMandant101AnUndSpeichert()
        {
            string strDb = NeueDatenbank();
            MitDatenbank(strDb, () =>
            {
                Assert.Equal(strDb, OpenDataBase.DataBasePfad());
                csMandanten.OpenMandanten(999);
                Assert.Equal(101, csMandanten.AktuelleMandNr());
                Assert.Equal("101 - Name eingeben", csMandanten.DtMandanten().Rows[0]["cbListField"]);

                DataSimple ds = new DataSimple();
                ds.Open("SELECT MandNr,Start FROM LoMandanten ORDER By MandNr", "", false, false, "");
                ds.SetDataViewFieldBoolValue("Start", 0, true);
                Assert.True(ds.Update());
                ds.Open("SELECT * FROM LoMandanten WHERE Start = " + GlobalParam.BoolTrue(), "", false, false, "");
                Assert.Equal(1, ds.DataRecordCount());
                Assert.True(ds.GetDataFieldBoolValue("Start", 0));
                Assert.Equal(0, ds.GetDataFieldIntValue("SKR", 0));
            });
        }

        [Fact]
        public void JetSql_WieDerCodeSieSendet()
        {
            string strDb = NeueDatenbank(
                "INSERT INTO LoMandanten (MandNr, MandName) VALUES (102, 'Zwei'), (101, 'Eins');" +
                "INSERT INTO LoLohnarten (MandNr, LohnartNr, LohnartBez, Aktiv) VALUES (101, 1, 'Gehalt', TRUE), (101, 2, 'Alt', FALSE);" +
                "INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Suchwort, Name, Vorname) VALUES (101, 7, 'MUE', 'Müller ', 'Eva');" +
                "INSERT INTO LoTaetigkeitsSchluesselN (UnId) VALUES ('a');");
            MitDatenbank(strDb, () =>
            {
                // SELECT TOP n ... ORDER BY, cStr() and + joining strings
                csMandanten.OpenMandanten(1);
                Assert.Equal(1, csMandanten.DtMandanten().Rows.Count);
                Assert.Equal("101 - Eins", csMandanten.DtMandanten().Rows[0]["cbListField"]);

                // Yes/No True is -1 in Jet; a row saved with 1 is true as well
                CsDataCombo combo = new CsDataCombo();
                combo.Class_Init_Lohnarten(101, true);
                Assert.Equal(2, combo.GetDataTable().Rows.Count);
                Assert.Equal("1 - Gehalt", combo.GetDataTable().Rows[0]["cboListField"]);

                // a unary + after a binary one stays unary
                Data dm = new Data();
                DataTable dt = dm.GetDataTable("SELECT " + ClsAllgLohnFunktionen.ModPersCboListField(false) + " FROM LoPersAllgemein");
                Assert.Equal("7 - MUE - Müller,Eva", dt.Rows[0][0]);

                // DELETE * FROM
                Assert.True(dm.SQL_Command("DELETE * FROM LoTaetigkeitsSchluesselN"));
                Assert.Equal(0, dm.RecordCount("SELECT COUNT(*) FROM LoTaetigkeitsSchluesselN"));
            });
        }

        [Fact]
        public void Verbindungen_WieJet_DateiFehltUndZweiTransaktionen()
        {
            string strDb = NeueDatenbank("INSERT INTO LoDsbdRechtsForm (Pruefstring1) VALUES ('GmbH');");
            string strOrdner = Path.GetDirectoryName(strDb);

            // a missing file fails and is not created, as with Jet; a backslash path is found
            OpenTmpDataBase tmp = new OpenTmpDataBase();
            Assert.False(tmp.OpenOledbConnection(strOrdner + "\\fehlt.mdb"));
            Assert.False(File.Exists(Path.Combine(strOrdner, "fehlt.mdb")));
            Assert.True(tmp.OpenOledbConnection(strOrdner + "\\" + Path.GetFileName(strDb)));
            Assert.Equal("GmbH", tmp.GetDataTableAus("SELECT Pruefstring1 FROM LoDsbdRechtsForm").Rows[0][0]);
            tmp.CloseConnection();

            // two connections, each with its transaction (as SocialInsuranceData opens them), and the
            // main connection with a reader left open
            MitDatenbank(strDb, () =>
            {
                Assert.Equal("GmbH", new Data().SQL_ExecuteGetStringValue("SELECT Pruefstring1 FROM LoDsbdRechtsForm"));
                DataSimple dsLesen = new DataSimple();
                dsLesen.Open("SELECT * FROM LoDsbdRechtsForm", "", true, false, ConnString(strDb));
                DataSimple dsSchreiben = new DataSimple();
                dsSchreiben.Open("SELECT * FROM LoDsbdRechtsForm", "", true, false, ConnString(strDb));
                Assert.True(dsSchreiben.SQL_Command("DELETE FROM LoDsbdRechtsForm", true));
                dsSchreiben.CommitTransaktion();
                dsLesen.CommitTransaktion();
                dsLesen.SetTmpDataBaseNull();
                dsSchreiben.SetTmpDataBaseNull();
                Assert.Equal(0, new Data().RecordCount("SELECT COUNT(*) FROM LoDsbdRechtsForm"));

                // opened again, a set drops its first transaction and the write lock it holds
                dsSchreiben.Open("SELECT * FROM LoDsbdRechtsForm", "", true, false, ConnString(strDb));
                Assert.True(dsSchreiben.SQL_Command("INSERT INTO LoDsbdRechtsForm (Pruefstring1) VALUES ('AG')", true));
                dsSchreiben.Open("SELECT * FROM LoDsbdRechtsForm", "", true, false, ConnString(strDb));
                Assert.True(dsSchreiben.SQL_Command("INSERT INTO LoDsbdRechtsForm (Pruefstring1) VALUES ('KG')", true));
                dsSchreiben.CommitTransaktion();
                dsSchreiben.SetTmpDataBaseNull();
                Assert.Equal("KG", new Data().SQL_ExecuteGetStringValue("SELECT Pruefstring1 FROM LoDsbdRechtsForm"));
            });
        }
    }
}
