/*
 * Runs ClsElstam's ELSTAM sending, retrieval and answer processing, plus one BenutzerVerw rights
 * lookup, against a SQLite database that the constructor builds in a fresh temp folder. The
 * constructor points the global database and application paths and ELSTER_SERVER_DIR at that
 * folder, and Dispose restores them. Anmelden sends a registration and returns its ticket.
 * Abholung prepares a retrieval that a test then runs. The tests check the outcome by reading
 * tables through Lies, which goes over the connection opened by Open. They also check the
 * postfach.txt and objekte files that the sends leave under the server folder. Sql seeds rows over
 * its own SQLite connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Layer;
using Mono.Data.Sqlite;
using ReportProgram;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// ClsElstam's send, answer readers and writers, on a database made from Lohn.sql and
    /// against the ERiC/OTTO stand-ins, as the ELSTAM dialogs drive them.
    /// </summary>
    [Collection("Datenbank")]
    public class LayerTests : IDisposable
    {
        /// <summary>
        /// Tax ID of personnel number 1 of mandant 101, written into LoPersVerarbDaten and expected
        /// back in LoPersElstam and in the answer XML.
        /// </summary>
        internal const string IDNR = "04456278312";
        internal const string STNR_AG = "2312034567890";     // "12 345 67890" in state 6
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder, database and
        /// server directory.
        /// </summary>
        private readonly string mstrTemp = Path.Combine(Path.GetTempPath(), "LayerTests-" + Guid.NewGuid().ToString("N"));
        private readonly DruckCollection drCol = new DruckCollection();
        /// <summary>
        /// Kept so that Dispose can put back the paths that the constructor overwrites.
        /// </summary>
        private readonly string mstrDataBasePfad = OwnFunctions.GlobalParam.DataBasePfad;
        private readonly string mstrApplicationPath = OwnFunctions.GlobalParam.ApplicationPath;

        public LayerTests()
        {
            Directory.CreateDirectory(mstrTemp);
            // The server-side files (postfach.txt, the objekte folder) are written and read under
            // temp/server.
            Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", Path.Combine(mstrTemp, "server"));
            // Its path goes into ZertPath of mandant 101; mandant 102 gets an empty ZertPath and
            // ZertPin.
            File.WriteAllText(Path.Combine(mstrTemp, "firma.pfx"), "Zertifikat");
            string strDb = Path.Combine(mstrTemp, "Lohn.mdb");
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + strDb))
            {
                cnn.Open();
                using (SqliteCommand cmd = cnn.CreateCommand())
                {
                    // Schema from Lohn.sql plus seed data in one batch. Mandants 101 and 102
                    // differ in SteuerNr, which lets the log-file test tell their entries apart.
                    // Employee 1 of 101 starts with empty ElstamAn and ElstamAb, which the
                    // registration and rejection tests then fill or clear.
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lohn.sql")) +
                        "INSERT INTO LoFirmenAllgemein (MandNr, Name, Strasse, Ort, Email, SteuerNr, SteuerNrAlt, Bundesland, BundeslandFi, ZertPath, ZertPin, MonatAbgerechnet, AbrechnungsJahr) VALUES" +
                        " (101, 'Testfirma GmbH', 'Hauptstr. 1', '12345 Musterstadt', 'lohn@example.de', '12 345 67890', '', 6, 0, '" + Path.Combine(mstrTemp, "firma.pfx") + "', '4444', 11, 2026)," +
                        " (102, 'Zweitfirma', 'Nebenstr. 2', '12345 Musterstadt', 'lohn@example.de', '12 345 67891', '', 6, 0, '', '', 11, 2026);" +
                        "INSERT INTO LoPersVerarbDaten (MandNr, PersonalNr, Jahr, Monat, IdNr, Steuerklasse, ElstamAn, ElstamAb) VALUES (101, 1, 0, 0, '" + IDNR + "', 0, '', '');";
                    cmd.ExecuteNonQuery();
                }
            }
            // Must be set before OpenDatei and before any Sql call, which both use this path.
            OwnFunctions.GlobalParam.DataBasePfad = strDb;
            OwnFunctions.GlobalParam.ApplicationPath = mstrTemp;
            // Closes any open connection before opening the new database; Dispose closes it again
            // before the folder is deleted.
            new Open().CloseConnection();
            // Asserted so that a failed open stops the test here and not in a later query.
            Assert.True(new Open().OpenDatei("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDb + ";"));
            // Every ClsElstam in these tests gets this collection through DrCollectionSet.
            drCol.Init();
        }

        public void Dispose()
        {
            // Closing first lets the recursive delete below remove the database file.
            new Open().CloseConnection();
            OwnFunctions.GlobalParam.DataBasePfad = mstrDataBasePfad;
            OwnFunctions.GlobalParam.ApplicationPath = mstrApplicationPath;
            // Setting null removes the variable for later test classes.
            Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", null);
            Directory.Delete(mstrTemp, true);
        }

        [Fact]
        public void Anmeldung_Versand_SchreibtLoPersElstamVerarbDatenUndLoElstam()
        {
            string strTicket = Anmelden();

            // Anmelden already asserted that Elstam succeeded; this checks the format of the
            // ticket that was handed back.
            Assert.StartsWith("et", strTicket);
            DataSimple ds = Lies("SELECT * FROM LoPersElstam");
            Assert.Equal(1, ds.DataRecordCount());
            Assert.Equal(IDNR, ds.GetDataFieldValue("IdNr", 0));
            Assert.Equal(STNR_AG, ds.GetDataFieldValue("AgSteuerNr", 0));
            Assert.Equal(strTicket, ds.GetDataFieldValue("TransferTicket", 0));
            Assert.Equal("DUeAnmelden", ds.GetDataFieldValue("Datenart", 0));
            Assert.False(ds.GetDataFieldBoolValue("Verarbeitet", 0));
            // Filled from the registration's RefGueltigAb/ArbEintritt value 2026/12/01.
            Assert.Equal("2026/12/01", Lies("SELECT * FROM LoPersVerarbDaten").GetDataFieldValue("ElstamAn", 0));
            ds = Lies("SELECT * FROM LoElstam");
            Assert.Equal(1, ds.DataRecordCount());
            Assert.Equal(strTicket, ds.GetDataFieldValue("TransferTicket", 0));
            Assert.Equal(101, ds.GetDataFieldIntValue("MandNr", 0));
            Assert.False(ds.GetDataFieldBoolValue("Verarbeitet", 0));
        }

        [Fact]
        public void Datenabholung_HoltAenderungslisteUeberOtto_SchreibtElstamUndQuittiert()
        {
            // Two registrations give two open tickets; a single retrieval must close both.
            string strErstes = Anmelden();
            string strTicket = Anmelden();
            string strFehler = "";
            // Dienst 8 with art AnmeldeBestaetigungsListe, answered from the files the two sends
            // left on the server.
            ClsElstam elstam = Abholung("AnmeldeBestaetigungsListe", 8);
            using (JobsTests.Dialoge dialoge = new JobsTests.Dialoge(DialogResult.OK))
            {
                // Dialoge answers every dialog with OK and records its title, so exactly one
                // dialog may appear during processing.
                Assert.True(elstam.Elstam(ref strFehler));
                // only VerarbeiteAlleID's "Starte verarbeite ID"
                Assert.Single(dialoge.Titel);
            }

            DataSimple ds = Lies("SELECT * FROM LoPersElstam");
            // The confirmation fills the employee's ELSTAM values, code and message, and the ID of
            // the retrieval that brought them.
            Assert.True(ds.GetDataFieldBoolValue("ElstamWerte", 0));
            Assert.Equal(1, ds.GetDataFieldIntValue("Steuerklasse", 0));
            // The code and message text are stored together in AnCodeUndMessage.
            Assert.StartsWith("550000000 Anmeldung verarbeitet", ds.GetDataFieldValue("AnCodeUndMessage", 0));
            Assert.Equal(strTicket, ds.GetDataFieldValue("DatenAbholungId", 0));
            Assert.True(ds.GetDataFieldBoolValue("Verarbeitet", 0));
            // LoPersVerarbDaten keeps the class times 100
            Assert.Equal(100, Lies("SELECT * FROM LoPersVerarbDaten").GetDataFieldIntValue("Steuerklasse", 0));
            // each confirmed ticket closes its own request and its own LoElstamId row
            foreach (string strId in new[] { strErstes, strTicket })
            {
                // Builds its SQL by concatenation; the ticket comes from Anmelden and contains no
                // quotes in these tests.
                DataSimple elstamRow = Lies("SELECT * FROM LoElstam WHERE TransferTicket = '" + strId + "'");
                Assert.True(elstamRow.GetDataFieldBoolValue("Verarbeitet", 0));
                ds = Lies("SELECT * FROM LoElstamId WHERE DatenAbholungId = '" + strId + "'");
                Assert.Equal(1, ds.DataRecordCount());
                // Each LoElstamId row points back to its LoElstam row through ElstamUnId.
                Assert.Equal(elstamRow.GetDataFieldValue("UnId", 0), ds.GetDataFieldValue("ElstamUnId", 0));
                Assert.True(ds.GetDataFieldBoolValue("Verarbeitet", 0));
            }
            // the entry was confirmed: the mailbox has nothing new for it any more
            Assert.Contains(";abgeholt", File.ReadAllText(Path.Combine(mstrTemp, "server", "postfach.txt")));
        }

        [Fact]
        public void Datenabholung_OhneRueckgabedateiVonOtto_SchlaegtFehlUndLaesstDieAnfrageOffen()
        {
            string strTicket = Anmelden();
            // Directory.GetFiles throws if the folder is missing, so this relies on Anmelden
            // having created server/objekte; emptying it leaves the retrieval with no file to
            // read.
            foreach (string strObjekt in Directory.GetFiles(Path.Combine(mstrTemp, "server", "objekte")))
            {
                File.Delete(strObjekt);
            }
            string strFehler = "";
            using (new JobsTests.Dialoge(DialogResult.OK))
            {
                // The retrieval must report failure without marking the registration's request as
                // processed.
                Assert.False(Abholung("AnmeldeBestaetigungsListe", 8).Elstam(ref strFehler));
            }
            Assert.False(Lies("SELECT * FROM LoElstam WHERE TransferTicket = '" + strTicket + "'").GetDataFieldBoolValue("Verarbeitet", 0));
        }

        [Fact]
        public void Versandbestaetigung_Dienst10_SchliesstDieAnfrageDesTickets()
        {
            string strTicket = Anmelden();
            string strFehler = "";
            ClsElstam elstam = Abholung("VersandBestaetigung", 10);
            // Unlike Dienst 8, this confirmation names the ticket whose delivery it closes.
            elstam.ElsterDatenAbholungID = strTicket;
            using (new JobsTests.Dialoge(DialogResult.OK))
            {
                Assert.True(elstam.Elstam(ref strFehler), strFehler);
            }
            Assert.True(Lies("SELECT * FROM LoElstam WHERE TransferTicket = '" + strTicket + "'").GetDataFieldBoolValue("Verarbeitet", 0));
            // The mailbox line holds the ticket, the employer tax number, the kind twice and the
            // state abgeholt, each separated by a semicolon.
            Assert.Contains(";" + strTicket + ";" + STNR_AG + ";AenderungslisteDUe;AenderungslisteDUe;abgeholt", File.ReadAllText(Path.Combine(mstrTemp, "server", "postfach.txt")));
        }

        [Fact]
        public void Aenderungsliste_VerwerfenCodeAnDenArbeitgeber_VerwirftDieGanzeMeldung()
        {
            // a registration under ticket T1 as SchreibeInLoPersElstam leaves it, with its LoElstamId row
            Sql("UPDATE LoPersVerarbDaten SET ElstamAn = '2026/12/01';" +
                "INSERT INTO LoElstam (UnId, MandNr, DatenArt, AgSteuerNr, ErstelltDatenart, TransferTicket, DatenAbholungId, VerarbeitetAm, Verworfen) VALUES ('E1', 101, 'DUeAnmelden', '" + STNR_AG + "', '2026/12/01', 'T1', 'T1', '', '');" +
                "INSERT INTO LoElstamId (UnId, ElstamUnId, DatenAbholungId, SendungVerarbeitet, AgCodeUndMessage) VALUES ('I1', 'E1', 'T1', '', '');" +
                "INSERT INTO LoPersElstam (UnId, MandNr, PersonalNr, Name, IdNr, AgSteuerNr, Dienst, TransferTicket, Datenart, DatenAbholungId) VALUES ('P1', 101, 1, 'Muster, Max', '" + IDNR + "', '" + STNR_AG + "', 3, 'T1', 'DUeAnmelden', '');");
            // Built by hand here, with no send, because the answer XML is passed in directly.
            ClsElstam elstam = new ClsElstam();
            elstam.DrCollectionSet(drCol, 27f, 19f);
            elstam.InitDatenbankenAbholung();
            elstam.InitDatenbanken(101);

            // as ElstamDatenabholung reads a downloaded OTTO file ("aus OttoRm")
            elstam.GetÄnderungsListenInhalt("<Aenderungsliste art=\"ANMELDEBESTAETIGUNGSLISTE\" anforderungsticket=\"T1\">" +
                "<Arbeitgeber stnrAG=\"" + STNR_AG + "\"><AG-Verfahrenshinweis code=\"551000005\" message=\"Identifikationsnummer " + IDNR + " ungueltig\" type=\"ABLEHNUNG\"/>" +
                "<Arbeitnehmer idnr=\"" + IDNR + "\" refDatumAG=\"20261201\" beschaeftigungsbeginn=\"20261201\"></Arbeitnehmer></Arbeitgeber></Aenderungsliste>", "", "");

            Assert.Equal(0, Lies("SELECT * FROM LoPersElstam").DataRecordCount());
            Assert.Equal(0, Lies("SELECT * FROM LoElstamId").DataRecordCount());
            DataSimple ds = Lies("SELECT * FROM LoPersVerarbDaten");
            Assert.Equal("", ds.GetDataFieldValue("ElstamAn", 0));
            Assert.StartsWith("551000005", ds.GetDataFieldValue("Verworfen", 0));
            Assert.StartsWith("551000005 Identifikationsnummer " + IDNR, Lies("SELECT * FROM LoElstam").GetDataFieldValue("Verworfen", 0));
            Assert.StartsWith("Meldung verworfen: 551000005", elstam.ElstamHinweis);
        }

        [Fact]
        public void PostfachantwortAusLogDatei_EintraegeAndererArbeitgeber_ZeigtDieAnfrageMitMandantenNr()
        {
            // as ElstamDatenabholung's "aus Logdatei": ElstamSend logs each mailbox answer
            string strLog = Path.Combine(mstrTemp, "log.txt");
            // Two entries, one per mandant tax number; only the T2 entry's AgSteuerNr differs from
            // mandant 101's.
            File.WriteAllText(strLog, "Bereitstellungen im Postfach: 2\n<PostfachAnfrage anzahl=\"2\">\n" +
                "<Bereitstellung><Id>1</Id><ReferenzId>R1</ReferenzId><LieferTicket></LieferTicket><Anforderungsticket>T1</Anforderungsticket><AgSteuerNr>" + STNR_AG + "</AgSteuerNr><KmArt>AenderungslisteDUe</KmArt></Bereitstellung>\n" +
                "<Bereitstellung><Id>2</Id><ReferenzId>R2</ReferenzId><LieferTicket></LieferTicket><Anforderungsticket>T2</Anforderungsticket><AgSteuerNr>2312034567891</AgSteuerNr><KmArt>AenderungslisteDUe</KmArt></Bereitstellung>\n" +
                "</PostfachAnfrage>\n");
            ClsElstam elstam = new ClsElstam();
            // Mandant 101 is the current one, so its own entry T1 must not be listed.
            elstam.InitDatenbanken(101);
            elstam.LeseDatenAusLogDatei(strLog);

            ListBox lb = new ListBox();
            Assert.True(elstam.PostfachAntwortAndereMandanten(lb));
            // The single item maps T2's tax number to mandant 102, whose SteuerNr row was seeded
            // in the constructor.
            Assert.Equal(new object[] { "Mandant: 102 2312034567891 Ticket:T2" }, lb.Items.Cast<object>().ToArray());
        }

        [Fact]
        public void BenutzerVerw_ModAdminRecht_LiefertDasGespeicherteRechtDesMenuepunkts()
        {
            // Both rows share BenutzerNr 7 under different user names, so the lookup goes by
            // number and menu point.
            Sql("INSERT INTO LoAdminUser (Benutzer, BenutzerNr, MenuePunkt, Recht) VALUES ('Chef', 7, 'L.10', 15), ('Chef2', 7, 'L.5.3.1', 5);");
            BenutzerVerw benutzer = new BenutzerVerw();
            Assert.Equal(15, benutzer.ModAdminRecht(7, 101, "L.10", "LOHN"));
            Assert.Equal(5, benutzer.ModAdminRecht(7, 101, "L.5.3.1", "LOHN"));
            // A user number with no rows gives 0.
            Assert.Equal(0, benutzer.ModAdminRecht(8, 101, "L.10", "LOHN"));
        }

        /// <summary>
        /// Registration of employee 1 as ElstamAnAbmeldung.Elstam sends it (Dienst 3); returns the ticket.
        /// </summary>
        internal string Anmelden()
        {
            // The in-memory data part that ClsElstam reads per employee, with the columns it
            // expects, filled with one row.
            DataSimple rs = new DataSimple();
            rs.DataTableCreateIntField("MandNr");
            rs.DataTableCreateIntField("PersonalNr");
            rs.DataTableCreateStringField("Name");
            rs.DataTableCreateStringField("IDNR");
            rs.DataTableCreateIntField("Dienst");
            rs.DataTableCreateStringField("GeburtsDatum");
            rs.DataTableCreateStringField("ArbEintritt");
            rs.DataTableCreateStringField("ArbAustritt");
            rs.DataTableCreateStringField("RefGueltigAb");
            rs.DataTableCreateBoolField("HauptArbgeber");
            rs.DataViewSetFromTable();
            int c = 0;
            // Appends a row and returns its index in c, which the setters below use.
            rs.DataViewAddNewRow(ref c);
            rs.SetDataViewFieldIntValue("MandNr", c, 101);
            rs.SetDataViewFieldIntValue("PersonalNr", c, 1);
            rs.SetDataViewFieldValue("Name", c, "Muster, Max");
            rs.SetDataViewFieldValue("IDNR", c, IDNR);
            rs.SetDataViewFieldIntValue("Dienst", c, 3);
            rs.SetDataViewFieldValue("GeburtsDatum", c, "1980/01/01");
            rs.SetDataViewFieldValue("ArbEintritt", c, "2026/12/01");
            rs.SetDataViewFieldValue("ArbAustritt", c, "");
            rs.SetDataViewFieldValue("RefGueltigAb", c, "2026/12/01");
            rs.SetDataViewFieldBoolValue("HauptArbgeber", c, true);

            string strMsg = "";
            ClsElstam elstam = new ClsElstam();
            elstam.DrCollectionSet(drCol, 27f, 19f);
            // Test mode with MockSystem off, so the send goes through the server folder under
            // ELSTER_SERVER_DIR; Plausi off skips the plausibility check.
            elstam.Test = true;
            elstam.InitDatenbanken(101);
            elstam.InitDatenbankenAbholung();
            elstam.verfahren = "ElsterLohn2";
            elstam.Datenart = "DUeAnmelden";
            elstam.Dienst = 3;
            elstam.MockSystem = false;
            elstam.Plausi = false;
            elstam.RsDatenteilSet = rs;
            // Dialoge answers with OK; asserting no titles means a successful send must not show
            // any dialog.
            using (JobsTests.Dialoge dialoge = new JobsTests.Dialoge(DialogResult.OK))
            {
                Assert.True(elstam.Elstam(ref strMsg), strMsg);
                Assert.Empty(dialoge.Titel);
            }
            // Callers use this ticket to find the rows written for this send.
            return elstam.TransferTicket;
        }

        /// <summary>
        /// A retrieval as ElstamDatenabholung.ElsterDatenabholung sets it up for Dienst 8 to 10.
        /// </summary>
        private ClsElstam Abholung(string strArt, int intDienst)
        {
            // Here InitDatenbankenAbholung is called before Test is set and before
            // InitDatenbanken, unlike in Anmelden.
            ClsElstam elstam = new ClsElstam();
            elstam.DrCollectionSet(drCol, 27f, 19f);
            elstam.InitDatenbankenAbholung();
            elstam.Test = true;
            elstam.InitDatenbanken(101);
            elstam.verfahren = "ElsterDatenabholung";
            elstam.Datenart = "ElsterLohn2Daten";
            elstam.Plausi = false;
            elstam.MockSystem = false;
            // Left empty. The Dienst 10 test fills ElsterDatenAbholungID with the ticket to close
            // instead.
            elstam.DatenAbholungTransferTicket = "";
            elstam.ElsterDatenAbholungsArt = strArt;
            elstam.Dienst = intDienst;
            return elstam;
        }

        internal static void Sql(string strSql)
        {
            // A separate SQLite connection on the current database path, opened and closed per
            // call, so several statements can run as one batch.
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + OwnFunctions.GlobalParam.DataBasePfad))
            {
                cnn.Open();
                using (SqliteCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = strSql;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        internal static DataSimple Lies(string strSql)
        {
            DataSimple ds = new DataSimple();
            // Reads the rows through DataSimple over the connection opened in the constructor, so
            // tests see what ClsElstam wrote.
            ds.Open(strSql, "", false, false, "");
            return ds;
        }
    }
}
