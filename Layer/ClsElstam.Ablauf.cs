/*
 * Runs one ELSTER/ERIC transmission end to end. It configures the shared ericErstell object from
 * the class's fields and creates a client key when the PSE folder is missing. It then builds the
 * XML data part, either from a fixed mock request or from the live data art, logs it and sends it
 * with ElstamSend. Outside plausi mode the reply is evaluated first by fetch type
 * (mstrElsterDatenAbholungsArt) and then by data art, which stores transfer tickets, processes IDs
 * or sends a receipt confirmation as a further send. mstrDatenArt and mstrElsterDatenAbholungsArt
 * can be rewritten along the way, so callers may find them changed afterwards.
 */
using System.Windows.Forms;
using OwnFunctions;

/// <summary>
/// alle ELSTAM Funktionen und Aufrufe
/// </summary>
namespace Layer
{
    public partial class ClsElstam
    {
        /**
         *          Hauptfunktion für Elster / ERIC
         * @param strFehler
         * @return
         */
        public bool Elstam(ref string strFehler)
        {   // Globale Variablen mstrElsterDatenAbholungsArt -> SteuerIdAbgleichV3,Monatsliste,Bruttoliste
            // Result returned on the successful, non-plausi path. It starts false and only the
            // evaluation branches after the send set it, so a data art or fetch type without a
            // matching branch returns false even after a successful send.
            bool elsterVerarbeittung = false;
            // Set true only for the Monatsliste and Bruttoliste requests. It is read only when the
            // reply is evaluated under the PostfachAnfrage case, where it is passed on to
            // VerarbeiteID or VerarbeiteAlleID.
            bool blnPostfachAnfrage = false;
            // XML data part to be sent. If no branch below fills it, it stays empty, and the empty
            // string is still logged and handed to ElstamSend as is.
            string strDatenTeil = "";
            // Receives the reply of ElstamSend by reference and is reused for every send in this
            // method. It is emptied before the main send and again before the confirmation send.
            string strEricRueck = "";

            // This progress text is built from mstrDatenArt as passed in, before the
            // ElsterLohn2Daten branch renames it. The progress text shown just before the send
            // already uses the renamed value.
            mstrDescribeProgress = "Starte ELSTAM " + mstrDatenArt;
            Describe_Progress();

            // wenn eine spezielle Zertifikatsdatei verwendet werden soll
            // etwa eine von einem DUE-Test, der nur zu einem bestimmten Zeitpunkt mit diesem Zertifikat getestet wurde

            //- es handelt sich um einen DUE Test und ein Zertifikat für die Produktion muss verwendet werden
            if (mblnMockSystem || mstrZertPfadMock != "" || ClsFunktionen.StringCompareGeoesseGleich(ClsFunktionen.DtosToday(false), "2025/11/11")) 
            {
                // This method only ever switches the flag on. Its effect is the _3 suffix on the
                // data art version in the fallback branch below. It is set in mock mode, when a
                // mock certificate path is given, or when the comparison on today's date string
                // returns true.
                mblnNeueVersionDUE = true;
            }

            // ---------------------  ERIC-Variablen setzen
            ericErstell.HomeDir = OwnFunctions.GlobalParam.ApplicationPath + "\\plugins2";
            // ERIC's home directory is the plugins2 subfolder of the application path, while its
            // log directory is the application path itself.
            ericErstell.LogDir = GlobalParam.ApplicationPath;
            // Progress events raised by ericErstell during the send are routed to
            // ElsterProgressAnzeige.
            ericErstell.ElsterProgress += ElsterProgressAnzeige;

            // Verfahren and Datenart are copied from the fields. For ElsterLohn2Daten the Datenart
            // property is overwritten with PostfachAnfrage later in the live branch, after the
            // version below has already been chosen.
            ericErstell.Verfahren = mstrVerfahren;
            ericErstell.Datenart = mstrDatenArt;
            // Maps the data art to the version name ERIC receives. PostfachAnfrage and
            // ElsterLohn2Daten share PostfachAnfrage_31, which matches the later renaming of
            // ElsterLohn2Daten to PostfachAnfrage. LStB is sent with version ElsterLohn.
            if (mstrDatenArt == "PostfachAnfrage" || mstrDatenArt == "ElsterLohn2Daten")
            {
                ericErstell.DatenartVersion = "PostfachAnfrage_31";
            }
            else if (mstrDatenArt == "LStB")
            {
                ericErstell.DatenartVersion = "ElsterLohn";
            }
            else if (mstrDatenArt == "LSTMitteilung")
            {
                ericErstell.DatenartVersion = "LSTMitteilung";
            }
            else if (mstrDatenArt == "ElsterLohnDaten")
            {
                ericErstell.DatenartVersion = "ElsterLohnDaten_17";
            }
            else
            {
                // Every other data art, such as the three DUe kinds, uses its own name as the
                // version. The suffix _3 is appended when mblnNeueVersionDUE is set: DUeAnmelden
                // becomes DUeAnmelden_3, otherwise it stays DUeAnmelden.
                if (mblnNeueVersionDUE)
                {
                    ericErstell.DatenartVersion = mstrDatenArt + "_3";
                }
                else
                {
                    ericErstell.DatenartVersion = mstrDatenArt;
                }
            }
            ericErstell.DatenLieferant = CsXmlFunktionen.XmlFormat(mstrDatenLieferant, 0);
            ericErstell.Vorgang = "send-Auth";
            // The flag chosen here pairs with the early exit after a successful send. In plausi
            // mode EricBeende is called and true is returned without evaluating the reply or
            // storing anything.
            if (mblnPlausi)
            {
                ericErstell.SendFlag = 2; //PlausiAufruf
            }
            else
            {
                ericErstell.SendFlag = 4; //ELSTER-Lohn: Prüfung gegen ELO-Schnittstelle mit Versand 
            }
            ericErstell.TestMerker = mstrTestMerker;

            ericErstell.ZertifikatPfad = mstrZertPfad;
            // LStB and LSTMitteilung use the certificate path itself as the PSE path. Every other
            // data art points the PSE path at the PSE folder in the database directory, the same
            // folder in which a key is created below.
            if (mstrDatenArt == "LStB" || mstrDatenArt == "LSTMitteilung")
            {
                ericErstell.ZertifikatPfadPSE = mstrZertPfad;
            }
            else
            {
                ericErstell.ZertifikatPfadPSE = OwnFunctions.GlobalParam.DataBasePfadOnly + "PSE"; 
            }
            // The same PIN serves for the certificate and as the first argument of Create_Key
            // below.
            ericErstell.ZertifikatPin = mstrZertPin;
            // This check looks at the PSE folder in the database directory regardless of data art.
            // It therefore also runs for LStB and LSTMitteilung, even though their PSE path is the
            // certificate path.
            if (!ClsFunktionen.DirectoryExists(GlobalParam.DataBasePfadOnly + "PSE"))
            {
                // The folder is created before Create_Key runs. On later calls the folder's
                // existence alone decides whether key creation is attempted again.
                ClsFunktionen.DirectoryCreate(GlobalParam.DataBasePfadOnly + "PSE");
                string pseDir = OwnFunctions.GlobalParam.DataBasePfadOnly + "PSE";
                // The key's identity fields come from row index 0 of FirmGeneralData (Strasse,
                // Ort, EMail and Name), combined with fixed texts. A false result stops the whole
                // run.
                if (!ericErstell.Create_Key(mstrZertPin, pseDir, "Lohnbuchhaltung",
                        FirmGeneralData.GetDataFieldValue("Strasse", 0), FirmGeneralData.GetDataFieldValue("Ort", 0), "ELSTER", "DE",
                        FirmGeneralData.GetDataFieldValue("EMail", 0), "Elster", FirmGeneralData.GetDataFieldValue("Name", 0)))
                {
                    MessageBox.Show(
                        "Fehler beim Anlegen des clientseitigen Zertifikats" + ClsFunktionen.VbCrLf(1) +
                        "Bitte mit dem Programmierbüro in Verbindung setzen." + ClsFunktionen.VbCrLf(1) +
                        "Abbruch: Die ELSTAM-Meldung kann nicht übermittelt werden.");
                    // This return happens before anything is sent. EricBeende is not called and
                    // strFehler is left as the caller passed it, so the caller sees false with the
                    // message box as the only explanation.
                    return false;
                }
            }

            // je nach Art der Ausführung

            if (mblnMockSystem) // erstelle Datenteil für Test-System
            {
                // In mock mode the data part is chosen by the key in mstrMockRequest instead of by
                // mstrDatenArt. Each case shows a status text and asks one of three builders for a
                // ready request: GetMockAnmeldenXmlRequest, GetMockUmmeldenRequest or
                // GetMockAbmeldenXmlRequest. mstrProtokollText is not set on this path, so the log
                // line written before sending keeps whatever value the field already holds.
                switch (mstrMockRequest)
                {
                    // Mitarbeiter Kombi Lohnsteuerklasse 5 / 3
                    case "02256378497":
                        mstrDescribeStatus = "MockRequest 02256378497 gestartet";
                        Describe_Status();
                        // Cases like this one build an Anmelden request without looking at
                        // mstrMockAnfrageArt.
                        strDatenTeil = GetMockAnmeldenXmlRequest("02256378497"); // Fertig 
                        break;

                    // Mitarbeiter (nach Geburtstag) mit zwei Konten Steuerklasse 4 
                    case "05546289373":
                        mstrDescribeStatus = "MockRequest gestartet";
                        Describe_Status();
                        // Two-way choice: UMMELDEN gives an Ummelden request, and any other value
                        // of mstrMockAnfrageArt, including ABMELDEN or an empty string, gives an
                        // Anmelden request.
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest("05546289373"); // Fertig 
                        }
                        else
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest("05546289373"); // Fertig
                        }

                        break;

                    // die UMMELDUNG desselben Mitarbeiters (nach Geburtstag)
                    case "02256381470":
                        mstrDescribeStatus = "MockRequest 02256378497 gestartet";
                        Describe_Status();
                        strDatenTeil = GetMockUmmeldenRequest("05546289373"); // Fertig 
                        break;

                    // Mitarbeiter AnmeldenEine
                    case "00156382741":
                        mstrDescribeStatus = "MockRequest gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }

                        break;

                    // Mitarbeiter Kombi -> wechselt Konto 
                    case "06649281378":
                        mstrDescribeStatus = "MockRequest Idnr 9 gestartet";
                        Describe_Status();
                        strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        break;

                    //  Mitarbeiter Kombi -> wechselt Konto Kundenstamm, RV id - aus Data-Table holen
                    case "04456278312":
                        mstrDescribeStatus = "MockRequest Idnr 10 gestartet";
                        Describe_Status();
                        // Three-way choice on mstrMockAnfrageArt. A value other than UMMELDEN,
                        // ANMELDEN or ABMELDEN matches no branch and leaves strDatenTeil empty,
                        // which is then logged and sent as is. The later cases with the same three
                        // branches behave alike.
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig
                        }
                        break;

                    // Mitarbeiter Kombi Wechsel Personennummer nachträglich + Konto
                    case "07745281963":
                        mstrDescribeStatus = "MockRequest Idnr 12 gestartet";
                        Describe_Status();
                        strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        break;

                    // Mitarbeiter Kombi Wechsel Personennummer nachträglich, RV id - aus Data-Table holen
                    case "04459281371":
                        mstrDescribeStatus = "MockRequest Idnr 14 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi wechselt Mitarbeiter
                    case "08849271369":
                        mstrDescribeStatus = "MockRequest Idnr 16 gestartet";
                        Describe_Status();
                        strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        break;

                    // Mitarbeiter Kombi Kundenstammwechsel IdNr 24
                    case "04936180721":
                        mstrDescribeStatus = "MockRequest Idnr 24 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Kundenstammwechsel mit Mitarbeiter 27
                    case "04539180728":
                        mstrDescribeStatus = "MockRequest Idnr 27 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Kundenstammwechsel mit konten 28
                    case "09536180726":
                        mstrDescribeStatus = "MockRequest Idnr 28 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 29
                    case "05546281391":
                        mstrDescribeStatus = "MockRequest Idnr 29 gestartet";
                        Describe_Status();
                        // This case builds an Ummelden request whatever mstrMockAnfrageArt holds.
                        strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        break;

                    // Kundenstammwechsel ohne Nachricht
                    case "00156382792":
                        mstrDescribeStatus = "MockRequest Idnr 29 gestartet";
                        Describe_Status();
                        strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        break;

                    // Kundenstammwechsel mit konten 28
                    case "09945271361":
                        mstrDescribeStatus = "MockRequest Idnr 28 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi
                    case "08895271366":
                        mstrDescribeStatus = "MockRequest Idnr 32  gestartet";
                        Describe_Status();
                        strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        break;

                    // Mitarbeiter Kombi 33
                    case "04456281972":
                        mstrDescribeStatus = "MockRequest Idnr 33 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 34
                    case "02256378413":
                        mstrDescribeStatus = "MockRequest Idnr 34 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 35
                    case "09956281377":
                        mstrDescribeStatus = "MockRequest Idnr 35 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 36
                    case "00156978427":
                        mstrDescribeStatus = "MockRequest Idnr 36 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi ohne PUMA:  37
                    case "02256389749":
                        mstrDescribeStatus = "MockRequest Idnr 37 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 38
                    case "01156382790":
                        mstrDescribeStatus = "MockRequest Idnr 38 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // DUE - 39
                    case "02256381943":
                        mstrDescribeStatus = "MockRequest Idnr 39 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 40
                    case "05546281973":
                        mstrDescribeStatus = "MockRequest Idnr 40 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 41
                    case "06965284375":
                        mstrDescribeStatus = "MockRequest Idnr 41 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 42
                    case "06165284978":
                        mstrDescribeStatus = "MockRequest Idnr 42 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 43
                    case "08189273467":
                        mstrDescribeStatus = "MockRequest Idnr 43 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 44
                    case "00216384755":
                        mstrDescribeStatus = "MockRequest Idnr 44 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 45
                    case "05156293748":
                        mstrDescribeStatus = "MockRequest Idnr 45 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 46
                    case "04605183279":
                        mstrDescribeStatus = "MockRequest Idnr 46 gestartet";
                        Describe_Status();
                        // This case offers only UMMELDEN and ANMELDEN. With ABMELDEN or any other
                        // value the data part stays empty.
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 47
                    case "06165289473":
                        mstrDescribeStatus = "MockRequest Idnr 47 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 48
                    case "03136284958":
                        mstrDescribeStatus = "MockRequest Idnr 48 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 49
                    case "05156284373":
                        mstrDescribeStatus = "MockRequest Idnr 49 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi  50
                    case "04146985372":
                        mstrDescribeStatus = "MockRequest Idnr 50 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 51
                    case "03136985470":
                        mstrDescribeStatus = "MockRequest Idnr 51 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 52
                    case "09139576848":
                        mstrDescribeStatus = "MockRequest Idnr 52 gestartet";
                        Describe_Status();
                        // Anmelden request only, independent of mstrMockAnfrageArt.
                        strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        break;

                    // Mitarbeiter Kombi 53 - Kundenstammwechsel mit knoten 28
                    case "09129576835":
                        mstrDescribeStatus = "MockRequest Idnr 53 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 54
                    case "05132574687":
                        mstrDescribeStatus = "MockRequest Idnr 54 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 55
                    case "04620315987":
                        mstrDescribeStatus = "MockRequest Idnr 55 gestartet";
                        Describe_Status();
                        strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        break;

                    // Mitarbeiter Kombi 56
                    case "09139562876":
                        mstrDescribeStatus = "MockRequest Idnr 56 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;

                    // Mitarbeiter Kombi 57.  Steuerklasse 1
                    case "08187342950":
                        mstrDescribeStatus = "MockRequest Idnr 57 gestartet";
                        Describe_Status();
                        if (mstrMockAnfrageArt == "UMMELDEN")
                        {
                            strDatenTeil = GetMockUmmeldenRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ANMELDEN")
                        {
                            strDatenTeil = GetMockAnmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        else if (mstrMockAnfrageArt == "ABMELDEN")
                        {
                            strDatenTeil = GetMockAbmeldenXmlRequest(mstrMockRequest); // Fertig 
                        }
                        break;
                }

                // An empty mock key matches no case above and falls back to a postfach request for
                // the AenderungslisteDUe list. A non-empty key that matches no case leaves the
                // data part empty.
                if (mstrMockRequest == "")
                {
                    // Postfachanfrage mit Bestätigung
                    strDatenTeil = MakeDatenTeilPostfachAnfrage("AenderungslisteDUe");
                }
            }

            // Mock-System

            else
            {
                // Live path: the data part is built from mstrDatenArt. The status texts set in
                // this switch are stored but not shown by the switch itself. A data art with no
                // case here leaves the data part empty.
                switch (mstrDatenArt)
                {
                    case "DUeAnmelden":
                        mstrDescribeStatus = "Erzeuge Datenteil Anmeldung";
                        // The protocol text set alongside each builder heads the log entry written
                        // just before the send.
                        mstrProtokollText = "ELSTAM Protokoll Anmeldung";
                        strDatenTeil = MakeDatenTeilAnmeldung();
                        break;
                    case "DUeAbmelden":
                        // Abmeldung and Ummeldung follow the same pattern, each with its own
                        // builder and protocol text.
                        mstrDescribeStatus = "Erzeuge Datenteil Abmeldung";
                        mstrProtokollText = "ELSTAM Protokoll Abmeldung";
                        strDatenTeil = MakeDatenTeilAbmeldung();
                        break;
                    case "DUeUmmelden":
                        mstrDescribeStatus = "Erzeuge Datenteil Ummeldung";
                        mstrProtokollText = "ELSTAM Protokoll Ummeldung";
                        strDatenTeil = MakeDatenTeilUmmeldung();
                        break;
                    case "LSTMitteilung":
                    case "LStB":
                        // LstB (oder LSTMitteilung) senden daten - Übernahme oder Anforderung einer Rückmeldung
                        mstrDescribeStatus = "Erzeuge Datenteil LStB";
                        mstrProtokollText = "ELSTAM Protokoll LStB";
                        // Nothing is built here. mstrLstbDatenteil must already hold the finished
                        // XML when this method is called, and it is sent unchanged.
                        strDatenTeil = mstrLstbDatenteil;
                        break;
                    case "ElsterLohn2Daten":
                        {
                            //  EmpfangsID und ID sind immer gleich
                            //  neue Namen für den Empfang

                            mstrDatenArt = "PostfachAnfrage";
                            // From here on the run is treated as PostfachAnfrage. Both the field
                            // and the ERIC data art are renamed, so evaluation after the send
                            // enters the PostfachAnfrage case unless the fetch type is
                            // DownloadDatenUeberId or VersandBestaetigung. The field keeps the new
                            // name after the method returns.
                            ericErstell.Datenart = mstrDatenArt;

                            if (mblnTest && mstrMockONR != "")
                            {
                                // With test mode on and a non-empty mstrMockONR, taxNumber is
                                // replaced by mstrMockONR. This method does not restore the
                                // previous value.
                                taxNumber = mstrMockONR;
                            }
                            // folgende Anforderungen sind möglich:
                            // Monatsliste, Bruttoliste, AnmeldeBestaetigungsListe, VersandBestaetigung,
                            // und DownloadDatenUeberId: dieses wird in sich mehrfach aufgerufen
                            switch (mstrElsterDatenAbholungsArt)
                            {
                                // AnmeldeBestaetigungsListe and DownloadDatenUeberId build the
                                // same AenderungslisteDUe postfach request and differ only in how
                                // the reply is handled after the send. A fetch type not listed in
                                // this switch leaves the data part empty.
                                case "AnmeldeBestaetigungsListe":
                                    // möglich ist eine Anforderung der Änderungsliste (DUe-Art)
                                    // - alle oder eine bestimmte ID 
                                    mstrDescribeStatus = "Erzeuge Datenteil AnmeldeBestaetigungsListe";
                                    mstrProtokollText = "ELSTAM Protokoll AnmeldeBestätigungsListe";
                                    strDatenTeil = MakeDatenTeilPostfachAnfrage("AenderungslisteDUe");
                                    break;
                                case "DownloadDatenUeberId":
                                    mstrDescribeStatus = "Erzeuge Datenteil DownloadDatenUeberId";
                                    mstrProtokollText = "ELSTAM Protokoll Abholung";
                                    strDatenTeil = MakeDatenTeilPostfachAnfrage("AenderungslisteDUe");
                                    break;
                                // Monatsliste and Bruttoliste share one builder, told apart by its
                                // flag (false for Monatsliste, true for Bruttoliste). Both set
                                // blnPostfachAnfrage for the later ID processing.
                                case "Monatsliste":
                                    mstrDescribeStatus = "Erzeuge Datenteil Monatsliste";
                                    mstrProtokollText = "ELSTAM Protokoll Monatsliste";
                                    strDatenTeil = MakeDatenTeilAnfrageMonatsliste(false);
                                    blnPostfachAnfrage = true;
                                    break;
                                case "Bruttoliste":
                                    mstrDescribeStatus = "Erzeuge Datenteil Bruttoliste";
                                    mstrProtokollText = "ELSTAM Protokoll Bruttoliste";
                                    strDatenTeil = MakeDatenTeilAnfrageMonatsliste(true);
                                    blnPostfachAnfrage = true;
                                    break;
                                case "VersandBestaetigung":
                                    // es muss immer die Empfangsid verwendet werden
                                    strFehler = "";
                                    strEricRueck = "";
                                    // The confirmation refers to mstrElsterDatenAbholungID, which
                                    // must already hold the ID from an earlier download. No
                                    // protocol text is set in this case, so the log uses the value
                                    // already in mstrProtokollText.
                                    strDatenTeil = MakeDatenTeilBestätigungErhalt(mstrElsterDatenAbholungID);
                                    // The fetch type is cleared only after sending, in the
                                    // VersandBestaetigung branch that evaluates the reply.
                                    mstrDescribeStatus = "Senden Bestätigung der Verarbeitung gestartet";
                                    break;
                            }

                            break;
                        }
                    case "PostfachAnfrage":
                        mstrDescribeStatus = "Erzeuge Datenteil LSTB - Protokollanforderung";
                        mstrProtokollText = "ELSTAM Protokoll LstB-Protokollanforderung";
                        // The request kind comes from mstrLstbAnfrageArt. After the send, the same
                        // field decides between VerarbeiteID for KMVProtokoll or ELOProtokoll and
                        // VerarbeiteAlleID for every other kind.
                        strDatenTeil = MakeDatenTeilPostfachAnfrage(mstrLstbAnfrageArt);
                        break;

                    case "ElsterLohnDaten": // Daten für die Lohnbuchhaltung.
                        {
                            // No data part is built for ElsterLohnDaten here. After the message
                            // the method continues, and the empty data part still goes through
                            // logging and sending.
                            strDatenTeil = "";
                            MessageBox.Show("Falscher Aufruf : MakeDatenTeilLstBProt");
                        }
                        break;
                }
            }

            // The protocol text and then the XML, formatted by ModFormatXML, are written to the
            // log before sending. The log therefore records what was sent even when the send
            // fails.
            ClsAllgLohnFunktionen.ModLogDatei(mstrProtokollText);
            ClsAllgLohnFunktionen.ModLogDatei(ClsAllgLohnFunktionen.ModFormatXML(strDatenTeil));
            // The ELSTAM hint is cleared before the send so that no hint from an earlier run
            // carries over into this one.
            mstrElstamHinweis = "";

            // sende nun SensStart
            strFehler = "";
            strEricRueck = "";
            mstrDescribeProgress = "Starte ELSTAM-Versand für " + mstrDatenArt;
            Describe_Progress();
            // The outcome of ElstamSend decides between reply evaluation and the error path.
            // strFehler and strEricRueck are passed by reference and read afterwards.
            if (ElstamSend(ref strFehler, strDatenTeil, ref strEricRueck))
            {
                // bei Plausi brauchen wir nichts auswerten:
                if (mblnPlausi)
                {
                    // In plausi mode the session ends with EricBeende and true is returned. The
                    // reply is not evaluated and no data is stored.
                    EricBeende();
                    return true;
                }

                // The fetch type is checked before the data art. DownloadDatenUeberId and
                // VersandBestaetigung are handled here for any data art, and only other fetch
                // types fall through to the data-art switch in default.
                switch (mstrElsterDatenAbholungsArt)
                {
                    case "DownloadDatenUeberId":
                        {
                            mstrElsterDatenAbholungsArt = "DownloadDatenUeberId";
                            // mColId[mintColItem] supplies the ID text shown in the status line
                            // and written to the log; it is not used in the requests themselves.
                            mstrDescribeStatus = "Beginne Versand ID " + mColId[mintColItem];
                            Describe_Status();
                            ClsAllgLohnFunktionen.ModLogDatei("Beginne Versand ID " + mColId[mintColItem]);

                            // Aufruf für die schon bestätigte Abholung von Daten
                            if (ElstamSend(ref strFehler, strDatenTeil, ref strEricRueck))
                            {
                                // Only the reply of this second send, made with the same data
                                // part, is read by GetÄnderungsListenInhalt. The reply of the
                                // first send is not evaluated.
                                mstrDescribeStatus = "Lese Antwort aus";
                                Describe_Status();
                                GetÄnderungsListenInhalt(strEricRueck,"", "");
                                mstrDescribeStatus = "Schreibe in ELSTAM-Datenbank";
                                Describe_Status();
                            }

                            // bestätigung der Verarbeitung wird jetzt immer gesendet.
                            strFehler = "";
                            strEricRueck = "";
                            // The confirmation is built whether or not the second send succeeded.
                            // strFehler and strEricRueck were emptied first, so an error text from
                            // the second send is dropped and only the confirmation's outcome
                            // counts.
                            strDatenTeil = MakeDatenTeilBestätigungErhalt(mstrElsterDatenAbholungID);
                            // The fetch type is cleared before the confirmation send, so a
                            // following call on this object does not start the download sequence
                            // again, even if the confirmation fails.
                            mstrElsterDatenAbholungsArt = "";
                            mstrDescribeStatus = "Senden Bestätigung der Verarbeitung gestartet";
                            // If this send fails, the result stays false and strFehler is passed
                            // back to the caller as ElstamSend left it.
                            if (ElstamSend(ref strFehler, strDatenTeil, ref strEricRueck))
                            {
                                strFehler = "";
                                // GetRcAusBestätigungsXML reads the confirmation reply and reports
                                // problems through strFehler. An empty text after the call counts
                                // as acknowledged.
                                GetRcAusBestätigungsXML(strEricRueck, ref strFehler);
                                if (strFehler == "")
                                {
                                    // The fetched ID is updated with status value 3 and the
                                    // request is then marked by
                                    // AktualisiereAnfrageNachIDinElstam(true, false). Only after
                                    // both updates is the result set to true.
                                    AktualisiereInElstamID(3, mstrElsterDatenAbholungID, "", "", true);
                                    mstrDescribeStatus = "Senden Bestätigung vom Finanzamt quittiert";
                                    Describe_Status();
                                    AktualisiereAnfrageNachIDinElstam(true, false);
                                    elsterVerarbeittung = true;
                                }
                                else
                                {
                                    // When the confirmation is not acknowledged, the status text
                                    // is set but not shown in this branch, and the result stays
                                    // false.
                                    mstrDescribeStatus = "Fehler beim Bestätigung der Verarbeitung ";
                                }
                            }
                            break;
                        }
                    case "VersandBestaetigung":
                        {
                            // Here the single send above was the confirmation itself, so its reply
                            // is evaluated directly. The fetch type is cleared first whatever the
                            // outcome, and success triggers the same two updates as in the
                            // download branch.
                            mstrElsterDatenAbholungsArt = "";
                            strFehler = "";
                            GetRcAusBestätigungsXML(strEricRueck, ref strFehler);
                            if (strFehler == "")
                            {
                                AktualisiereInElstamID(3, mstrElsterDatenAbholungID, "", "", true);
                                mstrDescribeStatus = "Senden Bestätigung vom Finanzamt quittiert";
                                Describe_Status();
                                AktualisiereAnfrageNachIDinElstam(true, false);
                                elsterVerarbeittung = true;
                            }
                            else
                            {
                                mstrDescribeStatus = "Fehler beim Bestätigung der Verarbeitung ";
                                Describe_Status();
                            }
                        }
                        break;
                    default:
                        // Evaluation by data art for every other fetch type. Data arts with no
                        // case here, such as LStB and LSTMitteilung, leave the result false even
                        // after a successful send.
                        switch (mstrDatenArt)
                        {
                            case "DUeAnmelden":
                            case "DUeAbmelden":
                            case "DUeUmmelden":
                                {
                                    // For the three DUe kinds the reply has to carry a transfer
                                    // ticket. An empty ticket from ModGetTransferTicket is treated
                                    // as failure and a non-empty one as success. The ticket stays
                                    // in mstrTransferTicket for the writers below.
                                    mstrTransferTicket = clsElstamFunc.ModGetTransferTicket(strEricRueck);
                                    if (mstrTransferTicket != "")
                                    {
                                        mstrDescribeStatus = "Schreibe in ELSTAM-Datenbank";
                                        Describe_Status();
                                        ClsAllgLohnFunktionen.ModLogDatei("Transferticket erhalten:" + mstrTransferTicket);
                                        // Mock runs store the data through
                                        // SchreibeInLoPersElstam_Mock and live runs through
                                        // SchreibeInLoPersElstam, both called with false.
                                        if (mblnMockSystem)
                                        {
                                            SchreibeInLoPersElstam_Mock(false);
                                        }
                                        else
                                        {
                                            SchreibeInLoPersElstam(false);
                                        }
                                        ClsAllgLohnFunktionen.ModLogDatei("Daten gespeichert");
                                        elsterVerarbeittung = true;
                                    }
                                    else
                                    {
                                        // Without a ticket nothing is stored. The result is false,
                                        // the user is asked to contact the programming office, and
                                        // the log records the missing ticket.
                                        elsterVerarbeittung = false;
                                        mstrDescribeStatus = "Transferticket nicht erhalten";
                                        Describe_Status();
                                        mstrDescribeStatus = "Aktion muss wiederholt werden!";
                                        MessageBox.Show("Achtung: Der Datenversand hat kein Transferticket als Antwort ergeben." +
                                                        ClsFunktionen.VbCrLf(1) +
                                                        "Bitte setzen Sie sich mit dem Programmierbüro in Verbindung, damit die Protokolldatei analysiert werden kann.",
                                            "Versand fehlgeschlagen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        ClsAllgLohnFunktionen.ModLogDatei(
                                            "Transferticket nicht erhalten bzw. konnte nicht gelesen werden.");
                                    }
                                }
                                break;
                            case "ElsterLohn2Daten":
                                {
                                    // This case is reached only on the mock path, because the live
                                    // branch renamed mstrDatenArt to PostfachAnfrage before
                                    // sending.
                                    switch (mstrElsterDatenAbholungsArt)
                                    {
                                        case "Monatsliste":
                                        case "Bruttoliste":
                                            mstrTransferTicket = clsElstamFunc.ModGetTransferTicket(strEricRueck);
                                            if (mstrTransferTicket != "")
                                            {
                                                mstrDescribeStatus = "Schreibe in ELSTAM-Datenbank";
                                                Describe_Status();
                                                ClsAllgLohnFunktionen.ModLogDatei("Transferticket erhalten:" +
                                                                                  mstrTransferTicket);
                                                // With a ticket, the reply is stored through
                                                // SchreibeInElstam, and SchreibeInProtokoll then
                                                // records the fetch type.
                                                SchreibeInElstam(false);
                                                ClsAllgLohnFunktionen.ModLogDatei("Daten gespeichert");
                                                elsterVerarbeittung = true;
                                                SchreibeInProtokoll(mstrElsterDatenAbholungsArt);
                                                // The ticket is kept separately in
                                                // mstrDatenAbholungTransferTicket, since
                                                // mstrTransferTicket is assigned again by each
                                                // ticket-reading branch.
                                                mstrDatenAbholungTransferTicket = mstrTransferTicket;
                                                // VerarbeiteID's return value replaces the true set
                                                // just above and becomes the method's result.
                                                elsterVerarbeittung = VerarbeiteID(strEricRueck, true);
                                            }
                                            else
                                            {
                                                // Same failure handling as for the DUe kinds, but
                                                // here both status texts are shown.
                                                elsterVerarbeittung = false;
                                                mstrDescribeStatus = "Transferticket nicht erhalten";
                                                Describe_Status();
                                                mstrDescribeStatus = "Aktion muss wiederholt werden!";
                                                Describe_Status();
                                                MessageBox.Show(
                                                    "Achtung: Der Datenversand hat kein Transferticket als Antwort ergeben." +
                                                    ClsFunktionen.VbCrLf(1) +
                                                    "Bitte setzen Sie sich mit dem Programmierbüro in Verbindung, damit die Protokolldatei analysiert werden kann.",
                                                    "Versand fehlgeschlagen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                ClsAllgLohnFunktionen.ModLogDatei(
                                                    "Transferticket nicht erhalten bzw. konnte nicht gelesen werden.");
                                            }
                                            break;
                                        case "AnmeldeBestaetigungsListe":
                                            // The reply is handed to VerarbeiteAlleID with false
                                            // as its flag, and its return value becomes the
                                            // result.
                                            elsterVerarbeittung = VerarbeiteAlleID(strEricRueck, false);
                                            break;

                                        case "DownloadDatenUeberId":
                                        case "VersandBestaetigung":
                                            break;
                                    }
                                }
                                break;

                            case "PostfachAnfrage":
                            case "ElsterLohnDaten":
                                // KMVProtokoll and ELOProtokoll replies go to VerarbeiteID and
                                // every other request kind to VerarbeiteAlleID. blnPostfachAnfrage
                                // is true here only when Monatsliste or Bruttoliste was requested
                                // in the live ElsterLohn2Daten branch, which lands in this case
                                // after the renaming.
                                if (mstrLstbAnfrageArt == "KMVProtokoll" || mstrLstbAnfrageArt == "ELOProtokoll")
                                {
                                    elsterVerarbeittung = VerarbeiteID(strEricRueck, blnPostfachAnfrage);
                                }
                                else
                                {
                                    elsterVerarbeittung = VerarbeiteAlleID(strEricRueck, blnPostfachAnfrage);
                                }
                                break;
                        }
                        break;
                }
            }
            else
            {
                // A failed send ends the ERIC session. If ElstamSend left strFehler empty, the
                // method returns true even though the send did not succeed.
                EricBeende();
                if (strFehler == "")
                {
                    return true;
                }
                // The error text is logged and also stays in strFehler for the caller.
                ClsAllgLohnFunktionen.ModLogDatei(strFehler);
                return false;
            }

            // Successful non-plausi path: EricBeende is not called here, and the result is
            // whatever the evaluation branches set, or false if none did.
            return elsterVerarbeittung;
        }
    }
}
