/*
 * Gathers independent helpers for a Windows Forms application: sending mail directly over SMTP or
 * through a locally installed Outlook, faxing a file through the local fax service, wiring a
 * button to a folder picker, and building small XML fragments as text. The classes share no state
 * with each other. Error handling differs by class: CsEmailSend and CsFax report failures in a
 * message box, and the Outlook sender records the outcome in a static flag and rethrows. The XML
 * helpers return strings that callers append into a larger document, each element ending with
 * ClsFunktionen.CrLf().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.OleDb;
using FAXCOMLib;
using DatenManager;
using System.Data.Sql;

namespace OwnFunctions
{
    /// <summary>
    /// Callers fill every list property (an empty list is fine) and set the sender, server, port
    /// and credentials before calling Send; the object keeps no state beyond these properties.
    /// </summary>
    public class CsEmailSend
    {
        public List<string> Empfänger { get; set; }
        public List<string> Kopie { get; set; }
        public List<string> Blindkopie { get; set; }
        public List<string> Anhänge { get; set; }
        private string absender = "";
        /// <summary>
        /// The sender address is write-only and is read only inside Send.
        /// </summary>
        public string Absender
        {
            set
            {
                absender = value;
            }
        }
        public string Betreff { get; set; }
        public string Nachricht { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// The password can be set from outside but read only by this class, when the credential is
        /// built.
        /// </summary>
        public string Passwort { private get; set; }
        public string Servername { get; set; }
        public string Port { get; set; }

        /// <summary>
        /// Returns true once the SMTP server accepts the message, or false after showing the error.
        /// The address, attachment and port parsing run before the try block, so an empty sender, a
        /// missing attachment file or a non-numeric Port throws to the caller and shows no message
        /// box.
        /// </summary>
        public bool Send()
        {
            MailMessage message = new MailMessage();
            MailAddress sender = new MailAddress(absender);
            message.From = sender;
            // Each recipient string is added as given; all four lists are read through Count or
            // foreach, so none of them may be null.
            foreach (string to in Empfänger)
            {
                message.To.Add(to);
            }
            if (Kopie.Count != 0)
            {
                foreach (string cCopy in Kopie)
                {
                    message.CC.Add(cCopy);
                }
            }
            if (Blindkopie.Count != 0)
            {
                foreach (string bccCopy in Blindkopie)
                {
                    message.Bcc.Add(bccCopy);
                }
            }
            if (Anhänge.Count != 0)
            {
                foreach (string attachementFile in Anhänge)
                {
                    Attachment attachment = new Attachment(attachementFile);
                    message.Attachments.Add(attachment);
                }
            }
            message.Subject = Betreff;
            message.Body = Nachricht;
            // The port is stored as text and converted here, for example "587" becomes 587. SSL is
            // always switched on, whatever the port.
            SmtpClient mailClient = new SmtpClient(Servername, int.Parse(Port));
            mailClient.EnableSsl = true;
            mailClient.Credentials = new NetworkCredential(Username, Passwort);
            try
            {
                mailClient.Send(message);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Fehler beim EMail-Versand" + e.Message);
                return false;
            }
        }

    }
    /// <summary>
    /// Sends a file through the fax service of the local machine, using the FAXCOMLib COM
    /// interface.
    /// </summary>
    public class CsFax
    {
        /// <summary>
        /// An empty FaxNumber skips the send without any message. Any failure in connecting,
        /// creating or sending is shown in a message box, and the caller gets no result value.
        /// </summary>
        public void SendFax(string DocumentName, string FileName, string RecipientName, string FaxNumber)
        {
            if (FaxNumber != "")
            {
                try
                {
                    var FaxServer = new FaxServer();
                    FaxServer.Connect(Environment.MachineName);
                    FaxDoc FaxDocument = (FaxDoc)FaxServer.CreateDocument(FileName);
                    FaxDocument.RecipientName = RecipientName;
                    FaxDocument.FaxNumber = FaxNumber;
                    FaxDocument.DisplayName = DocumentName;
                    FaxDocument.Send();
                    FaxServer.Disconnect();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
        }
        /// <summary>
        /// Sends a fixed test file, and only when ClsFunktionen.FileExists reports that it is
        /// present.
        /// </summary>
        public void TestFaxSend()
        {
            string strFile = @"c:\TestPdf\TestFax.txt";
            if (ClsFunktionen.FileExists(strFile))
            {
                SendFax("TestVonBeispiel", strFile, "IXVOTRA-Software", "01234567890");
            }
        }
    }
    /// <summary>
    /// Links one button to one text box. The text box is kept in a single field, so an instance
    /// must serve only one pair: a second call would redirect the first button to the new text box.
    /// </summary>
    public class CsFolderButton
    {
        private TextBox tb;
        /// <summary>
        /// Each call adds another Click handler; calling it twice for the same button opens the
        /// dialog twice per click.
        /// </summary>
        public void FolderButtonClick(Button bt, TextBox Tb)
        {
            tb = Tb;
            bt.Click += FolderButton_Click;
        }
        /// <summary>
        /// The dialog starts at the path already in the text box, or at drive C when the box is
        /// empty. The box is only overwritten when the user confirms with OK.
        /// </summary>
        private void FolderButton_Click(object sender, EventArgs e)
        {
            string fName = tb.Text;
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Bitte wählen ...";
            dlg.ShowNewFolderButton = true;
            if (!string.IsNullOrEmpty(fName))
            {
                dlg.SelectedPath = fName;
            }
            else
            {
                dlg.SelectedPath = "c:";
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                tb.Text = dlg.SelectedPath;
            }
        }
    }
    /// <summary>
    /// State is static and shared by all callers: the chosen account, the display switch and the
    /// result of the last send.
    /// </summary>
    public static class CsSendenperOutlook
    {
        private static bool mblnSendenOhneFehler = false;
        public static bool DispLayInOutlook { get; set; }
        private static string outlookAccount = "";
        /// <summary>
        /// Reports only the outcome of the most recent Sendmail call; it is false before the first
        /// call.
        /// </summary>
        public static bool SendenOhneFehler()
        {
            return mblnSendenOhneFehler;
        }

        /// <summary>
        /// Takes an SMTP address that Sendmail matches against the Outlook accounts. An empty value
        /// keeps Outlook's default account.
        /// </summary>
        public static void SetOutlookAccountName(string accoutName)
        {
            outlookAccount = accoutName;
        }
        /// <summary>
        /// The new item is created in the Sent Items folder. The attachment array is read only when
        /// inklAnhang is true, and then it must not be null.
        /// </summary>
        public static void Sendmail(string EmailTo, string Subject, string MailBody, bool inklAnhang, ref string[] attachemnts)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.Application olApp = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.MAPIFolder folder = olApp.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderSentMail);
                Microsoft.Office.Interop.Outlook.MailItem oMsg = (Microsoft.Office.Interop.Outlook.MailItem)folder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);

                // Add a recipient.
                oMsg.To = EmailTo;
                if (!string.IsNullOrEmpty(outlookAccount))
                {
                    // Compares each account's SmtpAddress exactly with the configured name. If
                    // none matches, the mail keeps the default account, though SentOnBehalfOfName
                    // is still set further down.
                    foreach (Microsoft.Office.Interop.Outlook.Account oAcct in olApp.Session.Accounts)
                    {
                        // mail account found
                        if (oAcct.SmtpAddress == outlookAccount)
                        {
                            oMsg.SendUsingAccount = oAcct;
                        }
                    }
                }
                if (inklAnhang)
                {
                    // Each path is attached by value, so the file's content is copied into the
                    // message.
                    for (int i = 0; i < attachemnts.Count(); i++)
                    {
                        oMsg.Attachments.Add(attachemnts[i], Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    }
                }
                // Set the Subject and Body of the message.
                oMsg.Subject = Subject;
                oMsg.Body = MailBody;
                if (!string.IsNullOrWhiteSpace(outlookAccount))
                {
                    oMsg.SentOnBehalfOfName = outlookAccount;
                }
                oMsg.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText;

                // Display the message.
                if (DispLayInOutlook)
                {
                    // In modal display the user finishes or discards the mail in Outlook. The
                    // success flag is set as soon as the window closes, whether or not the mail
                    // was sent.
                    oMsg.Display(true);//Display a windows
                }
                else
                {
                    // Without display mode the item is shown non-modally and sent straight away.
                    oMsg.Display(false);
                    oMsg.Send();
                }
                mblnSendenOhneFehler = true;
            }
            catch (Exception ex)
            {
                // Clears the flag and hands the exception on, so callers must catch it as well.
                mblnSendenOhneFehler = false;
                throw ex;
            }
        }

        /// <summary>
        /// Entry 0 is always "0 - Standard", so entry n (n ≥ 1) is the n-th Outlook account in
        /// session order. The account type switch has no effect on the list. On error the box may
        /// be left partly filled, and a message is shown.
        /// </summary>
        public static void DisplayAccountInformation(System.Windows.Forms.ComboBox lb)
        {
            try
            {
                lb.Items.Clear();
                lb.Items.Add("0 - Standard");
                Microsoft.Office.Interop.Outlook.Application olkApplication = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.NameSpace session = olkApplication.Session;

                foreach (Microsoft.Office.Interop.Outlook.Account actTest in session.Accounts)
                {
                    lb.Items.Add(actTest.SmtpAddress);
                    switch (actTest.AccountType)
                    {
                        case Microsoft.Office.Interop.Outlook.OlAccountType.olExchange:
                            break;
                        case Microsoft.Office.Interop.Outlook.OlAccountType.olImap:
                            break;
                        case Microsoft.Office.Interop.Outlook.OlAccountType.olPop3:
                            break;
                        case Microsoft.Office.Interop.Outlook.OlAccountType.olHttp:
                            break;
                        case Microsoft.Office.Interop.Outlook.OlAccountType.olEas:
                            break;
                        case Microsoft.Office.Interop.Outlook.OlAccountType.olOtherAccount:
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            { MessageBox.Show("Fehler bei der Outlook Konteninformation" + ClsFunktionen.VbCrLf(1) + ex.ToString()); }
        } 
    }
    public static class CsXmlFunktionen
    {
        /// <summary>
        /// reduziert die Länge auf den vorgegebenen Wert und analysiert problematische Zeichen
        /// in XML-Texten, ändert diese ggf. ab
        /// </summary>
        public static string XmlFormat(string value, int len = 0)
        {
            // A len of zero or less means no length limit, only trimming.
            string strRueck = "";
            if (len > 0)
            {
                // With a positive len the text is shortened before escaping, so the escaped result
                // can be longer than len, e.g. "&" becomes "&amp;".
                strRueck = ClsFunktionen.Left(value, len, true);
            }
            else
            {
                strRueck = ClsFunktionen.Trim(value);
            }

            return ClsFunktionen.Trim(XmlZeichen(strRueck));
        }

        /// <summary>
        /// analysiert problematische Zeichen in XML-Texten und ändert diese ggf. ab
        /// </summary>
        public static string XmlZeichen(string strValue)
        {
            // Ampersands must be escaped first; otherwise the "&" in the entities produced by the
            // later replacements would be escaped again, e.g. "<" would end up as "&amp;lt;".
            strValue = strValue.Replace("&", "&amp;");
            strValue = strValue.Replace("'", "&apos;");
            strValue = strValue.Replace(">", "&gt;");
            strValue = strValue.Replace("<", "&lt;");
            strValue = strValue.Replace(ClsFunktionen.Chr(34), "&quot;");
            return strValue;
        }
        /// <summary>
        /// gibt den Text unverändert zurück
        /// </summary>
        public static string ConvUTF8Umlaute(string strVar)
        {
            return strVar;
        }

        /// <summary>
        /// Datenteil für XML_Format erstellen
        /// </summary>
        public static string ModDatenteilTag(string strTagName, string strWert, string strNamespace = "")
        {
            string strRueck = "";
            if (ClsFunktionen.Trim(strWert) != "")
            {
                if (strNamespace != "")
                {
                    // The namespace text is put in front of the tag name with nothing between
                    // them, so a prefix such as "ns:" must include its colon.
                    strRueck = "<" + strNamespace + strTagName + ">" + strWert + "</" + strNamespace  + strTagName + ">";
                }
                else
                {
                    strRueck = "<" + strTagName + ">" + strWert + "</" + strTagName + ">";
                }
                return strRueck + ClsFunktionen.CrLf();
            }
            return strRueck;
        }

        /// <summary>
        /// Datenteil für XML_Format erstellen
        /// </summary>
        public static string ModDatenteilTagInteger(string strTagName, int intValue, bool blnAuchBeiNull, string strNamespace = "")
        {
            string strRueck = "";
            if (intValue != 0 | blnAuchBeiNull)
            {
                if (strNamespace != "") 
                {
                    strRueck = "<" + strNamespace + strTagName + ">" + intValue.ToString("0") + "</" + strNamespace + strTagName  + ">";
                }
                else
                {
                    strRueck = "<" + strTagName + ">" + intValue.ToString("0") + "</" + strTagName + ">";
                }
                    
                return strRueck + ClsFunktionen.CrLf();
            }
            return strRueck;
        }

        /// <summary>
        /// Datenteil für XML_Format erstellen
        /// </summary>
        public static string ModDatenteilTagCurrency(string strTagName, decimal curValue, bool blnAuchBeiNull, bool blnPointAsDecimal, int intDecimal = 2, string strNamespace = "")
        {
            string strWert = "";
            string strRueck = "";
            if (curValue != 0 | blnAuchBeiNull)
            {
                // Only 0 and 1 decimal places are honoured. Every other intDecimal, including 3
                // and 4, rounds to two places, e.g. 1.2345 becomes "1.23".
                switch (intDecimal)
                {
                    case 0:
                        strWert = curValue.ToString("0");
                        break;
                    case 1:
                        strWert = curValue.ToString("0.0");
                        break;
                    case 2:
                        strWert = curValue.ToString("0.00");
                        break;
                    case 3:
                        strWert = curValue.ToString("0.00"); // Ausgabe als Runden auf zwei stellen
                        break;
                    case 4:
                        strWert = curValue.ToString("0.00"); // Ausgabe als Runden auf zwei stellen
                        break;
                    default:
                        strWert = curValue.ToString("0.00");
                        break;
                }
                // The custom formats contain no group separator, so the only comma possible is the
                // decimal one. Under a German culture 1234.5 formats as "1234,50" and becomes
                // "1234.50".
                if (blnPointAsDecimal)
                {
                    strWert = strWert.Replace(",", ".");
                }
                if (strNamespace == "")
                {
                    strRueck = "<" + strTagName + ">" + strWert + "</" + strTagName + ">";
                }
                else
                {
                    strRueck = "<" + strNamespace + strTagName + ">" + strWert + "</" + strNamespace + strTagName + ">";
                }
                return strRueck + ClsFunktionen.CrLf();
            }
            return strRueck;
        }


        /// <summary>
        /// Modul ersetzt Umlaute: ä->ae ...
        /// </summary>
        public static string modErsetzUmlaute(string strVar)
        {
            //String mit Umlauten umwandeln
            int intLeange = 0;

            intLeange = strVar.Length;
            string strVar2 = strVar;

            strVar2 = strVar2.Replace("Ä", "AE");
            strVar2 = strVar2.Replace("Ö", "OE");
            strVar2 = strVar2.Replace("Ü", "UE");
            strVar2 = strVar2.Replace("ä", "ae");
            strVar2 = strVar2.Replace("ö", "oe");
            strVar2 = strVar2.Replace("ü", "ue");
            strVar2 = strVar2.Replace("ß", "ss");
            // Each replacement adds one character, so any umlaut makes the text longer. For
            // example "Müller" has 6 characters and becomes "Mueller" with 7, so Left is called
            // with 6; text without umlauts is returned unchanged.
            if (strVar2.Length > intLeange)
            {
                return ClsFunktionen.Left(strVar2, intLeange);
            }
            else
            {
                return strVar2;
            }
        }
    }
}
