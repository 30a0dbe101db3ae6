/*
 * Sends a prepared data part through EricErstell and turns the answers into stored data and
 * printed protocol lines. ElstamSend keeps ERiC's error text and return XML in fields and collects
 * the ids with GetColId. For a mailbox request it hands the answer to GetDatenAusPostfachAnfrage,
 * which fills the two mailbox lists. GetÄnderungsListenInhalt walks the Arbeitnehmer blocks of a
 * change list and lets SchreibeAnAusÄnderungsliste update LoPersElstam and the processing data one
 * employee at a time. SchreibeMeldungen records sent registrations and adds one LoElstam row per
 * send. The DataSimple tables, their view filters and the print position T passed by reference are
 * shared by these steps, so a filter set by one method stays in force until a later one clears it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using LorleLor;
using OwnFunctions;
using ReportProgram;

namespace Layer
{
    /// <summary>
    /// Felder der Klasse, Versand über ERiC und das Auslesen und Speichern der Antworten
    /// </summary>
    public partial class ClsElstam
    {
        #region Felder
        public string mstrDescribeStatus = "";
        public string mstrDescribeProgress = "";

        /// <summary>
        /// String state shared across the partial class: tickets, ids and texts are written by one
        /// step and read by a later one. For example, mstrTransferTicket is printed and stored by
        /// SchreibeMeldungen and SchreibeInElstam, and mstrDatenAbholungTransferTicket is kept by
        /// GetÄnderungsListenInhalt and used as a fallback by AktualisiereAnfrageNachIDinElstam.
        /// </summary>
        private string mstrMockRequest = "";
        private string mstrMockAnfrageArt = "";
        private string mstrMockONR = "";
        private string mstrDatenArt = "";
        private string mstrElsterDatenAbholungID = "";
        private string mstrElsterDatenAbholungsArt = "";
        private string mstrProtokollText = "";
        private string mstrProtokollTextArt = "";
        private string mstrProduceName = "";
        private string mstrDatenLieferant = "";
        private string mstrTransferTicket = "";
        private string mstrTransferTicketLstB = "";
        private string mstrZertPfad = "";
        private string mstrZertPin = "";
        private string mstrZertPfadMock = "";
        private string mstrONR_Alt = "";
        private string mstrFirmenName = "";
        private string mstrElstamUnId = "";
        private string mstrElstamHinweis = "";
        private string mstrTestMerker = "";
        private string mstrDatenAbholungTransferTicket = "";
        private string mstrLstbAnfrageArt = "";
        private string mstrNächsteAbrechnung = "";
        private string mstrElstamLstbProtXml = "";
        private string mstrVerfahren = "";
        private string mstrRmOttoFile = "";
        private string mstrLstbDatenteil = "";
        private string mstrElstamANGueltigAb = "";
        private string mstrPdfDatei = "";
        private string mstrEricRueckgabeXml = "";
        private string mstrEricFehler = "";
        private string taxNumber = "";
        private bool mblnNeueVersionDUE;

        /// <summary>
        /// drCol collects the text objects of the printed protocol; their vertical positions come
        /// from the T value the methods pass along by reference.
        /// </summary>
        private DruckCollection drCol = new DruckCollection();
        private EricErstell ericErstell = new EricErstell();

        /// <summary>
        /// Each DataSimple holds one table or view for the lifetime of the object. Methods select
        /// rows by setting a view filter and then address row 0, so the current filter decides
        /// which record is changed.
        /// </summary>
        private DataSimple mrsDatenteil = new DataSimple();
        private DataSimple clsPersElstam = new DataSimple();
        private DataSimple clsElstamId = new DataSimple();
        private DataSimple clsElstam = new DataSimple();
        private DataSimple clsPersElstamGueAb = new DataSimple();
        private DataSimple clsPersElstamKvPv = new DataSimple();
        private DataSimple clsPersElstamKvPvGueAb = new DataSimple();
        private DataSimple FirmGeneralData = new DataSimple();
        private DataSimple PersonGeneralData = new DataSimple();
        private DataSimple PersonProcessingData = new DataSimple();

        /// <summary>
        /// ListPostfachAnfrage holds every mailbox entry of the last parsed answer. In
        /// GetDatenAusPostfachAnfrage the second list only receives entries that were also added to
        /// the first, as the same objects.
        /// </summary>
        private List<PostfachAnfrageEintrag> ListPostfachAnfrage = new List<PostfachAnfrageEintrag>();
        private List<PostfachAnfrageEintrag> ListPostfachAnfrageAndererMandant = new List<PostfachAnfrageEintrag>();
        /// <summary>
        /// Ids taken by clsElstamFunc.GetColId from the last successful answer that was not a
        /// plausibility check.
        /// </summary>
        private List<string> mColId = new List<string>();
        #endregion

        #region ElstamSend
        /// <summary>
        /// Übergibt den Datenteil an ERiC mit den in Elstam() gesetzten Einstellungen. strFehler erhält
        /// den Fehlertext von ERiC, strEricRueck die Antwort des Servers (bei der Plausiprüfung die
        /// Rückgabe von ERiC). Die Antwort auf eine Postfachanfrage füllt die Postfachlisten.
        /// </summary>
        private bool ElstamSend(ref string strFehler, string strDatenTeil, ref string strEricRueck)
        {
            int intRc;

            // Both file settings are assigned before Eric() runs; the remaining options come from
            // the earlier Elstam() setup.
            ericErstell.DatensatzDatei = strDatenTeil;
            ericErstell.PdfDatei = mstrPdfDatei;
            intRc = ericErstell.Eric();

            // Error text and return XML are stored before the return code is checked, so strFehler
            // and the fields hold ERiC's text on failure too. strEricRueck is left unchanged when
            // the call fails.
            mstrEricFehler = ericErstell.FehlerText;
            mstrEricRueckgabeXml = ericErstell.ElsterRueckgabeXml;
            strFehler = mstrEricFehler;
            if (intRc != 0)
            {
                return false;
            }

            // A plausibility check returns ERiC's own return XML unshortened, without refreshing
            // mColId and without parsing mailbox data.
            if (mblnPlausi)
            {
                strEricRueck = mstrEricRueckgabeXml;
                return true;
            }
            // The server answer is shortened by KuerzeRueckgabeXML; when that gives null or empty
            // text, the full return XML is used instead.
            strEricRueck = KuerzeRueckgabeXML(ericErstell.ElsterServerantwort);
            if (string.IsNullOrEmpty(strEricRueck))
            {
                strEricRueck = mstrEricRueckgabeXml;
            }
            mColId = clsElstamFunc.GetColId(strEricRueck);

            // Antwort auf eine Postfachanfrage: Bereitstellungen merken (und für LeseDatenAusLogDatei protokollieren)
            if (ClsFunktionen.InStr(strDatenTeil, "<PostfachAnfrage") > 0)
            {
                // The test above looks at the sent data part, not at the answer: only a request
                // containing <PostfachAnfrage triggers logging and list parsing.
                ClsAllgLohnFunktionen.ModLogDatei(strEricRueck);
                GetDatenAusPostfachAnfrage(strEricRueck);
            }
            return true;
        }

        private void EricBeende()
        {
            // Elstam() meldet die Fortschrittsanzeige bei jedem Aufruf an
            ericErstell.ElsterProgress -= ElsterProgressAnzeige;
        }
        #endregion

        #region Postfach
        /// <summary>
        /// Liest die Bereitstellungen aus der Antwort auf eine Postfachanfrage. Alle kommen in
        /// ListPostfachAnfrage, die anderer Arbeitgeber zusätzlich in ListPostfachAnfrageAndererMandant.
        /// </summary>
        public void GetDatenAusPostfachAnfrage(string strXml)
        {
            int intAb = 0;
            int intEnde = 0;
            string strBlock;

            // Both lists are emptied first, so after the call they describe only this answer. An
            // answer without Bereitstellung blocks leaves them empty and logs a count of 0.
            ListPostfachAnfrage.Clear();
            ListPostfachAnfrageAndererMandant.Clear();

            // GetBlockAusXmlInhalt returns the next block from intAb on and reports where it ended
            // through intEnde; an empty string ends the loop.
            strBlock = ClsAllgLohnFunktionen.GetBlockAusXmlInhalt(strXml, "Bereitstellung", intAb, ref intEnde);
            while (strBlock != "")
            {
                PostfachAnfrageEintrag eintrag = new PostfachAnfrageEintrag();
                // Missing or empty child elements become empty strings, so an entry is added even
                // when some of its fields are absent.
                eintrag.Id = GetElementInhalt(strBlock, "Id");
                eintrag.ReferenzId = GetElementInhalt(strBlock, "ReferenzId");
                eintrag.LieferTicket = GetElementInhalt(strBlock, "LieferTicket");
                eintrag.Anforderungsticket = GetElementInhalt(strBlock, "Anforderungsticket");
                eintrag.AgSteuerNr = GetElementInhalt(strBlock, "AgSteuerNr");
                eintrag.KmArt = GetElementInhalt(strBlock, "KmArt");
                ListPostfachAnfrage.Add(eintrag);
                // The index passed is Count - 1, the entry just added, so
                // ElstamFuerMandantGeliefert checks exactly this entry. Entries it rejects are
                // shared by reference with the second list.
                if (!ElstamFuerMandantGeliefert(ListPostfachAnfrage.Count - 1))
                {
                    ListPostfachAnfrageAndererMandant.Add(eintrag);
                }
                // der nächste Block kann direkt an der Endeposition beginnen, gesucht wird dahinter
                intAb = intEnde - 1;
                strBlock = ClsAllgLohnFunktionen.GetBlockAusXmlInhalt(strXml, "Bereitstellung", intAb, ref intEnde);
            }
            ClsAllgLohnFunktionen.ModLogDatei("Bereitstellungen im Postfach: " + ListPostfachAnfrage.Count);
        }

        /// <summary>
        /// Liest die Antworten auf Postfachanfragen aus einer Logdatei (ElstamSend protokolliert sie).
        /// </summary>
        public void LeseDatenAusLogDatei(string strPfad)
        {
            string strInhalt = "";
            // Whatever the log file holds is parsed as one mailbox answer and replaces the current
            // lists.
            ClsAllgLohnFunktionen.ModGetXmlInhalt(strPfad, ref strInhalt);
            GetDatenAusPostfachAnfrage(strInhalt);
        }

        /// <summary>
        /// Prüft die Antwort auf die Postfachbestätigung; strFehler bleibt leer, wenn quittiert.
        /// </summary>
        private void GetRcAusBestätigungsXML(string strXml, ref string strFehler)
        {
            // strFehler is only assigned when the return code is non-zero, so it must come in
            // empty for an empty result to mean success. Example: code 0 leaves strFehler as it
            // was; any other code writes "Bestätigung nicht quittiert: " plus the code and the
            // text attribute, and logs that line.
            int intRc = clsElstamFunc.ModGetRcFromTransfer2(strXml);
            if (intRc != 0)
            {
                strFehler = "Bestätigung nicht quittiert: " + intRc + " " + ClsAllgLohnFunktionen.GetAttribValue(strXml, "text=", true);
                ClsAllgLohnFunktionen.ModLogDatei(strFehler);
            }
        }
        #endregion

        #region Änderungsliste
        /// <summary>
        /// Wertet eine Änderungsliste (OTTO-Rückmeldung) aus: je Arbeitnehmer die ELStAM-Werte und
        /// Hinweise nach LoPersElstam und LoPersVerarbDaten, dazu eine Protokollzeile. Ein Hinweis an
        /// den Arbeitgeber mit einem Verwerfen-Code verwirft die ganze Meldung des Transfertickets.
        /// </summary>
        public void GetÄnderungsListenInhalt(string strXml, string strId = "", string strOttoDatei = "")
        {
            float T = 0f;
            int intAb = 0;
            int intEnde = 0;
            string strTicket;
            string strStnrAG;
            string strAnBlock;
            string strAgHinweis;
            string strAgCode = "";
            string strAgMessage = "";
            string strAgType = "";

            mstrRmOttoFile = strOttoDatei;
            // The ticket comes from the anforderungsticket attribute, else from strId. Only a
            // non-empty result replaces mstrDatenAbholungTransferTicket, so with neither present
            // the previous ticket stays and appears in the discard line below.
            strTicket = GetXmlTagDetailInhalt(strXml, "anforderungsticket=");
            if (strTicket == "")
            {
                strTicket = strId;
            }
            if (strTicket != "")
            {
                mstrDatenAbholungTransferTicket = strTicket;
            }
            // Without a stnrAG attribute, taxNumber of the current client is used to match
            // employees in LoPersElstam.
            strStnrAG = GetXmlTagDetailInhalt(strXml, "stnrAG=");
            if (strStnrAG == "")
            {
                strStnrAG = taxNumber;
            }

            // neue Seite mit Belegkopf
            T = mdblUntererRand;
            GenugPlatz(ref T, 0.4f);

            // An employer hint is handled before any employee: its code and message are logged,
            // stored for the LoElstamId entry when strId is given, and checked for a discard code.
            strAgHinweis = GetHinweisAttribute(strXml, "AG-Verfahrenshinweis");
            if (strAgHinweis != "")
            {
                strAgCode = GetAnCodeNr(strAgHinweis);
                GetAgVerfahrensHinweis(strAgHinweis, ref strAgMessage, ref strAgType);
                // Double quotes (Chr(34)) are stripped from the type so log and print lines show
                // it bare.
                strAgType = strAgType.Replace(ClsFunktionen.Chr(34), "");
                ClsAllgLohnFunktionen.ModLogDatei("Hinweis an den Arbeitgeber: " + strAgType + " " + strAgCode + " " + strAgMessage);
                if (strId != "")
                {
                    AktualisiereInElstamID(2, strId, strAgCode, strAgMessage, false);
                }
                // With a discard code nothing is stored for the employees of this list:
                // LöschenElstam removes the message, the two tables are reloaded, the hint is
                // printed, and the method returns before the Arbeitnehmer loop.
                if (ElstamMeldungVerwerfen(strAgCode))
                {
                    LöschenElstam(strAgCode + " " + strAgMessage);
                    // LöschenElstam löscht per SQL, daher die Tabellen neu lesen
                    clsPersElstam.Open("SELECT * FROM LoPersElstam", "", false, false, "");
                    clsElstamId.Open("SELECT * FROM LoElstamId", "", false, false, "");
                    mstrElstamHinweis = "Meldung verworfen: " + strAgCode + " " + strAgMessage;
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Meldung zum Transferticket " + mstrDatenAbholungTransferTicket + " verworfen:", 0.5f, T, "L");
                    T = T + 0.4f;
                    DruckenText(ref T, strAgCode + " " + strAgMessage, 100, 0.5f);
                    return;
                }
            }

            // Each Arbeitnehmer block is handled on its own; 0.8 reserved before each call equals
            // two protocol lines of 0.4.
            strAnBlock = ClsAllgLohnFunktionen.GetBlockAusXmlInhalt(strXml, "Arbeitnehmer", intAb, ref intEnde);
            while (strAnBlock != "")
            {
                GenugPlatz(ref T, 0.8f);
                // The employer code and message, limited to 160 characters, are passed for every
                // employee of the list; without an employer hint this is just the joining space.
                SchreibeAnAusÄnderungsliste(strAnBlock, strStnrAG, strId, Left160(strAgCode + " " + strAgMessage), ref T);
                // wie bei den Bereitstellungen: die Suche beginnt hinter der übergebenen Position
                intAb = intEnde - 1;
                strAnBlock = ClsAllgLohnFunktionen.GetBlockAusXmlInhalt(strXml, "Arbeitnehmer", intAb, ref intEnde);
            }
            // SchreibeAnAusÄnderungsliste leaves both tables filtered to the last employee;
            // clearing the filters here lets later methods see all rows again.
            clsPersElstam.DataViewFilter("");
            PersonProcessingData.DataViewFilter("");
        }

        /// <summary>
        /// Ein Arbeitnehmer der Änderungsliste: Werte speichern und die Protokollzeile drucken.
        /// </summary>
        private void SchreibeAnAusÄnderungsliste(string strAnBlock, string strStnrAG, string strId, string strAgCodeUndMessage, ref float T)
        {
            string strBeschBeginn = "";
            string strIdNr;
            string strElstam;
            string strHinweis;
            string strAnCode = "";
            string strAnMessage = "";
            string strAnType = "";
            string strGueltigAb = "";
            string strReligion = "";
            int intStKl = 0;
            int intPersNr = 0;
            decimal decKiFaktor = 0;
            decimal decFaktor = 0;
            decimal decFbJahr = 0;
            decimal decFbMonat = 0;
            decimal decHzJahr = 0;
            decimal decHzMonat = 0;
            bool blnElstam;

            strIdNr = GetAnIdnrAusXmlInhalt(strAnBlock, ref strBeschBeginn, "", "");
            // blnElstam is true only when the block has an ELStAM element with attributes.
            // Otherwise all values below stay 0 or empty and only the hints are stored.
            strElstam = GetHinweisAttribute(strAnBlock, "ELStAM");
            blnElstam = strElstam != "";
            if (blnElstam)
            {
                strGueltigAb = GetXmlTagDetailInhalt(strElstam, "gueltigAb=");
                // The tax class is read with Val and amounts with XmlDezimal in invariant culture,
                // so "0.5" gives 0.5 and an unreadable or absent value gives 0.
                intStKl = ClsFunktionen.Val(GetXmlTagDetailInhalt(strElstam, "steuerklasse="));
                decFaktor = XmlDezimal(GetXmlTagDetailInhalt(strElstam, "faktor="));
                decKiFaktor = XmlDezimal(GetXmlTagDetailInhalt(strElstam, "kinderfreibetrag="));
                // For printing only, both church tax codes are joined with a slash, e.g. "x" and
                // "y" give "x/y"; the table receives them in separate fields.
                strReligion = GetXmlTagDetailInhalt(strElstam, "kirchensteuerAN=") + "/" + GetXmlTagDetailInhalt(strElstam, "kirchensteuerEhegatte=");
                decFbJahr = XmlDezimal(GetXmlTagDetailInhalt(strElstam, "freibetragJahr="));
                decFbMonat = XmlDezimal(GetXmlTagDetailInhalt(strElstam, "freibetragMonat="));
                decHzJahr = XmlDezimal(GetXmlTagDetailInhalt(strElstam, "hinzurechnungJahr="));
                decHzMonat = XmlDezimal(GetXmlTagDetailInhalt(strElstam, "hinzurechnungMonat="));
            }
            strHinweis = GetHinweisAttribute(strAnBlock, "AN-Verfahrenshinweis");
            if (strHinweis != "")
            {
                strAnCode = GetAnCodeNr(strHinweis);
                GetAgVerfahrensHinweis(strHinweis, ref strAnMessage, ref strAnType);
                strAnType = strAnType.Replace(ClsFunktionen.Chr(34), "");
            }
            ClsAllgLohnFunktionen.ModLogDatei("Änderungsliste IdNr " + strIdNr + ": " + strAnCode + " " + strAnMessage);

            // gespeichert werden ELStAM-Werte und Hinweise beim Arbeitnehmer dieses Arbeitgebers
            clsPersElstam.DataViewFilter("IdNr = '" + EscapeSqlText(strIdNr) + "' AND AgSteuerNr = '" + EscapeSqlText(strStnrAG) + "'");
            // The match needs both IdNr and employer tax number, so the same person under another
            // employer is not touched. Only row 0 of the matches is updated.
            if (clsPersElstam.DataRecordCount() > 0)
            {
                // The personnel number links to the processing data and the print line; it stays 0
                // when no row matches.
                intPersNr = clsPersElstam.GetDataFieldIntValue("PersonalNr", 0);
                if (blnElstam)
                {
                    clsPersElstam.SetDataViewFieldBoolValue("ElstamWerte", 0, true);
                    clsPersElstam.SetDataViewFieldValue("ElstamGueltigAb", 0, ElstamDatum(strGueltigAb));
                    clsPersElstam.SetDataViewFieldIntValue("Steuerklasse", 0, intStKl);
                    clsPersElstam.SetDataViewFieldDecValue("KinderFaktor", 0, decKiFaktor);
                    clsPersElstam.SetDataViewFieldValue("ReligionAn", 0, GetXmlTagDetailInhalt(strElstam, "kirchensteuerAN="));
                    clsPersElstam.SetDataViewFieldValue("ReligionEheg", 0, GetXmlTagDetailInhalt(strElstam, "kirchensteuerEhegatte="));
                    clsPersElstam.SetDataViewFieldDecValue("FreiBetragJahr", 0, decFbJahr);
                    clsPersElstam.SetDataViewFieldDecValue("FreiBetragMonat", 0, decFbMonat);
                    clsPersElstam.SetDataViewFieldDecValue("HinzuBetragJahr", 0, decHzJahr);
                    clsPersElstam.SetDataViewFieldDecValue("HinzuBetragMonat", 0, decHzMonat);
                }
                // Hints are stored even without ELStAM values, replacing earlier ones; each
                // code-and-message text is limited to 160 characters.
                clsPersElstam.SetDataViewFieldValue("AnCodeUndMessage", 0, Left160(strAnCode + " " + strAnMessage));
                clsPersElstam.SetDataViewFieldValue("AgCodeUndMessage", 0, strAgCodeUndMessage);
                // An empty strId keeps the DatenAbholungId already stored.
                if (strId != "")
                {
                    clsPersElstam.SetDataViewFieldValue("DatenAbholungId", 0, strId);
                }
                // Each employee's changes are closed and written right away, before the processing
                // data is touched.
                clsPersElstam.DataViewEndEdit(0);
                clsPersElstam.Update(false);

                if (blnElstam)
                {
                    // The processing row is found by the MandNr of the matched LoPersElstam row
                    // and its PersonalNr, not by mintMandNr.
                    PersonProcessingData.DataViewFilter("MandNr = " + clsPersElstam.GetDataFieldIntValue("MandNr", 0) + " AND PersonalNr = " + intPersNr);
                    if (PersonProcessingData.DataRecordCount() > 0)
                    {
                        // The tax class is stored multiplied by 100 here, e.g. 4 becomes 400,
                        // while LoPersElstam keeps 4. Only the employee's church tax code and the
                        // monthly addition amount are copied, not the spouse code or the yearly
                        // addition.
                        PersonProcessingData.SetDataViewFieldIntValue("Steuerklasse", 0, intStKl * 100);
                        PersonProcessingData.SetDataViewFieldDecValue("Kinderfaktor", 0, decKiFaktor);
                        PersonProcessingData.SetDataViewFieldDecValue("Faktor", 0, decFaktor);
                        PersonProcessingData.SetDataViewFieldValue("Religion", 0, GetXmlTagDetailInhalt(strElstam, "kirchensteuerAN="));
                        PersonProcessingData.SetDataViewFieldDecValue("FreibetragJahr", 0, decFbJahr);
                        PersonProcessingData.SetDataViewFieldDecValue("FreibetragMonat", 0, decFbMonat);
                        PersonProcessingData.SetDataViewFieldDecValue("HinzuRechBetrag", 0, decHzMonat);
                        PersonProcessingData.DataViewEndEdit(0);
                        PersonProcessingData.Update(false);
                    }
                }
            }
            else
            {
                // Without a matching row nothing is stored; the prefix shows the miss in the
                // protocol and makes strAnMessage non-empty, so the hint line below is always
                // printed in this case.
                strAnMessage = "nicht in LoPersElstam gefunden - " + strAnMessage;
            }

            // Protokollzeile
            drCol.AddTextObjekt(currentFont, Brushes.Black, intPersNr.ToString("0"), 0.5f, T, "L");
            drCol.AddTextObjekt(currentFont, Brushes.Black, strIdNr, mPOS_IDNR, T, "L");
            if (blnElstam)
            {
                drCol.AddTextObjekt(currentFont, Brushes.Black, ClsFunktionen.CTOD(ElstamDatum(strGueltigAb)), mPOS_GUELTIGAB, T, "L");
                drCol.AddTextObjekt(currentFont, Brushes.Black, intStKl.ToString("0"), mPOS_STKL, T, "L");
                drCol.AddTextObjekt(currentFont, Brushes.Black, decKiFaktor.ToString("0.0"), mPOS_KIFAKTOR, T, "L");
                drCol.AddTextObjekt(currentFont, Brushes.Black, decFaktor.ToString("0.000"), mPOS_FAKTOR, T, "L");
                drCol.AddTextObjekt(currentFont, Brushes.Black, strReligion, mPOS_RELAN, T, "L");
                // Only one pair of amounts is printed: when a yearly addition amount exists the HZ
                // values are shown, otherwise the FB values, even if both are zero.
                if (decHzJahr != 0)
                {
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "HZ " + decHzJahr.ToString("0.00"), mPOS_FREIJAHR, T, "R");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "HZ " + decHzMonat.ToString("0.00"), mPOS_FREIMONAT, T, "R");
                }
                else
                {
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "FB " + decFbJahr.ToString("0.00"), mPOS_FREIJAHR, T, "R");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "FB " + decFbMonat.ToString("0.00"), mPOS_FREIMONAT, T, "R");
                }
                // T advances by 0.4 in both branches, so every employee takes at least one
                // protocol line.
                T = T + 0.4f;
                // The valid-from date is kept in the field before ElstamBetrifftLaufendeAbrechnung
                // runs, which takes no argument; when it returns true a note line is printed.
                mstrElstamANGueltigAb = strGueltigAb;
                if (ElstamBetrifftLaufendeAbrechnung())
                {
                    DruckenText(ref T, "Die ELStAM gelten ab dem nächsten Abrechnungsmonat.", 100, 0);
                }
            }
            else
            {
                T = T + 0.4f;
            }
            // A hint line is printed when there is a code or a message, including the "nicht in
            // LoPersElstam gefunden" text.
            if (strAnCode != "" || strAnMessage != "")
            {
                GenugPlatz(ref T, 0.4f);
                DruckenText(ref T, strAnType + " " + strAnCode + " " + strAnMessage, 100, 0);
            }
        }

        /// <summary>
        /// Die Attribute eines Elements (ohne Elementname und Abschluss), "" wenn es fehlt.
        /// </summary>
        private string GetHinweisAttribute(string strBlock, string strElement)
        {
            // InStr returns 0 when the text is absent. The trailing space in the search means only
            // an element with attributes is found. Example: with "<" at position 1 and element
            // ELStAM (6 characters), intStart = 1 + 6 + 2 = 9, the first attribute character.
            int intStart = ClsFunktionen.InStr(strBlock, "<" + strElement + " ");
            if (intStart == 0)
            {
                return "";
            }
            intStart = intStart + strElement.Length + 2;
            // The text up to the next ">" is taken; TrimEnd('/') and Trim remove the slash and
            // blank of a self-closing element.
            int intEnde = ClsFunktionen.InStr(strBlock, ">", intStart);
            if (intEnde == 0)
            {
                return "";
            }
            return ClsFunktionen.Mid(strBlock, intStart, intEnde - intStart).TrimEnd('/').Trim();
        }

        /// <summary>
        /// Inhalt von &lt;strElement&gt;...&lt;/strElement&gt; im Block, "" wenn es fehlt oder leer ist.
        /// </summary>
        private static string GetElementInhalt(string strBlock, string strElement)
        {
            // Example: "<Id>" at position 1 gives intStart = 1 + 2 + 2 = 5, the first content
            // character. The closing tag is searched from intStart - 1; for "<Id></Id>" it is
            // found at 5, so intEnde <= intStart returns "" for empty content.
            int intStart = ClsFunktionen.InStr(strBlock, "<" + strElement + ">");
            if (intStart == 0)
            {
                return "";
            }
            intStart = intStart + strElement.Length + 2;
            int intEnde = ClsFunktionen.InStr(strBlock, "</" + strElement + ">", intStart - 1);
            if (intEnde <= intStart)
            {
                return "";
            }
            return ClsFunktionen.Mid(strBlock, intStart, intEnde - intStart);
        }

        /// <summary>
        /// gueltigAb der ELStAM ("yyyy-MM-dd") als Datumstext "yyyy/MM/dd".
        /// </summary>
        private static string ElstamDatum(string strDatum)
        {
            return strDatum.Replace("-", "/");
        }

        private static decimal XmlDezimal(string strWert)
        {
            decimal decWert = 0;
            // When TryParse fails decWert stays 0, so absent attributes count as zero amounts.
            decimal.TryParse(strWert, NumberStyles.Number, CultureInfo.InvariantCulture, out decWert);
            return decWert;
        }

        private static string Left160(string strText)
        {
            return ClsFunktionen.Left(strText, 160, true);
        }
        #endregion

        #region Schreiben
        /// <summary>
        /// Speichert die gesendeten An-, Ab- und Ummeldungen: je Zeile des Datenteils LoPersElstam und
        /// LoPersVerarbDaten, dazu die Meldung mit dem Transferticket in LoElstam und das Protokoll.
        /// </summary>
        private void SchreibeInLoPersElstam(bool blnStorno)
        {
            SchreibeMeldungen(blnStorno, true);
        }

        /// <summary>
        /// Wie SchreibeInLoPersElstam, für das Testsystem: die Testfälle haben keine Verarbeitungsdaten.
        /// </summary>
        private void SchreibeInLoPersElstam_Mock(bool blnStorno)
        {
            SchreibeMeldungen(blnStorno, false);
        }

        private void SchreibeMeldungen(bool blnStorno, bool blnVerarbeitungsDaten)
        {
            float T = 0f;

            T = mdblUntererRand;
            GenugPlatz(ref T, 0.4f);
            // c2 is the row index passed to both writers and used for the print line of the same
            // row.
            for (int c2 = 0; c2 < mrsDatenteil.DataRecordCount(); c2++)
            {
                WritePersElstamAnAbmeldung(blnStorno, c2);
                // The mock path skips WriteInVerarbeitungsDaten, so for test cases only
                // LoPersElstam is written.
                if (blnVerarbeitungsDaten)
                {
                    WriteInVerarbeitungsDaten(mintMandNr, c2);
                }

                GenugPlatz(ref T, 0.4f);
                drCol.AddTextObjekt(currentFont, Brushes.Black, mrsDatenteil.GetDataFieldValue("PersonalNr", c2), 0.5f, T, "L");
                drCol.AddTextObjekt(currentFont, Brushes.Black, mrsDatenteil.GetDataFieldValue("IdNr", c2), mPOS_IDNR, T, "L");
                drCol.AddTextObjekt(currentFont, Brushes.Black, mrsDatenteil.GetDataFieldValue("Name", c2), mPOS_GUELTIGAB, T, "L");
                drCol.AddTextObjekt(currentFont, Brushes.Black, mrsDatenteil.GetDataFieldBoolValue("HauptArbGeber", c2) ? "ja" : "nein", mPOS_RELAN, T, "R");
                // Deregistrations print the exit date, all other kinds the entry date, in the same
                // column.
                if (mstrDatenArt == "DUeAbmelden")
                {
                    drCol.AddTextObjekt(currentFont, Brushes.Black, ClsFunktionen.CTOD(mrsDatenteil.GetDataFieldValue("ArbAustritt", c2)), mPOS_RELEHEG, T, "L");
                }
                else
                {
                    drCol.AddTextObjekt(currentFont, Brushes.Black, ClsFunktionen.CTOD(mrsDatenteil.GetDataFieldValue("ArbEintritt", c2)), mPOS_RELEHEG, T, "L");
                }
                drCol.AddTextObjekt(currentFont, Brushes.Black, ClsFunktionen.CTOD(mrsDatenteil.GetDataFieldValue("RefGueltigAb", c2)), mPOS_FREIMONAT, T, "R");
                T = T + 0.4f;
            }
            // After the loop exactly one LoElstam row is added for the whole send, even when the
            // data part has no rows. mstrTransferTicket must be set before this method runs,
            // because it is stored there and printed below.
            SchreibeInElstam(blnStorno);
            GenugPlatz(ref T, 0.8f);
            T = T + 0.4f;
            drCol.AddTextObjekt(currentFont, Brushes.Black, "erhaltenes Ticket: " + mstrTransferTicket, 0.5f, T, "L");
        }

        /// <summary>
        /// Neue Meldung mit dem erhaltenen Transferticket in LoElstam.
        /// </summary>
        private void SchreibeInElstam(bool blnStorno)
        {
            int c = 0;

            // DataViewAddNewRow returns the new row index through c; all following sets address
            // that row.
            clsElstam.DataViewAddNewRow(ref c);
            // A new GUID identifies the message. Ticket columns, DatenAbholungId, VerarbeitetAm
            // and Verworfen start empty and Verarbeitet false; AktualisiereAnfrageNachIDinElstam
            // later fills DatenAbholungId and the processed or discarded marks.
            clsElstam.SetDataViewFieldValue("UnId", c, ClsFunktionen.GuidNew());
            clsElstam.SetDataViewFieldIntValue("MandNr", c, mintMandNr);
            clsElstam.SetDataViewFieldBoolValue("TestMerker", c, mblnTest);
            clsElstam.SetDataViewFieldValue("DatenArt", c, mstrDatenArt);
            clsElstam.SetDataViewFieldValue("AgSteuerNr", c, taxNumber);
            clsElstam.SetDataViewFieldBoolValue("Storno", c, blnStorno);
            clsElstam.SetDataViewFieldValue("ErstelltDatenart", c, ClsFunktionen.DtosToday(false));
            clsElstam.SetDataViewFieldValue("TransferTicket", c, mstrTransferTicket);
            clsElstam.SetDataViewFieldValue("SendenTransferticket", c, "");
            clsElstam.SetDataViewFieldValue("DatenAbholungId", c, "");
            clsElstam.SetDataViewFieldValue("VerarbeitetAm", c, "");
            clsElstam.SetDataViewFieldBoolValue("Verarbeitet", c, false);
            clsElstam.SetDataViewFieldValue("Verworfen", c, "");
            clsElstam.DataViewEndEdit(c);
            clsElstam.Update(false);
        }

        private void ElstamPersDefaultValues(int intRow)
        {
            // alle Felder leer bzw. 0, die UnId ist schon gesetzt
            clsPersElstam.SetDefaultValue(intRow, true);
        }

        /// <summary>
        /// Die Meldung (LoElstam) zur aktuellen Abholungs-Id: ohne Parameter wird die Id eingetragen,
        /// sonst die Meldung als verarbeitet bzw. verworfen gekennzeichnet.
        /// </summary>
        private void AktualisiereAnfrageNachIDinElstam(bool blnVerarbeitet = false, bool blnVerworfen = false)
        {
            // The pickup id is preferred; the ticket kept by GetÄnderungsListenInhalt is the
            // fallback.
            string strTicket = mstrElsterDatenAbholungID;
            if (strTicket == "")
            {
                strTicket = mstrDatenAbholungTransferTicket;
            }
            // mstrElstamUnId is cleared first, so an empty value afterwards means no message
            // matched.
            mstrElstamUnId = "";
            clsElstam.DataViewFilter("TransferTicket = '" + EscapeSqlText(strTicket) + "'");
            // An empty ticket never counts as a match, even if a row has an empty TransferTicket,
            // because of the first test. Only row 0 of the matches is changed.
            if (strTicket != "" && clsElstam.DataRecordCount() > 0)
            {
                mstrElstamUnId = clsElstam.GetDataFieldValue("UnId", 0);
                // Without flags only the id is recorded. Flags can be combined: both true sets
                // Verarbeitet, VerarbeitetAm and Verworfen in one update and leaves
                // DatenAbholungId as stored.
                if (!blnVerarbeitet && !blnVerworfen)
                {
                    clsElstam.SetDataViewFieldValue("DatenAbholungId", 0, strTicket);
                }
                if (blnVerarbeitet)
                {
                    clsElstam.SetDataViewFieldBoolValue("Verarbeitet", 0, true);
                    clsElstam.SetDataViewFieldValue("VerarbeitetAm", 0, ClsFunktionen.DtosToday(false));
                }
                if (blnVerworfen)
                {
                    clsElstam.SetDataViewFieldValue("Verworfen", 0, "Verworfen " + ClsFunktionen.DtosToday(false));
                }
                clsElstam.DataViewEndEdit(0);
                clsElstam.Update(false);
                ClsAllgLohnFunktionen.ModLogDatei("Meldung aktualisiert: " + strTicket);
            }
            // The filter is cleared whether or not a row matched, so clsElstam shows all messages
            // again.
            clsElstam.DataViewFilter("");
        }

        /// <summary>
        /// Nur Transferticket: hinterlegt das Ticket beim Mandanten (LoFirmenAllgemein).
        /// </summary>
        public void AktualisiereTransferTicker(string strTransferTicket)
        {
            // Writes to row 0 of FirmGeneralData as currently filtered, so that view must already
            // hold the client's row; with no rows nothing is stored or logged.
            if (FirmGeneralData.DataRecordCount() > 0)
            {
                FirmGeneralData.SetDataViewFieldValue("Transferticket", 0, strTransferTicket);
                FirmGeneralData.DataViewEndEdit(0);
                FirmGeneralData.Update(false);
                ClsAllgLohnFunktionen.ModLogDatei("Transferticket hinterlegt: " + strTransferTicket);
            }
        }
        #endregion
    }
}
