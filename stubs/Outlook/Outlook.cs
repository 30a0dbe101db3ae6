// Stand-in for Outlook's automation library (Microsoft.Office.Interop.Outlook), which does not
// exist on this machine. Only the members OwnFunctions.CsSendenperOutlook calls. A mail item that
// is displayed or sent is written as a message file <item>.eml (recipients, subject, body and
// attachments, written by System.Net.Mail) to %LOHN_OUTLOOK_DIR%, or else to LohnOutlook in the
// temp folder. The accounts list holds the one account of this machine, user@machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderSentMail
    }

    public enum OlItemType
    {
        olMailItem
    }

    public enum OlAttachmentType
    {
        olByValue
    }

    public enum OlBodyFormat
    {
        olFormatRichText
    }

    public enum OlAccountType
    {
        olExchange,
        olImap,
        olPop3,
        olHttp,
        olEas,
        olOtherAccount
    }

    public class Application
    {
        public NameSpace Session { get; } = new NameSpace();

        /// <summary>
        /// The namespace type is ignored, and the same session is returned for every argument.
        /// </summary>
        public NameSpace GetNamespace(string strType)
        {
            return Session;
        }
    }

    public class NameSpace
    {
        public Accounts Accounts { get; } = new Accounts();

        /// <summary>
        /// The folder argument is ignored, and each call gives a new folder over the one account.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            return new MAPIFolder(Accounts);
        }
    }

    public class Accounts : IEnumerable
    {
        internal readonly Account StandardAccount = new Account();

        public IEnumerator GetEnumerator()
        {
            return new[] { StandardAccount }.GetEnumerator();
        }
    }

    public class Account
    {
        public string SmtpAddress { get; } = Environment.UserName + "@" + Environment.MachineName;
        public OlAccountType AccountType { get; } = OlAccountType.olOtherAccount;
    }

    public class MAPIFolder
    {
        public Items Items { get; }

        internal MAPIFolder(Accounts accounts)
        {
            Items = new Items(accounts);
        }
    }

    public class Items
    {
        private readonly Accounts mAccounts;

        internal Items(Accounts accounts)
        {
            mAccounts = accounts;
        }

        /// <summary>
        /// The type is ignored: every item is a new MailItem whose sending account is the machine
        /// account.
        /// </summary>
        public object Add(object type)
        {
            return new MailItem(mAccounts.StandardAccount);
        }
    }

    public class Attachments
    {
        internal readonly List<string> Dateien = new List<string>();

        /// <summary>
        /// Only the path is kept. Type, position and display name are ignored, while Outlook uses
        /// them for the attachment.
        /// </summary>
        public void Add(object source, object type, object position, object displayName)
        {
            Dateien.Add((string)source);
        }
    }

    public class MailItem
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public Account SendUsingAccount { get; set; }
        public OlBodyFormat BodyFormat { get; set; }
        public Attachments Attachments { get; } = new Attachments();
        private readonly string mstrItemId = Guid.NewGuid().ToString();

        internal MailItem(Account standardAccount)
        {
            SendUsingAccount = standardAccount;
        }

        /// <summary>
        /// Shows no window: the displayed item is written to the folder.
        /// </summary>
        public void Display(object modal)
        {
            Schreibe();
        }

        /// <summary>
        /// Writes the message file just as Display does. Outlook instead hands the item to its send
        /// queue.
        /// </summary>
        public void Send()
        {
            Schreibe();
        }

        private void Schreibe()
        {
            string strOrdner = Environment.GetEnvironmentVariable("LOHN_OUTLOOK_DIR");
            if (string.IsNullOrEmpty(strOrdner))
            {
                strOrdner = Path.Combine(Path.GetTempPath(), "LohnOutlook");
            }
            string strPickup = Path.Combine(strOrdner, mstrItemId);
            Directory.CreateDirectory(strPickup);
            using (MailMessage message = new MailMessage())
            using (SmtpClient client = new SmtpClient())
            {
                message.From = new MailAddress(SendUsingAccount.SmtpAddress);
                if (!string.IsNullOrEmpty(SentOnBehalfOfName))
                {
                    message.Sender = message.From;
                    message.From = new MailAddress(SentOnBehalfOfName);
                }
                message.To.Add(To.Replace(';', ','));
                message.Subject = Subject;
                message.Body = Body;
                foreach (string strAnhang in Attachments.Dateien)
                {
                    message.Attachments.Add(new Attachment(strAnhang));
                }
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = strPickup;
                client.Send(message);
            }
            string strDatei = Path.Combine(strOrdner, mstrItemId + ".eml");
            File.Delete(strDatei);
            File.Move(Directory.GetFiles(strPickup)[0], strDatei);
            Directory.Delete(strPickup);
        }
    }
}
