// Stand-in for the Windows fax service's COM library FAXCOMLib (FaxServer, FaxDoc), which does
// not exist on this machine. Only the members OwnFunctions.CsFax calls. A document that is
// "sent" is written to an outbox folder: a copy of the file and a .fax file with its recipient
// and number. The folder is %LOHN_FAX_OUTBOX%, or else LohnFax in the temp folder.
using System;
using System.IO;

namespace FAXCOMLib
{
    public class FaxServer
    {
        private string mstrServerName = "";

        public void Connect(string strServerName)
        {
            mstrServerName = strServerName;
        }

        public object CreateDocument(string strFileName)
        {
            return new FaxDoc(mstrServerName, strFileName);
        }

        public void Disconnect()
        {
            mstrServerName = "";
        }
    }

    public class FaxDoc
    {
        public string RecipientName;
        public string FaxNumber;
        public string DisplayName;
        private readonly string mstrServerName;
        private readonly string mstrFileName;

        internal FaxDoc(string strServerName, string strFileName)
        {
            mstrServerName = strServerName;
            mstrFileName = strFileName;
        }

        /// <summary>
        /// Writes the document to the outbox and returns its job number.
        /// </summary>
        public int Send()
        {
            string strOutbox = Environment.GetEnvironmentVariable("LOHN_FAX_OUTBOX");
            if (string.IsNullOrEmpty(strOutbox))
            {
                strOutbox = Path.Combine(Path.GetTempPath(), "LohnFax");
            }
            Directory.CreateDirectory(strOutbox);
            int intJobId = Directory.GetFiles(strOutbox, "*.fax").Length + 1;
            string strJob = Path.Combine(strOutbox, intJobId.ToString("000000"));
            File.Copy(mstrFileName, strJob + Path.GetExtension(mstrFileName), true);
            File.WriteAllText(strJob + ".fax",
                "Server: " + mstrServerName + "\r\n" +
                "Empfaenger: " + RecipientName + "\r\n" +
                "Faxnummer: " + FaxNumber + "\r\n" +
                "Dokument: " + DisplayName + "\r\n" +
                "Datei: " + mstrFileName + "\r\n");
            return intJobId;
        }
    }
}
