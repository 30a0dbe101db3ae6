/*
 * Tests the program's outgoing channels and its start routine against local receivers. Environment
 * variables send fax and Outlook output into the test's temp folder, and a Python SMTP server
 * started for the test receives mail over STARTTLS with login. Anything that might open a window
 * runs through ImThread: a separate STA thread whose WinForms timer answers or closes visible
 * windows every 300 ms and reports them. A blocking dialog therefore makes the test fail instead
 * of hang. The Lohn.ini collection applies because the start test rewrites the ini next to the
 * executable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Lohn.Tests
{
    /// <summary>
    /// Fax, Outlook and SMTP sending (OwnFunctions), the manual's print (OpenHandbuch) and the
    /// start parameters (Start.LohnParameter through Main).
    /// </summary>
    [Collection("Lohn.ini")]
    public class OutsideTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder, and
        /// Dispose deletes it.
        /// </summary>
        private readonly string mstrTemp = Path.Combine(Path.GetTempPath(), "OutsideTests-" + Guid.NewGuid().ToString("N"));

        public OutsideTests()
        {
            Directory.CreateDirectory(mstrTemp);
        }

        public void Dispose()
        {
            Directory.Delete(mstrTemp, true);
        }

        [Fact]
        public void SendFax_PutsTheDocumentWithRecipientAndNumberInTheOutbox()
        {
            string strOutbox = Path.Combine(mstrTemp, "fax");
            string strDatei = Path.Combine(mstrTemp, "Brief.txt");
            File.WriteAllText(strDatei, "Lohnbescheinigung");
            Environment.SetEnvironmentVariable("LOHN_FAX_OUTBOX", strOutbox);
            try
            {
                OwnFunctions.CsFax fax = new OwnFunctions.CsFax();
                // An empty number sends nothing; a failed send would show a message box.
                fax.SendFax("Brief", strDatei, "Firma Muster", "");
                // Not even the outbox folder was created.
                Assert.False(Directory.Exists(strOutbox));
                // An empty result means no window opened while the document was sent.
                Assert.Empty(ImThread(() => fax.SendFax("Brief", strDatei, "Firma Muster", "0301234567")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOHN_FAX_OUTBOX", null);
            }
            // Single requires exactly one job file and one copy of the document. The job names the
            // recipient and the number, and the copy keeps the document's content.
            string strJob = File.ReadAllText(Directory.GetFiles(strOutbox, "*.fax").Single());
            Assert.Contains("Firma Muster", strJob);
            Assert.Contains("0301234567", strJob);
            Assert.Equal("Lohnbescheinigung", File.ReadAllText(Directory.GetFiles(strOutbox, "*.txt").Single()));
        }

        [Fact]
        public void Sendmail_WritesTheMailWithItsAttachment_AndAFailureIsRethrown()
        {
            string strOrdner = Path.Combine(mstrTemp, "outlook");
            string strAnhang = Path.Combine(mstrTemp, "Liste.txt");
            File.WriteAllText(strAnhang, "Monatsliste");
            Environment.SetEnvironmentVariable("LOHN_OUTLOOK_DIR", strOrdner);
            try
            {
                string[] anhaenge = { strAnhang };
                // The semicolon-separated recipients must appear comma-separated in the To header
                // of the written .eml file.
                OwnFunctions.CsSendenperOutlook.Sendmail("lohn@example.org; chef@example.org", "Monatsliste", "Anbei die Liste.", true, ref anhaenge);
                // SendenOhneFehler reports the outcome of the most recent Sendmail call.
                Assert.True(OwnFunctions.CsSendenperOutlook.SendenOhneFehler());
                string strMail = File.ReadAllText(Directory.GetFiles(strOrdner, "*.eml").Single());
                Assert.Contains("To: lohn@example.org, chef@example.org", strMail);
                Assert.Contains("Subject: Monatsliste", strMail);
                Assert.Contains("Anbei die Liste.", strMail);
                Assert.Contains("filename=Liste.txt", strMail);

                // A missing attachment fails the send: the error reaches the caller and the flag is reset.
                string[] fehlt = { Path.Combine(mstrTemp, "fehlt.txt") };
                Assert.ThrowsAny<Exception>(() => OwnFunctions.CsSendenperOutlook.Sendmail("lohn@example.org", "x", "x", true, ref fehlt));
                // The flag must be false after the failed call, even though the send before it
                // succeeded.
                Assert.False(OwnFunctions.CsSendenperOutlook.SendenOhneFehler());
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOHN_OUTLOOK_DIR", null);
            }
        }

        /// <summary>
        /// A Python script started with port, certificate, key and output path. It requires
        /// STARTTLS and a login, accepts only the one user name and password the test sends, and
        /// writes each received message's raw bytes to the output file. It prints "bereit" once it
        /// is listening and stops when its standard input is closed.
        /// </summary>
        private const string SmtpServer = @"
import ssl, sys
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult
class Handler:
    async def handle_DATA(self, server, session, envelope):
        with open(sys.argv[4], 'wb') as f:
            f.write(envelope.original_content)
        return '250 OK'
def pruefe(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=(auth_data.login, auth_data.password) == (b'lohn', b'geheim'))
ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
ctx.load_cert_chain(sys.argv[2], sys.argv[3])
# Mono's TLS client here speaks TLS 1.0 only.
ctx.minimum_version = ssl.TLSVersion.TLSv1
ctx.set_ciphers('DEFAULT:@SECLEVEL=0')
c = Controller(Handler(), hostname='127.0.0.1', port=int(sys.argv[1]), tls_context=ctx, require_starttls=True, authenticator=pruefe, auth_required=True)
c.start()
print('bereit', flush=True)
sys.stdin.read()
c.stop()
";

        [Fact]
        public void EmailSend_DeliversThroughStartTlsAndLogin()
        {
            string strCert = Path.Combine(mstrTemp, "cert.pem");
            string strKey = Path.Combine(mstrTemp, "key.pem");
            string strEingang = Path.Combine(mstrTemp, "eingang.eml");
            string strSkript = Path.Combine(mstrTemp, "smtp.py");
            File.WriteAllText(strSkript, SmtpServer);
            Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -keyout \"" + strKey + "\" -out \"" + strCert + "\"") { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
            // Binding to port 0 lets the OS choose a free port; the number is read and the port
            // released for the server script.
            TcpListener frei = new TcpListener(IPAddress.Loopback, 0);
            frei.Start();
            int intPort = ((IPEndPoint)frei.LocalEndpoint).Port;
            frei.Stop();
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + strSkript + "\" " + intPort + " \"" + strCert + "\" \"" + strKey + "\" \"" + strEingang + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // The test trusts its own certificate only.
            string strHash = new X509Certificate2(strCert).GetCertHashString();
            var vorher = ServicePointManager.ServerCertificateValidationCallback;
            // The callback is process-wide, so the previous one is saved and restored in finally.
            // This one accepts only a certificate whose hash matches the generated one.
            ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, fehler) => cert.GetCertHashString() == strHash;
            try
            {
                // Reading the ready line waits until the server listens, so the send does not race
                // the server's start.
                Assert.Equal("bereit", server.StandardOutput.ReadLine());
                OwnFunctions.CsEmailSend mail = new OwnFunctions.CsEmailSend
                {
                    Absender = "lohn@example.org",
                    Empfänger = new List<string> { "steuer@example.org" },
                    Kopie = new List<string>(),
                    Blindkopie = new List<string>(),
                    Anhänge = new List<string>(),
                    Betreff = "Lohnsteuerbescheinigung",
                    Nachricht = "Guten Tag",
                    Servername = "127.0.0.1",
                    Port = intPort.ToString(),
                    Username = "lohn",
                    Passwort = "geheim"
                };
                bool blnGesendet = false;
                // The send runs in ImThread; an empty window list together with a true result
                // means it went through without any message box.
                List<string> fenster = ImThread(() => blnGesendet = mail.Send());
                Assert.Empty(fenster);
                Assert.True(blnGesendet);
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = vorher;
                // Closing standard input ends the script's stdin.read, which stops the controller.
                // If the process has not exited after 10 seconds, it is killed.
                server.StandardInput.Close();
                if (!server.WaitForExit(10000))
                {
                    server.Kill();
                }
            }
            // The file was written by the script's handle_DATA, so it exists only if the message
            // arrived.
            string strMail = File.ReadAllText(strEingang);
            Assert.Contains("To: steuer@example.org", strMail);
            Assert.Contains("Subject: Lohnsteuerbescheinigung", strMail);
        }

        [Fact]
        public void Handbuch_DruckenPrintsThePageAndReturns()
        {
            int intBisZeichen = -1;
            int intLaenge = 0;
            FieldInfo gConn = typeof(DatenManager.OpenDataBase).GetField("gConn");   // as at the program's start
            // If the field is still null it gets a new instance of its declared type; an existing
            // connection object is kept.
            gConn.SetValue(null, gConn.GetValue(null) ?? Activator.CreateInstance(gConn.FieldType));
            ImThread(() =>
            {
                CommonForms.OpenHandbuch frm = new CommonForms.OpenHandbuch();
                // Feld reads the form's private fields by reflection.
                RichTextBox rtb = (RichTextBox)Feld(frm, "richTextBox1");
                rtb.Text = "Handbuch" + Environment.NewLine + "Zweite Zeile";
                intLaenge = rtb.TextLength;
                // The print dialog is answered with OK by ImThread.
                ((ToolStripButton)Feld(frm, "TStripDrucken")).PerformClick();
                // After printing, m_nFirstCharOnPage is the position reached. Equal to TextLength
                // means the whole text was printed and the page loop ended.
                intBisZeichen = (int)Feld(frm, "m_nFirstCharOnPage");
                frm.Dispose();
            });
            Assert.Equal(intLaenge, intBisZeichen);
        }

        [Fact]
        public void Start_WithAndWithoutCommandSetsTheLohnParameters()
        {
            // LohnParameter runs before the database is opened: the ini names a missing database,
            // so each start ends in the "choose the data directory" path, whose windows ImThread closes.
            string strIni = Path.Combine(Application.StartupPath, "Lohn.ini");
            // The ini next to the executable is saved, or noted as missing, and is put back in
            // finally.
            string strAlt = File.Exists(strIni) ? File.ReadAllText(strIni) : null;
            // Both ini variants name a missing fehlt.mdb with the Jet provider.
            string strDb = "[DBPATH]\r\nDatenbankPfad=" + Path.Combine(mstrTemp, "fehlt.mdb") + "\r\n[DBPROVIDER]\r\nDatenProvider=Microsoft.Jet.OLEDB.4.0\r\n";
            MethodInfo main = typeof(OwnFunctions.CsFax).Assembly.GetType("Lohn.Start").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            DatenManager.OpenDataBase.CloseConnection();   // an earlier test's shared connection
            try
            {
                // The globals are preset to the opposite of the values expected afterwards, so
                // each assert shows that the start set the value.
                File.WriteAllText(strIni, strDb + "[Settings]\r\nAktiveAn=1\r\nDakotaStartCheck=1\r\nF1Hinweis=0\r\n");
                OwnFunctions.GlobalParam.AktiveAn = false;
                OwnFunctions.GlobalParam.DakotaStartCheck = false;
                OwnFunctions.GlobalParam.F1Hinweis = true;
                OwnFunctions.GlobalParam.SteuerVersionAb20220601 = false;
                OwnFunctions.GlobalParam.DeuvTest = true;
                OwnFunctions.GlobalParam.gstrProdId = "";
                // Main is private and static, and its single parameter is the argument array; here
                // a command and a number are passed.
                ImThread(() => main.Invoke(null, new object[] { new[] { "ELSTAM_ANM", "1" } }));
                Assert.True(OwnFunctions.GlobalParam.AktiveAn);
                Assert.True(OwnFunctions.GlobalParam.DakotaStartCheck);
                Assert.False(OwnFunctions.GlobalParam.F1Hinweis);
                Assert.True(OwnFunctions.GlobalParam.SteuerVersionAb20220601);
                Assert.False(OwnFunctions.GlobalParam.DeuvTest);
                Assert.Equal("<PRODUCT_ID>", OwnFunctions.GlobalParam.gstrProdId);

                // Without arguments Main sets the test flag, and LohnParameter, which asks
                // ModProgErsteller, takes it back; missing settings give their defaults.
                File.WriteAllText(strIni, strDb);
                // Presets again opposite to the expected results; DeuvTest is not preset, because
                // Main itself sets it on this path.
                OwnFunctions.GlobalParam.DakotaStartCheck = true;
                OwnFunctions.GlobalParam.F1Hinweis = false;
                OwnFunctions.GlobalParam.SteuerVersionAb20220601 = false;
                OwnFunctions.GlobalParam.gstrProdId = "";
                ImThread(() => main.Invoke(null, new object[] { new string[0] }));
                Assert.False(OwnFunctions.GlobalParam.DeuvTest);
                Assert.False(OwnFunctions.GlobalParam.DakotaStartCheck);
                Assert.True(OwnFunctions.GlobalParam.F1Hinweis);
                Assert.True(OwnFunctions.GlobalParam.SteuerVersionAb20220601);
                Assert.Equal("<PRODUCT_ID>", OwnFunctions.GlobalParam.gstrProdId);
            }
            finally
            {
                // Without a previous ini the written one is deleted, so no file is left behind
                // next to the executable.
                if (strAlt == null)
                {
                    File.Delete(strIni);
                }
                else
                {
                    File.WriteAllText(strIni, strAlt);
                }
            }
        }

        private static object Feld(object obj, string strName)
        {
            // GetField returns null for an unknown name, so a wrong name ends in a
            // NullReferenceException.
            return obj.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>
        /// Runs the action on its own UI thread and fails if it does not end within a minute.
        /// Windows that open meanwhile are answered: a dialog with an OK button gets OK, others
        /// are closed. Returns the windows that were answered.
        /// </summary>
        private static List<string> ImThread(Action aktion)
        {
            // Both are written on the UI thread and read here only after Join or the timeout.
            List<string> geschlossen = new List<string>();
            Exception fehler = null;
            Thread thread = new Thread(() =>
            {
                // A WinForms timer ticks through this thread's message loop, which runs while
                // aktion shows a modal dialog, so it reaches exactly the windows that would
                // otherwise block.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    // ToList takes a copy first, because closing forms changes
                    // Application.OpenForms during the loop. Only visible forms that belong to
                    // this thread are handled.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !x.InvokeRequired).ToList())
                    {
                        geschlossen.Add(f.GetType().Name + ": " + f.Text + " " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                        // A modal dialog with an accept button gets that button clicked, which
                        // answers it with OK; every other window is closed.
                        if (f.Modal && f.AcceptButton != null)
                        {
                            f.AcceptButton.PerformClick();
                        }
                        else
                        {
                            f.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    aktion();
                }
                catch (Exception ex)
                {
                    // An exception left on this thread would not reach the test, so it is kept
                    // here and thrown again on the caller's thread.
                    fehler = ex;
                }
                timer.Dispose();
            });
            // WinForms windows and the common dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // After a minute the thread is aborted, and the windows answered so far are listed in
            // the timeout message.
            if (!thread.Join(TimeSpan.FromSeconds(60)))
            {
                thread.Abort();
                throw new TimeoutException("did not end within a minute; open windows: " + string.Join("; ", geschlossen));
            }
            if (fehler != null)
            {
                // The original exception becomes the inner exception, and the list of closed
                // windows often shows the message that led to it.
                throw new Exception("failed; windows closed: " + string.Join("; ", geschlossen), fehler);
            }
            return geschlossen;
        }
    }
}
