/*
 * Turns a numeric return code, passed as a decimal string, into a fixed German message line for
 * display or logging. The single static method is a stateless lookup: one string switch compares
 * the argument with each code literal and returns a constant that holds a symbolic constant name,
 * the code in brackets and a plain-text description. An input that matches no case is handed back
 * unchanged. There are no fields, so calls can be made in any order and from several threads at
 * once without sharing anything.
 */
using System;
using System.Text;

namespace LorleLor
{
    /// <summary>
    /// The class is static, so it cannot be instantiated and its one method is called directly on
    /// the type name; it holds no data besides the string literals in the switch.
    /// </summary>
    public static class EricDef
    {
        /// <summary>
        /// Holt zu ERIC-Rückgabewert den Klartext seines Fehlers.
        /// </summary>
        public static string GetEricFehlerCode(string strRC)
        {
            // A switch on a string matches ordinally and case-sensitively against the literals, so
            // callers must pass the bare decimal digits: " 0", "00" or "+0" match nothing and fall
            // through to default. A null argument also matches no label and reaches default. C#
            // rejects duplicate case labels at compile time, so adding a code that already exists
            // fails to build instead of shadowing the earlier entry. The order of the cases has no
            // effect on which one matches.
            switch (strRC)
            {
                // Zero is the only success code in the table; every other key is a nine-digit
                // number beginning with 610. An int result becomes a matching key through
                // ToString, for example 0 gives "0" and 610001014 gives "610001014".
                case "0":
                    // Success gets a message in the same "NAME / [code] text" layout as the
                    // errors, so a caller that logs every result through this method gets uniform
                    // lines without special-casing zero.
                    return "ERIC_OK  / [0]Verarbeitung fehlerfrei.";
                // Every key from here to the transfer block begins with 610001, and each of its
                // messages starts with the ERIC_GLOBAL_ prefix. The bracketed number inside each
                // text repeats the key, so the returned line alone identifies the code that was
                // looked up.
                case "610001001":
                    return "ERIC_GLOBAL_UNKNOWN  / [610001001] Verarbeitung fehlerhaft, keine genaueren Informationen vorhanden.";
                case "610001002":
                    return "ERIC_GLOBAL_PRUEF_FEHLER  / [610001002] Fehler während der Plausibilitätsprüfung, Datensatz nicht plausibel.";
                case "610001007":
                    return "ERIC_GLOBAL_FEHLERMELDUNG_NICHT_VORHANDEN  / [610001007] Keine Klartextfehlermeldung vorhanden.";
                case "610001008":
                    return "ERIC_GLOBAL_KEINE_DATEN_VORHANDEN  / [610001008] Für den übergebenen Wert sind keine Daten vorhanden.";
                case "610001013":
                    return "ERIC_GLOBAL_NICHT_GENUEGEND_ARBEITSSPEICHER  / [610001013] Es ist nicht genügend Arbeitsspeicher vorhanden.";
                // Worked example: GetEricFehlerCode("610001014") matches this label and returns
                // "ERIC_GLOBAL_DATEI_NICHT_GEFUNDEN  / [610001014] Datei nicht gefunden.", which
                // is the constant name, two spaces, a slash, the code in brackets and the German
                // description.
                case "610001014":
                    return "ERIC_GLOBAL_DATEI_NICHT_GEFUNDEN  / [610001014] Datei nicht gefunden.";
                case "610001016":
                    return "ERIC_GLOBAL_STEUERNUMMER_UNGUELTIG  / [610001016] Ungültige Steuernummer.";
                case "610001017":
                    return "ERIC_GLOBAL_ILLEGAL_STATE  / [610001017] Ungültiger Zustand.";
                case "610001018":
                    return "ERIC_GLOBAL_FUNKTION_NICHT_ERLAUBT  / [610001018] Die aufgerufene Funktion ist nicht erlaubt.";
                // Codes 610001019 and 610001020 both concern real cases as opposed to test cases.
                // Their texts say such cases are not currently allowed for the procedure or data
                // type, or cannot be sent with a beta version, in which case no files are created
                // for sending.
                case "610001019":
                    return "ERIC_GLOBAL_ECHTFALL_NICHT_ERLAUBT  / [610001019] Für dieses Verfahren/diese Datenart sind Echtfälle derzeit nicht erlaubt.";
                case "610001020":
                    return "ERIC_GLOBAL_NO_VERSAND_IN_BETA_VERSION  / [610001020] Der Versand von Echtfällen (= Fällen ohne gesetzten Testmerker) ist mit dieser BETA-Version nicht möglich! Es werden daher KEINE Dateien für den Versand angelegt.";
                case "610001022":
                    return "ERIC_GLOBAL_UFA_VZ_NICHT_UNTERSTUETZT  / [610001022] Die übergebene Unterfallart bzw. der Veranlagungszeitraum werden nicht unterstützt.";
                case "610001025":
                    return "ERIC_GLOBAL_TESTMERKER_UNGUELTIG  / [610001025] Der übergebene Testmerker ist für das angegebene Verfahren nicht zulässig.";
                case "610001026":
                    return "ERIC_GLOBAL_DATENSATZ_ZU_GROSS  / [610001026] Der zu versendende Datensatz ist zu groß.";
                case "610001027":
                    return "ERIC_GLOBAL_VERSCHLUESSELUNGS_PARAMETER_NICHT_ERLAUBT  / [610001027] Bei der angegebenen Versandart dürfen Verschlüsselungsparameter nicht angegeben werden.";
                case "610001028":
                    return "ERIC_GLOBAL_NUR_PORTALZERTIFIKAT_ERLAUBT  / [610001028] Bei der angegebenen Versandart sind nur Portal-Zertifikate erlaubt.";
                case "610001029":
                    return "ERIC_GLOBAL_ABRUFCODE_NICHT_ERLAUBT  / [610001029] Bei der übermittelten Datenart darf kein Abrufcode ungleich NULL angegeben werden.";
                case "610001030":
                    return "ERIC_GLOBAL_ERROR_XML_CREATE  / [610001030] Es ist ein Fehler bei der Umwandlung nach XML aufgetreten.";
                case "610001031":
                    return "ERIC_GLOBAL_TEXTPUFFERGROESSE_FIX  / [610001031] Die Größe des Textpuffers kann nicht verändert werden.";
                // Several messages, this one among them, refer the user to a log file named
                // eric.log. This method neither reads nor checks that file; it only returns the
                // fixed text, so the details have to be looked up there separately.
                case "610001032":
                    return "ERIC_GLOBAL_INTERNER_FEHLER  / [610001032] Interner Fehler aufgetreten! Details stehen ggf. im Logfile (eric.log).";
                case "610001033":
                    return "ERIC_GLOBAL_ARITHMETIKFEHLER  / [610001033] Bei einer arithmetischen Operation ist ein Fehler aufgetreten! Details stehen im Logile (eric.log)";
                // Codes 610001040 and 610001041 describe misuse of buffers: the same buffer handle
                // passed more than once, or a write beyond the buffer's maximum length. The text
                // is only a description, and nothing here inspects any buffer.
                case "610001040":
                    return "ERIC_GLOBAL_PUFFER_ZUGRIFFSKONFLIKT  / [610001040] Ein Puffer-Handle wurde mehrfach übergeben.";
                case "610001041":
                    return "ERIC_GLOBAL_PUFFER_UEBERLAUF  / [610001041] Es wurde versucht, einen Puffer über die maximal mögliche Länge hinaus zu beschreiben.";
                case "610001045":
                    return "ERIC_GLOBAL_COMMONDATA_NICHT_VERFUEGBAR / 610001045, commonData// konnte nicht geladen werden";
                case "610001102":
                    return "ERIC_GLOBAL_UNKNOWN_PARAMETER_ERROR  / [610001102] Unbekannter Parameterfehler.";
                case "610001108":
                    return "ERIC_GLOBAL_CHECK_CORRUPTED_NDS  / [610001108] Defekter Nutzdatensatz.";
                case "610001109":
                    return "ERIC_GLOBAL_NDS_TYPE_IS_NOT_ERKLAERUNGSSTEUER  / [610001109] Der Nutzdatensatz muss vom Typ Erklärungssteuer sein.";
                // Codes 610001206 to 610001209 concern the parameters for an encrypted or
                // authenticated send: missing encryption parameters, a missing PIN, or more than
                // one send flag given. Code 610001218 is a related case, an impossible combination
                // of send flags.
                case "610001206":
                    return "ERIC_GLOBAL_VERSCHLUESSELUNGS_PARAMETER_NICHT_ANGEGEBEN  / [610001206] Verschlüsselter/authentifizierter Versand gewünscht, aber keine notwendigen Verschlüsselungsparameter angegeben.";
                case "610001208":
                    return "ERIC_GLOBAL_SEND_AUTH_PIN_NICHT_ANGEGEBEN_RESERVIERT  / [610001208] Es wurde keine PIN angegeben.";
                case "610001209":
                    return "ERIC_GLOBAL_SEND_FLAG_MEHR_ALS_EINES  / [610001209] Es ist mehr als ein Versandflag angegeben.";
                case "610001212":
                    return "ERIC_GLOBAL_VERFAHREN_NICHT_UNTERSTUETZT  / [610001212] Das übergebene Verfahren ist unbekannt bzw. wird nicht unterstützt.";
                case "610001213":
                    return "ERIC_GLOBAL_DATENART_NICHT_UNTERSTUETZT  / [610001213] Es ist eine unbekannte bzw. in dem Verfahren nicht unterstützte Datenart angegeben.";
                case "610001214":
                    return "ERIC_GLOBAL_EINGABE_FORMAT_NICHT_UNTERSTUETZT  / [610001214] Fehlerhaftes Eingabeformat: Als Eingabeformat wird nur der ElsterXML-Datensatz unterstützt.";
                case "610001215":
                    return "ERIC_GLOBAL_VORGANG_NICHT_UNTERSTUETZT  / [610001215] Der übergebene Vorgang ist unbekannt bzw. wird nicht unterstützt.";
                case "610001218":
                    return "ERIC_GLOBAL_UNGUELTIGE_FLAG_KOMBINATION  / [610001218] Die Kombination der Versandflags ist nicht möglich.";
                case "610001220":
                    return "ERIC_GLOBAL_ERSTE_SEITE_DRUCK_NICHT_UNTERSTUETZT  / [610001220] Der Erste-Seite-Druck ist nur für Steuerberater bei nicht-authentifizierten Einkommenssteuerfällen ab Veranlagungszeitraum 2010 ohne Versandanforderung erlaubt.";
                case "610001222":
                    return "ERIC_GLOBAL_UNGUELTIGER_PARAMETER  / [610001222] Die angegeben Parameter sind ungültig oder unvollständig.";
                case "610001223":
                    return "ERIC_GLOBAL_EINGANGSDATENSATZ_ZU_GROSS  / [610001223] Der übergebene Eingangsdatensatz ist zu groß.";
                case "610001224":
                    return "ERIC_GLOBAL_DRUCK_FUER_VERFAHREN_NICHT_ERLAUBT  / [610001224] Für das angegebene Verfahren wird der Druck nicht unterstützt.";
                case "610001225":
                    return "ERIC_GLOBAL_VERSAND_ART_NICHT_UNTERSTUETZT  / [610001225] Die Versandart ist für das angegebene Verfahren nicht erlaubt.";
                case "610001226":
                    return "ERIC_GLOBAL_UNGUELTIGE_PARAMETER_VERSION  / [610001226] Die angegebene Version des Parameters ist ungültig.";
                case "610001227":
                    return "ERIC_GLOBAL_TRANSFERHANDLE  / [610001227] Für das Verfahren Datenabholung wurde ein illegaler Transferhandle angegeben.";
                // Codes in the 6100014xx range cover helper functions. 610001400 is a general
                // helper failure, and 610001404 reports that the state or tax office with the
                // given number does not take part in the procedure for the given tax type.
                case "610001400":
                    return "ERIC_GLOBAL_UTI_ERROR  / [610001400] Allgemeiner Fehler bei einer Hilfsfunktion.";
                case "610001404":
                    return "ERIC_GLOBAL_UTI_COUNTRY_NOT_SUPPORTED  / [610001404] Das Bundesland/Finanzamt mit der angegebenen Nummer nimmt bei der angegebenen Steuerart am ELSTER-Verfahren nicht teil.";
                // Codes 610001501 to 610001524 describe rejected bank and identification data. The
                // IBAN codes 501 to 504 cover format, country code, country-specific layout and
                // check digit, and the BIC codes 510 and 511 cover format and country code. Each
                // text states the rule that failed, so a caller can show the returned line
                // directly as a validation hint.
                case "610001501":
                    return "ERIC_GLOBAL_IBAN_FORMALER_FEHLER  / [610001501] Ungültige IBAN: IBAN muss aus zweistelligem Ländercode gefolgt von zweistelliger Prüfziffer gefolgt von der Basic Bank Account Number bestehen.";
                case "610001502":
                    return "ERIC_GLOBAL_IBAN_LAENDERCODE_FEHLER  / [610001502] Ungültige IBAN: Der angegebene Ländercode ist ungültig oder wird aktuell im ELSTER-Verfahren nicht unterstützt.";
                case "610001503":
                    return "ERIC_GLOBAL_IBAN_LANDESFORMAT_FEHLER  / [610001503] Ungültige IBAN: Die angegebene IBAN entspricht nicht dem für das angegebene Land definierten formalen Aufbau der IBAN.";
                case "610001504":
                    return "ERIC_GLOBAL_IBAN_PRUEFZIFFER_FEHLER  / [610001504] Ungültige IBAN: Die Prüfziffernberechnung zur angegebenen IBAN führt zu einer abweichenden Prüfziffer.";
                case "610001510":
                    return "ERIC_GLOBAL_BIC_FORMALER_FEHLER  / [610001510] Ungültiger BIC: Der formale Aufbau des angegeben BIC ist ungültig.";
                case "610001511":
                    return "ERIC_GLOBAL_BIC_LAENDERCODE_FEHLER  / [610001511] Ungültiger BIC: Der angegebene Ländercode ist ungültig oder wird aktuell im ELSTER-Verfahren nicht unterstützt.";
                case "610001519":
                    return "ERIC_GLOBAL_ZULASSUNGSNUMMER_ZU_LANG  / [610001519] Die angegebene Zulassungsnummer entspricht nicht den Längenvorgaben. Es sind maximal 6 Stellen erlaubt.";
                // Each identification-number code from 610001520 to 610001524 names a single rule:
                // the length of 11 characters, digits only, exactly one digit appearing twice in
                // the first ten positions, a first digit greater than 3, and a correct check
                // digit.
                case "610001520":
                    return "ERIC_GLOBAL_IDNUMMER_LAENGE_UNGUELTIG  / [610001520] Ungültige IDNummer: Die Länge der Identifikationsnummer ist falsch, es werden 11 Zeichen erwartet.";
                case "610001521":
                    return "ERIC_GLOBAL_IDNUMMER_NICHT_NUMERISCH  / [610001521] Ungültige IDNummer: Identifikationsnummer nicht im numerischen Format.";
                case "610001522":
                    return "ERIC_GLOBAL_IDNUMMER_NICHT_GENAU_EINE_ZIFFER_DOPPELT  / [610001522] Ungültige IDNummer: In den ersten 10 Stellen der Identifikationsnummer muss genau eine Ziffer doppelt vorkommen.";
                case "610001523":
                    return "ERIC_GLOBAL_IDNUMMER_ERSTE_ZIFFER_UNGUELTIG  / [610001523] Ungültige IDNummer: Die erste Ziffer der Identifikationsnummer muss größer als 3 sein.";
                case "610001524":
                    return "ERIC_GLOBAL_IDNUMMER_PRUEFZIFFER_UNGUELTIG  / [610001524] Ungültige IDNummer: Die Prüfziffer der Identifikationsnummer ist falsch.";
                // This text asks the user to start an update. The method only returns the message;
                // it does not trigger anything itself.
                case "610001851":
                    return "ERIC_GLOBAL_UPDATE_NECESSARY  / [610001851] Update des,ERIC erforderlich. Starten Sie nun das Update.";
                // Codes 610001860 and 610001861 separate an invalid setting name from an invalid
                // setting value, so the caller can tell which part of a name/value pair was
                // rejected.
                case "610001860":
                    return "ERIC_GLOBAL_EINSTELLUNG_NAME_UNGUELTIG  / [610001860] Ungültiger Name für Einstellung.";
                case "610001861":
                    return "ERIC_GLOBAL_EINSTELLUNG_WERT_UNGUELTIG  / [610001861] Ungültiger Wert für Einstellung.";
                case "610001862":
                    return "ERIC_GLOBAL_ERR_DEKODIEREN  / [610001862] Fehler beim Dekodieren.";
                case "610001863":
                    return "ERIC_GLOBAL_FUNKTION_NICHT_UNTERSTUETZT  / [610001863] Die aufgerufene Funktion wird nicht unterstützt.";
                case "610001864":
                    return "ERIC_GLOBAL_NUTZDATENTICKET_UNGUELTIG  / [610001864] Fehler im übergebenen EDS-XML: Es wurde kein oder ein ungültiges Nutzdatenticket angegegeben, siehe Schema-Definition des Nutzdaten-Headers";
                // Keys from here up to the crypt block begin with 610101, and their messages carry
                // the ERIC_TRANSFER_ prefix. They describe communication with the receiving server
                // and the structure of the XML being sent.
                case "610101200":
                    return "ERIC_TRANSFER_COM_ERROR  / [610101200] Allgemeiner Kommunikationsfehler.";
                case "610101201":
                    return "ERIC_TRANSFER_VORGANG_NICHT_UNTERSTUETZT  / [610101201] Dieser Vorgang wird von der aufgerufenen Funktion nicht unterstützt.";
                case "610101210":
                    return "ERIC_TRANSFER_ERR_XML_THEADER  / [610101210] Fehler im Transferheader. Der ELSTER-Annahmeserver hat einen Fehler zurückgemeldet. Bitte werten Sie die Serverantwort aus.";
                case "610101251":
                    return "ERIC_TRANSFER_ERR_PARAM  / [610101251] Es wurden ungültige Parameter übergeben.";
                // The "//" pairs around tag names such as Datenteil are plain characters inside
                // the string literals, not C# comments. They are returned as part of the text, so
                // a UI showing the message shows them too.
                case "610101252":
                    return "ERIC_TRANSFER_ERR_DATENTEILNOTFOUND  / [610101252] Im XML-String konnte der Text //< Datenteil >// nicht gefunden werden.";
                case "610101253":
                    return "ERIC_TRANSFER_ERR_DATENTEILENDNOTFOUND  / [610101253] Im XML-String konnte der Text //</DatenTeil>// nicht gefunden werden.";
                case "610101255":
                    return "ERIC_TRANSFER_ERR_BEGINDATENLIEFERANT  / [610101255] Im XML-String konnte der Text //< DatenLieferant >// nicht gefunden werden.";
                case "610101256":
                    return "ERIC_TRANSFER_ERR_ENDDATENLIEFERANT  / [610101256] Im XML-String konnte der Text //</DatenLieferant>// nicht gefunden werden.";
                case "610101257":
                    return "ERIC_TRANSFER_ERR_BEGINTRANSPORTSCHLUESSEL  / [610101257] Im XML-String konnte der Text //< TransportSchluessel >// nicht gefunden werden.";
                case "610101258":
                    return "ERIC_TRANSFER_ERR_ENDTRANSPORTSCHLUESSEL  / [610101258] Im XML-String konnte der Text //</TransportSchluessel>// nicht gefunden werden.";
                case "610101259":
                    return "ERIC_TRANSFER_ERR_BEGINDATENGROESSE  / [610101259] Im XML-String konnte der Text //< DatenGroesse >// nicht gefunden werden.";
                case "610101260":
                    return "ERIC_TRANSFER_ERR_ENDDATENGROESSE  / [610101260] Im XML-String konnte der Text //</DatenGroesse>// nicht gefunden werden.";
                // The codes from 610101271 to 610101283 describe failures of the data exchange
                // itself: a send error, response data that were not PKCS#7-encrypted, no proxy or
                // server connection, no response, missing proxy credentials, and a timeout.
                case "610101271":
                    return "ERIC_TRANSFER_ERR_SEND  / [610101271] Beim Datenaustausch ist ein Fehler aufgetreten.";
                case "610101274":
                    return "ERIC_TRANSFER_ERR_NOTENCRYPTED  / [610101274] Die Antwortdaten waren nicht PKCS#7-verschlüsselt.";
                case "610101276":
                    return "ERIC_TRANSFER_ERR_PROXYCONNECT  / [610101276] Verbindung zum ProxyServer konnte nicht aufgebaut werden.";
                case "610101278":
                    return "ERIC_TRANSFER_ERR_CONNECTSERVER  / [610101278] Zu den Servern konnte keine Verbindung aufgebaut werden.";
                case "610101279":
                    return "ERIC_TRANSFER_ERR_NORESPONSE  / [610101279] Von der Clearingstelle konnte keine Antwort empfangen werden.";
                case "610101280":
                    return "ERIC_TRANSFER_ERR_PROXYAUTH  / [610101280] Der Proxyserver erwartet Anmeldedaten.";
                case "610101282":
                    return "ERIC_TRANSFER_ERR_PROXYAUTH  / [610101280] Der Proxyserver erwartet Anmeldedaten.";
                case "610101283":
                    return "ERIC_TRANSFER_ERR_TIMEOUT  / [610101283] Bei der Kommunikation mit dem Server kam es zu einer Zeitüberschreitung.";
                case "610101291":
                    return "ERIC_TRANSFER_ERR_OTHER  / [610101291] Sonstiger, nicht definierter Fehler aufgetreten.";
                // Both this text and the one for 610101210 tell the user to evaluate the server's
                // response. For bulk data, this one adds that every user-data block must be
                // checked to find the faulty record, which the code table alone cannot do.
                case "610101292":
                    return "ERIC_TRANSFER_ERR_XML_NHEADER  / [610101292] Fehler im NutzdatenHeader. Der ELSTER-Annahmeserver hat einen Fehler zurückgemeldet. Bitte werten Sie die Serverantwort aus. Bei Sammeldaten sind alle Nutzdatenblöcke zu prüfen, um den fehlerhaften Datensatz identifizieren zu können.";
                case "610101293":
                    return "ERIC_TRANSFER_ERR_XML_ENCODING  / [610101293] Das XML liegt im falschen Encoding vor.";
                case "610101294":
                    return "ERIC_TRANSFER_ERR_ENDSIGUSER  / [610101294] Im XML-String konnte der Text //</SigUser>// nicht gefunden werden.";
                case "610101295":
                    return "ERIC_TRANSFER_ERR_XMLTAG_NICHT_GEFUNDEN  / [610101295] Im XML-String konnte ein Tag nicht gefunden werden.";
                // This message states that the manufacturer ID in the transfer header must be a
                // five-digit number. No such check happens in this method; it only names the rule.
                case "610101296":
                    return "ERIC_TRANSFER_ERR_HERSTELLERID_UNGUELTIG  / [610101296] Hersteller ID im Transferheader keine 5 stellige Zahl.";
                // Keys from here up to the IO block begin with 610201, and their messages carry
                // the ERIC_CRYPT_ prefix. The cases here are not in numeric order: 610201016 and
                // 610201203 come before 610201101, and 610201208 comes before 610201200. This does
                // not affect matching, but a search by number should not rely on the order.
                case "610201016":
                    return "ERIC_CRYPT_ERROR_CREATE_KEY  / [610201016] Fehler bei der Schlüsselerzeugung.";
                case "610201203":
                    return "ERIC_CRYPT_NICHT_UNTERSTUETZTES_PSE_FORMAT  / [610201203] Das Format der PSE wird nicht unterstützt.";
                // From 610201101 through 610201127, and again at 610201212, the description begins
                // with "eSigner:". This marks the errors raised by signing, encryption and token
                // access: handles, sessions, PIN state, PKCS#7 and PKCS#12 objects, hard and soft
                // keys, and XML signatures.
                case "610201101":
                    return "ERIC_CRYPT_E_INVALID_HANDLE  / [610201101] eSigner: Ungültiges Token Handle.";
                case "610201102":
                    return "ERIC_CRYPT_E_MAX_SESSION  / [610201102] eSigner: Zu viele Sessions geöffnet.";
                case "610201103":
                    return "ERIC_CRYPT_E_BUSY  / [610201103] eSigner: Überlastung.";
                case "610201104":
                    return "ERIC_CRYPT_E_OUT_OF_MEM  / [610201104] eSigner: Speicherzuordnungsfehler.";
                case "610201105":
                    return "ERIC_CRYPT_E_PSE_PATH  / [610201105] eSigner: Ungültiger PSE Pfad.";
                case "610201106":
                    return "ERIC_CRYPT_E_PIN_WRONG  / [610201106] eSigner: Falsche PIN.";
                case "610201107":
                    return "ERIC_CRYPT_E_PIN_LOCKED  / [610201107] eSigner: PIN gesperrt.";
                case "610201108":
                    return "ERIC_CRYPT_E_P7_READ  / [610201108] eSigner: Fehler beim Lesen des PKCS#7-Objekts.";
                case "610201109":
                    return "ERIC_CRYPT_E_P7_DECODE  / [610201109] eSigner: Fehler beim PKCS#7 Dekodieren.";
                case "610201110":
                    return "ERIC_CRYPT_E_P7_RECIPIENT  / [610201110] eSigner: Entschlüsselungszertifikat nicht in Empfängerliste enthalten.";
                case "610201111":
                    return "ERIC_CRYPT_E_P12_READ  / [610201111] eSigner: Fehler beim Lesen des PKCS#12-Objekts.";
                case "610201112":
                    return "ERIC_CRYPT_E_P12_DECODE  / [610201112] eSigner: Fehler beim Dekodieren des PKCS#12-Objekts.";
                case "610201113":
                    return "ERIC_CRYPT_E_P12_SIG_KEY  / [610201113] eSigner: Fehler beim Zugriff auf Soft-PSE-Signaturschlüssel.";
                case "610201114":
                    return "ERIC_CRYPT_E_P12_ENC_KEY  / [610201114] eSigner: Fehler beim Zugriff auf Soft-PSE Entschlüsselungsschlüssel.";
                case "610201115":
                    return "ERIC_CRYPT_E_P11_SIG_KEY  / [610201115] eSigner: Fehler beim Zugriff auf Hard-Token Signaturschlüssel.";
                case "610201116":
                    return "ERIC_CRYPT_E_P11_ENC_KEY  / [610201116] eSigner: Fehler beim Zugriff auf Hard-Token Entschlüsselungsschlüssel.";
                case "610201117":
                    return "ERIC_CRYPT_E_XML_PARSE  / [610201117] eSigner: Fehler beim Parsen der XML-Eingabedatei.";
                case "610201118":
                    return "ERIC_CRYPT_E_XML_SIG_ADD  / [610201118] eSigner: Fehler beim Erzeugen des XML-Signaturasts.";
                case "610201119":
                    return "ERIC_CRYPT_E_XML_SIG_TAG  / [610201119] eSigner: XML-Signaturtag nicht vorhanden.";
                case "610201120":
                    return "ERIC_CRYPT_E_XML_SIG_SIGN  / [610201120] eSigner: Fehler bei XML-Signaturerzeugung.";
                case "610201121":
                    return "ERIC_CRYPT_E_ENCODE_UNKNOWN  / [610201121] eSigner: Parameter-Fehler, unbekanntes Encoding.";
                case "610201122":
                    return "ERIC_CRYPT_E_ENCODE_ERROR  / [610201122] eSigner: Encoding-Fehler.";
                case "610201123":
                    return "ERIC_CRYPT_E_XML_INIT  / [610201123] eSigner: XML Initialisierungsfehler.";
                case "610201124":
                    return "ERIC_CRYPT_E_ENCRYPT  / [610201124] eSigner: Fehler beim Verschlüsseln.";
                case "610201125":
                    return "ERIC_CRYPT_E_DECRYPT  / [610201125] eSigner: Fehler beim Entschlüsseln.";
                // 610201126 is the code for an empty PKCS#11 slot list, which the text explains as
                // no card being inserted. The next code, 610201127, means no signature or
                // encryption certificates or keys were found.
                case "610201126":
                    return "ERIC_CRYPT_E_P11_SLOT_EMPTY  / [610201126] eSigner: Leere Slotliste, d.h. keine Karte gesteckt (PKCS#11).";
                case "610201127":
                    return "ERIC_CRYPT_E_NO_SIG_ENC_KEY  / [610201127] eSigner: Keine Signatur-/Verschlüsselungs-Zertifikate/-Schlüssel (PKCS#11).";
                case "610201208":
                    return "ERIC_CRYPT_E_INTERN  / [610201208] Interner Fehler aufgetreten! Details stehen ggf. im Logfile (eric.log).";
                case "610201200":
                    return "ERIC_CRYPT_ZERTIFIKAT  / [610201200] Fehler beim Zugriff auf Zertifikat.";
                case "610201201":
                    return "ERIC_CRYPT_SIGNATUR  / [610201201] Fehler bei Signaturerzeugung.";
                case "610201202":
                    return "ERIC_CRYPT_PSE_PFAD  / [610201202] Ungültiger PSE-Pfad.";
                // The PIN-related codes here cover different cases. 610201205 means a PIN is
                // required, 610201206 means the chosen PIN is not strong enough, and 610201211
                // means it contains invalid characters such as umlauts. This lets a dialog show
                // the specific reason.
                case "610201205":
                    return "ERIC_CRYPT_PIN_BENOETIGT  / [610201205] Für die ausgewählte Operation muss eine PIN angegeben werden.";
                case "610201206":
                    return "ERIC_CRYPT_PIN_STAERKE_NICHT_AUSREICHEND  / [610201206] Die gewünschte PIN ist nicht sicher genug (z.B. zu kurz).";
                case "610201209":
                    return "ERIC_CRYPT_ZERTIFIKATSPFAD_KEIN_VERZEICHNIS  / [610201209] Der angegebene Zertifikatspfad ist kein Verzeichnis.";
                case "610201210":
                    return "ERIC_CRYPT_ZERTIFIKATSDATEI_EXISTIERT_BEREITS  / [610201210] Im angegebenen Verzeichnis existiert bereits ein Bestandteil eines ERiC-Zertifikats.";
                case "610201211":
                    return "ERIC_CRYPT_PIN_ENTHAELT_UNGUELTIGE_ZEICHEN  / [610201211] Die gewünschte PIN enthält ungültige Zeichen (z.B. Umlaute).";
                case "610201212":
                    return "ERIC_CRYPT_E_INVALID_PARAM_ABC  / [610201212] eSigner: Der Abrufcode besitzt eine falsche Struktur oder enthält ungültige Zeichen.";
                // Keys from here up to the print block begin with 610301, and their messages carry
                // the ERIC_IO_ prefix. They cover reading, parsing and generating the input and
                // user-data records.
                case "610301001":
                    return "ERIC_IO_FEHLER  / [610301001] Verarbeitung fehlerhaft, keine genaueren Informationen vorhanden.";
                case "610301005":
                    return "ERIC_IO_DATEI_INKORREKT  / [610301005] Der Dateiaufbau ist nicht korrekt.";
                case "610301006":
                    return "ERIC_IO_PARSE_FEHLER  / [610301006] Fehler beim Parsen der Eingabedaten, Details stehen ggf. im Logfile (eric.log).";
                case "610301007":
                    return "ERIC_IO_NDS_GENERIERUNG_FEHLGESCHLAGEN  / [610301007] Die Generierung des Nutzdatensatzes ist fehlgeschlagen.";
                case "610301010":
                    return "ERIC_IO_MASTERDATENSERVICE_NICHT_VERFUEGBAR  / [610301010] Interner Fehler, der Masterdatenservice ist nicht verfügbar.";
                case "610301014":
                    return "ERIC_IO_STEUERZEICHEN_IM_NDS  / [610301014] Es wurden ungültige Steuerzeichen im Nutzdatensatz gefunden.";
                case "610301031":
                    return "ERIC_IO_VERSIONSINFORMATIONEN_NICHT_GEFUNDEN  / [610301031] Die Versionsinformationen der ERiC-Bibliotheken konnten nicht ausgelesen werden.";
                case "610301104":
                    return "ERIC_IO_FALSCHES_VERFAHREN  / [610301104] Der Wert im Transferheader-Element //Verfahren// wird vom verwendeten Reader nicht unterstützt.";
                case "610301105":
                    return "ERIC_IO_READER_MEHRFACHE_STEUERFAELLE  / [610301105] Es wurde mehr als ein Steuerfall in der Eingabedatei gefunden.";
                case "610301106":
                    return "ERIC_IO_READER_UNERWARTETE_ELEMENTE  / [610301106] Es wurden unerwartete Elemente in der Eingabedatei gefunden, Details stehen ggf. im Logfile (eric.log).";
                case "610301107":
                    return "ERIC_IO_READER_FORMALE_FEHLER  / [610301107] Es wurden formale Fehler in der Eingabedatei gefunden, Details stehen ggf. im Logfile (eric.log).";
                // This text names ISO-8859-15 as the required input encoding and also covers input
                // that specifies no encoding at all. 610101293 in the transfer block is a separate
                // code for XML in the wrong encoding.
                case "610301108":
                    return "ERIC_IO_READER_FALSCHES_ENCODING  / [610301108] Die Eingabedaten lagen nicht im Encoding ISO-8859-15 vor, oder es war kein Encoding spezifiziert.";
                case "610301109":
                    return "ERIC_IO_READER_MEHRFACHE_NUTZDATEN_ELEMENTE  / [610301109] Es wurde mehr als ein //Nutzdaten//-Element in der Eingabedatei gefunden.";
                case "610301110":
                    return "ERIC_IO_READER_MEHRFACHE_NUTZDATENBLOCK_ELEMENTE  / [610301110] Es wurde mehr als ein Nutzdatenblock in der Eingabedatei gefunden.";
                case "610301111":
                    return "ERIC_IO_UNBEKANNTE_DATENART  / [610301111] Der Wert im Transferheader-Element //Datenart// wird vom verwendeten Reader nicht unterstützt.";
                case "610301112":
                    return "ERIC_IO_READER_FEHLENDER_NUTZDATENHEADER  / [610301112] Es wurde kein Nutzdatenheader im Datenteil gefunden.";
                case "610301113":
                    return "ERIC_IO_READER_NUTZDATENHEADER_NICHT_UNTERSTUETZTE_VERSION / [60301113] Die Version des Nutzdatenheaders wird nicht unterstützt.";
                case "610301114":
                    return "ERIC_IO_READER_UNTERSACHBEREICH_UNGUELTIG  / [610301114] Ungültiger oder fehlender Wert für den Untersachbereich.";
                case "610301115":
                    return "ERIC_IO_READER_ZU_VIELE_NUTZDATENBLOCK_ELEMENTE  / [610301115] Es wurden zu viele Nutzdatenblöcke in der Eingabedatei gefunden.";
                case "610301150":
                    return "ERIC_IO_READER_STEUERZEICHEN_IM_TRANSFERHEADER  / [610301150] Es wurden ungültige Steuerzeichen im TransferHeader-Element gefunden.";
                case "610301151":
                    return "ERIC_IO_READER_STEUERZEICHEN_IM_NUTZDATENHEADER  / [610301151] Es wurden ungültige Steuerzeichen im NutzdatenHeader-Element gefunden.";
                case "610301152":
                    return "ERIC_IO_READER_STEUERZEICHEN_IN_DEN_NUTZDATEN  / [610301152] Es wurden ungültige Steuerzeichen im Nutzdaten-Element gefunden.";
                // Codes 610301200 and 610301201 separate XML schema validation errors from an XML
                // entity that could not be resolved. Both are reported while the input is being
                // read.
                case "610301200":
                    return "ERIC_IO_READER_SCHEMA_VALIDIERUNGSFEHLER  / [610301200] Es traten Fehler beim Validieren des XML auf.";
                case "610301201":
                    return "ERIC_IO_READER_UNBEKANNTE_XML_ENTITY  / [610301201] Eine XML-Entity konnte nicht aufgelöst werden.";
                // Codes 610301252 and 610301253 have the same descriptions as 610101252 and
                // 610101253 in the transfer block. Only the prefix and the bracketed number show
                // which of the two was returned.
                case "610301252":
                    return "ERIC_IO_DATENTEILNOTFOUND  / [610301252] Im XML-String konnte der Text //< Datenteil >// nicht gefunden werden.";
                case "610301253":
                    return "ERIC_IO_DATENTEILENDNOTFOUND  / [610301253] Im XML-String konnte der Text //</DatenTeil>// nicht gefunden werden.";
                case "610301300":
                    return "ERIC_IO_UEBERGABEPARAMETER_FEHLERHAFT  / [610301300] Falsche Übergabeparameter für die Funktion.";
                // The last block covers keys beginning with 610501, whose messages carry the
                // ERIC_PRINT_ prefix. They describe preparing and generating printed output,
                // including templates, file paths, the output target and footer length.
                case "610501001":
                    return "ERIC_PRINT_INTERNER_FEHLER  / [610501001] Verarbeitung fehlerhaft, keine genaueren Informationen vorhanden.";
                // The text for this code points to the combination of sub-case type and assessment
                // period: no print template matches it, and the user is asked to check the
                // installed templates. 610501011 is the related code for a combination that is not
                // supported at all.
                case "610501002":
                    return "ERIC_PRINT_DRUCKVORLAGE_NICHT_GEFUNDEN  / [610501002] Keine Druckvorlage für die angegebene Kombination aus Unterfallart und Veranlagungszeitraum gefunden. Bitte prüfen Sie die installierten Druckvorlagen.";
                case "610501004":
                    return "ERIC_PRINT_UNGUELTIGER_DATEI_PFAD  / [610501004] Es wurde ein falscher Dateipfad angegeben oder es fehlen Zugriffsrechte.";
                case "610501007":
                    return "ERIC_PRINT_INITIALISIERUNG_FEHLERHAFT  / [610501007], ERICPrint wurde nicht richtig initialisiert. Eventuell wurde ERiC nicht richtig initialisiert?";
                case "610501008":
                    return "ERIC_PRINT_AUSGABEZIEL_UNBEKANNT  / [610501008] Das zu verwendende Format bzw. der Zielklient sind nicht bekannt.";
                case "610501009":
                    return "ERIC_PRINT_ABBRUCH_DRUCKVORBEREITUNG  / [610501009] Der Beginn des Ausdruckprozesses schlug fehl. Eventuell konnten notwendige Ressourcen nicht allokiert werden.";
                case "610501010":
                    return "ERIC_PRINT_ABBRUCH_GENERIERUNG  / [610501010] Während der Ausgabe der Inhalte ist ein Fehler aufgetreten.";
                case "610501011":
                    return "ERIC_PRINT_STEUERFALL_NICHT_UNTERSTUETZT  / [610501011] Die Kombination aus Unterfallart und Veranlagungszeitraum wird nicht unterstützt.";
                case "610501012":
                    return "ERIC_PRINT_FUSSTEXT_ZU_LANG  / [610501012] Der übergebene Fußtext ist zu lang.";
                // Any key without a case falls through to here and is returned as the same string
                // reference. For example, "42" or "-1" comes back as "42" or "-1", and null comes
                // back as null. Because every mapped text is longer than its key, comparing the
                // result with strRC tells whether a message was found. Callers that call members
                // on the result must handle null themselves.
                default:
                    return strRC;
            }
        }
    }
}
