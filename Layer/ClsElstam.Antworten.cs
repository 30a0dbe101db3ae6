/*
 * Builds the XML DatenTeil blocks for data-collection requests as plain strings, parses reply
 * text, and records the results in the Elstam tables. Four builders are the receipt confirmation,
 * the mailbox query, the mailbox confirmation and the provision request. Each repeats the same
 * NutzdatenHeader and fills it from instance fields (product name, company or supplier name) and
 * GlobalParam.ProducerVersion. The string helpers cut a reply after its closing Elster tag, split
 * an employer notice into type, code and message, read quoted attribute values and pick out digit
 * codes. The data methods work on shared filtered views (clsElstam, clsPersElstam, clsElstamId,
 * PersonProcessingData): they set a filter, edit rows by index inside the filtered view, call
 * Update, and reset the main filter to "" afterwards.
 */
using System;
using System.Windows.Forms;
using DatenManager;
using OwnFunctions;
using ReportProgram;

namespace Layer
{
	#region Class ClsElstam

	/// <summary>
	/// Simple data access for Table LoElstam
	/// </summary>
	public partial class ClsElstam
	{
		#region MakeDatenTeilBestätigungErhalt

		/// <summary>
		/// Returns the block as one concatenated string with a line break only after the
		/// Datenabholung start tag. Unlike the other builders it uses the v2 data-collection
		/// namespace with version 17, ticket 1, and the unformatted mstrDatenLieferant as supplier.
		/// </summary>
		private string MakeDatenTeilBestätigungErhalt(string strID)
		{
			string strValue = "";

			strValue = "<DatenTeil>";
			strValue = strValue + "<Nutzdatenblock>";
			// Chr(34) wraps each attribute value in quotes; the header version is fixed at 11 in
			// all four builders.
			strValue = strValue + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
			strValue = strValue + "<NutzdatenTicket>1</NutzdatenTicket>";
			strValue = strValue + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">";
			strValue = strValue + "CS";
			strValue = strValue + "</Empfaenger>";
			strValue = strValue + "<Hersteller>";
			strValue = strValue + "<ProduktName>" + mstrProduceName + "</ProduktName>";
			strValue = strValue + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>";
			strValue = strValue + "</Hersteller>";
			strValue = strValue + "<DatenLieferant>" + mstrDatenLieferant + "</DatenLieferant>";
			strValue = strValue + "</NutzdatenHeader>";
			strValue = strValue + "<Nutzdaten>";
			strValue = strValue + "<Datenabholung xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/elster/elsterdatenabholung/v2" + ClsFunktionen.Chr(34) + " version = " + ClsFunktionen.Chr(34) + "17" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.CrLf();
			// strID is written into the id attribute as given, so the caller must pass text that
			// contains no quote or markup characters.
			strValue = strValue + "<Empfangsbestaetigung id= " + ClsFunktionen.Chr(34) + strID + ClsFunktionen.Chr(34) + " />";
			strValue = strValue + "</Datenabholung>";
			strValue = strValue + "</Nutzdaten>";
			strValue = strValue + "</Nutzdatenblock>";
			strValue = strValue + "</DatenTeil>";
			return strValue;
		}
		#endregion

		#region MakeDatenTeilPostfachAnfrage
		/*'---------------------------------------------------------------------------------------
		' Procedure : MakeDatenTeilPostfachAnfrage
		' DateTime  : 06.03.2012
		' Changedate: 25.02.2013
		' Purpose   : Aufbau des DatenTeil-Blockes im xml-XDatei (Nutzdatenblock für Datenabholung)
		'---------------------------------------------------------------------------------------
		' strBereitstellungsArt - Diese Einschraenkung limitiert die gelieferten 
		'                         Datensätze auf Fipu-Bereitstellungen
		'---------------------------------------------------------------------------------------'*/
		private string MakeDatenTeilPostfachAnfrage(string strBereitstellungsArt)
		{

			// Differs from the receipt block in ticket NDT1, the v3 namespace with version 31, and
			// a supplier name built from mstrFirmenName.
			string strValue = "";
			string strEmpfaenger = "";

			strValue = "<DatenTeil>";
			strValue = strValue + "<Nutzdatenblock>";
			strValue = strValue + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">" ;
			strValue = strValue + "<NutzdatenTicket>NDT1</NutzdatenTicket>";
			strEmpfaenger = "CS";

			strValue = strValue + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">";
			strValue = strValue + strEmpfaenger + "</Empfaenger>";
			strValue = strValue + "<Hersteller>";
			strValue = strValue + "<ProduktName>" + mstrProduceName + "</ProduktName>";
			strValue = strValue + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>"; ;
			strValue = strValue + "</Hersteller>";
			// The company name goes through XmlFormat with argument 30 before it is placed in
			// DatenLieferant; the receipt block does not do this.
			strValue = strValue + "<DatenLieferant>" + ClsAllgLohnFunktionen.XmlFormat(mstrFirmenName, 30) + "</DatenLieferant>";
			strValue = strValue + "</NutzdatenHeader>";
			strValue = strValue + "<Nutzdaten>" + ClsFunktionen.CrLf();
			strValue = strValue + "<Datenabholung xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/elster/elsterdatenabholung/v3" + ClsFunktionen.Chr(34) + " version = " + ClsFunktionen.Chr(34) + "31" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.CrLf();

			// mblnPostfachAnfrageAlle picks the einschraenkung attribute: true asks for all
			// entries, false or unset asks only for new ones.
			if (mblnPostfachAnfrageAlle == true)
			{
				strValue = strValue + "<PostfachAnfrage einschraenkung = " + ClsFunktionen.Chr(34) + "alle" + ClsFunktionen.Chr(34);
			}
			else
			{
				strValue = strValue + "<PostfachAnfrage einschraenkung = " + ClsFunktionen.Chr(34) + "neue" + ClsFunktionen.Chr(34);
			}
			// Every query asks for at most 1000 entries; nothing here pages through larger
			// mailboxes.
			strValue = strValue + " max = " + ClsFunktionen.Chr(34) + "1000" + ClsFunktionen.Chr(34);
			strValue = strValue + ">" + ClsFunktionen.CrLf();
			// strBereitstellungsArt is inserted unchanged, so an empty argument produces name=""
			// rather than dropping the element.
			strValue = strValue + "<DatenartBereitstellung name = " + ClsFunktionen.Chr(34) + strBereitstellungsArt + ClsFunktionen.Chr(34) + "/>" + ClsFunktionen.CrLf();
			strValue = strValue + "</PostfachAnfrage>";
			strValue = strValue + " </Datenabholung>" + ClsFunktionen.CrLf();
			strValue = strValue + "</Nutzdaten>";
			strValue = strValue + "</Nutzdatenblock>";
			strValue = strValue + "</DatenTeil>";
			return strValue;
		}
		#endregion

		#region MakeDatenTeilBestaetigung
		/*'---------------------------------------------------------------------------------------
'' Datum   : 27.04.2012
'' Sprache : Deutsch
''---------------------------------------------------------------------------------------
'' Prozedur   : MakeDatenTeilBestaetigung
'' Beschreib. : Erstellt den DatenTeil Knoten für Fipu Bestätigung
''---------------------------------------------------------------------------------------*/
		private string MakeDatenTeilBestaetigung(string strId)
		{
			// Uses the same header as the mailbox query; only the body differs and wraps one
			// Bereitstellung id in a PostfachBestaetigung element.
			string strValue = "";
			string strEmpfaenger = "";

			strValue = "<DatenTeil>";
			strValue = strValue + "<Nutzdatenblock>";
			strValue = strValue + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
			strValue = strValue + "<NutzdatenTicket>NDT1</NutzdatenTicket>";
			strEmpfaenger = "CS";

			strValue = strValue + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">";
			strValue = strValue + strEmpfaenger + "</Empfaenger>";
			strValue = strValue + "<Hersteller>";
			strValue = strValue + "<ProduktName>" + mstrProduceName + "</ProduktName>";
			strValue = strValue + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>";
			strValue = strValue + "</Hersteller>";
			strValue = strValue + "<DatenLieferant>" + ClsAllgLohnFunktionen.XmlFormat(mstrFirmenName, 30) + "</DatenLieferant>";
			strValue = strValue + "</NutzdatenHeader>";
			strValue = strValue + "<Nutzdaten>" + ClsFunktionen.CrLf();
			strValue = strValue + "<Datenabholung xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/elster/elsterdatenabholung/v3" + ClsFunktionen.Chr(34) + " version = " + ClsFunktionen.Chr(34) + "31" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.CrLf();
			strValue = strValue + "<PostfachBestaetigung>" + ClsFunktionen.CrLf();
			strValue = strValue + "<Bereitstellungen>";
			// Only one Bereitstellung element is written per call, so each provision id is
			// confirmed by its own block.
			strValue = strValue + "<Bereitstellung  id = " + ClsFunktionen.Chr(34) + strId + ClsFunktionen.Chr(34) + "/>";
			strValue = strValue + "</Bereitstellungen>";
			strValue = strValue + "</PostfachBestaetigung>" + ClsFunktionen.CrLf();
			strValue = strValue + "</Datenabholung>" + ClsFunktionen.CrLf();
			strValue = strValue + "</Nutzdaten>";
			strValue = strValue + "</Nutzdatenblock>";
			strValue = strValue + "</DatenTeil>";

			return strValue;
		}
		#endregion

		#region MakeDatenTeilBereitstellung
		/*'---------------------------------------------------------------------------------------
'' Datum   : 27.04.2012
'' Sprache : Deutsch
''---------------------------------------------------------------------------------------
'' Prozedur   : MakeDatenTeilBereitstellung
'' Beschreib. : Erstellt den DatenTeil Knoten für Fipu Bereitstellung
''---------------------------------------------------------------------------------------*/
		private string MakeDatenTeilBereitstellung(string strId)
		{
			// Identical to MakeDatenTeilBestaetigung except that the Bereitstellungen list sits
			// inside PostfachAnfrage, which requests that one provision rather than confirming it.
			string strValue = "";
			string strEmpfaenger = "";

			strValue = "<DatenTeil>";
			strValue = strValue + "<Nutzdatenblock>";
			strValue = strValue + "<NutzdatenHeader version=" + ClsFunktionen.Chr(34) + "11" + ClsFunktionen.Chr(34) + ">";
			strValue = strValue + "<NutzdatenTicket>NDT1</NutzdatenTicket>";
			strEmpfaenger = "CS";

			strValue = strValue + "<Empfaenger id=" + ClsFunktionen.Chr(34) + "L" + ClsFunktionen.Chr(34) + ">";
			strValue = strValue + strEmpfaenger + "</Empfaenger>";
			strValue = strValue + "<Hersteller>";
			strValue = strValue + "<ProduktName>" + mstrProduceName + "</ProduktName>";
			strValue = strValue + "<ProduktVersion>" + OwnFunctions.GlobalParam.ProducerVersion + "</ProduktVersion>";
			strValue = strValue + "</Hersteller>";
			strValue = strValue + "<DatenLieferant>" + ClsAllgLohnFunktionen.XmlFormat(mstrFirmenName, 30) + "</DatenLieferant>";
			strValue = strValue + "</NutzdatenHeader>";
			strValue = strValue + "<Nutzdaten>" + ClsFunktionen.CrLf();
			strValue = strValue + "<Datenabholung xmlns=" + ClsFunktionen.Chr(34) + "http://finkonsens.de/elster/elsterdatenabholung/v3" + ClsFunktionen.Chr(34) + " version = " + ClsFunktionen.Chr(34) + "31" + ClsFunktionen.Chr(34) + ">" + ClsFunktionen.CrLf();
			strValue = strValue + "<PostfachAnfrage>" + ClsFunktionen.CrLf();
			strValue = strValue + "<Bereitstellungen>";
			strValue = strValue + "<Bereitstellung  id = " + ClsFunktionen.Chr(34) + strId + ClsFunktionen.Chr(34) + "/>";
			strValue = strValue + "</Bereitstellungen>";
			strValue = strValue + "</PostfachAnfrage>" + ClsFunktionen.CrLf();
			strValue = strValue + "</Datenabholung>" + ClsFunktionen.CrLf();
			strValue = strValue + "</Nutzdaten>";
			strValue = strValue + "</Nutzdatenblock>";
			strValue = strValue + "</DatenTeil>";

			return strValue;
		}
		#endregion

		#region KuerzeRueckgabeXML
		/* 'Rückgabe-Xml kürzen falls Folgedaten vorhanden sind */

		private string KuerzeRueckgabeXML(string strValue)
		{
			int intE = 0;
			// Anything after the first closing Elster tag, such as follow-up data, is cut off. A
			// reply without the tag is returned whole.
			intE = ClsFunktionen.InStr(strValue, "</Elster>", 0, true);
			if (intE > 0)
			{
				// The +8 covers the rest of the nine-character tag: with 1-based positions, a
				// match at 100 keeps 108 characters, ending on the tag's closing bracket.
				return ClsFunktionen.Left(strValue, intE + 8, true);
			}
			else
			{
				return strValue;
			}
		}
		#endregion

		#region GetAgVerfahrensHinweis
		/// <summary>
		/// Splits a notice holding type, code and message keys into three values, whatever order
		/// the keys appear in. Type and message come back through the ref parameters, and the
		/// parsed code is both the return value and the final value of strAgCode.
		/// </summary>
		private string GetAgVerfahrensHinweis(string strAgCode, ref string strAgMessage, ref string strAgType)
		{
			string[] strPart = new string[3];
			string typePart;
			string codePart;
			string messagePart;
			string strRead;
			string strResult;

			typePart = "type=";
			// Each key is searched first without and then with a space before the equals sign, and
			// whichever spelling was found is kept for the later cuts. A position of 0 means
			// neither spelling occurs.
			int intType = ClsFunktionen.InStr(strAgCode, typePart, 0, true);
			if (intType == 0)
			{
				typePart = "type =";
				intType = ClsFunktionen.InStr(strAgCode, typePart, 0, true);
			}

			codePart = "code=";
			int intCode = ClsFunktionen.InStr(strAgCode, codePart, 0, true);
			if (intCode == 0)
			{
				codePart = "code =";
				intCode = ClsFunktionen.InStr(strAgCode, codePart, 0, true);
			}
			messagePart = "message=";
			int intMessage = ClsFunktionen.InStr(strAgCode, messagePart, 0, true);
			if (intMessage == 0)
			{
				messagePart = "message =";
				intMessage = ClsFunktionen.InStr(strAgCode, messagePart, 0, true);
			}
			// These three blocks rank the keys by position so that strPart holds them in reading
			// order. For "code=1 type=2 message=x" the order is code, type, message. A missing key
			// has position 0 and therefore ranks first.
			if (intType < intCode & intType < intMessage)
			{
				strPart[0] = typePart;
				if (intCode < intMessage)
				{
					strPart[1] = codePart;
					strPart[2] = messagePart;
				}
				else
				{
					strPart[1] = messagePart;
					strPart[2] = codePart;
				}
			}
			if (intCode < intType & intCode < intMessage)
			{
				strPart[0] = codePart;
				if (intType < intMessage)
				{
					strPart[1] = typePart;
					strPart[2] = messagePart;
				}
				else
				{
					strPart[1] = messagePart;
					strPart[2] = typePart;
				}
			}
			if (intMessage < intType & intMessage < intCode)
			{
				strPart[0] = messagePart;
				if (intType < intCode)
				{
					strPart[1] = typePart;
					strPart[2] = codePart;
				}
				else
				{
					strPart[1] = codePart;
					strPart[2] = typePart;
				}
			}

			// strAgMessage starts as the raw notice, and strRead keeps the original text because
			// strAgCode is overwritten with the parsed code in the steps below.
			strAgMessage = strAgCode;
			strRead = strAgCode;
			// Each value is read from its key up to the next key in reading order. The last key
			// gets an empty next key and is read to the end of its text.
			strResult = GetValueAusZeilenInhalt(strRead, strPart[0], strPart[1]);
			if (strPart[0] == typePart)
			{
				strAgType = strResult;
			}
			if (strPart[0] == codePart)
			{
				strAgCode = strResult;
			}
			if (strPart[0] == messagePart)
			{
				strAgMessage = strResult;
			}
			strResult = GetValueAusZeilenInhalt(strRead, strPart[1], strPart[2]);
			if (strPart[1] == typePart)
			{
				strAgType = strResult;
			}
			if (strPart[1] == codePart)
			{
				strAgCode = strResult;
			}
			if (strPart[1] == messagePart)
			{
				strAgMessage = strResult;
			}
			strResult = GetValueAusZeilenInhalt(strRead, strPart[2], "");
			if (strPart[2] == typePart)
			{
				strAgType = strResult;
			}
			if (strPart[2] == codePart)
			{
				strAgCode = strResult;
			}
			if (strPart[2] == messagePart)
			{
				strAgMessage = strResult;
			}
			return strAgCode;
		}
		#endregion

		#region GetValueAusZeilenInhalt
		/// <summary>
		/// Returns the text after strArt, up to the first "&lt;/" after it, with strArt removed. It
		/// is then cut before strNextValue and trimmed of spaces and Chr(34) quotes. Returns ""
		/// when strArt is not found.
		/// </summary>
		private string GetValueAusZeilenInhalt(string strValue, string strArt, string strNextValue)
		{
			int intM = 0;
			int intE;
			string strR = "";
			int intN = 0;
			intN = ClsFunktionen.InStr(strValue, strNextValue, 0, true);
			intM = ClsFunktionen.InStr(strValue, strArt, 0, true);
			// The length check requires the text to be longer than the key itself, so there can be
			// a value after it.
			if (intM > 0 && strValue.Length > strArt.Length)
			{
				intE = ClsFunktionen.InStr(strValue, "</", intM, true);
				if (intE > 0)
				{
					// Mid starts at the key and takes intE - intM - 1 characters. A key at 5 and
					// "</" at 20 give 14 characters, which includes the key text that is removed
					// next.
					strR = ClsFunktionen.Mid(strValue, intM, intE - intM - 1);
				}
				else
				{
					strR = ClsFunktionen.Mid(strValue, intM, 0);
				}
				// Removing the key leaves the value, still quoted and possibly followed by later
				// keys.
				strR = strR.Replace(strArt, "");
			}
			// Cutting, trimming and quote removal happen only when the next key lies after this
			// one. Otherwise strR is returned as read, untrimmed and still quoted.
			if (intN > intM)
			{
				if (strNextValue != "")
				{
					if (intM == 0)
					{
						intM = 1;
					}
					// The search in strR starts at intM, the key's position in the full text,
					// raised to at least 1 when the key was missing.
					intM = ClsFunktionen.InStr(strR, strNextValue, intM, true);
					// A hit at position 2 or earlier leaves strR uncut. A later hit keeps only the
					// text before the next key.
					if (intM > 0 && intM > 2)
					{
						strR = ClsFunktionen.Left(strR, intM - 1, true);
					}
				}
				if (strR != "")
				{
					strR = ClsFunktionen.Trim(strR);
					strR = strR.Replace(ClsFunktionen.Chr(34), "");
				}
			}
			return strR;
		}
		#endregion

		#region GetAnCodeMessage
		/// <summary>
		/// Returns the text before the first "code". For "abc code=1", "code" is at 5 and Left
		/// keeps 4 characters, "abc ". When "code" is at position 1 or absent, the whole input
		/// comes back.
		/// </summary>
		private string GetAnCodeMessage(string strVar)
		{
			int intM = 0;
			intM = ClsFunktionen.InStr(strVar, "code", 0, true);
			if (intM > 1)
			{
				return ClsFunktionen.Left(strVar, intM - 1, true);
			}
			else
			{
				return strVar;
			}
		}
		#endregion

		#region GetXmlTagDetailInhalt
		/*'---------------------------------------------------------------------------------------
	' Datum    : 16.04.2014
	' Sprache  : Deutsch
	'---------------------------------------------------------------------------------------
	' Funktion : GetXmlTagDetailInhalt
	' Parameter: strBlock     Block in dem gesucht wird.
	'            strTagValue  Detail im Tag in dem gesucht wird.
	'
	' Rückgabe : Inhalt des gefundenen TAGs
	'            "" 
	'
	' Beschreib: Funktion zum Suchen von Details im angegebenen Tag im Block (variabler Inhalt)
	'            -> strTagValue=<"variable Text">  
	'---------------------------------------------------------------------------------------
	'*/
		private string GetXmlTagDetailInhalt(string strBlock, string strTagValue)
		{
			// Reads the attribute value that follows strTagValue, stopping at the next quote, at
			// ">" or at the end of the block. Returns "" when strTagValue does not occur.
			int intM = 0;
			int intE;
			string strTagchar;
			string strReturn = "";
			int intLen = 0;

			intM = ClsFunktionen.InStr(strBlock, strTagValue, 0, true);
			if (intM > 0)
			{
				intLen = strBlock.Length;
				// The +1 steps over the opening quote that follows a key ending in "=". For
				// 'idnr="123"' the reading starts at the 1, and the loop stops at the closing
				// quote, returning 123.
				intE = intM + strTagValue.Length + 1;
				strTagchar = ClsFunktionen.Mid(strBlock, intE, 1);
				// A second quote at that position is also skipped, so a key written with a space
				// before the quote still lands on the value.
				if (strTagchar == ClsFunktionen.Chr(34))
				{
					intE = intE + 1;
				}
				while (true)
				{
					strTagchar = ClsFunktionen.Mid(strBlock, intE, 1);
					intE = intE + 1;
					if (strTagchar != ClsFunktionen.Chr(34) && strTagchar != ">" && intE <= intLen)
					{
						strReturn = strReturn + strTagchar;
					}
					else
					{
						break;
					}
				}
			}
			return strReturn;
		}
		#endregion

		#region GetAnIdnrAusXmlInhalt
		/*'---------------------------------------------------------------------------------------
' Datum    : 16.04.2014
' Sprache  : Deutsch
'---------------------------------------------------------------------------------------
' Funktion : GetAnIdnrAusXmlInhalt
' Parameter: strAnBlock - vollständiger Inhalt des Arbeitnehmerblocks
'            strAnBeschBeginn - Datum Beschäftigungsbeginn
'            strAnRefDatumAg - Referenzdatum des Arbeitgebers
'            strSuchValue - IdNr die in der Meldung steht
'
' Rückgabe : IdNr des AN
' Beschreib: Funktion liefert die IdNr des AN
'---------------------------------------------------------------------------------------
'*/
		private string GetAnIdnrAusXmlInhalt(string strAnBlock, ref string strAnBeschBeginn, string strAnRefDatumAg, string strSuchValue)
		{

			// The employment start date is handed back through the ref parameter, and the idnr
			// value is returned. Each value is "" when its attribute is missing from strAnBlock.
			strAnBeschBeginn = GetXmlTagDetailInhalt(strAnBlock, "beschaeftigungsbeginn=");
			strAnRefDatumAg = GetXmlTagDetailInhalt(strAnBlock, "refDatumAG=");

			return GetXmlTagDetailInhalt(strAnBlock, "idnr=");
		}
		#endregion

		#region GetAnCodeNr
		/// <summary>
		/// Collects the digits that follow "code=". For 'code="5510"' the opening quote is skipped,
		/// four digits are gathered, and the closing quote ends the scan, returning 5510.
		/// </summary>
		private string GetAnCodeNr(string strVar)
		{
			int intCounter = 0;
			string strChar;
			string strReturn = "";
			intCounter = ClsFunktionen.InStr(strVar, "code=", 0, true);
			if (intCounter > 0)
			{
				intCounter = intCounter + 5;
				for (int intCount = intCounter; intCount <= strVar.Length; intCount++)
				{
					strChar = ClsFunktionen.Mid(strVar, intCount, 1);
					if (ClsFunktionen.InStr("0123456789", strChar, 0, true) > 0)
					{
						strReturn = strReturn + strChar;
					}
					else
					{
						// A non-digit ends the scan only once at least two digits are held.
						// Leading quotes or spaces are passed over, but a single digit followed by
						// other text keeps gathering digits from further on.
						if (strReturn.Length > 1)
						{
							return strReturn;
						}
					}
				}
			}
			return strReturn;
		}
		#endregion

		#region GetMandNr
		/// <summary>
		/// Loads every LoFirmenAllgemein row and returns the MandNr of the first one whose
		/// normalised SteuerNr or SteuerNrAlt equals strAgStNr. Returns 0 when the table is empty
		/// or no row matches.
		/// </summary>
		private int GetMandNr(string strAgStNr)
		{
			DataSimple data = new DataSimple();
			string strSteuerNr = "";
			string strSteuerNrAlt = "";
			string strMessage = "";
			int intMandNr = 0;
			int intLand;

			data.Open("SELECT MandNr,Bundesland,BundeslandFi,SteuerNr,SteuerNrAlt FROM LoFirmenAllgemein", "", false, false, "");
			if (data.DataRecordCount() > 0)
			{
				for (int intCount = 0; intCount < data.DataRecordCount(); intCount++)
				{
					// BundeslandFi takes precedence, and Bundesland is used only when BundeslandFi
					// is 0. The chosen value is passed to OrdnungsNummerOk for both numbers.
					if (data.GetDataFieldIntValue("BundeslandFi", intCount) == 0)
					{
						intLand = data.GetDataFieldIntValue("Bundesland", intCount);
					}
					else
					{
						intLand = data.GetDataFieldIntValue("BundeslandFi", intCount);
					}
					// Both outputs are reset per row so that a number normalised for an earlier
					// row cannot match here.
					strSteuerNr = "";
					strSteuerNrAlt = "";
					// SteuerNrAlt is normalised only when the row has a non-empty SteuerNr; its
					// OrdnungsNummerOk result is not checked, and only its output string is
					// compared.
					if (data.GetDataFieldValue("SteuerNr", intCount) != "")
					{
						CsElsterOrdnungsNr.OrdnungsNummerOk(data.GetDataFieldValue("SteuerNrAlt", intCount), intLand, ref strSteuerNrAlt, ref strMessage);
					}

					// A row is considered only when its main SteuerNr passes OrdnungsNummerOk.
					// Even then, a match on the alternative number alone is enough.
					if (CsElsterOrdnungsNr.OrdnungsNummerOk(data.GetDataFieldValue("SteuerNr", intCount), intLand, ref strSteuerNr, ref strMessage))
					{
						if (strSteuerNr == strAgStNr || strSteuerNrAlt == strAgStNr)
						{
							intMandNr = data.GetDataFieldIntValue("MandNr", intCount);
							break;
						}
					}
				}
			}
			// The break only leaves the loop, so the DataSimple is disposed on every path before
			// returning.
			data.Dispose();
			return intMandNr;
		}
		#endregion

		#region ElstamMeldungVerwerfen
		/// <summary>
		/// Returns true for the listed codes, meaning the message is to be discarded. Every other
		/// code, including those handled explicitly below, yields false.
		/// </summary>
		public bool ElstamMeldungVerwerfen(string strCode)
		{
			bool blnReturn = false;
			switch (strCode)
			{
				case "550000001":
					/* technischer Fehler - später nochmal senden */
					blnReturn = true;
					break;
				case "551000001":
					/* Nicht genügend identifizierende Angaben-> von 
					'GetAgVerfahrensHinweis (sctAgHinweis) mitgelieferten Zusatzinfos.*/
					blnReturn = true;
					break;
				case "551000002":
					/* Kein zuordenbares Mandat ->
					'MandatenNr anzeigen anhand der immer vorhander Steuernummer*/
					blnReturn = true;
					break;
				case "551000003":
					/* keine Berechtigung 
					'                   für den Firmensitz des AN*/
					blnReturn = true;
					break;
				case "551000004":
					/* Ungü. Steuernr. ->
					'                   Stnr wurde im Hinweis mitgeliefert*/
					blnReturn = true;
					break;
				case "551000005":
					/* ID_Nr. ungültig
					'                   IdNr ist im Text irgendwo enthalten*/
					blnReturn = true;
					break;
				case "551000006":
					/* Geburtsdatum ungültig
					'                   Idnr anhand alter IdNr vorhanden -> IdNr liefern*/
					blnReturn = true;
					break;
				case "551000007":
					/* veraltete ECMSerNr.
					'                   Hinweis über bestehende IdNr liefern*/
					blnReturn = true;
					break;
				// An empty code and 550000000 end with false, the same as any code not listed.
				case "": 
					break;
				case "550000000": 
					break;
			}
			return blnReturn;
		}
		#endregion
		#region LöschenElstam
		/// <summary>
		/// Handles only the first clsElstam row carrying the current transfer ticket. It removes
		/// its LoElstamId rows and person entries, then stores up to 150 characters of strAgCode in
		/// Verworfen and saves.
		/// </summary>
		private void LöschenElstam(string strAgCode)
		{
			clsElstam.DataViewFilter("TransferTicket = '" + mstrDatenAbholungTransferTicket + "'");
			if (clsElstam.DataRecordCount() > 0)
			{
				DataSimple clsSimple = new DataSimple();
				// EscapeSqlText doubles single quotes in the UnId before it goes into the DELETE
				// literal.
				clsSimple.SQL_Command("DELETE FROM LoElstamId WHERE ElstamUnId = '" + EscapeSqlText(clsElstam.GetDataFieldValue("UnId", 0)) + "'", false);
				LöschePersElstam(clsElstam.GetDataFieldValue("TransferTicket", 0), strAgCode);
				clsElstam.SetDataViewFieldValue("Verworfen", 0, ClsFunktionen.Left(strAgCode, 150, true), true);
				clsElstam.DataViewEndEdit(0);
				clsElstam.Update(false);
			}
			// Clearing the filter restores the full view for later callers, which index rows from
			// 0 again.
			clsElstam.DataViewFilter("");
		}
		#endregion
		#region LöschePersElstam
		/// <summary>
		/// For each LoPersElstam row of the ticket, it marks the matching PersonProcessingData rows
		/// with Verworfen and clears ElstamAn or ElstamAb. It then deletes all of that ticket's
		/// LoPersELSTAM rows.
		/// </summary>
		private void LöschePersElstam(string strTransferTicket, string strAgCode)
		{
			int intCount;

			clsPersElstam.DataViewFilter("TransferTicket = '" + strTransferTicket + "'");
			if (clsPersElstam.DataRecordCount() > 0)
			{
				for (intCount = 0; intCount < (clsPersElstam.DataRecordCount()); intCount++)
				{
					// A PersonalNr of 0 means the person is matched by MandNr and IdNr instead of
					// MandNr and PersonalNr.
					if (clsPersElstam.GetDataFieldIntValue("PersonalNr", intCount) == 0)
					{
						PersonProcessingData.DataViewFilter("MandNr = " + clsPersElstam.GetDataFieldIntValue("MandNr", intCount) + " AND IdNr = '" + clsPersElstam.GetDataFieldValue("IdNr", intCount) + "'");
					}
					else
					{
						PersonProcessingData.DataViewFilter("MandNr = " + clsPersElstam.GetDataFieldIntValue("MandNr", intCount) + " AND PersonalNr = " + clsPersElstam.GetDataFieldValue("PersonalNr", intCount));
					}
					if (PersonProcessingData.DataRecordCount() > 0)
					{
						for (int intCount2 = 0; intCount2 < (PersonProcessingData.DataRecordCount()); intCount2++)
						{
							// Registration and re-registration clear ElstamAn, deregistration
							// clears ElstamAb, and any other DatenArt only receives Verworfen.
							switch (clsPersElstam.GetDataFieldValue("DatenArt", intCount))
							{
								case "DUeAnmelden":
								case "DUeUmmelden":
									PersonProcessingData.SetDataViewFieldValue("ElstamAn", intCount2, "", true);
									break;
								case "DUeAbmelden":
									PersonProcessingData.SetDataViewFieldValue("ElstamAb", intCount2, "", true);
									break;
							}
							PersonProcessingData.SetDataViewFieldValue("Verworfen", intCount2, ClsFunktionen.Left(strAgCode, 150, true), true);
							PersonProcessingData.DataViewEndEdit(intCount2);
						}
						PersonProcessingData.Update(false);
					}
					clsPersElstam.DataViewEndEdit(intCount);
					clsPersElstam.Update(false);
				}
			}
			clsPersElstam.DataViewFilter("");

			// The deletion runs directly in the database after the loop, with the ticket escaped,
			// so it also removes rows whose persons were not found.
			clsPersElstam.SQL_Command("DELETE FROM LoPersELSTAM WHERE TransferTicket = '" + EscapeSqlText(strTransferTicket) + "'", false);
		}
		#endregion
		#region EscapeSqlText
		/// <summary>
		/// Doubles each single quote so the text can sit inside a SQL string literal: a'b becomes
		/// a''b, and null becomes "".
		/// </summary>
		private static string EscapeSqlText(string strText)
		{
			if (strText == null)
			{
				return "";
			}
			return strText.Replace("'", "''");
		}
		#endregion
		#region AktualisiereInElstamID
		/*'---------------------------------------------------------------------------------------
'' Datum   : 05.02.2013
'' Sprache : Deutsch
''---------------------------------------------------------------------------------------
'' Prozedur   : AktualisiereInElstamID
'' Beschreib. : Aktualisiert die Elsterdaten Löhne und Gehälter
''---------------------------------------------------------------------------------------*/
		private void AktualisiereInElstamID(int intDienst, string strDatenAbholungId, string strAgCode = "", string strAgMessage = "", bool blnVerabeitetOK = false)
		{
			// Stores the progress of one data collection in LoElstamId, keyed by mstrElstamUnId.
			// Step 1 stores a new id and resets the flags, step 2 marks the id as confirmed with
			// code and message, and step 3 marks the collection processed and flags its
			// LoPersElstam rows.
			int intCln = 0;
			ClsAllgLohnFunktionen.ModLogDatei("Aktualisiere in ElstamId");
			// A run without an id gets a new GUID here, and all later calls with the same
			// mstrElstamUnId update that one row.
			if (mstrElstamUnId == "")
			{
				mstrElstamUnId = ClsFunktionen.GuidNew();
			}
			clsElstamId.DataViewFilter("ElstamUnID = '" + mstrElstamUnId + "'");
			ClsAllgLohnFunktionen.ModLogDatei("Filtere nach" + mstrElstamUnId);
			if (clsElstamId.DataRecordCount() == 0)
			{
				// When no row exists, the filter is cleared and intCln receives the index that
				// DataViewAddNewRow returns. When a row was found, intCln stays 0, which is the
				// matched row in the filtered view.
				clsElstamId.DataViewFilter("");
				// Neuen Datensatz anlegen
				clsElstamId.DataViewAddNewRow(ref intCln);
				clsElstamId.SetDataViewFieldValue("UnId", intCln, ClsFunktionen.GuidNew(), true);
				clsElstamId.SetDataViewFieldValue("ElstamUnId", intCln, mstrElstamUnId, true);
				clsElstamId.SetDataViewFieldValue("DatenAbholungId", intCln, strDatenAbholungId, true);
				clsElstamId.SetDataViewFieldBoolValue("DatenAbholungIdOk", intCln, false, true);
				clsElstamId.SetDataViewFieldValue("SendungVerarbeitet", intCln, "", true);
				clsElstamId.SetDataViewFieldBoolValue("Verarbeitet", intCln, false, true);
				clsElstamId.SetDataViewFieldValue("AgCodeUndMessage", intCln, "", true);
				ClsAllgLohnFunktionen.ModLogDatei("Neuer Datensatz in ElstamId: " + mstrElstamUnId);
			}
			else
			{
				ClsAllgLohnFunktionen.ModLogDatei("Datensatz in ElstamId gefunden: " + mstrElstamUnId);
			}
			// Values of intDienst other than 1, 2 and 3 change no fields; the row, possibly new
			// with its defaults, is still saved.
			switch (intDienst)
			{
				case 1:
					clsElstamId.SetDataViewFieldValue("DatenAbholungId", intCln, strDatenAbholungId, true);
					clsElstamId.SetDataViewFieldBoolValue("DatenAbholungIdOk", intCln, false, true);
					clsElstamId.SetDataViewFieldValue("AgCodeUndMessage", intCln, "", true);
					clsElstamId.SetDataViewFieldValue("SendungVerarbeitet", intCln, "", true);
					clsElstamId.SetDataViewFieldBoolValue("Verarbeitet", intCln, false, true);
					break;
				case 2:
					clsElstamId.SetDataViewFieldBoolValue("DatenAbholungIdOk", intCln, true, true);
					// Code and message are joined with a space and cut to 160 characters; code A1
					// with message Text is stored as "A1 Text".
					clsElstamId.SetDataViewFieldValue("AgCodeUndMessage", intCln, ClsFunktionen.Left(strAgCode + " " + strAgMessage, 160, true), true);
					clsElstamId.SetDataViewFieldBoolValue("Verarbeitet", intCln, false, true);
					break;
				case 3:
					clsElstamId.SetDataViewFieldValue("SendungVerarbeitet", intCln, ClsFunktionen.DtosToday(false), true);
					clsElstamId.SetDataViewFieldBoolValue("Verarbeitet", intCln, true, true);
					break;
			}
			clsElstamId.DataViewEndEdit(intCln);
			clsElstamId.Update(false);

			/* Datenfilter löschen !
      '------------------------------------------------------------------------------------------------- */
			clsElstamId.DataViewFilter("");

			/* Personaldaten
    '------------------------------------------------------------------------------------------------- */
			/* verarbeitet in LoPersElstam kennzeichnen wenn Transferticket erkannt wird.*/
			if (intDienst == 3)
			{
				ClsAllgLohnFunktionen.ModLogDatei("Suche in LoPersElstam: " + strDatenAbholungId);
				// Rows are first looked up by DatenAbholungId. intCln is reused as the loop index,
				// since the LoElstamId row is already saved.
				clsPersElstam.DataViewFilter("DatenAbholungId = '" + strDatenAbholungId + "'");
				if (clsPersElstam.DataRecordCount() > 0)
				{
					for (intCln = 0; intCln < clsPersElstam.DataRecordCount(); intCln++)
					{
						clsPersElstam.SetDataViewFieldBoolValue("Verarbeitet", intCln, true, true);
						clsPersElstam.SetDataViewFieldValue("VerarbeitetAm", intCln, ClsFunktionen.DtosToday(false), true);
						clsPersElstam.DataViewEndEdit(intCln);
						clsPersElstam.Update(false);
						ClsAllgLohnFunktionen.ModLogDatei("Kz Verarbeitet gesetzt in LoPersElstam ");
					}
				}
				else
				{
					// Only when no row carries the id as DatenAbholungId is it tried as a
					// TransferTicket; if neither matches, the miss is only logged.
					clsPersElstam.DataViewFilter("TransferTicket = '" + strDatenAbholungId + "'");
					if (clsPersElstam.DataRecordCount() > 0)
					{
						for (intCln = 0; intCln < clsPersElstam.DataRecordCount(); intCln++)
						{
							clsPersElstam.SetDataViewFieldBoolValue("Verarbeitet", intCln, true, true);
							clsPersElstam.SetDataViewFieldValue("VerarbeitetAm", intCln, ClsFunktionen.DtosToday(false), true);
							clsPersElstam.DataViewEndEdit(intCln);
							clsPersElstam.Update(false);
							ClsAllgLohnFunktionen.ModLogDatei("Kz Verarbeitet gesetzt in LoPersElstam ");
						}
					}
					else
					{
						ClsAllgLohnFunktionen.ModLogDatei("Abholung ID Nicht gefunden in LoPersElstam");
					}
				}
			}
		}
		#endregion

	}

	#endregion

}
