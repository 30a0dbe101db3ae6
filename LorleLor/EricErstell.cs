/*
 * Runs one ERiC transfer for a data set: it checks the configured paths, PIN and files, opens an
 * `Eric` instance and a certificate, builds a transfer header and checks the XML, then sends or
 * only validates. It keeps the resulting XML, server answer and error text for the caller to read.
 * All settings live in static fields, so every instance shares them; the write-only properties
 * must be set before `Eric()`, `EricDekodieren` or `Create_Key` run. Each step writes `titelZeile`
 * and raises `ElsterProgress`, and every created `Eric` is closed with `Beende` in a `finally`
 * block. Console helpers parse command-line options, print help and show a final message for a
 * return code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using OwnFunctions;
namespace LorleLor
{

    /// <summary>
    /// Erstellt eine Testumgebung für die Java-Datenübertragung
    /// </summary>
    public class EricErstell
    {
        #region Rückgabecodes
        /// <summary>
        /// `Ende` prints a message for each of these codes. `Eric()` returns `ENDE_KEIN_FEHLER`,
        /// `ENDE_FEHLER`, `ENDE_DATEI_NICHT_GEFUNDEN` or `ENDE_KEINE_OPTION`, and `ParseEingabe`
        /// can add `ENDE_AUSGABE_HILFE` and `ENDE_ARGUMENT_FEHLER`.
        /// </summary>
        private const int ENDE_KEINE_OPTION = 5;
        private const int ENDE_FEHLER = 4;
        private const int ENDE_ARGUMENT_FEHLER = 3;
        private const int ENDE_AUSGABE_HILFE = 2;
        private const int ENDE_DATEI_NICHT_GEFUNDEN = 1;
        private const int ENDE_KEIN_FEHLER = 0;
        #endregion

        #region private variables
        #region Private String Variables
        /// <summary>
        /// These fields are static, so a value set through a property on one instance is seen by
        /// every other instance and by the static helpers `ParseEingabe` and `Ende`.
        /// </summary>
        private static string homeDir;
        private static string logDir;
        private static string zertifikatPfad;
        private static string zertifikatPfadPSE;
        private static string zertifikatPin;
        private static string datensatzDatei;
        private static string datenartVersion;
        private static string verfahren;
        private static string testMerker;
        private static string datenLieferant;
        private static string pdfDatei;
        private static string vorgangKz;
        private static string fehlerText;
        private static string elsterRueckgabeXml;
        private static string elsterServerAntwortXml;
        private static string datenart;
        #endregion

        #region Private bool variables
        /// <summary>
        /// `Eric()` derives this from `sendFlag` on each run, and `ParseEingabe` sets it to false
        /// for the `/n` option.
        /// </summary>
        private static bool sendeDaten;
        private static bool elstamSend;
        private static bool hatTransferhandle;
        #endregion

        #region Private int variables
        /// <summary>
        /// Stored as a long, while the `SendFlag` setter takes a uint. `Eric()` compares it with
        /// `ERIC_VALIDIERE` (2) and with 34.
        /// </summary>
        private static long sendFlag;
        #endregion

        #region private integer variables
        /// <summary>
        /// When `sendFlag` equals this value, `Eric()` validates the data set without sending it
        /// and passes false as the display argument to `Validiere`.
        /// </summary>
        private const uint ERIC_VALIDIERE = 2;
        #endregion

        #region private unsigned integer variables
        /// <summary>
        /// Written by `EricDekodieren` with the handle it gets for `zertifikatPfad`. The static
        /// field keeps the last handle after the call returns.
        /// </summary>
        private static uint zertifikatHandle = 0;
        #endregion

        // Partnerkennung des Datenanlieferanten
        private const string ELSTER_PRODUCER_ID = "00288";
        #endregion

        #region public Methods
        /// <summary>
        /// In der Variab.le string titelZeile wird der nächste Programmablauf angezeigt
        /// </summary>
        public string titelZeile = "";
        #endregion

        #region public Events
        /// <summary>
        /// Raised through `Elster_Progress` each time `titelZeile` changes, so a handler can read
        /// `TitelZeile` and show the current step.
        /// </summary>
        public event EventHandler ElsterProgress;
        #endregion

        #region Public Properties
        #region Public String Properties
        /// <summary>
        /// The input properties are write-only, and each one stores straight into a shared static
        /// field. `Eric()` and `CheckUebergabeParameter` then read those fields.
        /// </summary>
        public string DatenLieferant
        {
            set { datenLieferant = value; }
        }
        public string HomeDir
        {
            set { homeDir = value; }
        }
        public string LogDir
        {
            set { logDir = value; }
        }
        public string ZertifikatPfad
        {
            set { zertifikatPfad = value; }
        }
        public string ZertifikatPfadPSE
        {
            set { zertifikatPfadPSE = value; }
        }
        public string ZertifikatPin
        {
            set { zertifikatPin = value; }
        }
        public string DatensatzDatei
        {
            set { datensatzDatei = value; }
        }
        public string Datenart
        {
            set { datenart = value; }
        }
        public string DatenartVersion
        {
            set { datenartVersion = value; }
        }
        public string PdfDatei
        {
            set { pdfDatei = value; }
        }
        public string Verfahren
        {
            set { verfahren = value; }
        }
        public string Vorgang
        {
            set { vorgangKz = value; }
        }
        public string TestMerker
        {
            set
            {
                testMerker = value;
                // Only the four listed values are kept. Any other value, including null, is
                // replaced by an empty string before it reaches `ErzeugeTransferheader`.
                switch (testMerker)
                {
                    case "700000004":
                        break;
                    case "700000001":
                        break;
                    case "220000000":
                        break;
                    case "240000000":
                        break;
                    default:
                        testMerker = "";
                        break;
                }
            }
        }
        /// <summary>
        /// Holds the error text from the last `Eric()` or parameter check. A successful send can
        /// still leave text here, because it always stores what `HoleFehlerText` returns.
        /// </summary>
        public string FehlerText
        {
            get { return fehlerText; }
        }
        public string TitelZeile
        {
            get { return titelZeile; }
        }

        /// <summary>
        /// Set when the XML check fails and after a send or validation, to the XML that the
        /// `vorgang` call produced.
        /// </summary>
        public string ElsterRueckgabeXml
        {
            get { return elsterRueckgabeXml; }
        }

        /// <summary>
        /// Filled only on the send path of `Eric()`; validation does not change it.
        /// </summary>
        public string ElsterServerantwort
        {
            get { return elsterServerAntwortXml;}
        }
        #endregion

        #region Public bool Properties
        public bool ElstamSend
        {
            set { elstamSend = value; }
        }

        public bool HaTransferHandle
        {
            set
            {
                hatTransferhandle = value;
            }
        }
        #endregion

        #region Public int Properties
        /// <summary>
        /// Selects the action in `Eric()`: 2 validates, 34 validates with display, and any other
        /// value sends.
        /// </summary>
        public uint SendFlag
        {
            set { sendFlag = value; }
        }
        #endregion
        #endregion

        #region Den Event Methoden
        protected virtual void OnElsterProgress(EventArgs e)
        {
            // With no subscribers the null-conditional call does nothing, so progress reporting
            // works without handlers.
            ElsterProgress?.Invoke(this, e);
        }

        public void Elster_Progress()
        {
            OnElsterProgress(EventArgs.Empty);
        }
        #endregion

        #region private Methoden
        /// <summary>
        /// Each failed check overwrites `fehlerText`, so the last missing value wins. With both
        /// `homeDir` and `datensatzDatei` empty, the text is "Keine XML-DAtei vorhanden". Any gap
        /// returns `ENDE_DATEI_NICHT_GEFUNDEN`, and the file paths are only tested for being empty,
        /// not for existing.
        /// </summary>
        private int CheckUebergabeParameter()
        {
            fehlerText = "";
            if (string.IsNullOrEmpty(homeDir))
                fehlerText = "Kein Homedirectory gesetzt";
            if (string.IsNullOrEmpty(logDir))
                fehlerText = "Kein Logdirectory gesetzt";
            if (string.IsNullOrEmpty(zertifikatPfad))
                fehlerText = "Kein Zertifikatpfad gesetzt";
            if (string.IsNullOrEmpty(zertifikatPin))
                fehlerText = "Kein Zertifikatpind gesetzt";
            if (string.IsNullOrEmpty(datenartVersion))
                fehlerText = "Keine Datenartversion gesetzt";
            if (string.IsNullOrEmpty(datensatzDatei))
                fehlerText = "Keine XML-DAtei vorhanden";
            if (!string.IsNullOrEmpty(fehlerText))
                return ENDE_DATEI_NICHT_GEFUNDEN;
            return ENDE_KEIN_FEHLER;
        }
        #endregion

        #region public Methoden
        // Die Funktion gibt das Ergebnis in Form eines Rückgabecodes zurück.
        // ENDE_* ist der Rückgabewert
        public int Eric()
        {
            // Cleared at the start so that text from an earlier run does not leak into this one.
            fehlerText = "";
            bool validieren = false;
            string oeffentlicherSchluessel = "";
            string xmlDaten;
            // Es muss ein XML-DAtensatz vorhanden sein
            if(CheckUebergabeParameter() == ENDE_DATEI_NICHT_GEFUNDEN)
                return ENDE_DATEI_NICHT_GEFUNDEN;
            // These start as null so that the `finally` block can tell whether they were created
            // before an exception.
            Eric eric = null;
            // Starts at `ERIC_GLOBAL_UNKNOWN`, so the code at the end is `ENDE_FEHLER` unless
            // `Sende` or `Validiere` report `ERIC_GLOBAL_NO_ERROR`. This includes the paths where
            // an exception is caught.
            eric_fehlercode ericRueckgabe = eric_fehlercode.ERIC_GLOBAL_UNKNOWN;
            EricVorgang vorgang = null;
            try
            {
                // Die Eric-Verzeichnisse müssen gesetzt sein
                titelZeile = "Setze Eric-Verzeichnisse";
                Elster_Progress();
                // Every call builds and later closes its own `Eric` instance from the shared
                // directories.
                eric = new Eric(homeDir, logDir, true);
                // Datenübergabekpomponente
                vorgang = new EricVorgang(eric);
                uint transferHandle = 0;
                EricZertifikat zert = null;
                // This branch only updates the progress title. The certificate object below is
                // created whether or not a path is set.
                if (!string.IsNullOrEmpty(zertifikatPfad))
                {
                    titelZeile = "Überprüfe Zertifikat";
                    Elster_Progress();
                }

                titelZeile = "Hole öffentlichen Schlüssel";
                Elster_Progress();
                zert = new EricZertifikat(eric, zertifikatPin, zertifikatPfad);
                // Öffentlichen Schlüssel holen
                eric_fehlercode pruefRueckgabe = eric.GetPublicKey(zert.VerschluesselungsParameter, out oeffentlicherSchluessel);
                if (pruefRueckgabe != eric_fehlercode.ERIC_GLOBAL_NO_ERROR)
                {
                    fehlerText = pruefRueckgabe.ToString();
                    return ENDE_KEINE_OPTION;
                }

                titelZeile = "Erzeuge Transferheader";
                Elster_Progress();
                // An empty string is passed where the header call takes its versionClient value.
                string versionClient = "";
                // The header XML comes back in `xmlDaten`. When `datenartVersion` is "ElsterKMV",
                // the check below is skipped, so the test at the next branch sees the return code
                // of this header call.
                pruefRueckgabe = vorgang.ErzeugeTransferheader(datensatzDatei, verfahren, datenart, vorgangKz, testMerker,
                    ELSTER_PRODUCER_ID, datenLieferant, versionClient, oeffentlicherSchluessel, out xmlDaten);

                // Eric-XML lesen und überprüfen
                titelZeile = "Check Eric-Xml";
                Elster_Progress();
                // Achtung nur wenn nicht im KMV-Programm
                if (datenartVersion != "ElsterKMV")
                {
                    // `CheckEricXml` can write its own message into `fehlerText` through the ref
                    // argument.
                    pruefRueckgabe = vorgang.CheckEricXml(xmlDaten, datenartVersion, ref fehlerText);
                }
                // A failed header or check returns `ENDE_FEHLER` at once, keeping the produced XML
                // in `elsterRueckgabeXml` for the caller to inspect.
                if (pruefRueckgabe != eric_fehlercode.ERIC_GLOBAL_NO_ERROR)
                {
                    elsterRueckgabeXml = xmlDaten;
                    if (vorgang != null) vorgang.Dispose();
                    if (eric != null) eric.Beende();
                    return ENDE_FEHLER;
                }
                vorgang.LeseDatensatz(xmlDaten);

                // Wenn nur Validierung vorliegt
                if (sendFlag == ERIC_VALIDIERE)
                {
                    sendeDaten = false;
                    validieren = false;
                }
                // Wenn Validierung und anzeige
                else if (sendFlag == 34)
                {
                    sendeDaten = false;
                    validieren = true;
                }
                else sendeDaten = true;
                // A null PDF name is turned into an empty string before it is handed to `vorgang`.
                if (pdfDatei == null) pdfDatei = "";
                vorgang.PdfDateiName = pdfDatei;

                // Versenden
                if (sendeDaten)
                {
                    titelZeile = "Sende und drucke den Datensatz";
                    Elster_Progress();
                    if (!string.IsNullOrEmpty(zertifikatPfad))
                    {
                        titelZeile = "Sende mit Zertifikat";
                        Elster_Progress();

                    }
                    else
                    {
                        titelZeile = "Sende ohne Zertifikat";
                        Elster_Progress();
                    }
                    string serverantwort;
                    // The same `zert` and `transferHandle` are passed in, and `xmlDaten` is reused
                    // for the returned XML. `fehlerText` is always taken from `HoleFehlerText`,
                    // even on success.
                    ericRueckgabe = vorgang.Sende(datenartVersion, zert, out xmlDaten, out serverantwort, true,
                        ref transferHandle, true);
                    fehlerText = eric.HoleFehlerText(ericRueckgabe);
                    elsterRueckgabeXml = xmlDaten;
                    elsterServerAntwortXml = serverantwort;
                }
                // Validieren
                else
                {
                    titelZeile = "Validiere Daten aus der Datensatzdatei";
                    Elster_Progress();
                    string serverantwort;
                    ericRueckgabe = vorgang.Validiere(datenartVersion, zert, out xmlDaten, out serverantwort, validieren,
                        ref transferHandle, true);
                    // A successful validation clears `fehlerText`, while a failed one asks `eric`
                    // for a readable message.
                    if (ericRueckgabe == eric_fehlercode.ERIC_GLOBAL_NO_ERROR)
                        fehlerText = "";
                    else 
                        fehlerText = eric.HoleFehlerText(ericRueckgabe);
                    elsterRueckgabeXml = xmlDaten;
                }
                zert.Dispose();
            }
            catch (Ausnahme ex)
            {
                fehlerText = "Fehler: " + ex;
                Elster_Progress();
            }
            catch (TypeLoadException ex)
            {
                fehlerText = "Fehler: " + ex;
                Elster_Progress();
            }
            finally
            {
                if (vorgang != null) vorgang.Dispose();
                if (eric != null) eric.Beende();
            }
            // `ERIC_GLOBAL_NO_ERROR` maps to 0 and anything else to 4. `Ende` then prints "Nicht
            // OK" for 4 and waits for Enter on the console before the code is returned.
            var code = ericRueckgabe == eric_fehlercode.ERIC_GLOBAL_NO_ERROR ? ENDE_KEIN_FEHLER : ENDE_FEHLER;
            Ende(code);
            return code;
        }

        /// <summary>
        /// Opens its own `Eric` instance and wraps each text in an `EricString`. Their `Utf8`
        /// values are copied into a version-1 certificate parameter set. The method returns true
        /// only when `CreateKey` reports `ERIC_GLOBAL_NO_ERROR`, and `Beende` runs on every path.
        /// </summary>
        public bool Create_Key(string pin, string pfad, string strAbteilung, string strAdresse, string strOrt, 
            string strBeschreibung, string strLand, string strEmail, string strOrg, string strFirName)
        {
            Eric eric = new Eric(homeDir, logDir, true);
            EricString strAb = new EricString(strAbteilung);
            EricString strAd = new EricString(strAdresse);
            EricString strO = new EricString(strOrt);
            EricString strB = new EricString(strBeschreibung);
            EricString strL = new EricString(strLand);
            EricString strE = new EricString(strEmail);
            EricString strOr = new EricString(strOrg);
            EricString strF = new EricString(strFirName);
            eric_zertifikat_parameter zert = new eric_zertifikat_parameter();
            zert.abteilung = strAb.Utf8;
            zert.adresse = strAd.Utf8;
            zert.ort = strO.Utf8;
            zert.beschreibung = strB.Utf8;
            zert.land = strL.Utf8;
            zert.email = strE.Utf8;
            zert.organisation = strOr.Utf8;
            zert.name = strF.Utf8;
            zert.version = 1;
            try
            {
                if (eric.CreateKey(pin, pfad, zert) != eric_fehlercode.ERIC_GLOBAL_NO_ERROR)
                {
                    return false;
                }
                return true;
            }
            finally
            {
                eric.Beende();
            }

        }
        #region Private Hilfsfunktionen

        /// <summary>
        /// Reads options in "/x value" form. The first character after '/' picks the option in
        /// lower case, and the next argument supplies its value. For example, {"/V", "ESt_2011",
        /// "/n"} sets `datenartVersion` and then clears `sendeDaten`. The loop stops at the first
        /// non-zero `rc`.
        /// </summary>
        private static int ParseEingabe(string[] args)
        {
            int rc = ENDE_KEIN_FEHLER;
            // Resets the shared string fields first, so values left from an earlier call do not
            // count as given.
            datenartVersion = datensatzDatei = zertifikatPin = zertifikatPfad = logDir = homeDir = "";
            sendeDaten = true;

            // Alle erforderlichen Optionen müssen angegeben sein. Für das Zertifikat-PSE und die zugehörige PIN
            // können auch Nullzeiger angegeben werden.
            // Bei den fakultativen Optionen werden alternativ die Default-Werte verwendet, die durch Übergabe eine
            // Nullzeigers bei den Optionen explizit angegeben werden können. Hier sind auch Nullzeiger als Wert
            // möglich.
            char flag = '\0';

            for (int i = 0; rc == ENDE_KEIN_FEHLER && i < args.Length; i++)
            {
                // Wenn auch nur ein Zeichen vorhanden ist
                if (string.IsNullOrEmpty(args[i])) continue;
                // A second option before the previous one got its value is an argument error. A
                // value with no pending option hits the default case below.
                if (args[i][0] == '/')
                {
                    if (flag == '\0')
                    {
                        flag = char.ToLower(args[i][1]);
                        switch (flag)
                        {
                            case 'c':
                            case 'd':
                            case 'l':
                            case 'p':
                            case 'v':
                            case 'x':
                                break;
                            // Help and `/n` take no value, so `flag` is cleared right away and the
                            // next argument may again be an option.
                            case '?':
                            case 'h':
                                rc = ENDE_AUSGABE_HILFE;
                                flag = '\0';
                                break;
                            case 'n':
                                sendeDaten = false;
                                flag = '\0';
                                break;
                            default:
                                rc = ENDE_ARGUMENT_FEHLER;
                                break;
                        }
                    }
                    else
                    {
                        rc = ENDE_ARGUMENT_FEHLER;
                    }
                }
                else
                {
                    switch (flag)
                    {
                        case 'c':
                            zertifikatPfad = args[i];
                            break;
                        case 'd':
                            homeDir = args[i];
                            break;
                        case 'l':
                            logDir = args[i];
                            break;
                        case 'p':
                            zertifikatPin = args[i];
                            break;
                        case 'v':
                            datenartVersion = args[i];
                            break;
                        case 'x':
                            datensatzDatei = args[i];
                            break;
                        default:
                            rc = ENDE_ARGUMENT_FEHLER;
                            break;
                    }
                    // Cleared after each value, so an option takes exactly one following argument.
                    flag = '\0';
                }

            }

            // Defaults are filled in only after a clean parse. For example, without `/d` the
            // library folder is the working directory plus "\..\..\dll".
            if (rc == ENDE_KEIN_FEHLER)
            {
                if (homeDir.Length == 0)
                {
                    homeDir = Directory.GetCurrentDirectory();
                    homeDir += "\\..\\..\\dll";
                }
                if (logDir.Length == 0)
                {
                    logDir = Directory.GetCurrentDirectory();
                }
                if (datenartVersion.Length == 0)
                {
                    datenartVersion = "ESt_2011";
                }
                if (datensatzDatei.Length == 0)
                {
                    datensatzDatei = "datensatz.xml";
                }
            }
            return rc;
        }
        /// <summary>
        /// Prints the option list, defaults and sample calls for a program shown as "ericdemo", and
        /// only writes to the console.
        /// </summary>
        private static void ZeigeHilfe()
        {
            string exename = "ericdemo";
            Console.WriteLine();
            Console.WriteLine("Optionen:");
            Console.WriteLine("    [/h help]            Diese Hilfe ausgeben");
            Console.WriteLine("    [/v Datenartversion] Datenartversion");
            Console.WriteLine("    [/x xml]             Pfad zur Datensatzdatei");
            Console.WriteLine("    [/c Certificate]     Pfad zu einem Benutzerzertifikat");
            Console.WriteLine("    [/p PIN]             PIN fuer das Benutzerzertifikat, _NULL fuer einen Nullzeiger");
            Console.WriteLine("    [/d Dir]             Pfad zum Verzeichnis mit den ERiC-Bibliotheken");
            Console.WriteLine("    [/l Log]             Pfad zum Verzeichnis, in dem die ERiC-Protokolldateien geschrieben werden");
            Console.WriteLine("    [/n nicht senden]    Der Datensatz soll nicht versendet, sondern nur validiert werden");
            Console.WriteLine();
            Console.WriteLine("Standardwerte:");
            Console.WriteLine("    Datenartversion: ESt_2011");
            Console.WriteLine("    xml:             datensatz.xml");
            Console.WriteLine("    Certificate:     ''");
            Console.WriteLine("    PIN:             _NULL");
            Console.WriteLine("    Dir:             <Arbeitsverzeichnis>\\..\\..\\dll");
            Console.WriteLine("    Log:             <Arbeitsverzeichnis>");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("Beispiele:");
            Console.WriteLine("    " + exename);
            Console.WriteLine("    " + exename + " /?");
            Console.WriteLine("    " + exename + " /v ESt_2011 /x datensatz.xml");
            Console.WriteLine("    " + exename + " /v ESt_2011 /x datensatz.xml /n");
            Console.WriteLine("    " + exename + " /v ESt_2011 /x datensatz.xml /c certificate.pfx /p 123456");
            Console.WriteLine("    " + exename +
                              " /v Kontoinformation /x kontoinformation.xml /c \"http://127.0.0.1:24727/eID-Client?testmerker=520000000\" /p _NULL");
            Console.WriteLine();
        }
        /// <summary>
        /// Argument errors and missing options print their error line and then jump to the help
        /// case, so the help text follows.
        /// </summary>
        private static void Ende(int code)
        {
            Console.WriteLine();
            switch (code)
            {
                case ENDE_ARGUMENT_FEHLER:
                    Console.WriteLine("Fehler: Die Syntax der Argumente ist nicht korrekt.\n");
                    goto case ENDE_AUSGABE_HILFE;

                case ENDE_AUSGABE_HILFE:
                    ZeigeHilfe();
                    break;

                case ENDE_DATEI_NICHT_GEFUNDEN:
                    Console.WriteLine("Fehler: Die XML-Datei wurde nicht gefunden.");
                    break;

                case ENDE_KEINE_OPTION:
                    Console.WriteLine("Fehler: Es wurde keine Option angegeben.\n");
                    goto case ENDE_AUSGABE_HILFE;

                case ENDE_KEIN_FEHLER:
                    break;

                default:
                    Console.WriteLine("Nicht OK");
                    break;
            }
            // Alle nicht erzwungenen Programmende behalten das Konsolenfenster bis zum ENTER 
            Console.Write("Bitte drücken Sie die Eingabetaste");
            Console.ReadLine();
        }
        #endregion

        /// <summary>
        /// Dekodiert die übergebenen XML-Daten mit dem Zertifikat
        /// </summary>
        public bool EricDekodieren(string strXML, ref string strDekodiertesXML, ref string strFehler)
        {
            // Uses the same parameter check as `Eric()`, so a data set file must be configured
            // even for decoding.
            if (CheckUebergabeParameter() == ENDE_DATEI_NICHT_GEFUNDEN)
            {
                strFehler = "Fehler bei CheckUebergabeParameter ";
                return false;
            }
            Eric eric = null;
            try
            {
                titelZeile = "Setze Eric-Verzeichnisse";
                Elster_Progress();
                eric = new Eric(homeDir, logDir, true);

                uint zertHandle;
                uint flag;
                // The handle is stored in the static `zertifikatHandle` as well as being used
                // locally.
                eric.GetHandleToCertificate(out zertHandle, out flag, zertifikatPfad);
                zertifikatHandle = zertHandle;
                EricString pin = new EricString(zertifikatPin);

                // Sicherheitsparameter initialisieren
                eric_verschluesselungs_parameter secParam = new eric_verschluesselungs_parameter()
                {version = 3};
                secParam.pin = pin.Utf8;
                secParam.zertfikatHandle = zertHandle;

                eric_fehlercode ericRueckgabe = eric.DekodiereDaten(secParam.zertfikatHandle, zertifikatPin,
                     strXML, out strDekodiertesXML);
                // On failure the enum name of the code is handed back through `strFehler`. Success
                // and failure are reported through the bool result.
                if (ericRueckgabe != eric_fehlercode.ERIC_GLOBAL_NO_ERROR)
                {
                    if (ericRueckgabe != eric_fehlercode.ERIC_GLOBAL_NO_ERROR)
                    {
                        strFehler = ericRueckgabe.ToString();
                    }
                    // Beende runs in the finally block below on every path.
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strFehler = "Fehler beim Dekodieren: " + ex;
                return false;
            }
            finally
            {
                if (eric != null) eric.Beende();
            }
        }
        #endregion
    }
}
