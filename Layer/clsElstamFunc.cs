/*
 * Reads values out of transfer XML and protocol answers by plain string search rather than an XML
 * parser, stores a transfer ticket as a new LoElstam row, and re-indents XML text. The parsers
 * work on the 1-based positions of the ClsFunktionen helpers, and a 0 from InStr means not found,
 * so offsets such as +4, +15 or +16 are lengths of the searched tag text.
 * ModGetNdBStatusCodeFromProtokoll and ModGetOrdnungsMerkmal take their search start by ref and
 * leave it on the closing quote they stopped at, so a caller can call them repeatedly to walk
 * through every entry. ModGetStatusFromProtokoll goes through ModGetRcFromTransfer, which can show
 * a message box and write a log line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OwnFunctions;

namespace Layer
{
    /// <summary>
    /// Holds no fields: each method works only on its arguments, apart from the database write, the
    /// message box and the log call.
    /// </summary>
    public static class clsElstamFunc
    {
        #region erstellen Transferfile
        /// <summary>
        /// Returns the text between the last opening tag and the first closing tag inside
        /// &lt;Datenpaket&gt;, or failing that inside &lt;Nutzdaten&gt;, and an empty string when
        /// neither yields text.
        /// </summary>
        public static String EricNutzdatenblockAusServerAntwort(String strTransferXML)
        {
            int lngPosStart, lngPosEnde,lngPosDummy;
            String s = "", strZeichen, strDummy;
            String strNutzdatenblock = "";



            lngPosStart = ClsFunktionen.InStr(strTransferXML, "<Datenpaket>");
            lngPosEnde = ClsFunktionen.InStr(strTransferXML, "</Datenpaket>", lngPosStart);
            // Turns the end position into a length measured from the start tag, so Mid takes the
            // block from "<Datenpaket>" up to just before "</Datenpaket>".
            lngPosEnde -= lngPosStart;
            if (lngPosStart > 0 && lngPosEnde > 0)
            {
                strNutzdatenblock = ClsFunktionen.Mid(strTransferXML, lngPosStart, lngPosEnde);
                strNutzdatenblock = strNutzdatenblock.Replace("<Nutzdaten>", "");
                strNutzdatenblock = strNutzdatenblock.Replace("</Nutzdaten>", "");

                strDummy = strNutzdatenblock;
                // Each '>' clears the accumulator and the first "</" stops the scan, so s ends as
                // the text of the first innermost element; "<Datenpaket><A><B>xyz</B></A>" gives
                // "xyz".
                for (lngPosDummy = 1; lngPosDummy <= strDummy.Length; lngPosDummy++)
                {
                    strZeichen = ClsFunktionen.Mid(strDummy, lngPosDummy, 1);
                    if (ClsFunktionen.Mid(strDummy, lngPosDummy, 2) == @"</")
                    { break; }

                    if (strZeichen == ">")
                    {
                        s = "";
                    }
                    else
                    {
                        s += strZeichen;
                    }
                }
                strNutzdatenblock = s;
                // An empty result, meaning the first element holds no text, falls through to the
                // <Nutzdaten> search instead of being returned.
                if (s != "")
                {
                    return strNutzdatenblock;
                }
            }


            // Second attempt on the <Nutzdaten> element alone with the same scan; here the result
            // is returned even when empty.
            lngPosStart = ClsFunktionen.InStr(strTransferXML, "<Nutzdaten>");
            lngPosEnde = ClsFunktionen.InStr(strTransferXML, "</Nutzdaten>", lngPosStart);
            lngPosEnde -= lngPosStart;
            if (lngPosStart > 0 && lngPosEnde > 0)
            {
                strNutzdatenblock = ClsFunktionen.Mid(strTransferXML, lngPosStart, lngPosEnde);
                strNutzdatenblock = strNutzdatenblock.Replace("<Nutzdaten>", "");
                strNutzdatenblock = strNutzdatenblock.Replace("</Nutzdaten>", "");

                strDummy = strNutzdatenblock;
                for (lngPosDummy = 1; lngPosDummy <= strDummy.Length; lngPosDummy++)
                {
                    strZeichen = ClsFunktionen.Mid(strDummy, lngPosDummy, 1);
                    if (ClsFunktionen.Mid(strDummy, lngPosDummy, 2) == @"</")
                    { break; }

                    if (strZeichen == ">") 
                    {
                        s = "";
                    }
                    else
                    {
                        s += strZeichen;
                    }
                }
                return s;
            }

            // Reached only when neither block matched; strNutzdatenblock is empty on both paths
            // that lead here.
            return strNutzdatenblock;
        }


        /// <summary>
        /// Inserts one new LoElstam row for intMandNr holding the transfer ticket and tax number,
        /// with Storno and Verarbeitet false and the text fields for later processing steps empty.
        /// </summary>
        public static void ModElstamWriteLStbTransferTicket(int intMandNr, bool blnTest, String strTransferTicket, String strAgSteuerNr)
        {
            int lngPos = 0;
            DataSimple objRs = new DataSimple();

            // Opens LoElstam filtered on an empty UnId; the view serves only as the target for the
            // single row added below.
            objRs.Open("SELECT * FROM LoElstam where UnId = ''");

            objRs.DataViewAddNewRow( ref lngPos);

            // Each call gets its own UnId from GuidNew, so calling twice with the same ticket adds
            // two rows.
            objRs.SetDataViewFieldValue("UnId", lngPos, ClsFunktionen.GuidNew());
            objRs.SetDataViewFieldIntValue("MandNr", lngPos, intMandNr);

            objRs.SetDataViewFieldBoolValue("TestMerker", lngPos, blnTest);
            objRs.SetDataViewFieldValue("DatenArt", lngPos, "ElsterLohnDaten");
            objRs.SetDataViewFieldValue("AgSteuerNr", lngPos, strAgSteuerNr);
            objRs.SetDataViewFieldBoolValue("Storno", lngPos, false);
            objRs.SetDataViewFieldValue("ErstelltDatenart", lngPos, ClsFunktionen.DtosToday(false));
            objRs.SetDataViewFieldValue("TransferTicket", lngPos, strTransferTicket);
            objRs.SetDataViewFieldValue("SendenTransferticket", lngPos, "");
            objRs.SetDataViewFieldBoolValue("DatenAbholungId", lngPos, false);
            objRs.SetDataViewFieldValue("VerarbeitetAm", lngPos, "");
            objRs.SetDataViewFieldBoolValue("Verarbeitet", lngPos, false);
            objRs.SetDataViewFieldValue("Verworfen", lngPos, "");

            // The row edit is ended before Update writes the view back to the database.
            objRs.DataViewEndEdit(lngPos);

            objRs.Update();

        }

        /// <summary>
        /// Example: "&lt;TransferTicket&gt;abc&lt;/TransferTicket&gt;" at position 1 moves the
        /// start past the 16-character tag to 17, finds the end tag at 20, and Mid(17, 3) returns
        /// "abc"; a missing tag gives an empty string.
        /// </summary>
        public static String ModGetTransferTicket(String strTransferXML)
        {
            int lngPosStart, lngPosEnde;
            String strTransferTicket;

            lngPosStart = ClsFunktionen.InStr(strTransferXML, "<TransferTicket>");
            if (lngPosStart > 0)
            {
                lngPosStart += "<TransferTicket>".Length;
                lngPosEnde = ClsFunktionen.InStr(strTransferXML, "</TransferTicket>", lngPosStart);

                if (lngPosEnde > 0)
                {
                    strTransferTicket = ClsFunktionen.Mid(strTransferXML, lngPosStart, lngPosEnde - lngPosStart);
                    return strTransferTicket;
                }
            }
            return "";
        }


        /// <summary>
        /// Collects the id attribute of each &lt;Id groesse=...&gt; element in document order,
        /// working on a copy of the text that is cut after each "&lt;/Id&gt;".
        /// </summary>
        public static List<String> GetColId(String strTransferXML)
        {
            int lngPosStart, lngPosEnde, lngSuchStart;
            String strZeile;
            String strZeichen;
            String strId;
            List<String> colId = new List<string>();

            lngPosEnde = 0;
            lngSuchStart = 0;

            lngPosStart = ClsFunktionen.InStr(strTransferXML, "<Id groesse=");

            if (lngPosStart > 0)
            {

                // Mid with length 0 is relied on here to take the whole tail from the first <Id
                // element on.
                strZeile = ClsFunktionen.Mid(strTransferXML, lngPosStart, 0);

                while (lngPosStart > 0)
                {
                    strId = "";

                    // +4 skips the three characters of id= and the opening quote, landing on the
                    // first character of the value.
                    lngPosEnde = ClsFunktionen.InStr(strZeile, "id=") + 4;
                    strZeichen = ClsFunktionen.Mid(strZeile, lngPosEnde, 1);

                    if (lngPosEnde > 0)
                    {
                        // Collects characters until the closing quote or the end of strZeile; the
                        // first pass re-reads the character fetched above, so id="X7" yields "X7".
                        while (strZeichen != ClsFunktionen.Chr(34) && lngPosEnde < strZeile.Length)
                        {
                            strZeichen = ClsFunktionen.Mid(strZeile, lngPosEnde, 1);
                            if (strZeichen != ClsFunktionen.Chr(34))
                            {
                                strId += strZeichen;
                            }
                            lngPosEnde += 1;
                        }
                    }

                    lngSuchStart = ClsFunktionen.InStr(strZeile, "</Id>");

                    // An id is added only when its element has a closing </Id> after it.
                    if (lngPosEnde > 0 && lngSuchStart > 0)
                    {
                        colId.Add(strId);
                    }

                    // +5 is the length of "</Id>", so the next search starts right after this
                    // element and the loop ends when no further <Id groesse= follows.
                    strZeile = ClsFunktionen.Mid(strZeile, lngSuchStart + 5, 0);

                    lngPosStart = ClsFunktionen.InStr(strZeile, "<Id groesse=");
                }
            }

            

            return colId;
        }

        /// <summary>
        /// Splits a history entry of the form time(value[factor]) into its parts through the ref
        /// parameters; "X1(250[2])" gives strZeit "X1", strWert "250" and strFaktor "2".
        /// </summary>
        public static void ModExtrDatenAusHistorie(String strVar, ref String strZeit, ref String strWert, ref String strFaktor)
        {
            int lngPosStart, lngPosEnde;

            lngPosStart = ClsFunktionen.InStr(strVar, "(");


            // The outputs are cleared first, so a blank or unmatched entry never leaves the
            // caller's earlier values in place.
            strZeit = "";
            strWert = "";
            strFaktor = "";


            if (ClsFunktionen.Trim(strVar) == "")
            {
                return;
            }

            if (lngPosStart > 0)
            {
                strZeit = ClsFunktionen.Left(strVar, lngPosStart - 1);
                lngPosEnde = ClsFunktionen.InStr(strVar, ")", lngPosStart);

                // Takes everything between "(" and the first ")" after it; for "X1(250[2])" that
                // is Mid(4, 6) = "250[2]".
                strWert = ClsFunktionen.Mid(strVar, lngPosStart + 1, lngPosEnde - (lngPosStart + 1));

                lngPosStart = ClsFunktionen.InStr(strWert, "[");


                lngPosEnde = ClsFunktionen.InStr(strWert, "]");

                // With a "[" the factor is the rest after it with "]" removed, and the value is
                // cut back to the part before the bracket.
                if (lngPosStart > 0)
                {

                    strFaktor = ClsFunktionen.Mid(strWert, lngPosStart + 1, 0);
                    strFaktor = strFaktor.Replace("]", "");
                    strFaktor = strFaktor.Replace(",", ",");

                    strWert = ClsFunktionen.Left(strWert, lngPosStart - 1);
                }
            }
            else
            {
                // Without parentheses only a 4-character entry is accepted, as a time with value
                // "0"; any other entry leaves all three outputs empty.
                if (strVar.Length == 4)
                {
                    strZeit = ClsFunktionen.Left(strVar, 4);
                    strWert = "0";
                }
            }
        }
        #endregion

        #region Prüfung TransferXML
        /// <summary>
        /// Returns the number in the first &lt;Code&gt; element, or -1 when no complete
        /// &lt;Code&gt; element exists. A non-zero code followed by a &lt;Text&gt; element is shown
        /// in a modal message box and logged, so the call blocks until the user closes the box.
        /// </summary>
        public static int ModGetRcFromTransfer(String strTransferXML)
        {
            int lngRc;
            int lngSuchStart;
            int lngSuchEnde;
            String strZeile;

            lngRc = -1;

            lngSuchStart = ClsFunktionen.InStr(strTransferXML, "<Code>");
            if (lngSuchStart > 0)
            {
                lngSuchStart += "<Code>".Length;
                lngSuchEnde = ClsFunktionen.InStr(strTransferXML, "</Code>", lngSuchStart);
                if (lngSuchEnde > 0)
                {
                    strZeile = ClsFunktionen.Mid(strTransferXML, lngSuchStart, lngSuchEnde - lngSuchStart);
                    lngRc = ClsFunktionen.Val(strZeile);

                    if (lngRc != 0)
                    {
                        // The <Text> search starts at the end of the code, so the text taken is
                        // the one following this code.
                        lngSuchStart = ClsFunktionen.InStr(strTransferXML, "<Text>", lngSuchEnde);
                        if (lngSuchStart > 0)
                        {
                            lngSuchStart += "<Text>".Length;
                            lngSuchEnde = ClsFunktionen.InStr(strTransferXML, "</Text>", lngSuchStart);

                            if (lngSuchEnde > 0)
                            {
                                string txt = ClsFunktionen.Mid(strTransferXML, lngSuchStart, lngSuchEnde - lngSuchStart);
                                MessageBox.Show("Fehler beim Aufruf: " + strZeile + ":" + txt, "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                ClsAllgLohnFunktionen.ModLogDatei("Fehler beim Aufruf: " + strZeile + ":" + txt);
                            }
                        }

                    }
                }
            }
            return lngRc;
        }

        /// <summary>
        /// Variant for answers carrying the code as an attribute: reads the quoted value after the
        /// first code= and returns -1 when the attribute is missing or empty; it shows no message.
        /// </summary>
        public static int ModGetRcFromTransfer2(String strTransferXML)
        {
            int lngRc;
            int lngSuchStart;
            String strDummy;

            lngRc = -1;

            lngSuchStart = ClsFunktionen.InStr(strTransferXML, "code=");
            if (lngSuchStart > 0)
            {
                strDummy = ModGetAttributValue(lngSuchStart, strTransferXML, "code=", true);
                if (strDummy != "")
                {
                    lngRc = ClsFunktionen.Val(strDummy);
                }
            }
            return lngRc;
        }

        /// <summary>
        /// Gibt den Wert des Attributs ab der angegebenen Position zurück.
        /// </summary>
        public static String ModGetAttributValue(int lngPos, String strXmlValue, String strAttribut, bool inklChr34)
        {
            bool blnAbort = false;
            String strZeichen;
            String strErg;

            strErg = "";


            int lngPosDummy;

            // lngPos is expected to be where the attribute name starts, so adding its length lands
            // just after '='; code="0" at position p gives p+5, the opening quote.
            lngPosDummy = lngPos + strAttribut.Length;

            while (!blnAbort)
            {
                if (inklChr34)
                {
                    // Skips the opening quote and reads up to the next quote, so code="0" returns
                    // "0".
                    lngPosDummy += 1;

                    for (int i = lngPosDummy; i < strXmlValue.Length; i++)
                    {
                        strZeichen = ClsFunktionen.Mid(strXmlValue, i, 1);

                        if (strZeichen == ClsFunktionen.Chr(34))
                        { blnAbort = true; break; }
                        strErg = strErg + strZeichen;
                    }
                }
                else
                {
                    // Without quotes the value runs up to the next '<'.
                    for (int i = lngPosDummy; i < strXmlValue.Length; i++)
                    {
                        strZeichen = ClsFunktionen.Mid(strXmlValue, i, 1);

                        if (strZeichen == "<")
                        { blnAbort = true; break; }
                        strErg = strErg + strZeichen;
                    }
                }
                blnAbort = true;
            }
            return strErg; 



        }

        /// <summary>
        /// Reads the number and text of the first code=...text=... pair in a protocol answer. The
        /// number is built only from digits between code= and text=, so quotes and blanks around it
        /// drop out; -1 stays when there is no digit or no code=. strMessage is set only when code=
        /// exists but text= does not.
        /// </summary>
        public static int ModGetRcFromLstProtAntwort(String strTransferXML, ref String strCode, ref String strMessage)
        {
            int lngRc;
            int lngSuchStart;
            int lngSuchEnde;
            String strZeile, strZeichen, strMsg;

            

            lngRc = -1;
            strMessage = "";

            lngSuchStart = ClsFunktionen.InStr(strTransferXML, "code=");
            if (lngSuchStart > 0)
            {
                lngSuchStart += "code=".Length;
                lngSuchEnde = ClsFunktionen.InStr(strTransferXML, "text=", lngSuchStart + 1);
                if (lngSuchEnde > 0)
                {
                    strZeile = ClsFunktionen.Mid(strTransferXML, lngSuchStart, lngSuchEnde - lngSuchStart);

                    strMsg = "";
                    // Example: the segment "5" with its quotes and a trailing blank keeps only the
                    // digit 5, so lngRc becomes 5.
                    for (int i = 1; i <= ClsFunktionen.Len(strZeile); i++)
                    {
                        strZeichen = ClsFunktionen.Mid(strZeile, i, 1);

                        if (ClsFunktionen.InStr("0123456789", strZeichen) > 0) { strMsg += strZeichen; }
                    }

                    if (strMsg != "")
                    {
                        lngRc = ClsFunktionen.Val(strMsg);
                    }

                    lngSuchStart = lngSuchEnde + "text=".Length;
                    lngSuchEnde = ClsFunktionen.InStr(strTransferXML, "<", lngSuchStart + 1);
                    if (lngSuchEnde > 0)
                    {
                        // Takes from after text= to the next '<' minus one character; for
                        // text="OK">< the '>' is dropped and strCode receives "OK" including its
                        // quotes.
                        strCode = ClsFunktionen.Mid(strTransferXML, lngSuchStart, (lngSuchEnde - lngSuchStart) - 1);
                    }
                }
                else
                {
                    strMessage = "Code nicht in Rückgabe-Transfer-XML gefunden.";
                }
            }
            return lngRc;
        }

        /// <summary>
        /// Walks through the &lt;Nutzdatenblock elements and appends each block's NdSFehler content
        /// plus ';' to strNdsFehler, which is not cleared first. Returns 0 when at least one block
        /// exists, -1 when none does.
        /// </summary>
        public static int ModGetNdtFehlerFromTransferXML(String strTransferXML, ref String strNdsFehler)
        {
            int lngRc, lngSuchStart, lngSuchEnde, lngSuchPos;
            String strZeile, strNdb;

            lngRc = -1;

            lngSuchPos = 1;
            for (lngSuchPos = 1; ; )
            {
                strZeile = "<Nutzdatenblock";
                lngSuchStart = ClsFunktionen.InStr(strTransferXML, strZeile, lngSuchPos);
                strZeile = "</Nutzdatenblock";
                lngSuchEnde = ClsFunktionen.InStr(strTransferXML, strZeile, lngSuchPos);

                if (lngSuchStart == 0) { break; }

                lngRc = 0;
                lngSuchStart += "<Nutzdatenblock".Length;

                // The next search starts after this block's closing tag, which moves the loop
                // forward block by block.
                lngSuchPos = lngSuchEnde + 1;


                strNdb = ClsFunktionen.Mid(strTransferXML, lngSuchStart, lngSuchEnde - lngSuchStart);


      



                lngSuchStart = ClsFunktionen.InStr(strNdb, "<NdSFehler", 1);
                if (lngSuchStart > 0)
                {
                    lngSuchEnde = ClsFunktionen.InStr(strNdb, "</NdSFehler", lngSuchStart);
                    // Only "<NdSFehler" is skipped, so the rest of the opening tag stays in the
                    // text: "<NdSFehler>E1</NdSFehler>" adds ">E1;".
                    lngSuchStart += "<NdSFehler".Length;

                    if (lngSuchEnde > lngSuchStart)
                    {
                        strNdsFehler += ClsFunktionen.Mid(strNdb, lngSuchStart, lngSuchEnde - lngSuchStart) + ";";
                    }
                }
            }
            return lngRc;
        }
        #endregion

        #region Verarbeiten LstProt
        /// <summary>
        /// Returns an empty string whenever the code after &lt;DatenTeil&gt; is not 0, including
        /// the -1 for a missing &lt;Code&gt;; that check can show a message box.
        /// </summary>
        public static String ModGetStatusFromProtokoll(String strAntwort)
        // Prüft den Rückgabecode ab <DatenTeil> und liefert den Inhalt von <DTStatus>
        {
            int lngRc;
            int lngSuchStart;
            int lngSuchEnde;
            String strZeile;

            lngRc = -1;

            lngSuchStart = ClsFunktionen.InStr(strAntwort, "<DatenTeil>");

            strZeile = ClsFunktionen.Mid(strAntwort, lngSuchStart);
            if (ModGetRcFromTransfer(strZeile) != 0)
            { return ""; }

            // This search runs on the whole answer, not only the tail from <DatenTeil>. The result
            // starts after "<DTStatus ", so its attributes stay in it: <DTStatus
            // code="0">ok</DTStatus> returns code="0">ok.
            lngSuchStart = ClsFunktionen.InStr(strAntwort, "<DTStatus ");

            if (lngSuchStart > 0)
            {
                lngSuchStart += "<DTStatus ".Length;
                lngSuchEnde = ClsFunktionen.InStr(strAntwort, "</DTStatus>", lngSuchStart);

                if (lngSuchEnde > 0)
                {
                    strAntwort = ClsFunktionen.Mid(strAntwort, lngSuchStart, lngSuchEnde - lngSuchStart);
                    return strAntwort;
                }
            }
            return "";
        }

        /// <summary>
        /// Same extraction as ModGetStatusFromProtokoll, but without the return-code check and
        /// therefore without any message box.
        /// </summary>
        public static String ModGetEricStatusFromProtokoll(String strAntwort)
        // liest aus den <DatenTeil> die Statusmeldungen von Eric wenn sie mit der Eric-Eigenen Datenantwort gesendet werden - nicht vom Server
        {
            int lngSuchStart;
            int lngSuchEnde;


            lngSuchStart = ClsFunktionen.InStr(strAntwort, "<DTStatus ");

            if (lngSuchStart > 0)
            {
                lngSuchStart += "<DTStatus ".Length;
                lngSuchEnde = ClsFunktionen.InStr(strAntwort, "</DTStatus>", lngSuchStart);

                if (lngSuchEnde > 0)
                {
                    strAntwort = ClsFunktionen.Mid(strAntwort, lngSuchStart, lngSuchEnde - lngSuchStart);
                    return strAntwort;
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the code attribute value of the first &lt;DTStatus code="..." element, or an
        /// empty string when there is none.
        /// </summary>
        public static String modGetDTStatusCodeFromProtokoll(String strAntwort)
        {
  
            int lngPosDT1;
            int lngPos;
            String strChr;
            String strReturn;

            strReturn = "";

            lngPosDT1 = ClsFunktionen.InStr(strAntwort, "<DTStatus code=" + ClsFunktionen.Chr(34));

            if (lngPosDT1 == 0)
            {
                return strReturn;
            }


            // The search text is 16 characters long, so +15 is the opening quote; the loop
            // increments before reading and starts on the first value character.
            lngPos = lngPosDT1 + 15;


            while (true)
            {
                lngPos += 1;

                strChr = ClsFunktionen.Mid(strAntwort, lngPos, 1);

                // Stops at the closing quote or at a blank, so <DTStatus code="0"> gives "0".
                if (strChr == ClsFunktionen.Chr(34) || ClsFunktionen.Trim(strChr) == "")
                    break;

                strReturn = strReturn + strChr;
            }

            return strReturn;
        }


        public static String ModGetNutzdatenTicket(String strAntwort)
        // Sucht im Protokoll
        //   - die aktuelle NutzdatenTicket-ID
        {
            String strSuchVar;
            String strReturn;
            String strZeichen;
            int lngPos, lngStart;

            strSuchVar = "NDT";
            strReturn = "";

            // Takes the digits right after the first "NDT" anywhere in the answer and stops at the
            // first non-digit; "NDT42<" yields "42".
            lngStart = ClsFunktionen.InStr(strAntwort, strSuchVar);
            if (lngStart > 0)
            {

                lngPos = lngStart + 3;
                for (; lngPos < ClsFunktionen.Len(strAntwort); lngPos++)
                {
                    strZeichen = ClsFunktionen.Mid(strAntwort, lngPos, 1);
                    if (ClsFunktionen.InStr("0123456789", strZeichen) == 0)
                    {
                        break;
                    }
                    strReturn = strReturn + strZeichen;
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Reads one NdBStatus entry from lngPos on: the digits after the next "NDT" go to lngNDT
        /// and the code value of the next &lt;NdBStatus code="..." is returned. lngPos is left on
        /// that value's closing quote so a caller can loop over all entries; with no further status
        /// blnFound becomes false and "" is returned. lngNDT keeps its value when no NDT follows.
        /// </summary>
        public static String ModGetNdBStatusCodeFromProtokoll(String strAntwort, ref int lngPos, ref bool blnFound, ref int lngNDT)
        {
            String strSuchVar;
            String strReturn;
            String strZeichen;
            int lngStart;
            int lngPosNdt;


            strSuchVar = "NDT";
            strReturn = "";

            lngStart = ClsFunktionen.InStr(strAntwort, strSuchVar, lngPos);
            if (lngStart > 0)
            {

                lngPosNdt = lngStart + 3;
                for (; lngPosNdt < ClsFunktionen.Len(strAntwort); lngPosNdt++)
                {
                    strZeichen = ClsFunktionen.Mid(strAntwort, lngPosNdt, 1);
                    if (ClsFunktionen.InStr("0123456789", strZeichen) == 0)
                    {
                        break;
                    }
                    strReturn = strReturn + strZeichen;
                }
                lngNDT = ClsFunktionen.Val(strReturn);
            }


            // This search also starts at lngPos, not after the NDT number, so both values come
            // from the same stretch of the answer.
            lngStart = ClsFunktionen.InStr(strAntwort, "<NdBStatus code=" + ClsFunktionen.Chr(34), lngPos);
            if (lngStart > 0)
            {
                blnFound = true;
            }
            else
            {
                blnFound = false;
                return "";
            }

            // The search text is 17 characters long, so +16 is the opening quote and the first
            // increment moves onto the value.
            lngPos = lngStart + 16;
            strReturn = "";

            while (true)
            {
                lngPos += 1;

                strZeichen = ClsFunktionen.Mid(strAntwort, lngPos, 1);

                if (strZeichen == ClsFunktionen.Chr(34) || ClsFunktionen.Trim(strZeichen) == "")
                    break;

                strReturn = strReturn + strZeichen;
            }

            strSuchVar = "NDT";
            return strReturn;
        }

        /// <summary>
        /// Returns the next ordnungsMerkmal value from lngPos on and leaves lngPos on its closing
        /// quote for the next call; a start of 0 is treated as 1, and when nothing is found lngPos
        /// stays where it was and "" is returned.
        /// </summary>
        public static String ModGetOrdnungsMerkmal(String strAntwort, ref int lngPos)
        {

            int lngStart;
            String strZeichen;

            String strReturn;

            if (lngPos == 0) { lngPos = 1; }

            lngStart = ClsFunktionen.InStr(strAntwort, "ordnungsMerkmal=" + ClsFunktionen.Chr(34), lngPos);

            strReturn = "";


            if (lngStart == 0)
            {
                return strReturn;
            }

            // ordnungsMerkmal=" is 17 characters long, so +16 is the quote and reading begins one
            // past it.
            lngPos = lngStart + 16;

            while (true)
            {
                lngPos += 1;

                strZeichen = ClsFunktionen.Mid(strAntwort, lngPos, 1);

                if (strZeichen == ClsFunktionen.Chr(34) || ClsFunktionen.Trim(strZeichen) == "")
                    break;

                strReturn = strReturn + strZeichen;
            }


            return strReturn;
        }
        #endregion verarbeitung LstProt



        #region XML-Code umformatieren
        /// <summary>
        /// Re-indents XML text by cutting it into pieces that each run from one '&lt;' to just
        /// before the next; after each piece it adds a line break and two spaces per level,
        /// depending on whether the next tag opens or closes. An element whose text is followed
        /// directly by its closing tag stays on one line.
        /// </summary>
        public static String xTest(String strXml)
        {
            int lngPos;
            int lngPosEnde;
            String strZeile;
            String strLetzteId = "";
            String strZeichen;
            String strReturn;
            int lngEinrueckung = 0;


            strReturn = "";
            // Example: <a><b>x</b></a> becomes <a>, a break with two spaces, <b>x</b>, a break
            // with no indent, then </a>.
            while (true)
            {
                lngPos = ClsFunktionen.InStr(strXml, "<");

                if (lngPos > 0)
                {
                    lngPosEnde = ClsFunktionen.InStr(strXml, "<", lngPos + 1);

                    if (lngPosEnde > 0)
                    {
                        strZeile = ClsFunktionen.Left(strXml, lngPosEnde - 1);

                        strZeichen = ClsFunktionen.Mid(strXml, lngPosEnde + 1, 1);

                        // strLetzteId records whether a closing tag was already seen coming. The
                        // first closing tag after an opening one adds no break, keeping <b>x</b>
                        // together; a second one in a row lowers the level and breaks.
                        if (strZeichen == "/")
                        {
                            if (strLetzteId != "</")
                            {
                                strLetzteId = "</";
                
                            }
                            else
                            {
                                lngEinrueckung--;

                                if (lngEinrueckung < 0)
                                    lngEinrueckung = 0;
                                strZeile = strZeile + ClsFunktionen.CrLf() + ClsFunktionen.Space((lngEinrueckung) * 2);
                            }
                        }
                        else
                        {
                            // Before an opening tag the level grows only after an opening piece
                            // that is not self-closing, so a sibling that follows a closing tag
                            // keeps the same indent.
                            if (strLetzteId != "</" 
                                && ClsFunktionen.Right(strZeile, 2) != "/>")
                                lngEinrueckung += 1;


                            strZeile = strZeile + ClsFunktionen.CrLf() + ClsFunktionen.Space((lngEinrueckung) * 2);
                            strLetzteId = "<x";
                        }

                        // The remaining text starts at the next '<', which becomes the start of
                        // the next piece.
                        strXml = ClsFunktionen.Mid(strXml, lngPosEnde);
                    }
                    else
                    {
                        strZeile = strXml;
                        break;
                    }
                }
                else
                {
                    strZeile = strXml;
                    break;
                }

                strReturn += strZeile;
            }
            // After the loop breaks, the final piece from the last '<' on is appended as it is.
            strReturn += strZeile;

            return strReturn;
        }
        /// <summary>
        /// Second indenting variant that decides on the current piece: a closing piece lowers the
        /// level and breaks, except that &lt;/Nutzdatenblock&gt; resets the level to 1. An opening
        /// piece always raises the level but breaks only when the next tag is not a closing one, so
        /// &lt;b&gt;x&lt;/b&gt; stays on one line and the closing piece's decrease balances the
        /// raise.
        /// </summary>
        public static String xTest2(String strXml)
        {
            int lngPos;
            int lngPosEnde;
            String strZeile;
            String strZeichen;
            String strReturn;
            int lngEinrueckung = 0;


            strReturn = "";
            while (true)
            {
                lngPos = ClsFunktionen.InStr(strXml, "<");

                if (lngPos > 0)
                {
                    lngPosEnde = ClsFunktionen.InStr(strXml, "<", lngPos + 1);

                    if (lngPosEnde > 0)
                    {
                        strZeile = ClsFunktionen.Left(strXml, lngPosEnde - 1);

                        if (ClsFunktionen.Left(strZeile, 2) == "</")
                        {
                            if (strZeile == "</Nutzdatenblock>")
                                lngEinrueckung = 1;
                            else
                                lngEinrueckung--;

                            if (lngEinrueckung < 0)
                                lngEinrueckung = 0;

                            strZeile = strZeile + ClsFunktionen.CrLf() + ClsFunktionen.Space((lngEinrueckung) * 2);
                        }
                        else
                        {

                            strZeichen = ClsFunktionen.Mid(strXml, lngPosEnde + 1, 1);
                            if (strZeichen == "/")
                            {
                                lngEinrueckung += 1;
                            }
                            else
                            {
                                lngEinrueckung += 1;
                                strZeile = strZeile + ClsFunktionen.CrLf() + ClsFunktionen.Space((lngEinrueckung) * 2);
                            }

                        }

                        strXml = ClsFunktionen.Mid(strXml, lngPosEnde);
                    }
                    else
                    {
                        strZeile = strXml;
                        break;
                    }
                }
                else
                {
                    strZeile = strXml;
                    break;
                }

                strReturn += strZeile;
            }
            strReturn += strZeile;

            return strReturn;
        }
        #endregion
    }
}
