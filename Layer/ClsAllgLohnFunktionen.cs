/*
 * Static helpers for personnel and company data exchange. They write a daily text log, pull
 * blocks, attribute values and element values out of XML held as one string, strip namespace
 * prefixes from tag names, escape and indent XML text, and build sender strings, ELStAM
 * registration checks and SQL fragments from DataSimple queries. The XML helpers search text
 * positions with InStr, Mid, Left and Right instead of parsing, and they treat positions as
 * 1-based, with 0 from InStr meaning not found. Several readers return an end position through a
 * ref parameter, and a caller can pass it back as the next start to walk repeated elements. The
 * ELStAM checks filter the caller's DataSimple view and clear that filter before returning.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DatenManager;
using OwnFunctions;
using static OwnFunctions.ClsFunktionen;
using static DatenManager.GlobalParam;
using System.Linq;

/// <summary>
/// Declared in the global namespace, outside Layer; besides an empty public constructor it has no
/// members.
/// </summary>
public class LayerPlaceholder
{
    public LayerPlaceholder()
    {

    }
}

namespace Layer
{
    /// <summary>
    /// Has no fields, so nothing is shared between calls; every method works only on its arguments,
    /// DataSimple queries, files or message boxes.
    /// </summary>
    public static class ClsAllgLohnFunktionen
    {

        /// <summary>
        /// Schreibt in Stammdatenverzeichnis eine Logdatei - die exisiert für jedes Wochentag also max. 7 Logdateien.
        /// </summary>
        /// <param name="strText"></param>
        public static void ModLogDatei(string strText)
        {
            // Empty or whitespace-only text writes nothing; a null argument would throw at Trim.
            if (strText.Trim() == "")
                return;

            FileStream fs;

            string strPfad = OwnFunctions.GlobalParam.DataBasePfadOnly + "log";
            // The file name is built from three two-character slices of DtosToday(), taken at
            // positions 9, 6 and 3 and joined in that order, so all calls with the same
            // DtosToday() value append to the same file.
            strPfad = DtosToday();
            strPfad = Mid(strPfad, 9, 2) + Mid(strPfad, 6, 2) + Mid(strPfad, 3, 2);
            // The name is appended directly to DataBasePfadOnly, so that path has to end with its
            // directory separator for the file to land inside the folder.
            strPfad = OwnFunctions.GlobalParam.DataBasePfadOnly + "log" + strPfad + ".txt";
            // A new file is created on the first write; every later call appends one line to it.
            if (!FileExistsCheck(strPfad))
                fs = new FileStream(strPfad, FileMode.Create, FileAccess.Write);
            else
                fs = new FileStream(strPfad, FileMode.Append, FileAccess.Write);

            // Each call opens, writes and disposes its own writer and stream, so no handle is kept
            // between calls; IO errors such as a locked file are not caught here and reach the
            // caller.
            StreamWriter m_streamWriter = new StreamWriter(fs);
            m_streamWriter.WriteLine(strText);
            m_streamWriter.Dispose();
            fs.Dispose();
        }

        /// <summary>
        /// Holt aus einem Xml-Inhalt anhand des übergebenen Feldes einen Inhallsblock
        /// </summary>
        /// <param name="strXmlInhalt">Xml-Inhalt</param>
        /// <param name="strTagValue">Xml-Sollfeld für die Werterückgabe (Start-Bezeichnung des Feldes)</param>
        /// <param name="lngAbPos">Holt den Beginn des Blockes ab diesem wert</param>
        /// <param name="lngEndePos">Anschliessend ist in dieser Variable der Position des Endes des Blockes enthalten. Kann für den nächsten Durchgang verwendet werden, um ab diesem Wert weiter zu holen.</param>
        /// <param name="strAttrib">Optionale Attribut Angabe.</param>
        public static string GetBlockAusXmlInhalt(string strXmlInhalt, string strTagValue, int lngAbPos, ref int lngEndePos, string strAttrib = "")
        {
            // Returns the raw text between an opening tag and its closing tag and sets lngEndePos
            // just past the closing tag. Example with "<a>x</a>" and tag "a": the opening tag is
            // found at 1, the value starts at 1+2+1=4, "</a>" is found at 5, so the result is
            // Mid(4, 1) = "x" and lngEndePos = 5+4 = 9. Passing 9 back as lngAbPos then returns
            // "", because 9 is not less than the text length of 8.
            var lngPos = 0;
            var lngCloseTagPos = 0;
            var lngValuePos = 0;
            var strSearchValue = "";
            var strCloseTagValue = "";

            try
            {
                // 0 and 1 both mean "search from the start"; both are searched with start position
                // 0 below.
                if (lngAbPos == 0)
                    lngAbPos = 1;

                strSearchValue = "<" + strTagValue;

                // A start at or past the last position returns "" and leaves lngEndePos unchanged,
                // which ends a caller's walking loop.
                if (lngAbPos >= strXmlInhalt.Length)
                    return "";

                if (lngAbPos > 1)
                    lngPos = InStr(strXmlInhalt, strSearchValue, lngAbPos, true);
                else
                    lngPos = InStr(strXmlInhalt, strSearchValue, 0, true);

                if (lngPos > 0)
                {
                    // The +1 steps over the single character after the tag name, so for "<a>x" the
                    // value starts at "x"; when the tag carries attributes, the returned block
                    // starts inside the opening tag instead.
                    lngValuePos = lngPos + strSearchValue.Length + 1;
                    if (Mid(strXmlInhalt, lngValuePos, 1) == ">")
                        lngValuePos += 1;

                    // A tag name passed with a trailing ">" is not given a second one, so both "a"
                    // and "a>" produce the closing tag "</a>".
                    if (Right(strTagValue, 1) == ">")
                        strCloseTagValue = "</" + strTagValue;
                    else
                        strCloseTagValue = "</" + strTagValue + ">";

                    // The closing tag is searched from lngAbPos, not from the opening tag, so the
                    // first matching closing tag wins; with nested elements of the same name the
                    // block ends at the inner closing tag.
                    lngCloseTagPos = InStr(strXmlInhalt, strCloseTagValue, lngAbPos, true);
                    if (lngCloseTagPos == 0)
                    {
                        // Without a named closing tag, the block ends at the next self-closing
                        // "/>" after lngAbPos.
                        strCloseTagValue = "/>";
                        lngCloseTagPos = InStr(strXmlInhalt, strCloseTagValue, lngAbPos, true);
                    }

                    lngEndePos = lngCloseTagPos + strCloseTagValue.Length;

                    return Mid(strXmlInhalt, lngValuePos, lngCloseTagPos - lngValuePos);
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                // Any exception shows a message box and returns "", the same result as "tag not
                // found", so callers cannot tell the two apart.
                MessageBox.Show("Fehler bei GetXmlInhalt" + ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Holt aus einem Xml-Inhalt anhand des übergebenen Feldes mit Attributangabe hinter dem Feld den Wert
        /// </summary>
        /// <param name="strXmlInhalt">Xml-Inhalt</param>
        /// <param name="strTagValue">Xml-Sollfeld für die Werterückgabe (Start-Bezeichnung des Feldes)</param>
        /// <param name="lngAbPos">Holt den Wert des Feldes ab diesem Wert</param>
        /// <param name="lngEndePos">Anschliessend ist in dieser Variable der Position des Endes des Wertes enthalten. Kann für den nächsten Durchgang verwendet werden, um ab diesem Wert weiter zu holen.</param>
        /// <param name="strAttrib">Optionale Attribut Angabe.</param>
        public static string GetValueAusXmlInhaltBeiAttrib(string strXmlInhalt, string strTagValue, int lngAbPos, ref int lngEndePos, string strAttrib = "")
        {
            // Returns what follows "<tag attrib" up to the next ">", with slashes and double
            // quotes removed. Example: in `<x id="5"/>` with tag "x" and attrib "id=", the raw
            // text is `"5"/`, which becomes "5".
            var lngPos = 0;
            var lngCloseTagPos = 0;
            var lngValuePos = 0;
            var strSearchValue = "";
            var strCloseTagValue = "";

            if (lngAbPos == 0)
                lngAbPos = 1;

            // Exactly one space separates tag and attribute, so only an attribute written directly
            // after the tag name with that spacing is found.
            strSearchValue = "<" + strTagValue + " " + strAttrib;

            lngPos = InStr(strXmlInhalt, strSearchValue, lngAbPos, true);
            if (lngPos > 0)
            {
                lngValuePos = lngPos + strSearchValue.Length;
                strCloseTagValue = ">";

                lngCloseTagPos = InStr(strXmlInhalt, strCloseTagValue, lngValuePos, true);
                if (lngCloseTagPos > 0)
                {
                    // Unlike GetBlockAusXmlInhalt, lngEndePos points at the ">" itself rather than
                    // past the closing tag; a further call from it still finds the next
                    // occurrence.
                    lngEndePos = lngCloseTagPos;
                    // All "/" characters are stripped, including any inside the value, so a value
                    // "a/b" comes back as "ab".
                    return Mid(strXmlInhalt, lngValuePos, lngCloseTagPos - lngValuePos).Replace("/", "").Replace(Chr(34), "");
                }
            }

            // When the tag or the ">" is not found, the result is "" and lngEndePos keeps its old
            // value.
            return "";
        }

        /// <summary>
        /// Reads the value that follows the first occurrence of strAttrib in the whole text. With
        /// blnInklChr34 the character right after strAttrib (the opening quote) is skipped and
        /// reading stops at the next double quote; otherwise it stops at the next space. Example:
        /// in `a id="7" b` with "id=" and true, the result is "7"; in `id=7 x` with false it is
        /// "7".
        /// </summary>
        public static string GetAttribValue(string strXmlInhalt, string strAttrib, bool blnInklChr34)
        {

            var lngPos = 0;
            var lngValuePos = 0;
            var strValue = "";
            var strChar = "";

            // The search always starts at the beginning, and a longer name that ends in strAttrib
            // (such as "xid=" when looking for "id=") matches as well if it comes first.
            lngPos = InStr(strXmlInhalt, strAttrib, 0, true);

            if (lngPos > 0)
            {
                lngValuePos = lngPos + strAttrib.Length;
                if (blnInklChr34)
                    lngValuePos++;

                // With no terminator, reading runs to the end of the text, so in unquoted mode a
                // trailing ">" or quote becomes part of the value.
                for (var lngCharPos = lngValuePos; lngCharPos <= strXmlInhalt.Length; lngCharPos++)
                {
                    strChar = Mid(strXmlInhalt, lngCharPos, 1);

                    if (blnInklChr34)
                    {
                        if (strChar == Chr(34))
                            break;
                    }
                    else if (strChar == " ")
                        break;

                    strValue += strChar;
                }
            }

            return strValue;
        }

        /// <summary>
        /// Returns the value that follows strValue in strBlock, either a quoted value up to its
        /// closing quote or plain text up to the next "&gt;". Quoted mode is used when blnInChr34
        /// is set or when the character right after strValue is a double quote. With blnBackward
        /// the last occurrence of strValue is used instead of the first.
        /// </summary>
        public static string GetValueAusXmlInhalt(string strBlock, string strValue, bool blnEndeTag = false, bool blnInChr34 = false,
            bool blnBackward = false)
        {
            var lngPos = 0;
            var lngLen = 0;
            var lngLaenge = 0;
            var strChar = "";
            var strTemp = "";
            var strTempBlock = "";
            var blnCheck = false;

            try
            {
                if (blnBackward)
                {
                    lngLen = strBlock.Length;

                    if (InStr(strBlock, strValue, 0, true) > 0)
                    {
                        // Builds a suffix of strBlock one character at a time from the end until
                        // it contains strValue. Example: block "n=1 n=2" with "n=" stops at the
                        // suffix "n=2", so the later search finds the last occurrence.
                        for (var intLoop = lngLen; intLoop >= 1; intLoop--)
                        {
                            strTemp = Mid(strBlock, intLoop, 1) + strTemp;
                            if (InStr(strTemp, strValue, 0, true) > 0)
                            {
                                blnCheck = true;
                                strBlock = strTemp;
                                break;
                            }
                        }

                        if (!blnCheck)
                            return "";
                    }
                    else
                        return "";
                }

                // lngLen is one more than the search text, so lngPos + lngLen - 1 is the position
                // of the first character after strValue.
                lngLen = strValue.Length + 1;

                lngPos = InStr(strBlock, strValue, 0, true);
                if (!blnInChr34)
                {
                    strChar = Mid(strBlock, lngPos + lngLen - 1, 1);
                    if (strChar == Chr(34))
                        blnInChr34 = true;
                }

                if (lngPos > 0)
                {
                    if (blnInChr34)
                    {
                        // Example for `<b n="4">` with "n=": strValue starts at 4 and lngLen is 3;
                        // the character at 6 is a quote, which switches to quoted mode; lngPos
                        // becomes 7 ("4"), the loop collects "4" and stops at the quote at 8.
                        lngPos += lngLen;
                        strChar = Mid(strBlock, lngPos, 1);
                        if (strChar == Chr(34))
                            lngPos += 1;

                        // Collecting stops at the next double quote or when lngPos reaches the
                        // length of the block.
                        while (lngPos < Len(strBlock))
                        {
                            strChar = Mid(strBlock, lngPos, 1);
                            if (strChar == Chr(34))
                                break;

                            strTempBlock += strChar;
                            lngPos += 1;
                        }
                    }
                    else
                    {
                        // Plain mode takes everything from the first character after strValue up
                        // to the next ">". Example: for `<b n=4>` with "n=", the value starts at 6
                        // and ">" is at 7, so the length is 1 and the result is "4".
                        lngLaenge = InStr(strBlock, ">", lngPos, true) - (lngPos + lngLen - 1);
                        if (lngLaenge <= 0)
                            strTempBlock = "";

                        strTempBlock = Mid(strBlock, lngPos + lngLen - 1, lngLaenge);
                    }

                    // Any double quotes left in the value are removed, both in quoted mode and in
                    // plain mode.
                    return strTempBlock.Replace(Chr(34), "");
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                // Errors are shown as a message box naming the searched element and return "",
                // just like a missing element.
                MessageBox.Show("Fehler beim Holen des XML-Elements: " + strValue + VbCrLf() + ex.ToString(), "Validierung",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return "";
            }
        }

        /// <summary>
        /// Das 'Clearing' der XML-Datei für die Rückmeldung im ELSTER-Format.
        /// Aus XML-Anweisungen der Sendung werden alle Tag- und Feldangaben entfernt, die als Projektnamen-Angaben fungieren.
        /// Beispiel <stoa:feld>zu löschendes Feld</stoa:feld>
        /// Diese werden bereinigt zu 
        /// <feld>zu löschendes Feld</feld>
        /// </summary>
        /// <param name="strXmlInhalt"></param>
        public static bool ModClearXmlnsTags(ref string strXmlInhalt)
        {
            // Collects every namespace prefix declared as "xmlns:prefix=" and removes "prefix:"
            // from opening and closing tags. Example: `<stoa:feld xmlns:stoa="u">x</stoa:feld>`
            // becomes `<feld xmlns:stoa="u">x</feld>`; the declarations themselves and prefixed
            // attributes stay as they are.
            var lngPos = 0;
            var lngPos1 = 0;
            var strXmlnsTag = "";
            var strValue = "";
            var strChar = "";
            var strSearchValue = "";

            strXmlnsTag = "";

            lngPos = InStr(strXmlInhalt, "xmlns:", 0, true);

            if (lngPos > 0)
            {
                while (lngPos > 0)
                {
                    strValue = "";

                    // The prefix is read from just after "xmlns:" up to the next "="; default
                    // declarations written as xmlns="..." do not contain "xmlns:" and are never
                    // collected.
                    lngPos1 = lngPos + 6;
                    while (true)
                    {
                        strChar = Mid(strXmlInhalt, lngPos1, 1);
                        if (strChar == "=")
                            break;

                        strValue += strChar;
                        lngPos1 += 1;
                    }

                    if (strValue != "")
                    {
                        if (strXmlnsTag == "")
                            strXmlnsTag = strValue;
                        else
                            strXmlnsTag = strXmlnsTag + ";" + strValue;
                    }

                    // The next search starts after the current "xmlns:", so each declaration is
                    // visited once; a prefix declared twice is collected twice, and the second
                    // replacement finds nothing left to change.
                    lngPos = InStr(strXmlInhalt, "xmlns:", lngPos + 6, true);
                }
            }

            if (strXmlnsTag != "")
            {
                var strXMLArray = strXmlnsTag.Split(';');

                lngPos = 0;
                while (lngPos <= strXMLArray.Length - 1)
                {
                    if (strXMLArray[lngPos] != "")
                    {
                        strSearchValue = "<" + strXMLArray[lngPos] + ":";

                        // Only "<prefix:" and "</prefix:" are replaced, with an ordinal,
                        // case-sensitive match, so text that merely contains "prefix:" is left
                        // alone.
                        strXmlInhalt = strXmlInhalt.Replace(strSearchValue, "<");

                        strSearchValue = "</" + strXMLArray[lngPos] + ":";

                        strXmlInhalt = strXmlInhalt.Replace(strSearchValue, "</");
                    }

                    lngPos += 1;
                }

                // True means declared prefixes were found and removed; false means none were
                // declared and the fixed prefix list below was applied instead.
                return true;
            }
            else
            {
                // Andere Stoa-Vorgaben: Bereinigung von XMLNS-Stoa-Zusätzen, da diese recht unterschiedlich angeliefert und formatiert sind.
                ClearTagsUmXmlnsBez(ref strXmlInhalt);
                return false;
            }

        }      //ModClearXmlnsTags


        /// <summary>
        /// Fallback for text without "xmlns:" declarations: removes a fixed list of prefixes from
        /// opening and closing tags by plain text replacement.
        /// </summary>
        private static void ClearTagsUmXmlnsBez(ref string strXmlInhalt)
        {
            // The array has room for 25 entries, but only indices 0 to 23 are filled, and the loop
            // bound of 23 matches that.
            var strXmlnsTag = new string[25];
            var strSearchValue = "";

            strXmlnsTag[0] = "A1:";
            strXmlnsTag[1] = "abl:";
            strXmlnsTag[2] = "anf:";
            strXmlnsTag[3] = "ant:";
            strXmlnsTag[4] = "aus:";
            strXmlnsTag[5] = "bew:";
            strXmlnsTag[6] = "btct:";
            strXmlnsTag[7] = "btst:";
            strXmlnsTag[8] = "complex:";
            strXmlnsTag[9] = "eau:";
            strXmlnsTag[10] = "kbt:";
            strXmlnsTag[11] = "kug:";
            strXmlnsTag[12] = "kugal:";
            strXmlnsTag[13] = "kug:";
            strXmlnsTag[14] = "n0:";
            strXmlnsTag[15] = "n1:";
            strXmlnsTag[16] = "n1:";
            strXmlnsTag[17] = "xsd:";
            strXmlnsTag[18] = "ear:";
            strXmlnsTag[19] = "ns0:";
            strXmlnsTag[20] = "ns1:";
            strXmlnsTag[21] = "wlag:";
            strXmlnsTag[22] = "stoa:";
            strXmlnsTag[23] = "rbc:";

            // Entries that appear twice only repeat a replacement that finds nothing the second
            // time; "<kug:" does not match inside "<kugal:", so the order of those two does not
            // matter.
            for (var lngPos = 0; lngPos <= 23; lngPos++)
            {
                strSearchValue = "<" + strXmlnsTag[lngPos];
                strXmlInhalt = strXmlInhalt.Replace(strSearchValue, "<");

                strSearchValue = "</" + strXmlnsTag[lngPos];
                strXmlInhalt = strXmlInhalt.Replace(strSearchValue, "</");
            }
        }

        /// <summary>
        /// Liefert den Datenlieferanten als String zurück bzw. sucht diesen aus den Voreinstellungen bzw. aus den Firmenstammdaten zusammen. Fehlen Eintrage wird eine Meldung über strEMailFehler zurückgegeben.
        /// </summary>
        /// <param name="intMandNr">Mandantennummer.</param>
        /// <param name="strEMailFehler">String-Meldung, die zum Beispiel beim Versenden von Mails an die Sachbearbeiter genutzt wird falls E-Mail-Adresse fehlt (Pflichtvorgabe)</param>
        public static string ModDatenLieferant(int intMandNr, ref string strEMailFehler)
        {
            // Builds a semicolon-separated sender string. With a DEUV sender record the layout is
            // name, street parts, PLZ, Ort, phone and email; otherwise it is name, street parts,
            // an optional PLZ, Ort and email from the client's company data. strEMailFehler is
            // cleared first and is set only when the source email is empty.
            var ds = new DataSimple();
            var dsMand = new DataSimple();
            string strOrt = "";
            string strPLZ = "";
            string strDatenLieferant = "";
            string strWert = "";
            int lngRecNr = 0;
            strEMailFehler = "";

            // Only the first record is read, because lngRecNr stays 0 throughout.
            ds.Open("SELECT * FROM LoDeuvAbsender", "", false, false, "");

            // The sender record is used only when it exists and its AbsName is not empty;
            // otherwise the branch below builds the string from LoFirmenAllgemein.
            if (ds.DataRecordCount() > 0 && ds.GetDataFieldValue("AbsName", lngRecNr) != "")
            {
                // Aus Voreinstellungen -> DEUV-Absender
                strWert = Left(ConvUTF8Umlaute(ds.GetDataFieldValue("AbsName", lngRecNr)), 45);
                strDatenLieferant = strWert;

                // ModSplitStrasse returns text that starts with ";", which is what separates the
                // name from the street, so the 45-character cut counts that separator and all
                // street parts together.
                strWert = ConvUTF8Umlaute(ModSplitStrasse(ds.GetDataFieldValue("AbsStrasse", lngRecNr)));
                strWert = Left(strWert, 45);
                strDatenLieferant += strWert;

                strWert = ConvUTF8Umlaute(ds.GetDataFieldValue("AbsPlz", lngRecNr));
                strWert = Left(strWert, 12);
                strDatenLieferant = strDatenLieferant + ";" + strWert;

                strWert = ConvUTF8Umlaute(ds.GetDataFieldValue("AbsOrt", lngRecNr));
                strWert = Left(strWert, 30);
                strDatenLieferant = strDatenLieferant + ";" + strWert;

                strWert = ds.GetDataFieldValue("AbsTelefon", lngRecNr);
                // Only this branch adds a phone field; slashes are removed from the number and it
                // is trimmed.
                strDatenLieferant = strDatenLieferant + ";" + Trim(strWert.Replace("/", ""));

                strWert = ConvUTF8Umlaute(ds.GetDataFieldValue("AbsEmail", lngRecNr));
                strWert = Left(Trim(strWert), 70);
                strDatenLieferant = strDatenLieferant + ";" + Trim(strWert);

                // The check looks at the raw field value, so an email made only of spaces counts
                // as present even though it ends up empty in the string.
                if (ds.GetDataFieldValue("AbsEmail", lngRecNr) == "")
                    strEMailFehler = "E-Mail-Adresse fehlt in 'Stammdaten/Firmenstammdaten/DEUV-Absender'";
            }

            if (strDatenLieferant == "")
            {
                // Aus Mandantendaten zusammenbauen
                dsMand.Open("SELECT Name,Strasse,Ort,Email FROM LoFirmenAllgemein WHERE MandNr = " + intMandNr, "", false, false, "");

                strWert = Left(ConvUTF8Umlaute(dsMand.GetDataFieldValue("Name", lngRecNr)), 45);
                strDatenLieferant = strWert;

                strWert = ConvUTF8Umlaute(ModSplitStrasse(dsMand.GetDataFieldValue("Strasse", lngRecNr)));
                strWert = Left(strWert, 45);
                strDatenLieferant += strWert;

                // ModOrtSplit divides a combined "PLZ Ort" value; if the first five characters are
                // not all digits, strPLZ stays empty.
                ModOrtSplit(dsMand.GetDataFieldValue("Ort", lngRecNr), ref strPLZ, ref strOrt);
                strOrt = ConvUTF8Umlaute(strOrt);
                strPLZ = ConvUTF8Umlaute(strPLZ);

                // Without a PLZ only Ort is appended, so this layout has one field fewer, and the
                // positions of all later fields shift by one.
                if (strPLZ != "")
                {
                    strDatenLieferant = strDatenLieferant + ";" + Left(strPLZ, 12);
                    strDatenLieferant = strDatenLieferant + ";" + Left(strOrt, 30);
                }
                else
                    strDatenLieferant = strDatenLieferant + ";" + Left(strOrt, 30);

                strWert = dsMand.GetDataFieldValue("Email", lngRecNr);
                strWert = Left(Trim(strWert), 70);
                strDatenLieferant = strDatenLieferant + ";" + Trim(strWert);

                if (dsMand.GetDataFieldValue("Email", lngRecNr) == "")
                    strEMailFehler = "E-Mail-Adresse fehlt in den; //Stammdaten/allgemeinen Firmendaten// des Mandanten";
            }

            // maximal 256 Zeichen
            if (strDatenLieferant.Length > 256)
                return Left(strDatenLieferant, 256);

            return strDatenLieferant;
        }

        /// <summary>
        /// Datenschlüssel aus Personalstammdaten s. Schlüsselverzeichnis der Datenbausteine Lstb-Stammdaten (Anlage 2) 
        /// und Finanzamtsuche (Anlage 3) (Stand: 14.08.2019)
        /// </summary>
        /// <remarks>
        /// ELStAM-Verfahren, Anhang 1 Schlüsseltabellen LStA66: kodierte Felder
        /// </remarks>
        /// <param name="intLandAdr">Bundesland-Nummer, s. ModBundesLand</param>
        public static int ModFiAmtBundesLand(int intLandAdr, int intLandFi)
        {
            // gibt es die Bundesland-Angabe im Finanzamt nicht (Länge), nehme die Adr-Bundesland-Angabe
            return intLandFi > 0 ? intLandFi : intLandAdr;
        }


        /// <summary>
        /// Inserts line breaks and two-space indentation before tags. An opening tag increases the
        /// indent unless the previous tag boundary was a closing one or the text before it ends in
        /// "/&gt;". The first closing tag after an opening one stays on the same line, so
        /// `&lt;a&gt;x&lt;/a&gt;` remains one line, and each further closing tag in a row decreases
        /// the indent (never below 0) and starts a new line.
        /// </summary>
        public static string ModFormatXML(string strXml)
        {
            int n, l;
            string str, res = "";
            string s1 = "";
            int indent = 0;

            while (true)
            {
                n = InStr(strXml, "<", 0, true);
                if (n > 0)
                {
                    // l is the next "<" after the current one; the text before it, including the
                    // current tag and any content, is handled as one piece.
                    l = InStr(strXml, "<", n + 1, true);
                    if (l > 0)
                    {
                        str = Left(strXml, l - 1);

                        if (Mid(strXml, l + 1, 1) == "/")
                        {
                            // s1 remembers whether the last boundary was a closing tag ("</") or
                            // an opening one ("<x").
                            if (s1 != "</")
                                s1 = "</";
                            else
                            {
                                indent--;
                                if (indent < 0)
                                    indent = 0;

                                str += CrLf() + Space(indent * 2);
                            }
                        }
                        else
                        {
                            if (s1 != "</" && Right(str, 2) != "/>")
                            {
                                // Ignore "test<br/><br/><br/><br/><br/><br/>Company"
                                indent++;
                            }

                            str += CrLf() + Space(indent * 2);
                            s1 = "<x";
                        }

                        // strXml is replaced by Mid(strXml, l, 0), starting at the next tag's
                        // position l; the loop ends only when fewer than two "<" are left in
                        // strXml.
                        strXml = Mid(strXml, l, 0);
                    }
                    else
                    {
                        str = strXml;
                        break;
                    }
                }
                else
                {
                    str = strXml;
                    break;
                }

                res += str;
            }

            // The last piece is never added inside the loop, so it is appended here after res.
            return res + str;
        }

        /// <summary>
        /// Berechnung zertifikates aus Pin - Voraussetzung auch dies eine gültige Pin als Eingabe
        /// </summary>
        /// <param name="strPin">Pin des personalisierten ELSTER-Zertifikates</param>
        /// <param name="blnInDatei">True: es soll eine zu speichernde Datei berechnet werden; False: es ist eine bestehende Datei, Verschlüsselung dann zurück</param>
        /// <returns>Gerechnete Pin für die Zertifikatsdatei</returns>
        public static string ModZertPin(string strPin, bool blnInDatei = false)
        {
            // Swaps each digit through a fixed permutation; blnInDatei selects the forward table
            // and false selects its inverse, so a round trip gives back the input. Example:
            // forward "2019" becomes "1438", and the inverse turns "1438" back into "2019". The
            // digit 5 maps to itself.
            var strCvtPin = "";
            var strZeichen = "";

            if (blnInDatei)
            {
                for (var intPos = 1; intPos <= strPin.Length; intPos++)
                {
                    switch (Mid(strPin, intPos, 1))
                    {
                        case "0":
                            strZeichen = "4";
                            break;

                        case "1":
                            strZeichen = "3";
                            break;

                        case "2":
                            strZeichen = "1";
                            break;

                        case "3":
                            strZeichen = "0";
                            break;

                        case "4":
                            strZeichen = "2";
                            break;

                        case "5":
                            strZeichen = "5";
                            break;

                        case "6":
                            strZeichen = "7";
                            break;

                        case "7":
                            strZeichen = "6";
                            break;

                        case "8":
                            strZeichen = "9";
                            break;

                        case "9":
                            strZeichen = "8";
                            break;

                        // Characters other than 0 to 9 are copied unchanged in both directions.
                        default:
                            strZeichen = Mid(strPin, intPos, 1);
                            break;
                    }

                    strCvtPin += strZeichen;
                }
            }
            else
            {
                for (var intPos = 1; intPos <= strPin.Length; intPos++)
                {
                    switch (Mid(strPin, intPos, 1))
                    {
                        case "4":
                            strZeichen = "0";
                            break;

                        case "3":
                            strZeichen = "1";
                            break;

                        case "1":
                            strZeichen = "2";
                            break;

                        case "0":
                            strZeichen = "3";
                            break;

                        case "2":
                            strZeichen = "4";
                            break;

                        case "5":
                            strZeichen = "5";
                            break;

                        case "7":
                            strZeichen = "6";
                            break;

                        case "6":
                            strZeichen = "7";
                            break;

                        case "9":
                            strZeichen = "8";
                            break;

                        case "8":
                            strZeichen = "9";
                            break;

                        default:
                            strZeichen = Mid(strPin, intPos, 1);
                            break;
                    }

                    strCvtPin += strZeichen;
                }
            }

            return strCvtPin;
        }       //ModZertPin


        /// <summary>
        /// Das Datum in eine XML-Deklaration wandeln - brsondere Formatierungen werden hier
        /// entfernt bzw. versachlicht - Aufruf immer dann, wenn ein Datum in den XML-Bericht eingestellt wird. Ein leerer Wert wird mit Nullen aufgefüllt.
        /// </summary>
        public static string XmlDatum(string strValue)
        {
            // A non-empty value only loses its slashes, e.g. "12/34" becomes "1234"; any other
            // separators are kept.
            var strReturn = "";

            if (strValue == "")
                strReturn = Str_mit_nullen(0, 8);
            else
                strReturn = strValue.Replace("/", "");

            return strReturn;
        }

        /// <summary>
        /// With intLen the value is cut first and then escaped, so the result can be longer than
        /// intLen: "A&amp;B" with intLen 3 becomes "A&amp;amp;B", 7 characters. Without intLen it
        /// is trimmed before escaping.
        /// </summary>
        public static string XmlFormat(string strValue, int intLen = 0)
        {
            string strString = "";

            if (intLen > 0)
                strString = Left(strValue, intLen);
            else
                strString = Trim(strValue);

            return Trim(XmlZeichen(strString));
        }

        /// <summary>
        /// Bereinigung von Deklarationen, die hinter Werten Anwendung fordern - wie bspw. &amp; für &. 
        /// </summary>
        /// <param name="strValue"></param>
        public static string XmlZeichen(string strValue)
        {
            // "&" is replaced first so the ampersands in the entities added later are not escaped
            // again: "<" becomes "&lt;", not "&amp;lt;".
            return strValue.Replace("&", "&amp;").Replace("'", "&apos;").Replace(">", "&gt;").Replace("<", "&lt;").Replace(Chr(34), "&quot;");
        }

        /// <summary>
        /// Splits a street line at its first digit from 1 to 9 into ";name;rest", and when the line
        /// does not end in a digit, the last character becomes a separate field. Without such a
        /// digit the result is ";" plus the trimmed street, a single field.
        /// </summary>
        public static string ModSplitStrasse(string strStrasse)
        {
            var lngPos = 0;
            string strChar;
            var strStrassenName = "";
            var strSplit = "";

            for (var intPos = 1; intPos <= strStrasse.Length; intPos++)
            {
                strChar = Mid(strStrasse, intPos, 1);
                // The search set has no "0", so a 0 is never taken as the start of the house
                // number.
                if (InStr("123456789", strChar) > 0)
                {
                    lngPos = intPos;
                    break;
                }
            }

            if (lngPos > 0)
            {
                strSplit = ";" + Trim(Left(strStrasse, lngPos - 1));
                strStrassenName = Trim(Mid(strStrasse, lngPos, 0));

                // The check for a final digit uses the whole input string, including 0.
                lngPos = InStr("0123456789", Right(strStrasse, 1));
                if (lngPos > 0)
                    strSplit = strSplit + ";" + Trim(strStrassenName);
                else
                {
                    // Splitting off the last character assumes a one-character suffix such as a
                    // letter after the number.
                    strSplit = strSplit + ";" + Left(strStrassenName, (strStrassenName.Length - 1));
                    strSplit = strSplit + ";" + Right(strStrassenName, 1);
                }
            }
            else
                strSplit = ";" + Trim(strStrasse);

            return strSplit;
        }

        /// <summary>
        /// Die Ersetzung von Deklarationen in ein UTF-8 ist nicht erforderlich. Die Umstellung erfolgt bereich durch
        /// andere Funktionen
        /// </summary>
        /// <param name="strValue"></param>
        public static string ConvUTF8Umlaute(string strValue)
        {
            // Returns its input unchanged, so every caller gets the value exactly as passed.
            return strValue;
        }


        /// <summary>
        /// Splits "PLZ Ort" text: when the trimmed value is at least five characters long and
        /// starts with five digits, those five become strPlz and the trimmed remainder becomes
        /// strOrt; otherwise everything goes to strOrt. Example: "12345 Stadt" gives "12345" and
        /// "Stadt", while "1234 Stadt" gives "" and "1234 Stadt".
        /// </summary>
        public static void ModOrtSplit(string strValue, ref string strPlz, ref string strOrt)
        {
            string strChar;
            var blnPlz = false;

            strValue = Trim(strValue);
            strOrt = "";
            strPlz = "";

            if (strValue.Length >= 5)
            {
                blnPlz = true;
                for (var intPos = 1; intPos <= 5; intPos++)
                {
                    strChar = Mid(strValue, intPos, 1);
                    if (InStr("0123456789", strChar) == 0)
                    {
                        blnPlz = false;
                        break;
                    }
                }

                if (blnPlz)
                {
                    strPlz = Left(strValue, 5);
                    // The length argument is the full string length, which covers the whole
                    // remainder after position 5.
                    strOrt = Trim(Mid(strValue, 6, strValue.Length));
                }
                else
                    strOrt = strValue;
            }
            else
            {
                strPlz = "";
                strOrt = strValue;
            }
        }

        /// <summary>
        /// Returns the first matching name for the client number, either the company name from
        /// LoFirmenAllgemein or the client name from LoMandanten, and returns "" when no record
        /// exists.
        /// </summary>
        public static string ModMandantName(int intMandNr, bool blnFirmenName = true)
        {
            DataSimple ds = new DataSimple();

            if (blnFirmenName)
            {
                ds.Open("SELECT Name FROM LoFirmenAllgemein WHERE MandNr = " + intMandNr, "", false, false);

                if (ds.DataRecordCount() > 0)
                    return ds.GetDataFieldValue("Name");
            }
            else
            {
                ds.Open("SELECT MandName FROM LoMandanten WHERE MandNr = " + intMandNr, "", false, false);

                if (ds.DataRecordCount() > 0)
                    return ds.GetDataFieldValue("MandName");
            }

            ds.Dispose();

            return "";
        }

        /// <summary>
        /// Ergänzt freie Texte und freie Werte (LoLstBescheErg) in das für Lstb-Deklaration verwendete Variablen <paramref name="mstrFreierWert"/>, 
        /// <paramref name="mstrFreierWertName"/>, <paramref name="mstrFreierText"/> 
        /// </summary>
        /// <param name="mstrFreierWertName">Änder-Variable - Name der freien Werte</param>
        /// <param name="mstrFreierWert">Änder-Variable - Werte der freien Werte</param>
        /// <param name="mstrFreierText">Änder-Variable - freier Text</param>
        /// <param name="blnFreierTextMitName">Freier Text mit /:/ von Name abzgrenzen - Lstb-Vorgabe Anwendung</param>

        public static void ModErgaenzeFreienText(int mintMandNr, int mlngPersNr, string mstrTransferTicket, ref string mstrFreierWertName, ref string mstrFreierWert, ref string mstrFreierText, bool blnFreierTextMitName = false, string mstrTimeIdent = "")
        {
            // Appends the extra lines of one person to three "#"-separated strings passed in by
            // reference. Records with a non-zero Wert add a name and a value; records with Wert 0
            // add their text. Existing content in the ref strings is kept and extended, not
            // replaced.
            var strTemp = "";
            DataSimple ds = new DataSimple();

            // With a ticket, the records are looked up by ticket and person alone; without one,
            // only records whose ticket is still empty are used, and the client number is added to
            // the filter. Single quotes in the ticket are doubled so the SQL literal stays intact.
            if (mstrTransferTicket != "")
                ds.Open("SELECT * FROM LoLstBeschErg WHERE TransferTicket = '" + mstrTransferTicket.Replace("'", "''") + "' AND PersonalNr = " + mlngPersNr, "", false, false);
            else
                ds.Open("SELECT * FROM LoLstBeschErg WHERE TransferTicket = '' AND MandNr = " + mintMandNr + " AND PersonalNr = " + mlngPersNr, "", false, false);

            if (ds.DataRecordCount() > 0)
            {
                for (var lngRecCount = 0; lngRecCount < ds.DataRecordCount(); lngRecCount++)
                {
                    decimal decWert = ds.GetDataFieldDecValue("Wert", lngRecCount);
                    string strName = ds.GetDataFieldValue("Name", lngRecCount);

                    if (decWert != 0)           // Status 1 - Werte
                    {
                        // Name and value lists are extended together, based only on whether the
                        // name list is empty, so they stay aligned entry for entry as long as the
                        // caller passes them aligned.
                        if (mstrFreierWertName != "")
                        {
                            mstrFreierWertName = mstrFreierWertName + "#" + strName;
                            // "0.00" formatting uses the current culture's decimal separator.
                            mstrFreierWert = mstrFreierWert + "#" + decWert.ToString("0.00");
                        }
                        else
                        {
                            mstrFreierWertName = strName;
                            mstrFreierWert = decWert.ToString("0.00");
                        }
                    }           // Status 1 - Werte
                    else
                    {
                        strTemp = ds.GetDataFieldValue("TextBez", lngRecCount);
                        // Line breaks inside the text are turned into spaces, so each text stays a
                        // single "#" entry; a text that is empty after trimming is skipped.
                        strTemp = Trim(strTemp.Replace(CrLf(), " "));

                        if (strTemp != "")
                        {
                            // With blnFreierTextMitName each text is prefixed with its trimmed
                            // name and ":/:".
                            if (blnFreierTextMitName)
                                strTemp = Trim(strName) + ":/:" + strTemp;

                            if (mstrFreierText != "")
                                mstrFreierText = mstrFreierText + "#" + strTemp;
                            else
                                mstrFreierText = strTemp;
                        }
                    }           // Status 2 - Texte

                    // Merkmale für bereits Verarbeitung speichern
                    if (mstrTimeIdent != "")
                    {
                        // When mstrTimeIdent is given, every record read, value or text, gets that
                        // ticket and today's date and is saved at once; after that it has a
                        // ticket, so a later call without a ticket no longer picks it up.
                        ds.SetDataViewFieldValue("TransferTicket", lngRecCount, mstrTimeIdent);
                        ds.SetDataViewFieldValue("Uebermittelt", lngRecCount, DTOS(DtosToday()));
                        ds.DataViewEndEdit(lngRecCount);
                        ds.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Relevanzprüfung Abmeldung: Austrittsdatum innerhalb des Abrechnungszeitraumes und gültig ab Anmeldedatum (kann bei Wiedereintritten auseinander fallen)
        /// </summary>
        public static bool ModAbmeldeRelevant(ref string strAustritt, DataSimple ds, int c)
        {
            // strAustritt is always set from ArbAustritt, even when the result is false.
            strAustritt = ds.GetDataFieldValue("ArbAustritt", c);

            // Relevant only if the exit is not after today, is not before the ELStAM registration
            // date, and a registration date exists; the dates are compared as strings through the
            // StringCompare helpers.
            if (StringCompareKleinerGleich(strAustritt, DtosToday()) &&
                StringCompareGeoesseGleich(strAustritt, ds.GetDataFieldValue("ElstamAn", c)) &&
                ds.GetDataFieldValue("ElstamAn", c) != "")
            {
                if (ds.GetDataFieldValue("ElstamAb", c) == "")
                    return true;

                // A deregistration date that already equals the exit date means the exit has been
                // reported, so false is returned.
                if (ds.GetDataFieldValue("ElstamAb", c) != strAustritt)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the person has a record with the given RefGueltigAb, Dienst 4 and a
        /// non-empty TransferTicket. The view filter is replaced by a person filter and then set to
        /// "" on every path, so any filter the caller had set is not restored.
        /// </summary>
        public static bool ModAbmeldungInPersElstam(int lngPersNr, string strRefGueltigAb, DataSimple ds)
        {
            ds.DataViewFilter("PersonalNr = " + lngPersNr);

            if (ds.DataRecordCount() > 0)
            {
                for (var lngCount = 0; lngCount < ds.DataViewRecCount(); lngCount++)
                {
                    if (ds.GetDataFieldValue("RefGueltigAb", lngCount) == strRefGueltigAb)
                    {
                        if (ds.GetDataFieldIntValue("Dienst", lngCount) == 4)
                        {
                            if (ds.GetDataFieldValue("TransferTicket", lngCount) != "")
                            {
                                ds.DataViewFilter("");
                                return true;
                            }
                        }
                    }
                }
            }

            ds.DataViewFilter("");


            return false;
        }    // ModAbmeldungInPersElstam

        /// <summary>
        /// Sets strEintritt to the later of the rejoin date and the entry date, as compared by
        /// StringCompareGroesser, and then rejects entries after today and AbrechnungsArt 6.
        /// </summary>
        public static bool ModAnmeldeRelevant(ref string strEintritt, DataSimple ds, int c, string strRefDatum)
        {
            var strWiedereintritt = ds.GetDataFieldValue("ArbWiederEintritt", c);
            var strArbEintritt = ds.GetDataFieldValue("ArbEintritt", c);

            if (StringCompareGroesser(strWiedereintritt, strArbEintritt))
                strEintritt = strWiedereintritt;
            else
                strEintritt = strArbEintritt;

            if (StringCompareGroesser(strEintritt, DtosToday()))
                return false;

            if (ds.GetDataFieldIntValue("AbrechnungsArt", c) == 6)
                // Keine Stuerabzüge - keine AN-Meldung an Finanzamt
                return false;

            return true;       // ModAnmeldeRelevant
        }

        /// <summary>
        /// Prüfung, ob Anmeldung in LoPersElstam erfolgt ist (Relevanz Anmeldung).
        /// </summary>
        /// <param name="lngPersNr">Personen-Nr.</param>
        /// <param name="strEintritt">Eintrittsdatum oder Wiedereintritt - also der aktuell gültige Eintrag des Arbeitnehmers, der potenziell eine Anmeldung voraus setzt.</param>
        /// <param name="ds">Datenklasse DataSimple s. Aufderechnungswesen - zu überpüfende Dataview-Filtierung kommt aus der Datenklasse!</param>
        public static bool ModAnmeldungInPersElstam(int lngPersNr, string strEintritt, DataSimple ds)
        {

            // Same pattern as ModAbmeldungInPersElstam, but it matches the entry date and accepts
            // any Dienst up to 3; the view filter is cleared on both exit paths.
            ds.DataViewFilter("PersonalNr = " + lngPersNr);

            if (ds.DataRecordCount() > 0)
            {
                for (var c = 0; c < ds.DataViewRecCount(); c++)
                {
                    if (ds.GetDataFieldValue("RefGueltigAb", c) == strEintritt &&
                        ds.GetDataFieldIntValue("Dienst", c) <= 3 &&
                        ds.GetDataFieldValue("TransferTicket", c) != ""
                        )
                    {
                        ds.DataViewFilter("");
                        return true;
                    }
                }
            }

            ds.DataViewFilter("");

            return false;
        }    // ModAnmeldungInPersElstam

        /// <summary>
        /// Aktive Arbeitnehmer: Optimierung LiveRechner-Suche auf SQL
        /// </summary>
        public static string ModAktiveAnSQLErgaenzung()
        {
            string strSQL;
            // The fragment starts with " AND", so it has to be appended after an existing WHERE
            // clause. An employee counts as active with no exit date, a rejoin date after the
            // exit, or an exit today or later, and must not be blocked.
            strSQL = " AND ( LoPersAllgemein.ArbAustritt = '' OR LoPersAllgemein.ArbWiederEintritt > LoPersAllgemein.ArbAustritt OR LoPersAllgemein.ArbAustritt >= '" + DtosToday() + "')";
            strSQL += " AND Gesperrt = " + BoolFalse();

            return strSQL;
        }

        /// <summary>
        /// Returns a select-list expression aliased as the combo list field, which joins search
        /// word, personnel number and "Name,Vorname" in the order chosen by blbSuchwort. The SQL
        /// Server form uses Convert(Varchar, …); the other form uses cStr and trim.
        /// </summary>
        public static string ModPersCboListField(bool blbSuchwort)
        {
            if (blbSuchwort)
            {
                if (gblnSQLServer)
                    return " (Suchwort + ' - ' + Convert(Varchar,LoPersAllgemein.PersonalNr) + ' - ' + Name + ',' + Vorname) as cboListField ";
                else
                    return " (Suchwort + ' - ' +  cStr(LoPersAllgemein.PersonalNr) + ' - ' + trim(Name) + ',' + trim(Vorname)) as cboListField ";
            }
            else
            {
                if (gblnSQLServer)
                    return " (Convert(Varchar,LoPersAllgemein.PersonalNr) + ' - '  + Suchwort  + ' - ' +  Name + ',' + Vorname) as cbolistfield ";
                else
                    return " (cStr(LoPersAllgemein.PersonalNr) + ' - ' + Suchwort  + + ' - ' + +  trim(Name) + ',' + trim(Vorname)) as cbolistfield ";
            }
        }

        /// <summary>
        /// Holt ein Blockstart und -Ende aus einem XML-Modul. Gedacht für strTagBlockenden bei replaceString verwendbar. Blockende dann im zurück übergebenen
        /// 'intBlockLen' stellt den gesuchten Block als XML dar - dies dann bspw. der zurückgesandten DEÜV-Meldung/en (<DEUV-Meldung ..... DEUV-Meldung->)
        /// </summary>
        /// <param name="strBlock">Größer Text im xml-Format bzw. Tags, Attribute etc</param>
        /// <param name="strSearchString"> zu findendes Feld</param>
        /// <param name="intPosStart">Rückgabe - ist der beginnende Tag</param>
        /// <param name="intBlockLen"> Rückgabe - Länge des gefundenen Blocks einschließlich End-Tag</param>
        public static void ModGetXmlBlockStartEnde(string strBlock, string strSearchString, string strAttrib, ref int intPosStart, ref int intBlockLen)
        {
            var intPosEnde = InStr(strBlock, "</" + strSearchString + ">");
            // intPosStart is both the search start and the result, and it points at the tag name
            // because no "<" is included in the search. Example: in "<M a>x</M>" with "M" and "
            // a", intPosStart is 2, "</M>" is found at 7, and intBlockLen = 7 - 2 + 4 = 9.
            intPosStart = InStr(strBlock, strSearchString + strAttrib, intPosStart, true);

            intPosEnde = InStr(strBlock, "</" + strSearchString + ">", intPosStart, true);

            int intEndeLen = ("</" + strSearchString + ">").Length;
            intBlockLen = intPosEnde - intPosStart + intEndeLen;
            var strBlockString = Mid(strBlock, intPosStart, intBlockLen);
        }

        /// <summary>
        /// Liest eine XML-Datei und gibt Inhalt zurück - bereingt automarisch Lf und Cr
        /// </summary>

        public static void ModGetXmlInhalt(string strRueckMeldeDatei, ref string strXmlInhalt)
        {
            string[] strAllLines;
            string strLine;
            // File.ReadAllLines strips the line terminators, so the lines are joined with nothing
            // between them, and leading spaces on each line are kept.
            strAllLines = File.ReadAllLines(strRueckMeldeDatei, Encoding.Default);
            int lngMaxLines = strAllLines.Count<string>();

            if (strAllLines.Count<string>() > 0)
            {
                if (strAllLines.Count<string>() > 0)
                {
                    for (var c = 0; c < lngMaxLines; c++)
                    {
                        strLine = strAllLines[c];
                        // Lines are appended to whatever strXmlInhalt already holds, so a caller
                        // that wants only the file must pass an empty string.
                        strXmlInhalt = strXmlInhalt + strLine;
                    }

                    // These replacements also apply to any line breaks that were already in the
                    // caller's text before the file was appended.
                    strXmlInhalt = strXmlInhalt.Replace(CrLf(), "");                   // Excel Return
                    strXmlInhalt = strXmlInhalt.Replace(Lf(), "");                     // Excel Return
                }
            }
        }

        /// <summary>
        /// SQL-Verwendung: Personalstammdaten: Aufruf für Danp-Verarbeitung etc.. Problem bei diesen Plugin-Dateien ist, dass
        /// DAO bzw. Odbc Connection-Strings von Developer-Exe-Files abweichen. Daher für diese Plugin-Relikte Umstellung auf ADO.
        /// </summary>
        /// <returns>
        /// strFieldsList - Fields die zurückgegeben werden sollen, ruft automatisch das SQL-CboListField auf
        /// blnSuchwort  - true Suchwort als Sortierkriterium alternativ Personal-Nr
        /// intMandNr  - Mandant-Nummer für die Selektierung
        /// </returns>
        public static string ModGetPersSQL(string strFieldsList, bool blnSuchwort, int intMandNr, bool blnNotGesperrt = false)
        {
            var gstrMSAccessTabelleNoLock = "";
            if (blnNotGesperrt)
                gstrMSAccessTabelleNoLock = " AND Gesperrt = " + BoolFalse() + " ";
            else
                gstrMSAccessTabelleNoLock = "";

            // strFieldsList must name at least one column, because a comma is always placed after
            // it; the sort key (Suchwort or PersonalNr) matches the order of parts in the combo
            // list field.
            if (blnSuchwort)
                return "SELECT " + strFieldsList + "," + ModPersCboListField(blnSuchwort) + " FROM LoPersAllgemein WHERE MandNr = " + intMandNr + gstrMSAccessTabelleNoLock + " ORDER BY Suchwort";
            else
                return "SELECT " + strFieldsList + "," + ModPersCboListField(blnSuchwort) + " FROM LoPersAllgemein WHERE MandNr = " + intMandNr + gstrMSAccessTabelleNoLock + " ORDER BY PersonalNr";
        }

    }
}
