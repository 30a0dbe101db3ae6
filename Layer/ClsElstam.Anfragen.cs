/*
 * Builds the employer context for electronic wage-tax data exchange and assembles the XML
 * DatenTeil documents that register, deregister and re-register employees or request change lists.
 * InitDatenbanken opens the record sets and, on the normal path, checks the employer tax numbers.
 * It then loads the certificate path, PIN, company name and data supplier, and sets taxNumber,
 * mstrDatenLieferant and mstrProduceName. The Make* builders write those fields into their headers
 * and root elements, so InitDatenbanken has to succeed before any of them runs. The Make* builders
 * emit one employee element per mrsDatenteil row, while the GetMock* builders emit the same shapes
 * from fixed values, two of them overwriting taxNumber.
 */
using System;
using System.Windows.Forms;
using OwnFunctions;

namespace Layer
{
    public partial class ClsElstam
    {
        /// <summary>
        /// Returns false if the current tax number fails its check, if the certificate file is
        /// missing or if the data supplier cannot be determined; on the true path all shared header
        /// fields are filled.
        /// </summary>
        public bool InitDatenbanken(int intMandNr)
        {
            // Receives error text from the helper calls through their ref parameters; a non-empty
            // value after ModDatenLieferant counts as failure.
            string T = "";
            // Stays 0, so only the first row of FirmGeneralData is read even if the query returns
            // more.
            int intIndex = 0;
            bool blnOpen = false;

            // These six tables are opened without a WHERE clause, so they are not limited to the
            // client given in intMandNr.
            clsPersElstam.Open("SELECT * FROM LoPersElstam", "", false, false, "");
            clsPersElstamKvPv.Open("SELECT * FROM LoPersElstamKvPv", "", false, false, "");
            clsElstam.Open("SELECT * FROM LoElstam", "", false, false, "");
            clsElstamId.Open("SELECT * FROM LoElstamId", "", false, false, "");
            clsPersElstamGueAb.Open("SELECT * FROM LoPersElstamGueltigAb", "", false, false, "");
            clsPersElstamKvPvGueAb.Open("SELECT * FROM LoPersElstamKvPvGueltigAb", "", false, false, "");
            // blnOpen is the method's final return value on success and is set once the six opens
            // have been issued.
            blnOpen = true;

            // Stored before the firm query because mintMandNr is concatenated straight into its
            // WHERE clause.
            mintMandNr = intMandNr;

            // Equivalent to !mblnTest || !mblnMockSystem: firm data is read from the database
            // unless both flags are set.
            if (mblnTest == false || (mblnTest == true && mblnMockSystem == false))
            {
                // Zertifikatrdaten aus den Mand-Einstellungein holen
                FirmGeneralData.Open("SELECT Sperre,MandNr,SteuerNr,SteuerNrAlt,Bundesland,BundeslandFi,Strasse,Ort,Name,Email,ZertPath,ZertPin,Transferticket,Testmerker,MonatAbgerechnet,Abrechnungsjahr" +
                          " From LoFirmenAllgemein WHERE Mandnr = " + mintMandNr, "", false, false, "");

                //Alte Ordnungsnummer holen und auch gültigkeit prüfen
                if (FirmGeneralData.GetDataFieldValue("SteuerNrAlt", 0).Trim() != "")
                {
                    // The return value is ignored here; the call only fills mstrONR_Alt through
                    // its ref parameter. If SteuerNrAlt is blank, mstrONR_Alt keeps whatever value
                    // it already had, which AgSteuerNrFound then consults.
                    CsElsterOrdnungsNr.OrdnungsNummerOk(FirmGeneralData.GetDataFieldValue("SteuerNrAlt", 0), ClsAllgLohnFunktionen.ModFiAmtBundesLand(FirmGeneralData.GetDataFieldIntValue("Bundesland", 0), FirmGeneralData.GetDataFieldIntValue("BundeslandFi", 0)), ref mstrONR_Alt, ref T);
                }
                // The current number must pass; on success taxNumber is filled from it. On failure
                // the method returns before the certificate, PIN or data supplier are loaded.
                if (!CsElsterOrdnungsNr.OrdnungsNummerOk(FirmGeneralData.GetDataFieldValue("SteuerNr", 0), ClsAllgLohnFunktionen.ModFiAmtBundesLand(FirmGeneralData.GetDataFieldIntValue("Bundesland", 0), FirmGeneralData.GetDataFieldIntValue("BundeslandFi", 0)), ref taxNumber, ref T))
                {
                    blnOpen = true;
                    return false;
                }
                // A non-empty mstrZertPfadMock overrides certificate and company identity even
                // though real firm data was read and the tax-number check above still had to pass.
                if (mstrZertPfadMock != "")
                {
                    mstrZertPfad = mstrZertPfadMock;
                    // mstrMockONR is assigned only in this branch, not in the test branch further
                    // down.
                    mstrMockONR = "5192070000028";
                    mstrZertPin = "MOCK_CERT_PIN_PLACEHOLDER";
                    taxNumber = "5192070000028";
                    mstrFirmenName = "Testfirma";
                }
                else
                {
                    mstrZertPfad = FirmGeneralData.GetDataFieldValue("ZertPath", intIndex);
                    // The stored PIN goes through ModZertPin with false before use.
                    mstrZertPin = ClsAllgLohnFunktionen.ModZertPin(FirmGeneralData.GetDataFieldValue("ZertPin", intIndex), false);
                    mstrFirmenName = FirmGeneralData.GetDataFieldValue("Name", intIndex);
                }

                // The next settlement period is derived from the last settled month and year of
                // the firm row.
                mstrNächsteAbrechnung = NextAbrechnung(mintMandNr, FirmGeneralData.GetDataFieldIntValue("MonatAbgerechnet", intIndex),
                                      FirmGeneralData.GetDataFieldIntValue("AbrechnungsJahr", intIndex));

                // Every '/' is removed, so a value with two slashes comes out two characters
                // shorter.
                mstrNächsteAbrechnung = mstrNächsteAbrechnung.Replace("/", "");

            }
            else
            {
                // This test branch reads no firm row, so mstrNächsteAbrechnung and mstrONR_Alt are
                // left unchanged.
                mstrZertPfad = mstrZertPfadMock;
                mstrZertPin = "MOCK_CERT_PIN_PLACEHOLDER";
                taxNumber = "5192070000028";
                mstrFirmenName = "Testfirma";
            }

            // Checked for both branches, including a mock path; a missing file shows a message and
            // returns false.
            if (ClsFunktionen.FileExistsCheck(mstrZertPfad) == false)
            {
                MessageBox.Show("Fehler: Zertifizierungspfad nicht gefunden");
                return false;
            }

            // Daten Lieferant rausholen
            mstrDatenLieferant = ClsAllgLohnFunktionen.ModDatenLieferant(mintMandNr, ref T);

            // Any text left in T after ModDatenLieferant aborts the setup with a message that the
            // data supplier's e-mail address must be set up first.
            if (T != "")
            {
                MessageBox.Show("Achtung:" + ClsFunktionen.VbCrLf(1) +
                                "Das Finanzamt verlangt ab 2008 die E-Mail-Adresse des Datenlieferanten." + ClsFunktionen.VbCrLf(1) +
                                "Die Mail-Adresse muss zuvor angelegt werden." + ClsFunktionen.VbCrLf(1) +
                                "Folgender Fehler wurde festgestellt:" + ClsFunktionen.VbCrLf(1) + T,
                                "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // Passes the string's own length as limit, unlike the fixed 30 used for the company
            // name in GetMockAnmeldenXmlRequest.
            mstrDatenLieferant = ClsAllgLohnFunktionen.XmlFormat(mstrDatenLieferant, mstrDatenLieferant.Length);

            // Set only after all checks passed; on an early false return mstrProduceName keeps its
            // previous value.
            mstrProduceName = "IXVOTRA-Lohn";
            return blnOpen;
        }
        /// <summary>
        /// True if entry c of ListPostfachAnfrage carries either the current or, when one is set,
        /// the old employer tax number. Example: taxNumber "A", mstrONR_Alt blank, entry "B" gives
        /// false; with mstrONR_Alt "B" it gives true. An index outside the list is not guarded.
        /// </summary>
        private bool AgSteuerNrFound(int c)
        {
            if (taxNumber != ListPostfachAnfrage[c].AgSteuerNr)
            {
                if (mstrONR_Alt.Trim() != "")
                {
                    if (mstrONR_Alt != ListPostfachAnfrage[c].AgSteuerNr)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the record sets used when fetching data; it checks nothing and does not depend on
        /// InitDatenbanken.
        /// </summary>
        public void InitDatenbankenAbholung()
        {
            clsPersElstam.Open("SELECT * FROM LoPersElstam ", "", false, false, "");
            // Person master data is loaded for all clients without a filter.
            PersonGeneralData.Open("SELECT MandNr,PersonalNr,Name,Vorname,ArbEintritt,ArbAustritt,ArbWiedereintritt,Gesperrt FROM LoPersAllgemein", "", false, false, "");
            // Only processing rows with Jahr = 0 and Monat = 0 are selected.
            PersonProcessingData.Open("SELECT Sperre,MandNr,PersonalNr,Jahr,Monat,IdNr, Steuerklasse,Kinderfaktor,Faktor,Religion,FreibetragJahr,FreibetragMonat,HinzuRechBetrag,ElstamAn,ElstamAb,StKlWechsel,PvAnPlus,PkvKvZahlBetrag,PkvPvZahlBetrag,PkvBasisZBetrag,Verworfen " +
                      " FROM LoPersVerarbDaten " +
                      " WHERE LoPersVerarbDaten.Jahr = 0 AND LoPersVerarbDaten.Monat = 0", "", false, false, "");
        }

        /// <summary>
        /// Returns a deregistration request built entirely from fixed values, in the older
        /// namespace without a version suffix and without Hersteller or DatenLieferant in the
        /// header.
        /// </summary>
        private string GetMockXmlRequest5192070000017()
        {
            string T = "";
            string NS = "";

            // Overwrites the shared taxNumber field; the value stays in place for any builder
            // called afterwards.
            taxNumber = "5192070000017";

            // NS leaves the xmlns attribute quote open; the Chr(34) appended where NS is used
            // closes it before stnrAG.
            NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://www.elster.de/elo2/datenuebermittler/ArbeitnehmerAbmeldenRequest";
            T = "<DatenTeil>";
            T = T + "<Nutzdatenblock>";
            T = T + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
            // Writes the literal token @NDTicket@ where the Make* builders write 1.
            T = T + "<NutzdatenTicket>@NDTicket@</NutzdatenTicket>";
            T = T + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>";
            T = T + "</NutzdatenHeader>";
            T = T + "<Nutzdaten>";
            T = T + "<ArbeitnehmerAbmeldenRequest" + NS + ClsFunktionen.Chr(34) + " stnrAG=" + ClsFunktionen.Chr(34) + taxNumber + ClsFunktionen.Chr(34) + ">";

            string gebdat = "19670813";
            string refDatumAG = "20001230";
            string abmeldeDatum = "20001230";
            string idnr = "00139827540";

            // Attribute order inside the element does not matter to XML, so this differs from
            // MakeDatenTeilAbmeldung only in order and spacing.
            T = T + "<Arbeitnehmer gebdat=" + ClsFunktionen.Chr(34) + gebdat + ClsFunktionen.Chr(34) +
                                " refDatumAG=" + ClsFunktionen.Chr(34) + refDatumAG + ClsFunktionen.Chr(34) +
                                " abmeldeDatum=" + ClsFunktionen.Chr(34) + abmeldeDatum + ClsFunktionen.Chr(34) +
                                "  idnr=" + ClsFunktionen.Chr(34) + idnr + ClsFunktionen.Chr(34) + " />";


            T = T + "</ArbeitnehmerAbmeldenRequest>";
            T = T + "</Nutzdaten>";
            T = T + "</Nutzdatenblock>";
            T = T + "</DatenTeil>";
            return T;
        }

        /// <summary>
        /// Returns a v2 deregistration request for the given IdNr with fixed dates; it uses the
        /// current taxNumber, mstrProduceName and mstrDatenLieferant without changing them.
        /// </summary>
        private string GetMockAbmeldenXmlRequest(string strIdNr)
        {
            string T = "";
            string NS = "";
            string strGeburtDatum = "";
            string strAbmeldeDatum = "";

            NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/lavendel/datenuebermittler/arbeitnehmerabmeldenrequest/v2";
            T = "<DatenTeil>";
            // Unlike the Make* builders, this header puts a line break after each element.
            T = T + "<Nutzdatenblock>" + ClsFunktionen.VbCrLf(1);

            T = T + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.VbCrLf(1);
            T = T + "<NutzdatenTicket>@NDTicket@</NutzdatenTicket>" + ClsFunktionen.VbCrLf(1);
            T = T + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>" + ClsFunktionen.VbCrLf(1);
            T = T + "<Hersteller>" + ClsFunktionen.VbCrLf(1);
            T = T + "<ProduktName>" + mstrProduceName + "</ProduktName>" + ClsFunktionen.VbCrLf(1);
            T = T + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>" + ClsFunktionen.VbCrLf(1);
            T = T + "</Hersteller>" + ClsFunktionen.VbCrLf(1);
            T = T + "<DatenLieferant>" + mstrDatenLieferant + "</DatenLieferant>" + ClsFunktionen.VbCrLf(1);
            T = T + "</NutzdatenHeader>" + ClsFunktionen.VbCrLf(1);

            T = T + "<Nutzdaten>" + ClsFunktionen.VbCrLf(1);
            T = T + "<ArbeitnehmerAbmeldenRequest" + NS + ClsFunktionen.Chr(34) + " stnrAG=" + ClsFunktionen.Chr(34) + taxNumber + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.VbCrLf(1);

            strGeburtDatum = "19751005";
            strAbmeldeDatum = "20251001";

            T = T + "<ArbeitnehmerAb idnr=" + ClsFunktionen.Chr(34) + strIdNr + ClsFunktionen.Chr(34);
            T = T + " refDatumAG=" + ClsFunktionen.Chr(34) + strAbmeldeDatum + ClsFunktionen.Chr(34);
            T = T + " gebdat=" + ClsFunktionen.Chr(34) + strGeburtDatum + ClsFunktionen.Chr(34);
            // The deregistration date is written as a literal that matches strAbmeldeDatum, which
            // is also used for refDatumAG.
            T = T + " abmeldeDatum=" + ClsFunktionen.Chr(34) + "20251001" + ClsFunktionen.Chr(34) + " />";

            T = T + "</ArbeitnehmerAbmeldenRequest>";
            T = T + "</Nutzdaten>";
            T = T + "</Nutzdatenblock>";
            T = T + "</DatenTeil>";
            return T;
        }

        /// <summary>
        /// Returns a v2 change-of-data-transmitter request for one IdNr with a fixed reference and
        /// birth date, using the current taxNumber.
        /// </summary>
        private string GetMockUmmeldenRequest(string strIdNr)
        {
            string T = "";
            string NS = "";
            string strGeburtDatum = "";
            string strReferenzDatum = "";

            NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/lavendel/datenuebermittler/datenuebermittlerwechselrequest/v2";
            T = "<DatenTeil>" + ClsFunktionen.VbCrLf(1);
            T = T + "<Nutzdatenblock>" + ClsFunktionen.VbCrLf(1);
            T = T + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.VbCrLf(1);
            // Uses a fixed ticket of 1 rather than the @NDTicket@ token used by the other two
            // fixed-value requests above.
            T = T + "<NutzdatenTicket>1</NutzdatenTicket>" + ClsFunktionen.VbCrLf(1);
            T = T + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>" + ClsFunktionen.VbCrLf(1);
            T = T + "<Hersteller>" + ClsFunktionen.VbCrLf(1);
            T = T + "<ProduktName>" + mstrProduceName + "</ProduktName>" + ClsFunktionen.VbCrLf(1);
            T = T + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>" + ClsFunktionen.VbCrLf(1);
            T = T + "</Hersteller>" + ClsFunktionen.VbCrLf(1);
            T = T + "<DatenLieferant>" + mstrDatenLieferant + "</DatenLieferant>" + ClsFunktionen.VbCrLf(1);
            T = T + "</NutzdatenHeader>" + ClsFunktionen.VbCrLf(1);
            T = T + "<Nutzdaten>" + ClsFunktionen.VbCrLf(1);

            strReferenzDatum = "20251001";
            // The reference date sits on the root element, so it applies to every ArbeitnehmerUm
            // child.
            T = T + "<DatenuebermittlerWechselRequest" + NS + ClsFunktionen.Chr(34) + " stnrAG=" + ClsFunktionen.Chr(34) + taxNumber + ClsFunktionen.Chr(34);
            T = T + " refDatumAG=" + ClsFunktionen.Chr(34) + strReferenzDatum + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.VbCrLf(1);

            strGeburtDatum = "19751005";

            // Spaces around '=' in the gebdat attribute are allowed by XML and do not change the
            // value.
            T = T + "<ArbeitnehmerUm  idnr=" + ClsFunktionen.Chr(34) + strIdNr + ClsFunktionen.Chr(34) +
                                   " gebdat = " + ClsFunktionen.Chr(34) + strGeburtDatum + ClsFunktionen.Chr(34) + "/>" + ClsFunktionen.VbCrLf(1);

            T = T + "</DatenuebermittlerWechselRequest>" + ClsFunktionen.VbCrLf(1);
            T = T + "</Nutzdaten>" + ClsFunktionen.VbCrLf(1);
            T = T + "</Nutzdatenblock>" + ClsFunktionen.VbCrLf(1);
            T = T + "</DatenTeil>" + ClsFunktionen.VbCrLf(1);

            return T;
        }


        /// <summary>
        /// Returns a v2 registration request for one IdNr with fixed dates, and sets taxNumber
        /// itself before writing it.
        /// </summary>
        private string GetMockAnmeldenXmlRequest(string strIdNr)
        {
            string NS = "";
            string strGeburtDatum = "";
            string strAnmeldeDatum = "";
            string strReferenzDatum = "";
            string strHauptArbeitgeber = "";
            string strADatenteil = "";

            NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/lavendel/datenuebermittler/arbeitnehmeranmeldenrequest/v2";
            strADatenteil = "<DatenTeil>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<Nutzdatenblock>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<NutzdatenTicket>1</NutzdatenTicket>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<Hersteller>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<ProduktName>" + mstrProduceName + "</ProduktName>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "</Hersteller>" + ClsFunktionen.VbCrLf(1);
            // DatenLieferant here is the company name formatted to 30 characters, not
            // mstrDatenLieferant as in the other builders.
            strADatenteil = strADatenteil + "<DatenLieferant>" + ClsAllgLohnFunktionen.XmlFormat(mstrFirmenName, 30) + "</DatenLieferant>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "</NutzdatenHeader>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "<Nutzdaten>" + ClsFunktionen.VbCrLf(1);
            // Overwrites the shared taxNumber, so later builders write this value unless
            // InitDatenbanken runs again.
            taxNumber = "5192070000028";
            strADatenteil = strADatenteil + "<ArbeitnehmerAnmeldenRequest " + NS + ClsFunktionen.Chr(34);
            strADatenteil = strADatenteil + " stnrAG=" + ClsFunktionen.Chr(34) + taxNumber + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.VbCrLf(1);



            // All three branches assign identical values, so the output differs between IdNr
            // values only in the idnr attribute.
            switch (strIdNr)
            {
                case "02256378497":
                    strGeburtDatum = "19751005";
                    strAnmeldeDatum = "20251001";
                    strReferenzDatum = "20100531";
                    strHauptArbeitgeber = "true";
                    break;
                case "05546289373":
                    strGeburtDatum = "19751005";
                    strAnmeldeDatum = "20251001";
                    strReferenzDatum = "20100531";
                    strHauptArbeitgeber = "true";
                    break;
                default:
                    strGeburtDatum = "19751005";
                    strAnmeldeDatum = "20251001";
                    strReferenzDatum = "20100531";
                    strHauptArbeitgeber = "true";
                    break;
            }



            // The attributes are split across lines with CR/LF; XML treats that as ordinary
            // whitespace between attributes.
            strADatenteil = strADatenteil + "<ArbeitnehmerAn idnr=" + ClsFunktionen.Chr(34) + strIdNr + ClsFunktionen.Chr(34) + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + " refDatumAG=" + ClsFunktionen.Chr(34) + strAnmeldeDatum + ClsFunktionen.Chr(34) + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + " beschaeftigungsbeginn=" + ClsFunktionen.Chr(34) + strReferenzDatum + ClsFunktionen.Chr(34);
            strADatenteil = strADatenteil + " istHauptarbeitgeber=" + ClsFunktionen.Chr(34) + strHauptArbeitgeber + ClsFunktionen.Chr(34) + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + " gebdat=" + ClsFunktionen.Chr(34) + strGeburtDatum + ClsFunktionen.Chr(34) + " />" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "</ArbeitnehmerAnmeldenRequest>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "</Nutzdaten>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "</Nutzdatenblock>" + ClsFunktionen.VbCrLf(1);
            strADatenteil = strADatenteil + "</DatenTeil>" + ClsFunktionen.VbCrLf(1);
            return strADatenteil;
        }

        /// <summary>
        /// Builds the registration request from mrsDatenteil, which must already hold the columns
        /// GeburtsDatum, RefGueltigAb, ArbEintritt, HauptArbGeber and IdNr. The header fields come
        /// from InitDatenbanken.
        /// </summary>
        private string MakeDatenTeilAnmeldung()
        {
            string T = "";
            string NS = "";
            string strGeburtDatum = "";
            string strAnmeldeDatum = "";
            string strReferenzDatum = "";
            string strHauptArbeitgeber = "";
            string strIdNr = "";

            // mblnNeueVersionDUE chooses between the v2 namespace and the older one; the element
            // structure written below is the same for both.
            if (mblnNeueVersionDUE == true)
            {
                NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/lavendel/datenuebermittler/arbeitnehmeranmeldenrequest/v2";
            }
            else
            {
                NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://www.elster.de/elo2/datenuebermittler/ArbeitnehmerAnmeldenRequest/2015";
            }

            // This header is written without line breaks, unlike the GetMock* variants.
            T = "<DatenTeil>";
            T = T + "<Nutzdatenblock>";
            T = T + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
            T = T + "<NutzdatenTicket>1</NutzdatenTicket>";
            T = T + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>";
            T = T + "<Hersteller>";
            T = T + "<ProduktName>" + mstrProduceName + "</ProduktName>";
            T = T + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>";
            T = T + "</Hersteller>";
            T = T + "<DatenLieferant>" + mstrDatenLieferant + "</DatenLieferant>";
            T = T + "</NutzdatenHeader>";
            T = T + "<Nutzdaten>";
            T = T + "<ArbeitnehmerAnmeldenRequest" + NS + ClsFunktionen.Chr(34) + " stnrAG=" + ClsFunktionen.Chr(34) + taxNumber + ClsFunktionen.Chr(34) + ">";

            // With zero rows the result is an ArbeitnehmerAnmeldenRequest root with no employee
            // children.
            for (int i = 0; i < mrsDatenteil.DataRecordCount(); i++)
            {

                strGeburtDatum = mrsDatenteil.GetDataFieldValue("GeburtsDatum", i).Replace("/", "");
                strReferenzDatum = mrsDatenteil.GetDataFieldValue("RefGueltigAb", i).Replace("/", "");
                strAnmeldeDatum = mrsDatenteil.GetDataFieldValue("ArbEintritt", i).Replace("/", "");

                // Turns the boolean field into the lowercase literals true and false written into
                // istHauptarbeitgeber.
                if (mrsDatenteil.GetDataFieldBoolValue("HauptArbGeber", i) == true)
                {
                    strHauptArbeitgeber = "true";
                }

                else
                {
                    strHauptArbeitgeber = "false";
                }

                strIdNr = mrsDatenteil.GetDataFieldValue("IdNr", i);

                // refDatumAG takes RefGueltigAb and beschaeftigungsbeginn takes ArbEintritt, each
                // with slashes removed above.
                T = T + "<ArbeitnehmerAn idnr=" + ClsFunktionen.Chr(34) + strIdNr + ClsFunktionen.Chr(34) ;
                T = T + " refDatumAG=" + ClsFunktionen.Chr(34) + strReferenzDatum + ClsFunktionen.Chr(34);
                T = T + " beschaeftigungsbeginn=" + ClsFunktionen.Chr(34) + strAnmeldeDatum + ClsFunktionen.Chr(34) + " istHauptarbeitgeber=" + ClsFunktionen.Chr(34) + strHauptArbeitgeber + ClsFunktionen.Chr(34);
                T = T + " gebdat=" + ClsFunktionen.Chr(34) + strGeburtDatum + ClsFunktionen.Chr(34) + " />";
            }

            T = T + "</ArbeitnehmerAnmeldenRequest>";
            T = T + "</Nutzdaten>";
            T = T + "</Nutzdatenblock>";
            T = T + "</DatenTeil>";
            return T;
        }

        /// <summary>
        /// Builds the deregistration request with one ArbeitnehmerAb element per mrsDatenteil row;
        /// it needs GeburtsDatum, RefGueltigAb, ArbAustritt and IdNr in each row.
        /// </summary>
        private string MakeDatenTeilAbmeldung()
        {
            string T = "";
            string NS = "";
            string strGeburtDatum = "";
            string strAbmeldeDatum = "";
            string strReferenzDatum = "";
            string strIdNr = "";

            // Same namespace choice as the registration builder, using the deregistration schema
            // names.
            if (mblnNeueVersionDUE == true)
            {
                NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/lavendel/datenuebermittler/arbeitnehmerabmeldenrequest/v2";
            }
            else
            {
                NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://www.elster.de/elo2/datenuebermittler/ArbeitnehmerAbmeldenRequest/2015";
            }

            T = "<DatenTeil>";
            T = T + "<Nutzdatenblock>";
            T = T + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
            T = T + "<NutzdatenTicket>1</NutzdatenTicket>";
            T = T + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>";
            T = T + "<Hersteller>";
            T = T + "<ProduktName>" + mstrProduceName + "</ProduktName>";
            T = T + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>";
            T = T + "</Hersteller>";
            T = T + "<DatenLieferant>" + mstrDatenLieferant + "</DatenLieferant>";
            T = T + "</NutzdatenHeader>";
            T = T + "<Nutzdaten>";
            T = T + "<ArbeitnehmerAbmeldenRequest" + NS + ClsFunktionen.Chr(34) + " stnrAG=" + ClsFunktionen.Chr(34) + taxNumber + ClsFunktionen.Chr(34) + ">";

            // Each row is read separately, so every employee carries its own reference date.
            for (int i = 0; i < mrsDatenteil.DataRecordCount(); i++)
            {
                strGeburtDatum = mrsDatenteil.GetDataFieldValue("GeburtsDatum", i);
                strGeburtDatum = strGeburtDatum.Replace("/", "");
                strReferenzDatum = mrsDatenteil.GetDataFieldValue("RefGueltigAb",i);
                strReferenzDatum = strReferenzDatum.Replace("/", "");
                // The leaving date ArbAustritt becomes abmeldeDatum once its slashes are removed.
                strAbmeldeDatum =  mrsDatenteil.GetDataFieldValue("ArbAustritt",i);
                strAbmeldeDatum = strAbmeldeDatum.Replace("/", "");
                strIdNr = mrsDatenteil.GetDataFieldValue("IdNr", i);
      
                T = T + "<ArbeitnehmerAb abmeldeDatum=" + ClsFunktionen.Chr(34) + strAbmeldeDatum + ClsFunktionen.Chr(34);
                T = T + " refDatumAG=" + ClsFunktionen.Chr(34) + strReferenzDatum + ClsFunktionen.Chr(34);
                T = T + " gebdat=" + ClsFunktionen.Chr(34) + strGeburtDatum + ClsFunktionen.Chr(34);
                T = T + " idnr=" + ClsFunktionen.Chr(34) + strIdNr + ClsFunktionen.Chr(34) + " />";
            }

            T = T + "</ArbeitnehmerAbmeldenRequest>";
            T = T + "</Nutzdaten>";
            T = T + "</Nutzdatenblock>";
            T = T + "</DatenTeil>";
            return T;
        }

        /// <summary>
        /// Builds the change-of-data-transmitter request; the root carries one reference date, and
        /// each mrsDatenteil row adds an ArbeitnehmerUm with birth date and IdNr.
        /// </summary>
        private string MakeDatenTeilUmmeldung()
        {
            string T = "";
            string NS = "";
            string strGeburtDatum = "";
            string strReferenzDatum = "";
            string strIdNr = "";

            // The namespace choice follows the same flag as the other two Make* builders.
            if (mblnNeueVersionDUE == true)
            {
                NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/lavendel/datenuebermittler/datenuebermittlerwechselrequest/v2";
            }
            else
            {
                NS = " xmlns=" + ClsFunktionen.Chr(34) + "http://www.elster.de/elo2/datenuebermittler/DatenuebermittlerWechselRequest/2015";
            }

            T = "<DatenTeil>";
            T = T + "<Nutzdatenblock>";
            T = T + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
            T = T + "<NutzdatenTicket>1</NutzdatenTicket>";
            T = T + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>";
            T = T + "<Hersteller>";
            T = T + "<ProduktName>" + mstrProduceName + "</ProduktName>";
            T = T + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>";
            T = T + "</Hersteller>";
            T = T + "<DatenLieferant>" + mstrDatenLieferant + "</DatenLieferant>";
            T = T + "</NutzdatenHeader>";

            T = T + "<Nutzdaten>";
            // Only row 0 supplies the reference date, so rows with a different RefGueltigAb are
            // sent under the first row's date.
            strReferenzDatum = mrsDatenteil.GetDataFieldValue("RefGueltigAb", 0);
            strReferenzDatum = strReferenzDatum.Replace("/", "");
            T = T + "<DatenuebermittlerWechselRequest" + NS + ClsFunktionen.Chr(34) + " refDatumAG=" + ClsFunktionen.Chr(34) + strReferenzDatum + ClsFunktionen.Chr(34) + " stnrAG=" + ClsFunktionen.Chr(34) + taxNumber + ClsFunktionen.Chr(34) + ">";

            for (int i = 0; i < mrsDatenteil.DataRecordCount(); i++)
            {
                strGeburtDatum = mrsDatenteil.GetDataFieldValue("GeburtsDatum", i);
                strGeburtDatum = strGeburtDatum.Replace("/","");
                strIdNr = mrsDatenteil.GetDataFieldValue("IdNr", i);

                // Per employee only the birth date and IdNr are sent; the reference date belongs
                // to the root element.
                T = T + "<ArbeitnehmerUm gebdat=" + ClsFunktionen.Chr(34) + strGeburtDatum + ClsFunktionen.Chr(34) + "  idnr=" + ClsFunktionen.Chr(34) + strIdNr + ClsFunktionen.Chr(34) + " />";
            }
            
            T = T + "</DatenuebermittlerWechselRequest>";
            T = T + "</Nutzdaten>";
            T = T + "</Nutzdatenblock>";
            T = T + "</DatenTeil>";
            return T;
        }

        /// <summary>
        /// Builds a mailbox query for the AenderungslisteDUe data kind; it uses no employee rows
        /// and no taxNumber, only the header fields set by InitDatenbanken.
        /// </summary>
        private string MakeDatenTeilAnfrageMonatsliste(bool blnBruttoListe = false)
        {
            string T;

            T = "<DatenTeil>";
            T = T + "<Nutzdatenblock>";
            T = T + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
            T = T + "<NutzdatenTicket>1</NutzdatenTicket>";
            T = T + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">CS</Empfaenger>";
            T = T + "<Hersteller>";
            T = T + "<ProduktName>" + mstrProduceName + "</ProduktName>";
            T = T + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>";
            T = T + "</Hersteller>";
            T = T + "<DatenLieferant>" + mstrDatenLieferant + "</DatenLieferant>";
            T = T + "</NutzdatenHeader>";

            T = T + "<Nutzdaten>";
            // The namespace and version 31 are fixed and do not follow mblnNeueVersionDUE.
            T = T + "<Datenabholung xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/elster/elsterdatenabholung/v3"  +
                    ClsFunktionen.Chr(34) + " version = " + ClsFunktionen.Chr(34) + "31" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.CrLf();

            // By default only entries marked new are requested; blnBruttoListe = true asks for all
            // entries. In both cases the query is capped at max 1000.
            if (!blnBruttoListe)
            {
                T = T + "<PostfachAnfrage einschraenkung = " + ClsFunktionen.Chr(34) + "neue" + ClsFunktionen.Chr(34) + " max = " +
                    ClsFunktionen.Chr(34) + "1000" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.CrLf();
            }
            else
            {
                T = T + "<PostfachAnfrage einschraenkung = " + ClsFunktionen.Chr(34) + "alle" + ClsFunktionen.Chr(34) + " max = " +
                        ClsFunktionen.Chr(34) + "1000" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.CrLf();
            }

            // Exactly one data kind is requested inside the PostfachAnfrage element.
            T = T + "<DatenartBereitstellung name = " + ClsFunktionen.Chr(34) + "AenderungslisteDUe" + ClsFunktionen.Chr(34) + "/>" + ClsFunktionen.CrLf();
            T = T + "</PostfachAnfrage>";
            T = T + " </Datenabholung>" + ClsFunktionen.CrLf();
            T = T + "</Nutzdaten>";
            T = T + "</Nutzdatenblock>";
            T = T + "</DatenTeil>";
            return T;
        }
    }
}
