/*
 * Runs EricErstell.Eric() in three scenarios. The first is an employee registration that is
 * checked, then sent, then fetched back through the mailbox, downloaded by OTTO and confirmed. The
 * second is a registration whose certificate file is missing, and the third is a registration with
 * malformed numbers that must fail before anything is sent. xUnit builds one instance per test, so
 * each test gets its own temporary folder from the constructor, and Dispose deletes that folder.
 * Erstelle fills an EricErstell with fixed settings around a payload that Datenteil, Anmeldung or
 * Postfach builds as an XML string.
 */
using System;
using System.IO;
using Layer;
using LorleLor;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// ERiC-Aufrufe über EricErstell.Eric(), wie ClsElstam sie macht, gegen die Stand-ins in
    /// stubs/eric und stubs/otto. EricErstell hält seine Einstellungen statisch, daher eine Collection.
    /// </summary>
    [Collection("ERiC")]
    public class EricTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance works in a
        /// fresh folder that no other instance shares.
        /// </summary>
        private readonly string strOrdner = Path.Combine(Path.GetTempPath(), "eric-" + Guid.NewGuid().ToString("N"));
        private readonly string strZertifikat;

        public EricTests()
        {
            Directory.CreateDirectory(strOrdner);
            // The variable belongs to the whole process and points the server side into this
            // test's folder. Dispose sets it back to null, which removes it.
            // UngueltigerDatensatz... relies on this location when it checks that server/eingang
            // was never created.
            Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", Path.Combine(strOrdner, "server"));
            strZertifikat = Path.Combine(strOrdner, "firma.pfx");
            // The content is plain text. The tests only vary whether the file exists:
            // FehlendesZertifikat... points to a path that was never written.
            File.WriteAllText(strZertifikat, "Zertifikat");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ELSTER_SERVER_DIR", null);
            Directory.Delete(strOrdner, true);
        }

        /// <summary>
        /// Wraps a payload in a DatenTeil with a fixed header: ticket 1 and receiver CS. Anmeldung
        /// and Postfach both build on it.
        /// </summary>
        private static string Datenteil(string strNutzdaten)
        {
            return "<DatenTeil><Nutzdatenblock><NutzdatenHeader version=\"11\"><NutzdatenTicket>1</NutzdatenTicket>"
                + "<Empfaenger id=\"L\">CS</Empfaenger></NutzdatenHeader><Nutzdaten>" + strNutzdaten
                + "</Nutzdaten></Nutzdatenblock></DatenTeil>";
        }

        /// <summary>
        /// Two employees at one employer tax number, with the second marked as main employer. The
        /// tests pass valid, duplicate or malformed numbers through these three strings.
        /// </summary>
        private static string Anmeldung(string strStnrAG, string strIdnr1, string strIdnr2)
        {
            return Datenteil("<ArbeitnehmerAnmeldenRequest xmlns=\"http://finkonsens.de/lavendel/datenuebermittler/arbeitnehmeranmeldenrequest/v2\" stnrAG=\"" + strStnrAG + "\">"
                + "<ArbeitnehmerAn idnr=\"" + strIdnr1 + "\" refDatumAG=\"20261201\" beschaeftigungsbeginn=\"20261201\" istHauptarbeitgeber=\"false\" gebdat=\"19800101\" />"
                + "<ArbeitnehmerAn idnr=\"" + strIdnr2 + "\" refDatumAG=\"20261201\" beschaeftigungsbeginn=\"20261201\" istHauptarbeitgeber=\"true\" gebdat=\"19800101\" />"
                + "</ArbeitnehmerAnmeldenRequest>");
        }

        /// <summary>
        /// Every call shares the same certificate, PIN, test marker and data supplier. Only data
        /// type, version, procedure, send flag and payload change. The first test passes 2 for the
        /// check and 4 for the send.
        /// </summary>
        private EricErstell Erstelle(string strDatenart, string strVersion, string strVerfahren, uint uSendFlag, string strDatenteil)
        {
            EricErstell ericErstell = new EricErstell();
            ericErstell.HomeDir = strOrdner + "\\plugins2";
            ericErstell.LogDir = strOrdner;
            ericErstell.ZertifikatPfad = strZertifikat;
            ericErstell.ZertifikatPin = "123456";
            ericErstell.Verfahren = strVerfahren;
            ericErstell.Datenart = strDatenart;
            ericErstell.DatenartVersion = strVersion;
            ericErstell.Vorgang = "send-Auth";
            ericErstell.TestMerker = "700000001";
            ericErstell.DatenLieferant = "Firma;Strasse;1;12345;Ort;;";
            ericErstell.SendFlag = uSendFlag;
            ericErstell.PdfDatei = "";
            ericErstell.DatensatzDatei = strDatenteil;
            return ericErstell;
        }

        private static string Postfach(string strInhalt)
        {
            return Datenteil("<Datenabholung xmlns=\"http://finkonsens.de/elster/elsterdatenabholung/v3\" version = \"31\">" + strInhalt + "</Datenabholung>");
        }

        [Fact]
        public void AnmeldungWirdGesendetUndDieAenderungslisteKommtUeberDasPostfach()
        {
            // Plausiprüfung, dann Versand: das Ticket der Serverantwort ist das Anforderungsticket
            // des neuen Postfacheintrags, OTTO lädt dessen Änderungsliste.
            Assert.Equal(0, Erstelle("DUeAnmelden", "DUeAnmelden_3", "ElsterLohn2", 2, Anmeldung("5192070000028", "04456278312", "04456278313")).Eric());
            EricErstell ericErstell = Erstelle("DUeAnmelden", "DUeAnmelden_3", "ElsterLohn2", 4, Anmeldung("5192070000028", "04456278312", "04456278313"));
            Assert.Equal(0, ericErstell.Eric());
            // The ticket taken from the send reply is what the later mailbox reply must quote as
            // Anforderungsticket.
            string strTicket = clsElstamFunc.ModGetTransferTicket(ericErstell.ElsterServerantwort);
            Assert.StartsWith("et", strTicket);

            ericErstell = Erstelle("PostfachAnfrage", "PostfachAnfrage_31", "ElsterDatenabholung", 4,
                Postfach("<PostfachAnfrage einschraenkung = \"neue\" max = \"1000\"><DatenartBereitstellung name = \"AenderungslisteDUe\"/></PostfachAnfrage>"));
            Assert.Equal(0, ericErstell.Eric());
            string strAntwort = ericErstell.ElsterServerantwort;
            // Ties the new mailbox entry to both the ticket and the employer tax number from the
            // registration.
            Assert.Contains("<Anforderungsticket>" + strTicket + "</Anforderungsticket><AgSteuerNr>5192070000028</AgSteuerNr>", strAntwort);
            string strReferenzId = Zwischen(strAntwort, "<ReferenzId>", "</ReferenzId>");

            // OTTO's settings are all assigned before StarteOtto and reuse the test folder for
            // both log and download.
            csOtto.LogPath = strOrdner;
            csOtto.ZertPath = strZertifikat;
            csOtto.ZertPin = "123456";
            csOtto.UnId = strReferenzId;
            csOtto.DownloadPath = strOrdner;
            csOtto.StarteOtto();
            string strListe = File.ReadAllText(strOrdner + "\\" + strReferenzId + ".txt");
            Assert.Contains("<Arbeitnehmer idnr=\"04456278312\"", strListe);
            Assert.Contains("steuerklasse=\"6\"", strListe);
            Assert.Contains("code=\"551000005\"", strListe);

            // Bestätigung: quittiert, danach ist der Eintrag nicht mehr unter den neuen.
            ericErstell = Erstelle("PostfachBestaetigung", "PostfachBestaetigung_31", "ElsterDatenabholung", 4,
                Postfach("<PostfachBestaetigung><Bereitstellungen><Bereitstellung  id = \"" + Zwischen(strAntwort, "<Id>", "</Id>") + "\"/></Bereitstellungen></PostfachBestaetigung>"));
            // The confirmation names the entry by its <Id> from the first mailbox reply, not by
            // the reference ID.
            Assert.Equal(0, ericErstell.Eric());
            // The transfer return code of the confirmation reply must be 0.
            Assert.Equal(0, clsElstamFunc.ModGetRcFromTransfer2(ericErstell.ElsterServerantwort));
            ericErstell = Erstelle("PostfachAnfrage", "PostfachAnfrage_31", "ElsterDatenabholung", 4,
                Postfach("<PostfachAnfrage einschraenkung = \"neue\" max = \"1000\"><DatenartBereitstellung name = \"AenderungslisteDUe\"/></PostfachAnfrage>"));
            Assert.Equal(0, ericErstell.Eric());
            // The same "neue" query is sent again, and after the confirmation the reference ID
            // must be gone from the reply.
            Assert.DoesNotContain(strReferenzId, ericErstell.ElsterServerantwort);
        }

        [Fact]
        public void FehlendesZertifikatEndetMitFehlerDerZertifikatsfunktion()
        {
            // The path is replaced after Erstelle, so everything except the certificate matches a
            // valid send.
            EricErstell ericErstell = Erstelle("DUeAnmelden", "DUeAnmelden_3", "ElsterLohn2", 4, Anmeldung("5192070000028", "04456278312", "04456278312"));
            ericErstell.ZertifikatPfad = Path.Combine(strOrdner, "fehlt.pfx");
            // Both failure tests expect 4 from Eric, while the successful calls expect 0. The
            // error text must name the certificate function and its code.
            Assert.Equal(4, ericErstell.Eric());
            Assert.Contains("EricGetHandleToCertificate", ericErstell.FehlerText);
            Assert.Contains("610201105", ericErstell.FehlerText);
        }

        [Fact]
        public void UngueltigerDatensatzWirdVorDemVersandAbgewiesen()
        {
            // A 6-digit tax number and a 10-digit ID are passed, and the error text must quote
            // both offending attributes.
            EricErstell ericErstell = Erstelle("DUeAnmelden", "DUeAnmelden_3", "ElsterLohn2", 4, Anmeldung("519207", "0445627831", "04456278312"));
            Assert.Equal(4, ericErstell.Eric());
            Assert.Contains("stnrAG=\"519207\"", ericErstell.FehlerText);
            Assert.Contains("idnr=\"0445627831\"", ericErstell.FehlerText);
            Assert.Contains("<TransferHeader", ericErstell.ElsterRueckgabeXml);
            // No server/eingang folder means nothing reached the server side.
            Assert.False(Directory.Exists(Path.Combine(strOrdner, "server", "eingang")));
        }

        /// <summary>
        /// Returns the text between the first strAnfang and the next strEnde after it. For example,
        /// "&lt;Id&gt;7&lt;/Id&gt;" with "&lt;Id&gt;" gives intAb = 0 + 4 = 4, "&lt;/Id&gt;" is
        /// found at 5, and Substring(4, 1) is "7".
        /// </summary>
        private static string Zwischen(string strText, string strAnfang, string strEnde)
        {
            int intAb = strText.IndexOf(strAnfang) + strAnfang.Length;
            return strText.Substring(intAb, strText.IndexOf(strEnde, intAb) - intAb);
        }
    }
}
