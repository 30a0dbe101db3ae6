/*
 * Runs a three-step ELSTER submission dialog: plausibility check, print preview, then send and
 * print with the PDF copied to an archive folder. The caller fills the write-only properties (mode
 * flags, XML data, certificate path and PIN, paths, PDF name) before showing the form. Load then
 * picks a default PDF name for the mode and disables the later steps. Each step calls
 * BearbeiteVorgang, which copies the form's state into the one shared EricErstell instance, sets
 * the processing flags for that step and calls Eric(). A clean check enables preview and send; a
 * successful send runs ElsterDruckAndSavePdf, which shows and archives the PDF and sets SendenOk
 * for the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OwnFunctions;
using System.Runtime.InteropServices;
using System.IO;

namespace LorleLor
{
    public class FrmElster : Form
    {
        #region variablenDeklarierung
        /// <summary>
        /// Set by both Caption and FormCaption, so whichever is assigned last before Load becomes
        /// the window title.
        /// </summary>
        private string mstrCaption = "";
        private string mstrTestMerker = "";
        private bool mblnLstAnmeldung;
        private bool mblnElsterKlientBearbeiteVorgang;
        private bool mblnUvvAnmeldung;
        private bool mblnSendenOk;
        private string mstrZertPin = "";
        /// <summary>
        /// Passed to EricErstell as both the certificate path and the PSE path.
        /// </summary>
        private string mstrZertPath = "";
        private int mintMeldeJahr;
        private bool mblnMeldeJahrNichtErforderlich;
        /// <summary>
        /// Holds the value already passed through XmlFormat by the DatenLieferant setter, so
        /// BearbeiteVorgang forwards it unchanged.
        /// </summary>
        private string mstrDatenLieferant = "";
        private string mstrElsterXml = "";
        /// <summary>
        /// PDF file name without a directory; the PdfDateiName setter replaces slashes, and
        /// BtPlausi_Click overwrites it with the checked text box entry.
        /// </summary>
        private string mstrPdfDateiName = "";
        /// <summary>
        /// Full path of the PDF that ERiC writes. Load presets a bare name for UStVA and ZMDO, and
        /// BearbeiteVorgang replaces it with AppPath plus the file name whenever art is above zero.
        /// </summary>
        private string mstrPdfDateiNameVorschau = "";
        private string mstrEricRueckMeldung = "";

        // Zusätzliche Variablen für Schwachstellenbeseitigung aus Juli 2008
        private string mstrDbPathOnly = "";
        private string mstrAppPath = "";
        /// <summary>
        /// Filled by CheckVerzeichnisElsterArchiv and used as the folder part of the archive copy's
        /// target path.
        /// </summary>
        private string mstrVerzElsterArchiv = "";

        /// <summary>
        /// Win32 shell function that opens a file with the program associated with it.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        public static extern long ShellExecute(int hwnd, string cmd, string file, string param1, string param2, int swmode);

        private const int ELSTER_OK = 0;
        /// <summary>
        /// Each value is a distinct power of two, so adding them works like a bitwise OR: preview
        /// sends 32 + 2 = 34, which sets both the print and the validate bits.
        /// </summary>
        private enum eric_bearbeitung_flag
        {
            ERIC_VALIDIERE = 2,
            ERIC_SENDE = 4,
            ERIC_DRUCKE = 32,
        };

        /// <summary>
        /// Read by ElsterDruckAndSavePdf to choose between its success branch and its two error
        /// texts.
        /// </summary>
        private int ElsterRc;                       // für 0 ist alles ok!
        private bool mblnAuthentifizierung;
        private bool mblnZMDO;
        /// <summary>
        /// One instance shared by all steps; each BearbeiteVorgang call overwrites its settings,
        /// and the handlers read FehlerText, ElsterRueckgabeXml and ElsterServerantwort from it
        /// after Eric() returns.
        /// </summary>
        private EricErstell ericErstell = new EricErstell();
        #endregion

        #region Steuerelemente
        private System.ComponentModel.IContainer components = null;
        private Label LbEricVersion;
        private Panel PanelPlausi;
        private Button BtPlausi;
        private TextBox TbPlausiErgebnis;
        private Label LbStatus;
        private Label LbVerarbeitung;
        private Button ButtonOk;
        private Button ButtonOk3;
        private Button ButtonOk2;
        private Button BtSendenUndDrucken;
        private Button BtDruckVorschau;
        private Button BtEricLog;
        private Button BtEnde;
        private TextBox TbPdfName;
        private Label label1;
        private Button BtElsterXml;
        private Button button1;
        #endregion

        public bool Authentifizierung
        {
            set { mblnAuthentifizierung = value; }
        }

        public bool ElsterKlientBearbeiteVorgang
        {
            set { mblnElsterKlientBearbeiteVorgang = value; }
        }

        public string Caption
        {
            set { mstrCaption = value; }
        }

        public string ElsterXML
        {
            set { mstrElsterXml = value; }
        }

        /// <summary>
        /// value must not be null, because value.Length is read before XmlFormat is called.
        /// </summary>
        public string DatenLieferant
        {
            set { mstrDatenLieferant = CsXmlFunktionen.XmlFormat(value, value.Length); }
        }

        /// <summary>
        /// Joined directly with "ElsterArchiv" in CheckVerzeichnisElsterArchiv, so it needs a
        /// trailing separator: "D:\Daten\" gives "D:\Daten\ElsterArchiv".
        /// </summary>
        public string DbPathOnly
        {
            set { mstrDbPathOnly = value; }
        }
        // AppPath wird NICHT in der DLL errechnet, sondern vom aufrufenden Programm übergeben !!!
        public string AppPath
        {
            // Serves as the home, log and PDF directory; BearbeiteVorgang and BtEricLog_Click
            // append "\\" plus a file name to it.
            set { mstrAppPath = value; }
        }

        public int MeldeJahr
        {
            // BearbeiteVorgang pads it to four digits for the version string, so 5 becomes
            // "LStA_0005".
            set { mintMeldeJahr = value; }
        }

        public bool MeldeJahrNichtErforderlich
        {
            set { mblnMeldeJahrNichtErforderlich = value; }
        }

        public string PdfDateiName
        {
            set
            {
                mstrPdfDateiName = value;
                // Forward slashes cannot appear in a Windows file name, so Replace turns every "/"
                // into "_": "a/b.pdf" is stored as "a_b.pdf".
                if (ClsFunktionen.InStr(mstrPdfDateiName, "/", 0, true) > 0)
                {
                    mstrPdfDateiName = mstrPdfDateiName.Replace("/", "_");
                }
            }
        }

        public string ZertPin
        {
            set { mstrZertPin = value; }
        }

        public string ZertPath
        {
            set { mstrZertPath = value; }
        }

        public string TestMerker
        {
            set { mstrTestMerker = value; }
        }

        public bool SendenOk
        {
            // Becomes true only on the success branch of ElsterDruckAndSavePdf; no method shown
            // here sets it back to false.
            get { return mblnSendenOk; }
        }

        public string FormCaption
        {
            set { mstrCaption = value; }
        }

        /// <summary>
        /// LstAnmeldung, UvvAnmeldung and ZMDO are tested in that order everywhere, so if several
        /// are set, the first one wins.
        /// </summary>
        public bool LstAnmeldung
        {
            set { mblnLstAnmeldung = value; }
        }

        public bool UvvAnmeldung
        {
            set { mblnUvvAnmeldung = value; }
        }

        public bool ZMDO
        {
            set { mblnZMDO = value; }
        }

        #region Konstruktor
        public FrmElster()
        {
            InitializeComponent();

            // The handler has to be attached before any step runs, so that progress titles raised
            // during Eric() reach LbStatus.
            ericErstell.ElsterProgress += new EventHandler(ElsterProgressAnzeige);
        }
        #endregion

        public void ElsterProgressAnzeige(object objSender, EventArgs e)
        {
            // Refresh paints the label at once, so the new title shows even while the UI thread is
            // still busy inside Eric().
            this.LbStatus.Text = ericErstell.TitelZeile;
            this.LbStatus.Refresh();
        }

        /// <summary>
        /// Creates the archive folder if it is missing. The method either returns true or lets the
        /// exception from CreateDirectory propagate, so callers only ever see true.
        /// </summary>
        private bool CheckVerzeichnisElsterArchiv()
        {
            string verz = "";
            verz = mstrDbPathOnly + "ElsterArchiv";
            mstrVerzElsterArchiv = verz;

            if (!Directory.Exists(verz))
            {
                Directory.CreateDirectory(verz);
            }
            return true;
        }

        private void ParameterSet()
        {
            // Preview and send stay disabled until a plausibility check succeeds.
            BtDruckVorschau.Enabled = false;
            BtSendenUndDrucken.Enabled = false;
        }

        #region PrintPdfDokument
        private void PrintPdfDokument(string fileName)
        {
            // If the file is missing, nothing happens and no message is shown.
            if (File.Exists(fileName))
            {
                WebBrowserForm frmForm = new WebBrowserForm(fileName, "WebBrowser");   // jetzt Pdf-File in Pdf-Viewer-Form öffnen
                frmForm.Owner = this;   // WebBrowser öffnen in einer eigenen Form (aus OwnFunctions). 
                ClsFunktionen.OpenDokFile(fileName, frmForm);    // Pdf in der WebBrowser anzeigen
            }
        }
        #endregion

        #region ElsterDruckAndSavePdf
        /// <summary>
        /// Runs after a successful send. It shows the PDF, then copies it into the archive folder.
        /// A name starting with "staduev" (case-insensitive) is replaced by a mode prefix plus
        /// ClsFunktionen.Date(), for example "Lst_" + Date() + ".pdf"; any other name is archived
        /// unchanged. Copying with overwrite set to true replaces an existing archive file of the
        /// same name.
        /// </summary>
        private void ElsterDruckAndSavePdf()
        {
            string source = "", target = "";
            string fileName = "";

            TbPlausiErgebnis.Text = "";
            if (ElsterRc == ELSTER_OK)
            {
                TbPlausiErgebnis.Text = "es wurde gesendet!";
                fileName = mstrPdfDateiNameVorschau;

                if (File.Exists(fileName))
                {
                    PrintPdfDokument(mstrPdfDateiNameVorschau);
                    if (CheckVerzeichnisElsterArchiv())
                    {
                        // Checken, ob es für die Lohnsteueranmeldung oder für die UStVA ist ...
                        if (ClsFunktionen.Left(mstrPdfDateiName, 7, true).ToLower() == "staduev")
                        {
                            if (mblnLstAnmeldung)
                            {
                                target = mstrVerzElsterArchiv + "\\Lst_" + ClsFunktionen.Date() + ".pdf";
                            }
                            else
                            {
                                if (mblnUvvAnmeldung)
                                {
                                    target = mstrVerzElsterArchiv + "\\Ust_" + ClsFunktionen.Date() + ".pdf";
                                }
                                else
                                {
                                    if ( mblnZMDO )
                                    {
                                        target = mstrVerzElsterArchiv + "\\Zmdo_" + ClsFunktionen.Date() + ".pdf";
                                    }
                                }
                            }
                        }
                        else
                        {
                            target = mstrVerzElsterArchiv + "\\" + mstrPdfDateiName;
                        }
                        File.Copy(fileName, target, true);
                        TbPlausiErgebnis.Text = "alles gesendet und gedruckt - Anmeldung wurde als Druck gesichert unter " + target;
                    }
                    else
                    {
                        TbPlausiErgebnis.Text = "alles gesendet und gedruckt";
                    }
                }
                else
                {
                    TbPlausiErgebnis.Text = "gesendet, aber PDF-File " + mstrPdfDateiName + " im Anwendungsverzeichnis nicht gefunden - bitte aus Verzeichnis aufrufen!";
                }
                // Reached even when the PDF was not found, because the send itself has already
                // succeeded.
                mblnSendenOk = true;
            }
            else
            {
                // Return code 200 gets its own text; every other code is looked up as a string in
                // EricDef.GetEricFehlerCode.
                if (ElsterRc == 200)
                {
                    TbPlausiErgebnis.Text = "Rc " + ElsterRc + "ELSTER_COM_ERROR";
                }
                else
                {
                    TbPlausiErgebnis.Text = "Rc " + EricDef.GetEricFehlerCode(ElsterRc + "");
                }
            }
        }
        #endregion

        #region ElsterPlausiErgebnis
        /// <summary>
        /// Appends to the result box rather than replacing it, and switches preview and send on or
        /// off together according to the code. The parameter ElsterRc hides the field of the same
        /// name within this method.
        /// </summary>
        public void ElsterPlausiErgebnis(int ElsterRc, string strElsterFehler)
        {
            if (ElsterRc == ELSTER_OK)
            {
                TbPlausiErgebnis.Text += "Returncode: " + ElsterRc + ClsFunktionen.CrLf() + "kein Plausibilitätsfehler aufgetreten";
                BtDruckVorschau.Enabled = true;
                BtSendenUndDrucken.Enabled = true;
            }
            else
            {
                TbPlausiErgebnis.Text += "Rc: " + ElsterRc + ClsFunktionen.CrLf() + EricDef.GetEricFehlerCode(ElsterRc + "") + ClsFunktionen.CrLf() +
                    strElsterFehler;
                BtDruckVorschau.Enabled = false;
                BtSendenUndDrucken.Enabled = false;
            }
        }
        #endregion

        private void BtPlausi_Click(object sender, EventArgs e)
        {
            // Only the last four characters are checked, case-insensitively, so "X.PDF" passes but
            // "X.pdf " with a trailing space does not.
            if (ClsFunktionen.Right(TbPdfName.Text, 4).ToLower() != ".pdf")
            {
                MessageBox.Show("Bitte einen gültigen PDF-Dateinamen für den Druck vorgeben", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                TbPdfName.Focus();
                return;
            }
            // The checked name is the one preview and send write and archive.
            PdfDateiName = TbPdfName.Text;

            // The return code is ignored here; success is judged only by FehlerText being empty.
            BearbeiteVorgang(0);
            if (!string.IsNullOrEmpty(ericErstell.FehlerText))
            {
                TbPlausiErgebnis.Text = ericErstell.FehlerText;
                MessageBox.Show("Überprüfung auf Plausibilität nicht erfolgreich.", "Plausibilitätsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (!string.IsNullOrEmpty(ericErstell.ElsterRueckgabeXml))
                {
                    TbPlausiErgebnis.Text = TbPlausiErgebnis.Text +
                        ClsFunktionen.CrLf() + "Zurückgelieferte Rückmeldung:" + ClsFunktionen.CrLf() + ericErstell.FehlerText +
                        ClsFunktionen.CrLf() + ericErstell.ElsterRueckgabeXml;
                }
                BtEricLog.Visible = true;
                return;
            }
            TbPlausiErgebnis.Text = "Plausibiätsprüfen erfolgreich - nächste Schaltfläche auslösen";
            BtDruckVorschau.Enabled = true;
            BtSendenUndDrucken.Enabled = true;
            ButtonOk.Visible = true;
        }

        /// <summary>
        /// art selects the step: 0 validates only (flag 2), 1 validates and prints (34) and 2 sends
        /// (4). Any other value leaves the previous SendFlag in place. If no mode flag is set,
        /// Datenart, DatenartVersion and Verfahren keep whatever ericErstell held before. The
        /// result of Eric() is returned, and its response XML is kept in mstrEricRueckMeldung.
        /// </summary>
        private int BearbeiteVorgang(int art)
        {
            LbStatus.Text = "Beginne Plausibilisierung";
            LbStatus.Refresh();
            LbStatus.Visible = true;
            LbVerarbeitung.Visible = true;

            if (art > 0)
            {
                // For example, AppPath "D:\Prog" and PDF name "a_b.pdf" give "D:\Prog\a_b.pdf". A
                // plain check (art 0) does not set PdfDatei at all.
                mstrPdfDateiNameVorschau = mstrAppPath + "\\" + mstrPdfDateiName;
                ericErstell.PdfDatei = mstrPdfDateiNameVorschau; // Pfadangabe, wo PDF abgelegt wird
            }

            // ---- erst einmal die Dokumentart in die Schnittstelle setzen -----
            if (mblnLstAnmeldung)
            {
                ericErstell.DatenartVersion = "LStA" + "_" + mintMeldeJahr.ToString("0000");
                ericErstell.Datenart = "LStA";
                ericErstell.Verfahren = "ElsterAnmeldung";
            }
            else
            {
                if (mblnUvvAnmeldung)
                {
                    ericErstell.Datenart = "UStVA";
                    ericErstell.DatenartVersion = "UStVA" + "_" + mintMeldeJahr.ToString("0000");
                    ericErstell.Verfahren = "ElsterAnmeldung";
                }
                else
                {
                    if ( mblnZMDO )
                    {
                        ericErstell.Verfahren = "ElsterExtern";

                        // Meldeart zuschreiben -> anstelle der Version wird die Meldeart in die DLL heruitergereicht.
                        ericErstell.DatenartVersion = "ZMDO";
                        ericErstell.Datenart = "ZMDO";
                    }
                }
            }
            // These settings are written on every call, because the shared ericErstell instance
            // keeps whatever the previous step left in it.
            ericErstell.Vorgang          = "send-Auth";
            ericErstell.TestMerker       = mstrTestMerker;
            // Already XmlFormat'ed when the property was set.
            ericErstell.DatenLieferant   = mstrDatenLieferant;
            // ---- hier die Definition, welche Verarbeitung in der DLL durchgeführt werden soll -----
            if ( art == 0 )
            {
                ericErstell.SendFlag             = (int) eric_bearbeitung_flag.ERIC_VALIDIERE ;
            }
            if ( art == 1 )
            {
                ericErstell.SendFlag             = ((int) eric_bearbeitung_flag.ERIC_DRUCKE + (int) eric_bearbeitung_flag.ERIC_VALIDIERE);
            }
            if ( art == 2 )
            {
                ericErstell.SendFlag             = ((int) eric_bearbeitung_flag.ERIC_SENDE);
            }
            ericErstell.HomeDir              = mstrAppPath;
            ericErstell.LogDir               = mstrAppPath;
            ericErstell.ZertifikatPfad       = mstrZertPath;
            ericErstell.ZertifikatPfadPSE    = mstrZertPath; // erst einmal Zertifikat und PSE-Datei als gleich laufend annehmen
            ericErstell.ZertifikatPin        = mstrZertPin;
            ericErstell.DatensatzDatei       = mstrElsterXml;
            TbPlausiErgebnis.Refresh();         // neu dargestellt bekommen ...
            // Runs synchronously on the UI thread; the form does not respond until it returns,
            // apart from the forced label refreshes.
            int rc = ericErstell.Eric();
            mstrEricRueckMeldung = ericErstell.ElsterRueckgabeXml;
            return rc;
        }

        /// <summary>
        /// Picks a default PDF name for each mode when the caller gave none. For UStVA and ZMDO it
        /// also presets the preview name, which BearbeiteVorgang later replaces with a full path.
        /// Outside the LStA mode, the privacy notice replaces the result box's content. Finally it
        /// disables preview and send.
        /// </summary>
        private void FrmElster_Load(object sender, EventArgs e)
        {
            this.Text = mstrCaption;

            if (!mblnAuthentifizierung && mblnUvvAnmeldung)
            {
                TbPlausiErgebnis.Text = "Hinweis:" + ClsFunktionen.CrLf() +
                    "Ab 2013 (Noch nicht in 2012) sollte der Versand der Voranmeldungen nur noch authentifiziert erfolgen." + ClsFunktionen.CrLf() +
                    "Falls noch nicht geschehen, besorgen Sie sich dann rechtzeitig ein Zertifikat für die Übermittlung." + ClsFunktionen.CrLf() +
                    "Das für den Versand von Lohnsteuerbescheinigungen benutzte Zertifikat kann für die USTVA ebenfalls benutzt werden." + ClsFunktionen.CrLf() +
                    "Ein Antrag ist dann nicht erforderlich.";
            }
            TbPlausiErgebnis.Text = mstrElsterXml;

            if (mblnLstAnmeldung)
            {
                if (mstrPdfDateiName == "") /* Juli 2008 */
                {
                    TbPdfName.Text = "Staduev_Lsta_ok_1.pdf";
                }
                else
                {
                    TbPdfName.Text = mstrPdfDateiName;
                }
            }
            else
            {
                if ( mblnUvvAnmeldung)
                {
                    if (mstrPdfDateiName == "")
                    {
                        TbPdfName.Text = "Staduev_Uvv_ok_preview_1.pdf";
                    }
                    else
                    {
                        TbPdfName.Text = mstrPdfDateiName;
                    }
                    mstrPdfDateiNameVorschau = "Staduev_uvv_ok_1.pdf.pdf";
                }
                else if ( mblnZMDO )
                {
                    // ZMDO
                    mstrPdfDateiNameVorschau = "Staduev_Zmdo_ok_preview_1.pdf";
                    if ( mstrPdfDateiName == "" )
                    {
                        TbPdfName.Text = "Staduev_Zmdo_ok_1.pdf";
                    }
                    else
                    {
                        TbPdfName.Text = mstrPdfDateiName;
                    }
                }

                TbPlausiErgebnis.Text = "Datenschutzhinweis:" + ClsFunktionen.CrLf() +
                                        "Mit dieser Software werden personenbezogene Daten im Sinne des Art. 4 Nr. 1 Datenschutzgrundverordnung(DSGVO) und Art. 9 Abs. 1 DSGVO zum Zwecke der Verarbeitung erhoben." +
                "Neben den reinen Daten, die zur Steuerveranlagung benötigt werden, erhebt die Software" +
                "Daten über die Art des Betriebssystems des Nutzers und übermittelt diese an die Finanzverwaltung." +
                "Diese Daten werden benötigt, um die ordnungsgemäße Verarbeitung der Daten sicherzustellen und Fehlern im Verarbeitungsprozess vorzubeugen. Die Nutzung der Daten erfolgt im Rahmen des Art. 6 Abs. 1 UAbs. 1 Buchst. e i.V.m. Abs. 3 UAbs. 1 Buchst. b DSGVO i.V.m. bundes- bzw. landesgesetzlicher Steuergesetze durch die Finanzverwaltung und nur für den genannten Zweck." +
                "Informationen über die Verarbeitung personenbezogener Daten in der Steuerverwaltung" + ClsFunktionen.CrLf() +
                "und Ihrer Rechte nach der Datenschutzgrundverordnung sowie über Ihre Ansprechpartner" + ClsFunktionen.CrLf() +
                "in Datenschutzfragen entnehmen Sie bitte dem allgemeinen Informationsschreiben" + ClsFunktionen.CrLf() +
                "der Finanzverwaltung. Dieses Informationsschreiben finden Sie unter www.finanzamt.de" + ClsFunktionen.CrLf() +
                "(unter der Rubrik //Datenschutz//) oder erhalten Sie bei Ihrem Finanzamt." + ClsFunktionen.CrLf() +
                "Link: (bitte kopieren und im Internet-Browser einfügen):" + ClsFunktionen.CrLf() +
                "https://www.steuerliches-info-center.de/SharedDocs/Downloads/DE/datenschutz_allgemein.html?nn=46846#download=1";
            }

            ParameterSet();
        }

        /// <summary>
        /// Opens a file dialog in the folder of AppPath\Eric.log, with ELSTER.XML as the suggested
        /// file name.
        /// </summary>
        private void BtEricLog_Click(object sender, EventArgs e)
        {
            string strDateiname;
            OpenFileDialog oDlg = new OpenFileDialog();
            string strVerzeichnis = "";

            strDateiname = mstrAppPath + "\\Eric.log";
            strVerzeichnis = ClsFunktionen.GetPadAusDateiNamen(strDateiname);
            oDlg.InitialDirectory = strVerzeichnis;
            oDlg.FileName = "ELSTER.XML";
            oDlg.ShowDialog();
        }

        private void BtDruckVorschau_Click(object sender, EventArgs e)
        {
            ericErstell.SendFlag = (int)eric_bearbeitung_flag.ERIC_DRUCKE + (int)eric_bearbeitung_flag.ERIC_VALIDIERE;
        }

        private void PanelDruck_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Runs step 2 (validate and print). On success it enables send, shows the OK marker and
        /// opens the written PDF from mstrPdfDateiNameVorschau.
        /// </summary>
        private void BtDruckVorschau_Click_1(object sender, EventArgs e)
        {
            BearbeiteVorgang(1);
            if (!string.IsNullOrEmpty(ericErstell.FehlerText))
            {
                TbPlausiErgebnis.Text = ericErstell.FehlerText;
                MessageBox.Show("Erstellen einer Druckvorschau nicht erfolgreich." + ClsFunktionen.VbCrLf(1) +
                    "Die von ELSTER zurückgelieferte Fehlerbeschreibung sehen Sie im Feld rechts nebenan",
                    "Plausibilitätsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                if (!string.IsNullOrEmpty(ericErstell.ElsterRueckgabeXml))
                {
                    TbPlausiErgebnis.Text = TbPlausiErgebnis.Text +
                        ClsFunktionen.CrLf() + "Zurückgelieferte Rückmeldung:" + ClsFunktionen.CrLf() + ericErstell.FehlerText;
                }
                BtEricLog.Visible = true;
                return;
            }
            TbPlausiErgebnis.Text = "Druckvorschau erfolgreich";
            BtSendenUndDrucken.Enabled = true;
            ButtonOk2.Visible = true;

            PrintPdfDokument(mstrPdfDateiNameVorschau);
            LbStatus.Text = "Fertig mit der Druckvorschau";

        }

        /// <summary>
        /// Unlike the check and preview handlers, this one judges success by the return code of
        /// BearbeiteVorgang(2); on failure, the server's answer is added after FehlerText when
        /// there is one.
        /// </summary>
        private void BtSendenUndDrucken_Click(object sender, EventArgs e)
        {
            if ( BearbeiteVorgang( 2 ) != ELSTER_OK)
            {
                TbPlausiErgebnis.Text = ericErstell.FehlerText;
                if (!string.IsNullOrEmpty(ericErstell.ElsterServerantwort))
                {
                    TbPlausiErgebnis.Text = TbPlausiErgebnis.Text + ClsFunktionen.VbCrLf(1) + ericErstell.ElsterServerantwort;
                }
                MessageBox.Show("Senden und Drucken nicht erfolgreich." + ClsFunktionen.VbCrLf(1) +
                    "Die von ELSTER zurückgelieferte Fehlerbeschreibung sehen Sie im Feld rechts nebenan",
                    "Plausibilitätsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                if (!string.IsNullOrEmpty(ericErstell.ElsterRueckgabeXml))
                {
                    TbPlausiErgebnis.Text = TbPlausiErgebnis.Text +
                        ClsFunktionen.CrLf() + "Zurückgelieferte Rückmeldung:" + ClsFunktionen.CrLf() + ericErstell.FehlerText;
                }

                BtEricLog.Visible = true;
                return;
            }
            TbPlausiErgebnis.Text = "Versenden erfolgreich - es folgt der Druck";
            BtDruckVorschau.Enabled = true;
            BtSendenUndDrucken.Enabled = true;
            ElsterDruckAndSavePdf();
            ButtonOk3.Visible = true;
            LbStatus.Text = "Fertig mit dem Versenden";

            // Turning both buttons off after a send means another send needs a new plausibility
            // check first, since only that re-enables them.
            BtSendenUndDrucken.Enabled = false;
            BtDruckVorschau.Enabled = false;
        }

        private void BtEnde_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtElsterXml_Click(object sender, EventArgs e)
        {
            TbPlausiErgebnis.Text = "";
            // Shows the raw XML passed in through ElsterXML and makes the box editable again.
            TbPlausiErgebnis.Text = mstrElsterXml;
            TbPlausiErgebnis.Enabled = true;
        }

        /// <summary>
        /// Copies the application path and certificate settings into ericErstell and into csOtto,
        /// then calls csOtto.StarteOtto().
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            ericErstell.HomeDir = mstrAppPath;
            ericErstell.LogDir = mstrAppPath;
            ericErstell.ZertifikatPfad = mstrZertPath;
            ericErstell.ZertifikatPfadPSE = mstrZertPath; // erst einmal Zertifikat und PSE-Datei als gleich laufend annehmen
            ericErstell.ZertifikatPin = mstrZertPin;
            Eric eric = new Eric(mstrAppPath, mstrAppPath, true);

            csOtto.LogPath = mstrAppPath;
            csOtto.ZertPath = mstrZertPath;
            csOtto.ZertPin = mstrZertPin;
            csOtto.UnId = "00000000-0000-0000-0000-000000000000";
            csOtto.DownloadPath = mstrAppPath;
            csOtto.StarteOtto();

        }

        /// <summary>
        /// Releases the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the layout. Preview and send start disabled, and the three OK markers, the log
        /// button and the status labels start hidden. The preview button's Click event is wired to
        /// BtDruckVorschau_Click_1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmElster));
            this.LbEricVersion = new System.Windows.Forms.Label();
            this.PanelPlausi = new System.Windows.Forms.Panel();
            this.BtElsterXml = new System.Windows.Forms.Button();
            this.ButtonOk3 = new System.Windows.Forms.Button();
            this.ButtonOk2 = new System.Windows.Forms.Button();
            this.BtSendenUndDrucken = new System.Windows.Forms.Button();
            this.BtDruckVorschau = new System.Windows.Forms.Button();
            this.BtEricLog = new System.Windows.Forms.Button();
            this.BtEnde = new System.Windows.Forms.Button();
            this.TbPdfName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.BtPlausi = new System.Windows.Forms.Button();
            this.TbPlausiErgebnis = new System.Windows.Forms.TextBox();
            this.LbStatus = new System.Windows.Forms.Label();
            this.LbVerarbeitung = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.PanelPlausi.SuspendLayout();
            this.SuspendLayout();
            // 
            // LbEricVersion
            // 
            this.LbEricVersion.AutoSize = true;
            this.LbEricVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbEricVersion.ForeColor = System.Drawing.Color.Blue;
            this.LbEricVersion.Location = new System.Drawing.Point(37, 19);
            this.LbEricVersion.Name = "LbEricVersion";
            this.LbEricVersion.Size = new System.Drawing.Size(185, 16);
            this.LbEricVersion.TabIndex = 0;
            this.LbEricVersion.Text = "Elster: Eric-Version 31.8.8";
            // 
            // PanelPlausi
            // 
            this.PanelPlausi.BackColor = System.Drawing.SystemColors.Menu;
            this.PanelPlausi.Controls.Add(this.button1);
            this.PanelPlausi.Controls.Add(this.BtElsterXml);
            this.PanelPlausi.Controls.Add(this.ButtonOk3);
            this.PanelPlausi.Controls.Add(this.ButtonOk2);
            this.PanelPlausi.Controls.Add(this.BtSendenUndDrucken);
            this.PanelPlausi.Controls.Add(this.BtDruckVorschau);
            this.PanelPlausi.Controls.Add(this.BtEricLog);
            this.PanelPlausi.Controls.Add(this.BtEnde);
            this.PanelPlausi.Controls.Add(this.TbPdfName);
            this.PanelPlausi.Controls.Add(this.label1);
            this.PanelPlausi.Controls.Add(this.ButtonOk);
            this.PanelPlausi.Controls.Add(this.BtPlausi);
            this.PanelPlausi.Controls.Add(this.TbPlausiErgebnis);
            this.PanelPlausi.Location = new System.Drawing.Point(40, 53);
            this.PanelPlausi.Name = "PanelPlausi";
            this.PanelPlausi.Size = new System.Drawing.Size(749, 459);
            this.PanelPlausi.TabIndex = 1;
            // 
            // BtElsterXml
            // 
            this.BtElsterXml.Image = ((System.Drawing.Image)(resources.GetObject("BtElsterXml.Image")));
            this.BtElsterXml.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtElsterXml.Location = new System.Drawing.Point(374, 400);
            this.BtElsterXml.Name = "BtElsterXml";
            this.BtElsterXml.Size = new System.Drawing.Size(183, 37);
            this.BtElsterXml.TabIndex = 14;
            this.BtElsterXml.Text = "Elster-XML anzeigen";
            this.BtElsterXml.UseVisualStyleBackColor = true;
            this.BtElsterXml.Click += new System.EventHandler(this.BtElsterXml_Click);
            // 
            // ButtonOk3
            // 
            this.ButtonOk3.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOk3.Image")));
            this.ButtonOk3.Location = new System.Drawing.Point(132, 362);
            this.ButtonOk3.Name = "ButtonOk3";
            this.ButtonOk3.Size = new System.Drawing.Size(47, 48);
            this.ButtonOk3.TabIndex = 13;
            this.ButtonOk3.UseVisualStyleBackColor = true;
            this.ButtonOk3.Visible = false;
            // 
            // ButtonOk2
            // 
            this.ButtonOk2.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOk2.Image")));
            this.ButtonOk2.Location = new System.Drawing.Point(132, 230);
            this.ButtonOk2.Name = "ButtonOk2";
            this.ButtonOk2.Size = new System.Drawing.Size(47, 48);
            this.ButtonOk2.TabIndex = 12;
            this.ButtonOk2.UseVisualStyleBackColor = true;
            this.ButtonOk2.Visible = false;
            // 
            // BtSendenUndDrucken
            // 
            this.BtSendenUndDrucken.Enabled = false;
            this.BtSendenUndDrucken.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtSendenUndDrucken.ForeColor = System.Drawing.Color.Green;
            this.BtSendenUndDrucken.Image = ((System.Drawing.Image)(resources.GetObject("BtSendenUndDrucken.Image")));
            this.BtSendenUndDrucken.Location = new System.Drawing.Point(29, 284);
            this.BtSendenUndDrucken.Name = "BtSendenUndDrucken";
            this.BtSendenUndDrucken.Size = new System.Drawing.Size(131, 102);
            this.BtSendenUndDrucken.TabIndex = 7;
            this.BtSendenUndDrucken.Text = "3. Senden/Drucken";
            this.BtSendenUndDrucken.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtSendenUndDrucken.UseVisualStyleBackColor = true;
            this.BtSendenUndDrucken.Click += new System.EventHandler(this.BtSendenUndDrucken_Click);
            // 
            // BtDruckVorschau
            // 
            this.BtDruckVorschau.Enabled = false;
            this.BtDruckVorschau.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtDruckVorschau.ForeColor = System.Drawing.Color.Green;
            this.BtDruckVorschau.Image = ((System.Drawing.Image)(resources.GetObject("BtDruckVorschau.Image")));
            this.BtDruckVorschau.Location = new System.Drawing.Point(29, 160);
            this.BtDruckVorschau.Name = "BtDruckVorschau";
            this.BtDruckVorschau.Size = new System.Drawing.Size(131, 102);
            this.BtDruckVorschau.TabIndex = 6;
            this.BtDruckVorschau.Text = "2. Druckvorschau";
            this.BtDruckVorschau.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtDruckVorschau.UseVisualStyleBackColor = true;
            this.BtDruckVorschau.Click += new System.EventHandler(this.BtDruckVorschau_Click_1);
            // 
            // BtEricLog
            // 
            this.BtEricLog.Image = ((System.Drawing.Image)(resources.GetObject("BtEricLog.Image")));
            this.BtEricLog.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtEricLog.Location = new System.Drawing.Point(185, 400);
            this.BtEricLog.Name = "BtEricLog";
            this.BtEricLog.Size = new System.Drawing.Size(183, 37);
            this.BtEricLog.TabIndex = 11;
            this.BtEricLog.Text = "Eric-Log-Datei anzeigen";
            this.BtEricLog.UseVisualStyleBackColor = true;
            this.BtEricLog.Visible = false;
            this.BtEricLog.Click += new System.EventHandler(this.BtEricLog_Click);
            // 
            // BtEnde
            // 
            this.BtEnde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtEnde.Image = ((System.Drawing.Image)(resources.GetObject("BtEnde.Image")));
            this.BtEnde.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtEnde.Location = new System.Drawing.Point(563, 402);
            this.BtEnde.Name = "BtEnde";
            this.BtEnde.Size = new System.Drawing.Size(166, 33);
            this.BtEnde.TabIndex = 10;
            this.BtEnde.Text = "Beenden";
            this.BtEnde.UseVisualStyleBackColor = true;
            this.BtEnde.Click += new System.EventHandler(this.BtEnde_Click);
            // 
            // TbPdfName
            // 
            this.TbPdfName.Location = new System.Drawing.Point(314, 14);
            this.TbPdfName.Name = "TbPdfName";
            this.TbPdfName.Size = new System.Drawing.Size(272, 20);
            this.TbPdfName.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(182, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Name für PDF-Druck:";
            // 
            // ButtonOk
            // 
            this.ButtonOk.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOk.Image")));
            this.ButtonOk.Location = new System.Drawing.Point(132, 106);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(47, 48);
            this.ButtonOk.TabIndex = 1;
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Visible = false;
            // 
            // BtPlausi
            // 
            this.BtPlausi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtPlausi.ForeColor = System.Drawing.Color.Blue;
            this.BtPlausi.Image = ((System.Drawing.Image)(resources.GetObject("BtPlausi.Image")));
            this.BtPlausi.Location = new System.Drawing.Point(31, 17);
            this.BtPlausi.Name = "BtPlausi";
            this.BtPlausi.Size = new System.Drawing.Size(131, 102);
            this.BtPlausi.TabIndex = 0;
            this.BtPlausi.Text = "1. Plausibilität";
            this.BtPlausi.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtPlausi.UseVisualStyleBackColor = true;
            this.BtPlausi.Click += new System.EventHandler(this.BtPlausi_Click);
            // 
            // TbPlausiErgebnis
            // 
            this.TbPlausiErgebnis.Location = new System.Drawing.Point(185, 40);
            this.TbPlausiErgebnis.Multiline = true;
            this.TbPlausiErgebnis.Name = "TbPlausiErgebnis";
            this.TbPlausiErgebnis.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TbPlausiErgebnis.Size = new System.Drawing.Size(544, 346);
            this.TbPlausiErgebnis.TabIndex = 0;
            // 
            // LbStatus
            // 
            this.LbStatus.AutoSize = true;
            this.LbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbStatus.ForeColor = System.Drawing.Color.Blue;
            this.LbStatus.Location = new System.Drawing.Point(470, 20);
            this.LbStatus.Name = "LbStatus";
            this.LbStatus.Size = new System.Drawing.Size(156, 16);
            this.LbStatus.TabIndex = 4;
            this.LbStatus.Text = "Plausibilität auslösen";
            this.LbStatus.Visible = false;
            // 
            // LbVerarbeitung
            // 
            this.LbVerarbeitung.AutoSize = true;
            this.LbVerarbeitung.Location = new System.Drawing.Point(385, 22);
            this.LbVerarbeitung.Name = "LbVerarbeitung";
            this.LbVerarbeitung.Size = new System.Drawing.Size(70, 13);
            this.LbVerarbeitung.TabIndex = 5;
            this.LbVerarbeitung.Text = "Verarbeitung:";
            this.LbVerarbeitung.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(620, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 20);
            this.button1.TabIndex = 15;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmElster
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(829, 524);
            this.Controls.Add(this.LbVerarbeitung);
            this.Controls.Add(this.LbStatus);
            this.Controls.Add(this.PanelPlausi);
            this.Controls.Add(this.LbEricVersion);
            this.KeyPreview = true;
            this.Name = "FrmElster";
            this.ShowInTaskbar = false;
            this.Text = "ELSTER";
            this.Load += new System.EventHandler(this.FrmElster_Load);
            this.PanelPlausi.ResumeLayout(false);
            this.PanelPlausi.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
