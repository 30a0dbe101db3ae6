/*
 * Drives the ELSTAM registration, deregistration, re-registration and list-request dialogs by
 * calling their private methods through reflection, without showing the forms. It then checks what
 * ends up in the database and in the directory named by ELSTER_SERVER_DIR. Each test seeds rows
 * with LayerTests.Sql and calls OpenCls before any other dialog method. JobsTests.Dialoge answers
 * every modal dialog so that no call waits for a user. Eingang reads back the XML received under a
 * ticket, so the content that was sent can be asserted.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Layer;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// Abmeldung, Ummeldung and Monats-/Bruttoliste through their dialogs' own
    /// methods (the forms created, not shown) against the ERiC/OTTO stand-ins, on LayerTests' setup.
    /// </summary>
    [Collection("Datenbank")]
    public class DiensteTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so each test gets its own LayerTests
        /// and Dispose releases it after that test.
        /// </summary>
        private readonly LayerTests mLayer = new LayerTests();

        public void Dispose()
        {
            mLayer.Dispose();
        }

        [Fact]
        public void Anmeldung_NeuerMandantOhneAbgerechnetenMonat_WirdGesendetUndDasProtokollNachDerVorschauGedruckt()
        {
            // Zeroing MonatAbgerechnet and AbrechnungsJahr and clearing ElstamErstAnmeldung makes
            // the client look as if no month has been settled. The last UPDATE has no WHERE, so it
            // changes every LoPersVerarbDaten row that exists.
            LayerTests.Sql("UPDATE LoFirmenAllgemein SET MonatAbgerechnet = 0, AbrechnungsJahr = 0, ElstamErstAnmeldung = '';" +
                "INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Name, Vorname, GeburtsDatum, ArbEintritt, ArbAustritt) VALUES (101, 1, 'Muster', 'Max', '1980/01/01', '2026/12/01', '');" +
                "UPDATE LoPersVerarbDaten SET Steuerklasse = 100, AbrechnungsArt = 1;");
            // A unique temp file per run, so the printer output can be read back and then removed
            // in finally.
            string strDruck = Path.Combine(Path.GetTempPath(), "druck-" + Guid.NewGuid().ToString("N") + ".ps");
            try
            {
                // Dienst 3 takes the registration path, which matches the Datenart DUeAnmelden
                // asserted below. The form is disposed but never shown.
                using (ElstamAnAbmeldung frm = new ElstamAnAbmeldung { MandNr = 101, Dienst = 3 })
                {
                    // Every test here calls OpenCls first, before the send or provide handlers,
                    // for client 101.
                    Aufruf(frm, "OpenCls");
                    // the print after the preview goes into strDruck
                    PrintDocument dokument = (PrintDocument)typeof(ElstamAnAbmeldung).GetField("printDocument1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                    // The redirect only happens for print runs that start while no form named
                    // DruckVorschau is open. Rendering inside the preview leaves the printer
                    // settings untouched.
                    dokument.BeginPrint += (s, e) =>
                    {
                        if (Application.OpenForms["DruckVorschau"] != null) return;
                        // PrintToFile together with PrintFileName sends the printer output to that
                        // file instead of a device, so its pages can be counted.
                        dokument.PrinterSettings.PrintToFile = true;
                        dokument.PrinterSettings.PrintFileName = strDruck;
                    };
                    // the preview's "Drucken", then "OK" for the page range and every other question
                    using (JobsTests.Dialoge dialoge = new JobsTests.Dialoge(DialogResult.OK, "Drucken", "OK"))
                    {
                        // The handler is invoked with a null sender and empty EventArgs. The timer
                        // in Dialoge keeps ticking while this call sits inside modal message
                        // loops, so every dialog gets answered.
                        Aufruf(frm, "BtVersenden_Click", null, EventArgs.Empty);
                        // The preview's title in the list shows that the preview opened before the
                        // print.
                        Assert.Contains("DruckVorschau", dialoge.Titel);
                    }
                }
                // Row 0 is the single employee's registration, and its TransferTicket names the
                // XML file to inspect.
                DataSimple ds = LayerTests.Lies("SELECT * FROM LoPersElstam");
                Assert.Equal("DUeAnmelden", ds.GetDataFieldValue("Datenart", 0));
                Assert.Contains("istHauptarbeitgeber=\"true\"", Eingang(ds.GetDataFieldValue("TransferTicket", 0)));
                // the protocol's few lines reach the printer, on one page
                Assert.Single(Regex.Matches(File.ReadAllText(strDruck), "^%%Page:", RegexOptions.Multiline));
            }
            finally
            {
                // This runs even when an assertion fails. File.Delete does nothing if the print
                // never created the file.
                File.Delete(strDruck);
            }
        }

        [Fact]
        public void Anmeldung_DruckerauswahlAbgebrochen_WirdNichtGesendet()
        {
            // Same employee and tax data as the first test, but without resetting
            // LoFirmenAllgemein.
            LayerTests.Sql("INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Name, Vorname, GeburtsDatum, ArbEintritt, ArbAustritt) VALUES (101, 1, 'Muster', 'Max', '1980/01/01', '2026/12/01', '');" +
                "UPDATE LoPersVerarbDaten SET Steuerklasse = 100, AbrechnungsArt = 1;");
            // Cancel answers every dialog, including the printer selection, so the send has to
            // stop.
            using (ElstamAnAbmeldung frm = new ElstamAnAbmeldung { MandNr = 101, Dienst = 3 })
            using (new JobsTests.Dialoge(DialogResult.Cancel))
            {
                Aufruf(frm, "OpenCls");
                Aufruf(frm, "BtVersenden_Click", null, EventArgs.Empty);
            }
            // No LoPersElstam row means nothing was stored for the cancelled send.
            Assert.Equal(0, LayerTests.Lies("SELECT * FROM LoPersElstam").DataRecordCount());
        }

        [Fact]
        public void Anmeldung_AbgehakterMitarbeiter_WirdNichtGemeldet()
        {
            // Two employees enter on the same day. Employee 2 also gets an explicit
            // LoPersVerarbDaten row for Jahr 0, Monat 0 with an IdNr. The final UPDATE then sets
            // tax class and settlement type on every row.
            LayerTests.Sql("INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Name, Vorname, GeburtsDatum, ArbEintritt, ArbAustritt) VALUES (101, 1, 'Muster', 'Max', '1980/01/01', '2026/12/01', ''), (101, 2, 'Beispiel', 'Erika', '1985/05/05', '2026/12/01', '');" +
                "INSERT INTO LoPersVerarbDaten (MandNr, PersonalNr, Jahr, Monat, IdNr, Steuerklasse, ElstamAn, ElstamAb) VALUES (101, 2, 0, 0, '03456278311', 0, '', '');" +
                "UPDATE LoPersVerarbDaten SET Steuerklasse = 100, AbrechnungsArt = 1;");
            using (ElstamAnAbmeldung frm = new ElstamAnAbmeldung { MandNr = 101, Dienst = 3 })
            using (new JobsTests.Dialoge(DialogResult.OK))
            {
                Aufruf(frm, "OpenCls");
                // The second argument true also searches nested controls, and the first match is
                // taken.
                CheckedListBox liste = (CheckedListBox)frm.Controls.Find("CheckedListBox1", true)[0];
                // Both employees start checked. Unchecking index 1 leaves only PersonalNr 1, as
                // the row assertions confirm.
                Assert.Equal(2, liste.CheckedItems.Count);
                liste.SetItemChecked(1, false);
                // Elstam is called directly with false rather than through the button handler, and
                // its bool result must be true.
                Assert.True((bool)Aufruf(frm, "Elstam", false));
            }
            DataSimple ds = LayerTests.Lies("SELECT * FROM LoPersElstam");
            Assert.Equal(1, ds.DataRecordCount());
            Assert.Equal(1, ds.GetDataFieldIntValue("PersonalNr", 0));
            // The unchecked employee's IdNr must not appear anywhere in the received XML.
            Assert.DoesNotContain("03456278311", Eingang(ds.GetDataFieldValue("TransferTicket", 0)));
        }

        [Fact]
        public void Abmeldung_Dienst4_MeldetDenAusgetretenenAbUndSchreibtElstamAb()
        {
            // The exit on 2026/12/10 follows the entry on 2026/12/01. Anmelden sends the
            // registration first, because the deregistration rewrites that registration's row.
            LayerTests.Sql("INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Name, Vorname, GeburtsDatum, ArbEintritt, ArbAustritt) VALUES (101, 1, 'Muster', 'Max', '1980/01/01', '2026/12/01', '2026/12/10');" +
                "UPDATE LoPersVerarbDaten SET Steuerklasse = 100, AbrechnungsArt = 1;");
            mLayer.Anmelden();
            // Dienst 4 is the deregistration service, matching the Datenart DUeAbmelden asserted
            // below.
            using (ElstamAnAbmeldung frm = new ElstamAnAbmeldung { MandNr = 101, Dienst = 4 })
            using (JobsTests.Dialoge dialoge = new JobsTests.Dialoge(DialogResult.OK))
            {
                Aufruf(frm, "OpenCls");
                Assert.True((bool)Aufruf(frm, "Elstam", false));
                // An empty title list means no message box appeared during the send.
                Assert.Empty(dialoge.Titel);
            }

            // the registration's row now holds the deregistration
            DataSimple ds = LayerTests.Lies("SELECT * FROM LoPersElstam");
            Assert.Equal(1, ds.DataRecordCount());
            Assert.Equal(4, ds.GetDataFieldIntValue("Dienst", 0));
            Assert.Equal("DUeAbmelden", ds.GetDataFieldValue("Datenart", 0));
            Assert.Equal("2026/12/10", ds.GetDataFieldValue("ArbAustritt", 0));
            // RefGueltigAb keeps the registration's entry date, which the XML below carries as
            // refDatumAG.
            Assert.Equal("2026/12/01", ds.GetDataFieldValue("RefGueltigAb", 0));
            string strTicket = ds.GetDataFieldValue("TransferTicket", 0);
            Assert.Equal("2026/12/10", LayerTests.Lies("SELECT * FROM LoPersVerarbDaten").GetDataFieldValue("ElstamAb", 0));
            // The same ticket appears in exactly one LoElstam row of Datenart DUeAbmelden.
            Assert.Equal(1, LayerTests.Lies("SELECT * FROM LoElstam WHERE DatenArt = 'DUeAbmelden' AND TransferTicket = '" + strTicket + "'").DataRecordCount());
            // The XML writes dates as yyyyMMdd while the database stores yyyy/MM/dd: 2026/12/10
            // becomes abmeldeDatum 20261210, and the entry 2026/12/01 becomes refDatumAG 20261201.
            Assert.Contains("<ArbeitnehmerAb abmeldeDatum=\"20261210\" refDatumAG=\"20261201\" gebdat=\"19800101\" idnr=\"" + LayerTests.IDNR + "\" />", Eingang(strTicket));
        }

        [Fact]
        public void Ummeldung_Art0_StelltZumNaechstenAbrechnungsmonatBereitUndSchreibtElstamAn()
        {
            // An entry on 2020/03/15 lies years before the reference date, so the entry date does
            // not decide it.
            LayerTests.Sql("INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Name, Vorname, GeburtsDatum, ArbEintritt, ArbAustritt) VALUES (101, 1, 'Muster', 'Max', '1980/01/01', '2020/03/15', '');" +
                "UPDATE LoPersVerarbDaten SET Steuerklasse = 100, AbrechnungsArt = 1;");
            // Dienst 2 with ElstamUmmeldungArt 0 selects the re-registration to the next
            // settlement month.
            using (ElstamAnAbmeldung frm = new ElstamAnAbmeldung { MandNr = 101, Dienst = 2, ElstamUmmeldungArt = 0 })
            using (JobsTests.Dialoge dialoge = new JobsTests.Dialoge(DialogResult.OK))
            {
                Aufruf(frm, "OpenCls");
                // The provide step runs before Elstam, in the order the dialog's buttons are used.
                Aufruf(frm, "BtBereitstellen_Click", null, EventArgs.Empty);
                Assert.True((bool)Aufruf(frm, "Elstam", false));
                Assert.Empty(dialoge.Titel);
            }

            // reference date: the day after the last settled month (11/2026), later than the entry
            DataSimple ds = LayerTests.Lies("SELECT * FROM LoPersElstam");
            Assert.Equal(1, ds.DataRecordCount());
            Assert.Equal(2, ds.GetDataFieldIntValue("Dienst", 0));
            Assert.Equal("DUeUmmelden", ds.GetDataFieldValue("Datenart", 0));
            Assert.Equal("2026/12/01", ds.GetDataFieldValue("RefGueltigAb", 0));
            Assert.Equal("2026/12/01", LayerTests.Lies("SELECT * FROM LoPersVerarbDaten").GetDataFieldValue("ElstamAn", 0));
            string strEingang = Eingang(ds.GetDataFieldValue("TransferTicket", 0));
            // The header's refDatumAG is that same 2026/12/01, written as 20261201 next to the
            // employer's tax number.
            Assert.Contains("refDatumAG=\"20261201\" stnrAG=\"" + LayerTests.STNR_AG + "\">", strEingang);
            // The double space before idnr is part of the expected text, so the assertion only
            // matches the XML exactly as it is produced.
            Assert.Contains("<ArbeitnehmerUm gebdat=\"19800101\"  idnr=\"" + LayerTests.IDNR + "\" />", strEingang);
        }

        [Fact]
        public void Ummeldung_OhneRecht15_GibtDiePruefungNachDemBereitstellenNichtFrei()
        {
            // Deleting every LoAdminUser row leaves no user with any right, so right 15 is
            // missing.
            LayerTests.Sql("INSERT INTO LoPersAllgemein (MandNr, PersonalNr, Name, Vorname, GeburtsDatum, ArbEintritt, ArbAustritt) VALUES (101, 1, 'Muster', 'Max', '1980/01/01', '2020/03/15', '');" +
                "UPDATE LoPersVerarbDaten SET Steuerklasse = 100, AbrechnungsArt = 1; DELETE FROM LoAdminUser;");
            using (ElstamAnAbmeldung frm = new ElstamAnAbmeldung { MandNr = 101, Dienst = 2, ElstamUmmeldungArt = 0 })
            using (new JobsTests.Dialoge(DialogResult.OK))
            {
                // The rights are read from the emptied table before the dialog loads its data.
                Aufruf(frm, "LeseBerechtigungen");
                Aufruf(frm, "OpenCls");
                Aufruf(frm, "BtBereitstellen_Click", null, EventArgs.Empty);
                // With the right missing, providing must leave the check button BtPlausi disabled.
                Assert.False(JobsTests.Knopf(frm, "BtPlausi").Enabled);
            }
        }

        [Fact]
        public void BruttoUndMonatsliste_HolenAlleBzwNeueAenderungslisten_NurDieMonatslisteVermerktDenAbruf()
        {
            // ElstamMonatsliste starts empty, so a date written into it by a request can be seen
            // later.
            LayerTests.Sql("UPDATE LoFirmenAllgemein SET ElstamErstAnmeldung = '2026/12/01', ElstamMonatsliste = '';");
            // The returned ticket identifies the registration's LoElstam row that the list request
            // has to mark as processed.
            string strTicket = mLayer.Anmelden();

            // Bruttoliste ("alle"): the registration's change list is taken over and confirmed
            Assert.Equal(new[] { "Print", "", "ELSTAM", "Drucken Elstam-Protokoll", "DruckVorschau" }, Anfordern(6));
            DataSimple ds = LayerTests.Lies("SELECT * FROM LoPersElstam");
            // The fetched change list writes tax class 1 into the employee's row and marks that
            // row as processed.
            Assert.Equal(1, ds.GetDataFieldIntValue("Steuerklasse", 0));
            Assert.True(ds.GetDataFieldBoolValue("Verarbeitet", 0));
            Assert.True(LayerTests.Lies("SELECT * FROM LoElstam WHERE TransferTicket = '" + strTicket + "'").GetDataFieldBoolValue("Verarbeitet", 0));
            // The mailbox file in the server directory marks the fetched list with ;abgeholt.
            Assert.Contains(";abgeholt", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("ELSTER_SERVER_DIR"), "postfach.txt")));
            // The list for Dienst 6 leaves ElstamMonatsliste empty.
            Assert.Equal("", LayerTests.Lies("SELECT * FROM LoFirmenAllgemein WHERE MandNr = 101").GetDataFieldValue("ElstamMonatsliste", 0));

            // Monatsliste ("neue"): nothing new, which counts as done; the day of the call is noted
            Assert.Equal(new[] { "Print", "", "ELSTAM-Versand", "ELSTAM" }, Anfordern(5));
            // The value is compared with what DtosToday(false) gives for today, as the column
            // stores it.
            Assert.Equal(OwnFunctions.ClsFunktionen.DtosToday(false), LayerTests.Lies("SELECT * FROM LoFirmenAllgemein WHERE MandNr = 101").GetDataFieldValue("ElstamMonatsliste", 0));
        }

        [Fact]
        public void Bruttoliste_OhneRueckgabedateiVonOtto_LaesstDieAnmeldungUnverarbeitet()
        {
            LayerTests.Sql("UPDATE LoFirmenAllgemein SET ElstamErstAnmeldung = '2026/12/01';");
            string strTicket = mLayer.Anmelden();
            // Removing every file under objekte leaves no return file for the request to fetch.
            foreach (string strObjekt in Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("ELSTER_SERVER_DIR"), "objekte")))
            {
                File.Delete(strObjekt);
            }

            // The send dialog still appears, but the registration's LoElstam row keeps Verarbeitet
            // false.
            Assert.Contains("ELSTAM-Versand", Anfordern(6));
            Assert.False(LayerTests.Lies("SELECT * FROM LoElstam WHERE TransferTicket = '" + strTicket + "'").GetDataFieldBoolValue("Verarbeitet", 0));
        }

        /// <summary>
        /// ElstamAnforderungen's "Versenden" for Dienst 5 or 6; returns the titles of the dialogs seen.
        /// </summary>
        private static string[] Anfordern(int intDienst)
        {
            // MandNr is fixed at 101, the client all these tests seed, and OK answers every
            // dialog.
            using (ElstamAnforderungen frm = new ElstamAnforderungen { MandNr = 101, Dienst = intDienst })
            using (JobsTests.Dialoge dialoge = new JobsTests.Dialoge(DialogResult.OK))
            {
                Aufruf(frm, "OpenCls");
                Aufruf(frm, "BtVersenden_Click", null, EventArgs.Empty);
                // The titles are copied before Dispose stops the timer, in the order the dialogs
                // first appeared.
                return dialoge.Titel.ToArray();
            }
        }

        /// <summary>
        /// Looks up only non-public instance methods by name. An unknown name gives null and
        /// therefore a NullReferenceException, and Invoke wraps exceptions thrown inside the method
        /// in TargetInvocationException.
        /// </summary>
        internal static object Aufruf(Form frm, string strMethode, params object[] args)
        {
            return frm.GetType().GetMethod(strMethode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, args);
        }

        /// <summary>
        /// The Elster XML the stand-in received under the ticket.
        /// </summary>
        private static string Eingang(string strTicket)
        {
            // Reads eingang/<ticket>.xml under ELSTER_SERVER_DIR. If the variable is unset or the
            // file is missing, the read throws.
            return File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("ELSTER_SERVER_DIR"), "eingang", strTicket + ".xml"));
        }
    }
}
