/*
 * Sends ELStAM test requests to the ELSTER test system for the chosen client (Mandant) and
 * certificate, and prints the returned protocol. Form_Load binds the client list and hooks the
 * status events of the shared ClsElstam instance. Only after that does a client change reset the
 * buttons. BtPlausi runs the request as a plausibility check only, and only a successful check
 * enables BtVersenden. BtVersenden first asks for a printer, then sends the same request for real
 * and previews the pages that ClsElstam wrote into drCol. The paging fields (pageColIndex,
 * mintCount, mintAnzSeiten) are shared between Drucken and the PrintPage handler, so they must be
 * set before Print is called.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Lohn
{
    /// <summary>
    /// ELStAM-Testsystem (Befehl ELSTERMOCK): schickt eine der festen Testanfragen von ClsElstam
    /// (Test-IdNr und Anfrageart, ohne IdNr die Postfachanfrage der Änderungsliste) mit dem
    /// gewählten Testzertifikat zur Plausibilitätsprüfung oder zum Versand.
    /// </summary>
    public partial class ElstamMock : System.Windows.Forms.Form
    {
        public ElstamMock()
        {
            // The designer controls must exist before PropertySet hooks their events and before
            // FormSkalieren resizes them.
            InitializeComponent();
            this.PropertySet();
            this.FormSkalieren();
            // Loads the saved printer setup from the ini file so the toolbar shows the printer
            // name before any print dialog has been opened.
            GetPrinterSettings();
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument1_PrintPage);
        }

        /// <summary>
        /// One ClsElstam instance serves both the plausibility check and the real send, and its
        /// status events stay subscribed for the life of the form.
        /// </summary>
        private Layer.ClsElstam mclsElstam = new Layer.ClsElstam();

        /// <summary>
        /// Bleibt false bis zum Ende von Form_Load, damit das Binden der Mandanten keinen Wechsel
        /// auslöst.
        /// </summary>
        private bool mblnAktion;
        /// <summary>
        /// Set by ShowPrintDialog when the user cancels; BtVersenden_Click then stops before
        /// anything is sent.
        /// </summary>
        private bool mblnDruckAbgebrochen;
        private int mintMandNr;
        /// <summary>
        /// mintCount counts the pages printed in the current job, and mintAnzSeiten is the number
        /// to print; PrintPage stops the job when the two are equal.
        /// </summary>
        private int mintCount;
        private int mintAnzSeiten;
        private int fromPage;
        private int bisPage;

        // Druckmodul
        private PrintDialog printDialog1 = new PrintDialog();
        private System.Drawing.Printing.PrintDocument printDocument1 = new PrintDocument();
        private ReportProgram.DruckSettings drSetting = new ReportProgram.DruckSettings();
        private ReportProgram.DruckCollection drCol = new ReportProgram.DruckCollection();
        /// <summary>
        /// The key under the "DruckSettings" ini section where this form's printer setup is read
        /// and written.
        /// </summary>
        private string mstrSettingName = "DruckElstamAnf";
        private string mstrMandantenName = "";
        /// <summary>
        /// The index into drCol's page collection of the next page PrintPage renders; it moves
        /// forward by one for each page.
        /// </summary>
        private int pageColIndex = 1;
        private float pageWidth;
        private float pageHeight;
        private bool landScape;

        #region  Ereignisproceduren

        private void Elstam_DescribeStatus(object objSender, System.EventArgs e)
        {
            // ClsElstam puts the text into mstrDescribeStatus before it raises the event, so each
            // event appends exactly one line to the list.
            this.ListBox1.Items.Add(mclsElstam.mstrDescribeStatus);
        }

        private void Elstam_DescribeProgress(object objSender, System.EventArgs e)
        {
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(this.LbVerarbStatus, true, mclsElstam.mstrDescribeProgress);
        }

        #endregion

        #region  Programmereignisse

        private void PropertySet()
        {
            ToolStripComboBox1.SelectedIndexChanged += new System.EventHandler(ToolStripComboBox1_SelectedIndexChanged);
            this.TStripScreenShot.Click += new System.EventHandler(this.TStripScreenShot_Click);
            this.TStripDrucken.Click += new System.EventHandler(this.TStripDrucken_Click);

            this.Load += new System.EventHandler(Form_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(Form_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form_FormClosing);
            this.Resize += new System.EventHandler(Form_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.BtZertPfad.Click += new System.EventHandler(this.BtZertPfad_Click);
            this.BtPlausi.Click += new System.EventHandler(this.BtPlausi_Click);
            this.BtVersenden.Click += new System.EventHandler(this.BtVersenden_Click);
        }

        private void BindeToolStripComboBox()
        {
            // DataSource is assigned before DisplayMember and ValueMember. Binding can raise
            // SelectedIndexChanged, which the handler ignores because mblnAktion is still false at
            // this point.
            ToolStripComboBox1.ComboBox.DataSource = Layer.csMandanten.DtMandanten();
            ToolStripComboBox1.ComboBox.DisplayMember = "cbListField";
            ToolStripComboBox1.ComboBox.ValueMember = "MandNr";
            ToolStripComboBox1.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            if (ToolStripComboBox1.ComboBox.Items.Count > 0)
            {
                try
                {
                    // As the int of the MandNr column: Mono's ComboBox finds no row for the text "101".
                    ToolStripComboBox1.ComboBox.SelectedValue = OwnFunctions.GlobalParam.MandNr;
                }
                catch
                {
                    // If selecting the stored client throws, the first row is used instead. With
                    // an empty list nothing is selected, and Form_Load's Convert.ToInt32 then
                    // turns the null SelectedValue into 0.
                    ToolStripComboBox1.ComboBox.SelectedIndex = 0;
                }
            }
        }

        private void ToolStripComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (mblnAktion == true && ToolStripComboBox1.ComboBox.Items.Count > 0)
            {
                // The choice is also written to GlobalParam.MandNr, so the client change applies
                // beyond this form.
                mintMandNr = System.Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
                OwnFunctions.GlobalParam.MandNr = mintMandNr;
                this.OpenCls();
            }
        }

        private void Form_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Close();
            }
        }

        private void Form_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            OwnFunctions.ColorInForm.SetFormFarben(this);
            toolStrip1.CausesValidation = true;

            OwnFunctions.IniFiles.FensterGetSetting(this);

            // The handlers must be attached before the first send, or the first status and
            // progress messages would not be shown.
            mclsElstam.DescribeStatus += Elstam_DescribeStatus;
            mclsElstam.DescribeProgress += Elstam_DescribeProgress;

            // Starts with the first request type, which is the value ElstamMockSenden reads from
            // CbAnfrageArt.Text.
            CbAnfrageArt.SelectedIndex = 0;

            this.BindeToolStripComboBox();
            mintMandNr = System.Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
            this.OpenCls();

            ToolStripComboBox1.Focus();
            // Set last, so that a client change during loading does not run OpenCls a second time.
            mblnAktion = true;
        }

        /// <summary>
        /// Nach jedem Mandantenwechsel muss die Plausibilitätsprüfung neu laufen.
        /// </summary>
        private void OpenCls()
        {
            // The client name is used later in the PDF clipboard text that Drucken builds.
            mstrMandantenName = Layer.ClsAllgLohnFunktionen.ModMandantName(mintMandNr, true);
            BtPlausi.Enabled = true;
            // Disabling BtVersenden here means every client change needs a new successful
            // plausibility check before a real send.
            BtVersenden.Enabled = false;
        }

        private void Form_Paint(object sender, PaintEventArgs e)
        {
            if (OwnFunctions.GlobalParam.FarbVerlauf)
            {
                Graphics g = e.Graphics;
                // Covers the whole form with a vertical gradient from BackColor to white.
                // Form_Resize invalidates the form, so the gradient is redrawn at the new size.
                Rectangle MyRectangle = new Rectangle(0, 0, Width, Height);
                System.Drawing.Drawing2D.LinearGradientBrush MyBrush = new System.Drawing.Drawing2D.LinearGradientBrush(MyRectangle, BackColor, Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                g.FillRectangle(MyBrush, MyRectangle);
            }
        }

        private void Form_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            OwnFunctions.IniFiles.FensterSaveSetting(this);
            // Saves what ShowPrintDialog last copied into drSetting, so the next constructor run
            // shows the same printer.
            WritePrinterSettings();
            eventArgs.Cancel = false;
        }

        private void Form_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Invalidate();
        }

        private void BtZertPfad_Click(object sender, EventArgs e)
        {
            string strFilter = "Zertifikat-Dateien (*.pfx)|*.pfx|Alle Dateien (*.*)|*.*";
            TbZertPfad.Text = OwnFunctions.ClsFunktionen.GetFilePath(TbZertPfad.Text, strFilter);
        }

        #endregion

        #region Drucken

        private void PrintDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Draws the page at pageColIndex from drCol onto the printer page. For example, with
            // fromPage 2 and bisPage 4 from the preview, pageColIndex starts at 1 and
            // mintAnzSeiten is 3, so indexes 1, 2 and 3 are printed and HasMorePages is false
            // after the third.
            drCol.PagePrint(pageColIndex, e);

            mintCount += 1;
            pageColIndex += 1;
            e.HasMorePages = mintCount < mintAnzSeiten;
        }

        private void GetPrinterSettings()
        {
            // If there is no ini entry yet, the current drSetting serialized by SetDruckSettings
            // is used as the default, so GetDruckSettings always receives a string.
            string strDaten = OwnFunctions.IniFiles.GetSetting("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
            drSetting.GetDruckSettings(strDaten, "");

            if (drSetting.LandScape == true)
            {
                toolStripPrinterName.Text = drSetting.PrinterName + OwnFunctions.ClsFunktionen.VbCrLf() + "Querformat";
            }
            else
            {
                toolStripPrinterName.Text = drSetting.PrinterName + OwnFunctions.ClsFunktionen.VbCrLf() + "Hochformat";
            }
        }

        private void WritePrinterSettings()
        {
            OwnFunctions.IniFiles.Write("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
        }

        /// <summary>
        /// Drucker und Seitenmaße für das Protokoll, das ClsElstam beim Versand aufbaut.
        /// </summary>
        private void ShowPrintDialog()
        {
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Druckerauswahl");
            // The dialog is filled in from the saved settings only when a printer name is stored;
            // otherwise it opens with its own defaults.
            if (!string.IsNullOrEmpty(drSetting.PrinterName))
            {
                drSetting.SetPrinterDialogDefaultValue(printDialog1);
            }

            mblnDruckAbgebrochen = printDialog1.ShowDialog() == DialogResult.Cancel;
            if (mblnDruckAbgebrochen)
            {
                MessageBox.Show("Sie haben die Routine für die Druckervoreinstellung abgebrochen" + OwnFunctions.ClsFunktionen.VbCrLf() + "So kann kein Druck erfolgen. Die Kennzeichnung wird zurückgenommen", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Copies the user's choice back into drSetting so it can be saved on closing and
            // reused for the landscape flag.
            drSetting.GetPrinterDialogDefaultValue(printDialog1);

            this.printDocument1.PrinterSettings = printDialog1.PrinterSettings;
            landScape = drSetting.LandScape;

            RectangleF ra = this.printDocument1.DefaultPageSettings.PrintableArea;
            // Some printers report an empty printable area, so the paper size is used as the page
            // size instead.
            if (ra.IsEmpty) ra.Size = new SizeF(this.printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, this.printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
            // In landscape the printable area's width becomes the page height and its height
            // becomes the width. Both values are converted to centimetres for DrCollectionSet.
            if (landScape == true)
            {
                pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(ra.Width.ToString()));
                pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(ra.Height.ToString()));
            }
            else
            {
                pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(ra.Width.ToString()));
                pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(ra.Height.ToString()));
            }
        }

        /// <summary>
        /// Druckvorschau des Protokolls, danach Druck der gewählten Seiten.
        /// </summary>
        private void Drucken()
        {
            ReportProgram.DruckVorschau frm = new ReportProgram.DruckVorschau();

            frm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            frm.ColDruck(drCol.Col());
            frm.PageColDruck(drCol.PageCol());
            frm.PrintDoc(printDocument1);

            frm.ShowDialog();

            // Nothing is printed unless the user chose to print in the preview.
            if (frm.Drucken == true)
            {
                // For a PDF printer, the generated text is both put on the clipboard and used as
                // the document name.
                if (OwnFunctions.ClsFunktionen.PdfDruckSelected(this.printDocument1.PrinterSettings.PrinterName) == true)
                {
                    System.Windows.Forms.Clipboard.Clear();
                    string clip = OwnFunctions.ClsFunktionen.ModGetPdfClipBordtext("ElstamMock", mstrMandantenName);
                    System.Windows.Forms.Clipboard.SetText(clip);
                    this.printDocument1.DocumentName = clip;
                }
                else
                {
                    this.printDocument1.DocumentName = "Elstam";
                }

                // A FromPage of 0 or less means no page range was chosen, so the document is not
                // printed.
                if (frm.FromPage > 0)
                {
                    fromPage = frm.FromPage;
                    bisPage = frm.BisPage;
                    this.pageColIndex = fromPage - 1;
                    mintCount = 0;
                    // The number of pages to print, with both ends included. From 3 to 5, for
                    // example, gives 5 - 3 + 1 = 3 pages.
                    mintAnzSeiten = bisPage - fromPage + 1;
                    printDocument1.Print();
                }
            }
        }

        private void TStripDrucken_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Reprints whatever drCol holds from the last send, through the same preview.
            Drucken();
            progressBar1.Value = 0;
        }

        private void TStripScreenShot_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // A new PrinterSettings instance is passed, so the screenshot goes to the default
                // printer, not to the one chosen for the protocol.
                OwnFunctions.ControlDrucken.PrintControl(this, new PrinterSettings());
            }
        }

        #endregion

        private void FormSkalieren()
        {
            if (OwnFunctions.GlobalParam.ScaleAuswertungen > 0)
            {
                // panel1 is anchored only to the top and left while the controls are scaled, then
                // to all four sides again so that it follows later resizes of the form.
                panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
                OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, true);
                panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            }
            else
            {
                OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, false);
            }
        }

        #region Elster-Übermittlung

        /// <summary>
        /// Stellt ClsElstam auf das Testsystem ein und ruft Elstam() auf. Ohne Test-IdNr baut
        /// ClsElstam die Postfachanfrage der Änderungsliste, sonst die feste Anfrage zur IdNr
        /// in der gewählten Anfrageart.
        /// </summary>
        private bool ElstamMockSenden(bool blnPlausi)
        {
            string strFehler = "";

            // Empties the protocol collection before each run, so the pages of a plausibility
            // check do not mix with those of a send. The page size passed next is whatever
            // ShowPrintDialog last set, or 0 before the first send.
            drCol.Init();
            mclsElstam.DrCollectionSet(drCol, pageHeight, pageWidth);

            mclsElstam.MockSystem = true;
            mclsElstam.ZertPfadMock = TbZertPfad.Text.Trim();
            mclsElstam.MockRequest = CbMockRequest.Text.Trim();
            mclsElstam.MockAnfrageArt = CbAnfrageArt.Text;
            mclsElstam.MockOnr = TbOnr.Text.Trim();

            // With no test IdNr, this is a data fetch of the change list with Dienst 8. Otherwise
            // the request type chooses the Datenart and Dienst: UMMELDEN gives 2, ABMELDEN gives
            // 4, and any other text, ANMELDEN included, gives DUeAnmelden with 3.
            if (CbMockRequest.Text.Trim() == "")
            {
                mclsElstam.verfahren = "ElsterDatenabholung";
                mclsElstam.Datenart = "ElsterLohn2Daten";
                mclsElstam.ElsterDatenAbholungsArt = "AnmeldeBestaetigungsListe";
                mclsElstam.Dienst = 8;
            }
            else
            {
                mclsElstam.verfahren = "ElsterLohn2";
                switch (CbAnfrageArt.Text)
                {
                    case "UMMELDEN":
                        mclsElstam.Datenart = "DUeUmmelden";
                        mclsElstam.Dienst = 2;
                        break;
                    case "ABMELDEN":
                        mclsElstam.Datenart = "DUeAbmelden";
                        mclsElstam.Dienst = 4;
                        break;
                    default:
                        mclsElstam.Datenart = "DUeAnmelden";
                        mclsElstam.Dienst = 3;
                        break;
                }
            }
            // Test is set after Datenart, because it picks the test marker from it. Test together
            // with MockSystem makes InitDatenbanken use the test certificate and test firm.
            mclsElstam.Test = true;
            // With Plausi true the request is only checked; with false it is really sent.
            mclsElstam.Plausi = blnPlausi;
            mclsElstam.InitDatenbankenAbholung();
            // If the databases cannot be set up, the method returns false without adding a line to
            // the list.
            if (!mclsElstam.InitDatenbanken(mintMandNr))
            {
                return false;
            }

            if (mclsElstam.Elstam(ref strFehler) == true)
            {
                return true;
            }
            // Elstam returns its error text through the ref parameter, and that text is shown in
            // the list.
            this.ListBox1.Items.Add(strFehler);
            return false;
        }

        private void BtPlausi_Click(object sender, EventArgs e)
        {
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Überprüfung auf Plausibiliät");
            if (this.ElstamMockSenden(true) == true)
            {
                // Only a successful check enables sending, which OpenCls turns off again on the
                // next client change.
                BtVersenden.Enabled = true;
                MessageBox.Show("Die Plausibilitätsprüfung war erfolgreich" + OwnFunctions.ClsFunktionen.VbCrLf() + "Sie können nun den Versand auslösen", "Überprüfung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig mit der Überprüfung auf Plausibiliät");
        }

        private void BtVersenden_Click(object sender, EventArgs e)
        {
            ListBox1.Items.Clear();
            // The printer is chosen before the send, because the page size it sets is given to
            // ClsElstam in ElstamMockSenden.
            ShowPrintDialog();
            if (mblnDruckAbgebrochen)
                return;

            if (this.ElstamMockSenden(false) == true)
            {
                OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig mit dem Versenden");

                // Rückmeldeprotokoll drucken
                drCol.PageCollectionAdd();
                mintCount = 0;
                pageColIndex = 0;
                mintAnzSeiten = drCol.PageColCount();
                // The preview opens only if the send produced at least one protocol page.
                if (drCol.PageColCount() > 0)
                {
                    MessageBox.Show("Es folgt der Druck der ELSTAM-Rueckmeldung", "Drucken Elstam-Protokoll", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Drucken();
                }
            }
            else
            {
                MessageBox.Show("Es sind Fehler aufgetreten", "ELSTAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
    }
}
