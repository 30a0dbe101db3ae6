/*
 * Runs a wage tax certificate batch from start to finish. ClsElstam sends two employees' data, and
 * the ticket from the reply is stored on the client and on both certificate rows. ElsterLstbProt
 * then fetches the protocol, deletes the rejected employee's certificate, stamps the accepted
 * employee's LstBeschDatum and clears the client's ticket. LayerTests supplies the database and is
 * disposed afterwards. The class runs in the Datenbank collection because the program's connection
 * is shared.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Layer;
using ReportProgram;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// LSTBPROT: the protocol of an LStB batch through ClsElstam and the ERiC/OTTO stand-ins,
    /// as ElsterLstbProt asks for it and acts on it.
    /// </summary>
    [Collection("Datenbank")]
    public class LstbTests : IDisposable
    {
        /// <summary>
        /// Constructing LayerTests prepares the database with client 101 and employee 1; this class
        /// only adds rows to it.
        /// </summary>
        private readonly LayerTests mLayer = new LayerTests();

        public void Dispose()
        {
            mLayer.Dispose();
        }

        [Fact]
        public void Protokollanforderung_TeilweiseVerarbeitet_EntferntAbgewieseneUndSetztDasDatum()
        {
            // LayerTests' client 101 has employee 1; employee 2 joins the batch
            Assert.True(new DataSimple().SQL_Command("INSERT INTO LoPersVerarbDaten (MandNr, PersonalNr, Jahr, Monat, LstBeschDatum) VALUES (101, 2, 0, 0, '');", false));
            // The batch goes out as ClsElstam sends Datenart LStB; employee 2's IdNr fails the check digit.
            string strFehler = "";
            // The settings come before Elstam(): the print collection with its two sizes, the data
            // kind, InitDatenbanken for client 101, then the procedure. MockSystem and Plausi are
            // switched off, so Elstam() takes the sending path.
            ClsElstam elstam = new ClsElstam();
            elstam.DrCollectionSet(new DruckCollection(), 27f, 19f);
            elstam.Datenart = "LStB";
            elstam.InitDatenbanken(101);
            elstam.verfahren = "ElsterLohn";
            elstam.MockSystem = false;
            elstam.Plausi = false;
            // The data part holds one block per employee. Block sets both NutzdatenTicket and
            // OrdnungsMerkmal to the personnel number, so the protocol error for block 2 points
            // back to employee 2.
            elstam.LstbDatenteil = "<DatenTeil>" + Block(1, "04456278312") + Block(2, "04456278313") + "</DatenTeil>";
            elstam.Elstam(ref strFehler);
            // Elstam() keeps no ticket for LStB; ERiC's answer carries it
            string strTicket = clsElstamFunc.ModGetTransferTicket(elstam.EricRueckgabeXml);
            // The ticket starts with "et". It is written back through AktualisiereTransferTicker
            // and onto both certificate rows so the protocol request can find them.
            Assert.StartsWith("et", strTicket);
            elstam.AktualisiereTransferTicker(strTicket);
            // One certificate per employee, both with the same ticket but different end dates; the
            // accepted one's end date must later appear in LstBeschDatum.
            Assert.True(new DataSimple().SQL_Command("INSERT INTO LoLstBescheinigung (UnId, MandNr, PersonalNr, Jahr, TransferTicket, EndeDatum) VALUES" +
                " ('L1', 101, 1, 2025, '" + strTicket + "', '2025/12/31'), ('L2', 101, 2, 2025, '" + strTicket + "', '2025/06/30');", false));

            using (ElsterLstbProt frm = new ElsterLstbProt())
            using (JobsTests.Dialoge dlg = new JobsTests.Dialoge(DialogResult.OK))
            {
                frm.MandNr = 101;
                // The private steps are called in the form's own order: OpenCls first sets up its
                // ClsElstam, then GetEricProtokoll fetches and processes the protocol.
                DiensteTests.Aufruf(frm, "OpenCls");
                DiensteTests.Aufruf(frm, "GetEricProtokoll");
                // VerarbeiteID's untitled "Starte verarbeite ID", then the RC 1 notice
                Assert.Equal(new[] { "", "Unvollständige Übertragung" }, dlg.Titel);

                // The private clsElstam field is read by reflection to check return code 1 and the
                // error element that names block 2.
                ClsElstam clsElstam = (ClsElstam)typeof(ElsterLstbProt).GetField("clsElstam", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                Assert.Equal(1, clsElstam.LstProtRc);
                Assert.Contains("<NdSFehler ordnungsMerkmal=\"2\"", clsElstam.ElstamProtXml);
            }

            // Only employee 1's certificate is left. Employee 1's LstBeschDatum is its end date,
            // employee 2's stays empty, and the client's TransferTicket is cleared.
            DataSimple ds = LayerTests.Lies("SELECT * FROM LoLstBescheinigung");
            Assert.Equal(1, ds.DataRecordCount());
            Assert.Equal(1, ds.GetDataFieldIntValue("PersonalNr", 0));
            ds = LayerTests.Lies("SELECT * FROM LoPersVerarbDaten ORDER BY PersonalNr");
            Assert.Equal("2025/12/31", ds.GetDataFieldValue("LstBeschDatum", 0));
            Assert.Equal("", ds.GetDataFieldValue("LstBeschDatum", 1));
            Assert.Equal("", LayerTests.Lies("SELECT TransferTicket FROM LoFirmenAllgemein WHERE MandNr = 101").GetDataFieldValue("TransferTicket", 0));
            // the protocol was confirmed in the mailbox
            Assert.Contains(";LStB;Protokoll;abgeholt", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("ELSTER_SERVER_DIR"), "postfach.txt")));
        }

        private static string Block(int intPersNr, string strIdNr)
        {
            return "<Nutzdatenblock><NutzdatenHeader version=\"11\"><NutzdatenTicket>" + intPersNr + "</NutzdatenTicket></NutzdatenHeader>" +
                "<Nutzdaten><Lohnsteuerbescheinigung><OrdnungsMerkmal>" + intPersNr + "</OrdnungsMerkmal><IdNr>" + strIdNr + "</IdNr></Lohnsteuerbescheinigung></Nutzdaten></Nutzdatenblock>";
        }
    }
}
