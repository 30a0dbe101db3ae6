/*
 * Lets a user request ELSTAM data for one client, either as a monthly list (Dienst 5) or a gross
 * list (Dienst 6). MandNr and Dienst must be set before the form is shown, because Form_Load reads
 * both. Form_Load binds the client combo, reads permissions and calls OpenCls, which checks the
 * firm record and any open transfers. BtPlausi runs the ELSTAM worker in check mode, and only its
 * success enables BtVersenden. BtVersenden picks a printer, runs the real transfer, stamps the
 * date for monthly lists and prints the returned pages through a preview. The mblnAktion flag
 * keeps combo events from switching clients while the form is still loading.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Lohn
{
    public partial class ElstamAnforderungen : System.Windows.Forms.Form
    {

        #region Windows-Form-Designer generated code

        public ElstamAnforderungen()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            // All events are wired here rather than in the designer, so this must run after
            // InitializeComponent has created the controls and before the form is shown, or
            // Form_Load would never be attached.
            this.PropertySet();
            // Scaling runs before the saved window position is restored in Form_Load, so the
            // restored size applies to controls that are already scaled.
            this.FormSkalieren();
            // Loading the printer settings here fills toolStripPrinterName before the window first
            // appears.
            GetPrinterSettings();
            // Every page of a print job goes through PrintDocument1_PrintPage, which reads the
            // page counters that Drucken and BtVersenden_Click reset before each job.
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument1_PrintPage);
        }

        #endregion

        /// <summary>
        /// The single ELSTAM worker for this form. Form_Load subscribes to its status and progress
        /// events, and ElsterDatenabholung reconfigures it before each run.
        /// </summary>
        private Layer.ClsElstam mclsElstam = new Layer.ClsElstam();

        private Layer.DataSimple clsPrimary = new Layer.DataSimple();
        /// <summary>
        /// Holds the LoFirmenAllgemein row opened by OpenCls. It must stay open until
        /// BtVersenden_Click writes the monthly-list date back into row 0 and updates it.
        /// </summary>
        private Layer.DataSimple clsFirmen = new Layer.DataSimple();
        private Layer.DataSimple clsElstamId = new Layer.DataSimple();

        /// <summary>
        /// Stays false until Form_Load has finished, so selection changes raised while the combo is
        /// bound and preselected do not trigger MandantChangeEreignis.
        /// </summary>
        private bool mblnAktion;
        /// <summary>
        /// Set by ShowPrintDialog when the user cancels the printer dialog. BtVersenden_Click
        /// checks it and stops before any transfer.
        /// </summary>
        private bool mblnDruckAbgebrochen;

        /// <summary>
        /// A value of 0 means no client was passed in. Form_Load then takes the client from the
        /// combo and leaves the combo enabled.
        /// </summary>
        private int mintMandNr;
        private int mintDienst;
        /// <summary>
        /// mintCount counts the pages printed in the current job and mintAnzSeiten is the number of
        /// pages to print. PrintPage compares the two to set HasMorePages.
        /// </summary>
        private int mintCount;
        private int mintAnzSeiten;
        /// <summary>
        /// One-based page range taken from the preview dialog in Drucken.
        /// </summary>
        private int fromPage;
        private int bisPage;

        /// <summary>
        /// Filled from the worker's hint text after a failed run.
        /// </summary>
        private string mstrElstamHinweis = "";

        // Druckmodul
        private PrintDialog printDialog1 = new PrintDialog();
        private System.Drawing.Printing.PrintDocument printDocument1 = new PrintDocument();
        /// <summary>
        /// Serialized to and from the ini section DruckSettings under the key in mstrSettingName.
        /// It is read in the constructor and written on close.
        /// </summary>
        private ReportProgram.DruckSettings drSetting = new ReportProgram.DruckSettings();
        private ReportProgram.PrintElement oText = new ReportProgram.PrintElement();
        /// <summary>
        /// Page collection that the worker fills during a run (see DrCollectionSet).
        /// PrintDocument1_PrintPage prints it one page at a time by index.
        /// </summary>
        private ReportProgram.DruckCollection drCol = new ReportProgram.DruckCollection();
        private string mstrSettingName = "DruckElstamAnf";

        private string mstrMandantenName = "";

        /// <summary>
        /// Zero-based index of the next drCol page to print. The start value is overwritten before
        /// every print job.
        /// </summary>
        private int pageColIndex = 1;
        /// <summary>
        /// True while the preview renders pages. Drucken sets it to false after the preview closes,
        /// so the later real print takes the range branch.
        /// </summary>
        private bool vorschau = true;
        private float fontSize = 10;
        private string fontName = "Arial";
        /// <summary>
        /// Printable-area measures in centimetres. ShowPrintDialog sets them, and
        /// ElsterDatenabholung hands them to the worker. They stay 0 until a printer has been
        /// chosen.
        /// </summary>
        private float pageLeft;
        private float pageTop;
        private float pageWidth;
        private float pageHeight;
        private float mdblRechterRand;
        private bool landScape;

        /// <summary>
        /// setzt die Mandantennummer
        /// </summary>
        public int MandNr
        {
            // Write-only. A nonzero value set before showing the form locks the client combo in
            // Form_Load.
            set
            {
                mintMandNr = value;
            }
        }

        /// <summary>
        /// setzt den Dienst (5 = Monatsliste, 6 = Bruttoliste)
        /// </summary>
        public int Dienst
        {
            // Values other than 5 or 6 get the gross-list titles in Form_Load, skip the checks in
            // OpenCls and leave the request type unset in ElsterDatenabholung.
            set
            {
                mintDienst = value;
            }
        }

        #region  Ereignisproceduren

        /// <summary>
        /// löst das Ereignis DecribeStatus aus. Abfragebereitschaft besteht im Hauptformular.
        /// </summary>
        /// <param name="objSender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void Elstam_DescribeStatus(object objSender, System.EventArgs e)
        {
            // Reads the worker's status field at the moment the event is raised, so each event
            // appends the text current at that time to the event log list.
            this.ListBox1.Items.Add(mclsElstam.mstrDescribeStatus);
        }


        /// <summary>
        /// löst ein Ereignis aus, für die Hinterlegung des Verarbeitungsstatus.
        /// </summary>
        /// <param name="objSender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void Elstam_DescribeProgress(object objSender, System.EventArgs e)
        {
            // Progress text goes to LbVerarbStatus through the shared helper, which is also called
            // with true here.
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(this.LbVerarbStatus, true, mclsElstam.mstrDescribeProgress);
        }

        /// <summary>
        /// belegt die Druckpositionen mit entsprechenden Werten. Diese werden abhängig von der Druckansicht ausgewertet.
        /// Die Werte beziehen sich auf Hochformat.
        /// </summary>
        /// <remarks></remarks>
        private void DruckPositionenBelegen()
        {

        }


        /// <summary>
        /// Skaliert Einzelwerte für den Druck.
        /// </summary>
        /// <remarks></remarks>
        private void SkaliereDruckPositionen()
        {
            if (landScape == true)
            {
            }
        }

        #endregion

        #region  Programmereignisse

        /// <summary>
        /// löst ein Ereignis beim verlassen aus, das die Felder in den Properties gesetzt werden
        /// </summary>
        /// <remarks>sehr gut geeignet Events zu setzen bzw. zu bestimmen bevor man mit dem Formular
        /// arbeitet - Nur bei Felder, welche noch für das Hauptformular notwendig sind. </remarks>
        private void PropertySet()
        {

            // The KeyDown handler attached here is empty. Selection and text changes both end in
            // MandantChangeEreignis.
            ToolStripComboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(ToolStripComboBox1_KeyDown);
            ToolStripComboBox1.SelectedIndexChanged += new System.EventHandler(ToolStripComboBox1_SelectedIndexChanged);
            ToolStripComboBox1.TextChanged += new System.EventHandler(ToolStripComboBox1_TextChanged);

            this.TStripScreenShot.Click += new System.EventHandler(this.TStripScreenShot_Click);
            this.TStripDrucken.Click += new System.EventHandler(this.TStripDrucken_Click_1);
            this.TStripExcelExp.Click += new System.EventHandler(this.TStripExcelExp_Click);

            // Load, Paint, Resize and FormClosing drive the setup, gradient, redraw and settings
            // save described on their handlers.
            this.Load += new System.EventHandler(Form_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(Form_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form_FormClosing);
            this.Resize += new System.EventHandler(Form_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.BtPlausi.Click += new System.EventHandler(this.BtPlausi_Click);
            this.BtVersenden.Click += new System.EventHandler(this.BtVersenden_Click);

        }


        /// <summary>
        /// holt die Mandanten von der DB ab.- Setzt die Key (mandnr(int) und mandname(string))
        /// </summary>
        /// <remarks>LoMandanten</remarks>
        private void BindeToolStripComboBox()
        {
            // Assigning DataSource may raise SelectedIndexChanged. This is harmless during
            // Form_Load because mblnAktion is still false then.
            ToolStripComboBox1.ComboBox.DataSource = Layer.csMandanten.DtMandanten();
            ToolStripComboBox1.ComboBox.DisplayMember = "cbListField";
            ToolStripComboBox1.ComboBox.ValueMember = "MandNr";
            // DropDownList disables free text entry. This also means
            // ToolStripComboBox1_TextChanged never forwards to MandantChangeEreignis after
            // binding.
            ToolStripComboBox1.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            if (ToolStripComboBox1.ComboBox.Items.Count > 0)
            {
                try
                {
                    // Preselects the globally active client. If setting the value throws, the
                    // first entry is selected instead.
                    ToolStripComboBox1.ComboBox.SelectedValue = OwnFunctions.GlobalParam.MandNr;
                }
                catch
                {
                    ToolStripComboBox1.ComboBox.SelectedIndex = 0;
                }
            }
        }


        private void ToolStripButton1_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                OwnFunctions.ControlDrucken.PrintControl(this, new PrinterSettings());
            }

        }


        /// <summary>
        /// setzt die eingeloggten Berechtigungen für das Programm
        /// </summary>
        /// <remarks></remarks>
        private void LeseBerechtigungen()
        {
            int intAdminRecht = 0;
            Layer.BenutzerVerw objcls = new Layer.BenutzerVerw();
            // The right is queried with the global certificate, the current client, the fixed code
            // "L.10" and the product name.
            intAdminRecht = objcls.ModAdminRecht(OwnFunctions.GlobalParam.glngzertifikat, mintMandNr, "L.10", OwnFunctions.GlobalParam.CodeProduktName);

            // Only a return value of exactly 15 enables the check button. Since BtVersenden is
            // enabled only after a successful check, sending also depends on this value.
            if (intAdminRecht == 15)
            {
                // Wenn Adminrechte vorhanden sind, dürfen die folgenden Felder bearbeitet werden.
                BtPlausi.Enabled = true;
            }
            else
            {
                BtPlausi.Enabled = false;
            }

        }
        /// <summary>
        /// Mandantenwechsel in der Toolbox löst diesen Ereignisteil aus. SetMend... etc.
        /// </summary>
        /// <remarks></remarks>
        private void MandantChangeEreignis()
        {
            if (mblnAktion == true)
            {
                if (ToolStripComboBox1.ComboBox.Items.Count > 0)
                {
                    // The global client number is updated too, so code that reads
                    // GlobalParam.MandNr afterwards sees the new client.
                    mintMandNr = System.Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
                    OwnFunctions.GlobalParam.MandNr = mintMandNr;
                    // Permissions are read before OpenCls, so OpenCls can still disable the check
                    // button when the first registration is missing.
                    this.LeseBerechtigungen();
                    this.OpenCls();
                }
                else
                {
                    MessageBox.Show("Keine Mandanten im Programm hinterlegt. Bitte diese erst erfassen!");
                }
            }
        }

        /// <summary>
        /// Reaktion auf Tastatureingabe
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>


        private void Form_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // KeyPreview is set in the designer, so Escape reaches the form even when a child
            // control has focus. Closing runs Form_FormClosing and saves the settings.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Close();
            }

            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F1)
            {
                // Hilfedatei öffnen
                CommonForms.OpenHandbuch w = new CommonForms.OpenHandbuch();

                // Each of the two services passes its own fixed identifier to the help form. For
                // any other Dienst value the identifier is left unset.
                if (mintDienst == 5)
                {
                    w.UnId = "{1A26F1AB-E872-4B50-9194-8748824F1A5A}";
                }
                else if (mintDienst == 6)
                {
                    w.UnId = "{B08C4A05-F9AE-482B-893A-3D00AF7C66B9}";
                }

                w.ShowDialog();

                return;
            }
        }


        private void Form_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A client passed in from outside cannot be changed on this form.
            if (mintMandNr != 0)
            {
                ToolStripComboBox1.ComboBox.Enabled = false;
            }

            // In test mode ChkTest is checked and visible. Otherwise it is unchecked and hidden,
            // so ElsterDatenabholung always sets the worker's Test flag to false.
            if (OwnFunctions.GlobalParam.DeuvTest == true)
            {
                MessageBox.Show("Du arbeitest mit der Testversion");
                ChkTest.Checked = true;
            }
            else
            {
                ChkTest.Checked = false;
                ChkTest.Visible = false;
            }

            // Title and heading depend only on whether Dienst is 5. Every other value gets the
            // gross-list texts.
            if (mintDienst == 5)
            {
                this.Text = "ELSTAM: Anforderung Monatsliste";
                LbAuswahl.Text = "Anforderung Monatsliste";

            }
            else
            {
                this.Text = "ELSTAM: Anforderung Bruttoliste";
                LbAuswahl.Text = "Anforderung Bruttoliste";
            }


            OwnFunctions.ColorInForm.SetFormFarben(this);
            toolStrip1.CausesValidation = true;

            // Restores the saved window position and size. Form_FormClosing stores them again.
            OwnFunctions.IniFiles.FensterGetSetting(this);

            // Events des MeldungsCollection-Objektes zuordnen.
            mclsElstam.DescribeStatus += Elstam_DescribeStatus;
            mclsElstam.DescribeProgress += Elstam_DescribeProgress;

            // When no client was passed in, the combo's selected value is used. With an empty list
            // SelectedValue is null, and Convert.ToInt32 turns that into 0.
            this.BindeToolStripComboBox();
            if (mintMandNr != 0)
            {
                ToolStripComboBox1.ComboBox.SelectedValue = mintMandNr;
            }
            else
            {
                mintMandNr = System.Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
            }
            this.LeseBerechtigungen();


            // OpenCls runs once here, before mblnAktion is set, and again after every client
            // change.
            this.OpenCls();


            ToolStripComboBox1.Focus();
            // Set last, so that the selection changes caused by binding and preselecting above do
            // not open the client a second time.
            mblnAktion = true;

        }

        /// <summary>
        /// Öffnet die Datensätze in den entsprechenden Klassen
        /// </summary>
        /// <remarks></remarks>
        private void OpenCls()
        {
            // The client name is later used to build the PDF clipboard text in Drucken.
            mstrMandantenName = Layer.ClsAllgLohnFunktionen.ModMandantName(mintMandNr, true);

            // Disabled every time a client is opened, so switching clients always requires a new
            // successful check before sending.
            BtVersenden.Enabled = false;


            string strSql = "SELECT Sperre,MandNr,ElstamErstAnmeldung,MonatAbgerechnet,AbrechnungsJahr,ElstamMonatsliste ";
            strSql += " FROM LoFirmenAllgemein WHERE MandNr=" + mintMandNr;

            clsFirmen.Open(strSql, "", false, false, "");

            // sind Erstanmeldung bzw. Monatsabrechnung noch nicht ausgelöst, kann auch keine Datenabholung ausgelöst werde.
            if (clsFirmen.DataRecordCount() > 0)
            {
                switch (mintDienst)
                {
                    case 5:
                    case 6:
                        // An empty first-registration date blocks the check button. For monthly
                        // lists, a stored fetch date is converted with CTOD and shown in LbInfo.
                        // If no firm row exists, none of these checks run.
                        if (clsFirmen.GetDataFieldValue("ElstamErstAnmeldung", 0) == "")
                        {
                            MessageBox.Show("Achtung: Erstanmeldung wurde für diesen Mandanten noch nicht ausgelöst. Dies muss zuvor geschehen.",
                                     "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            BtPlausi.Enabled = false;
                        }
                        else if (mintDienst == 5 && clsFirmen.GetDataFieldValue("ElstamMonatsliste", 0) != "")
                        {
                            LbInfo.Text = "Monatsliste (zuletzt abgerufen: " +
                                        OwnFunctions.ClsFunktionen.CTOD(clsFirmen.GetDataFieldValue("ElstamMonatsliste", 0)) + ")";
                            LbInfo.Visible = true;
                        }
                        break;
                    default:
                        break;
                }
            }

            // When older unprocessed transfers exist, the user may open the data-fetch form for
            // the same client modally before continuing.
            if (GetOffeneElstamMeldungen() == true)
            {
                if (MessageBox.Show("Soll nun die Datenabholung aufgerufen werden?", "Datenabhoung", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    ElstamDatenabholung frm = new ElstamDatenabholung();
                    frm.MandNr = mintMandNr;
                    frm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Aufbau des Formulares - Schriftfarben und Proportionen werden gesetzt mittels Diverser Klassen
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Form_Paint(System.Object eventSender, System.Windows.Forms.PaintEventArgs eventArgs)
        {
            // The gradient covers the whole form from BackColor at the top to white at the bottom.
            // Form_Resize invalidates the form, so it is redrawn at the new size.
            if (OwnFunctions.GlobalParam.FarbVerlauf == true)
            {
                Graphics g = eventArgs.Graphics;
                RectangleF b = new System.Drawing.Rectangle(0, 0, Width, Height);
                System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(b, this.BackColor, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                g.FillRectangle(lgb, b);
            }

        }

        /// <summary>
        /// Schließen des Formulares mit sichern der Einstellungen
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>


        private void Form_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            // Window and printer settings are saved on every close. Cancel is set to false, so
            // closing is never blocked here.
            OwnFunctions.IniFiles.FensterSaveSetting(this);
            WritePrinterSettings();

            eventArgs.Cancel = false;
        }

        private void Form_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Invalidate();
        }

        private void ToolStripComboBox1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            //Selektieren des Mandanten, wenn die Texteingabe sich verändert
            if (ToolStripComboBox1.ComboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                this.MandantChangeEreignis();
            }
        }

        private void ToolStripComboBox1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (mblnAktion == true)
            {
                this.MandantChangeEreignis();
            }
        }

        private void ToolStripComboBox1_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Überprüft die Felder auf Validität
        /// </summary>
        /// <returns>immer true</returns>
        private bool Validation()
        {
            return true;
        }

        #endregion

        #region  psDrucken

        private void PrintDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // During the preview each requested page is printed directly from pageColIndex.
            if (vorschau == true)
            {
                drCol.PagePrint(pageColIndex, e);
            }
            else
            {
                if (pageColIndex >= (fromPage - 1) & pageColIndex <= (bisPage - 1))
                {
                    drCol.PagePrint(pageColIndex, e);
                }
                else
                {
                    drCol.PagePrint(pageColIndex, e);
                }
            }
            // Both counters advance once per page. mintCount counts pages within the job and
            // pageColIndex points into drCol.
            mintCount += 1;
            pageColIndex += 1;

            // Example: a job of 3 pages sets HasMorePages after pages one and two. After the third
            // page mintCount equals 3 and the job ends.
            if (mintCount < mintAnzSeiten)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        private void GetPrinterSettings()
        {
            string strDaten = "";
            // The current serialization of drSetting serves as the default when the ini has no
            // entry, and the string read back is parsed into drSetting.
            strDaten = OwnFunctions.IniFiles.GetSetting("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
            drSetting.GetDruckSettings(strDaten, "");

            fontSize = drSetting.FontSize;
            fontName = drSetting.FontName;


            // The toolbar label shows the printer name and, on a second line, the orientation.
            if (drSetting.LandScape == true)
            {
                toolStripPrinterName.Text = drSetting.PrinterName + OwnFunctions.ClsFunktionen.VbCrLf() + "Querformat";
            }
            else
            {
                toolStripPrinterName.Text = drSetting.PrinterName + OwnFunctions.ClsFunktionen.VbCrLf() + "Hochformat";
            }
        }


        /// <summary>
        /// schreibt die Druckeinstellungen in die Win.ini
        /// </summary>
        /// <remarks></remarks>
        private void WritePrinterSettings()
        {
            OwnFunctions.IniFiles.Write("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
        }



        /// <summary>
        /// zeigt den Druckerdialog und übernimmt Drucker und Seitenmaße
        /// </summary>
        /// <remarks></remarks>
        private void ShowPrintDialog()
        {
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Druckerauswahl");
            // When a printer name is stored, the dialog opens preselected with the saved values.
            if (!string.IsNullOrEmpty(drSetting.PrinterName))
            {
                drSetting.SetPrinterDialogDefaultValue(printDialog1);
            }


            // On cancel the method returns before the document settings or page measures change,
            // and BtVersenden_Click stops on the flag.
            mblnDruckAbgebrochen = printDialog1.ShowDialog() == DialogResult.Cancel;
            if (mblnDruckAbgebrochen)
            {
                MessageBox.Show("Sie haben die Routine für die Druckervoreinstellung abgebrochen" + OwnFunctions.ClsFunktionen.VbCrLf() + "So kann kein Druck erfolgen. Die Kennzeichnung wird zurückgenommen", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                // The chosen printer values are copied back into drSetting, so
                // WritePrinterSettings stores them on close.
                drSetting.GetPrinterDialogDefaultValue(printDialog1);
            }

            // Orientation comes from drSetting, so it must be read after the dialog values have
            // been copied back.
            this.printDocument1.PrinterSettings = printDialog1.PrinterSettings;
            landScape = drSetting.LandScape;

            RectangleF ra = this.printDocument1.DefaultPageSettings.PrintableArea;
            // If the printable area is empty, the paper size is used as its size instead.
            if (ra.IsEmpty) ra.Size = new SizeF(this.printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, this.printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
            // Each measure is converted to centimetres by ConvPixelInCm after a round trip through
            // its text form.
            pageLeft = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(ra.Left.ToString()));
            pageTop = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(ra.Top.ToString()));
            // In landscape the width and height of the printable area are swapped, so pageWidth
            // and pageHeight match the orientation chosen in drSetting.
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
        /// zeigt die Druckvorschau und druckt anschließend die ausgewählten Seiten
        /// </summary>
        /// <remarks></remarks>
        private void Drucken()
        {
            // The preview receives drCol's element and page collections plus printDocument1, and
            // it opens maximized.
            ReportProgram.DruckVorschau frm = new ReportProgram.DruckVorschau();

            frm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            frm.ColDruck(drCol.Col());
            frm.PageColDruck(drCol.PageCol());
            frm.PrintDoc(printDocument1);

            frm.ShowDialog();
            // Set after the preview, so the real print that follows takes the range branch in
            // PrintDocument1_PrintPage.
            vorschau = false;

            if (frm.Drucken == true)
            {
                // For a PDF printer, the text from ModGetPdfClipBordtext is put on the clipboard
                // and also used as the document name.
                if (OwnFunctions.ClsFunktionen.PdfDruckSelected(this.printDocument1.PrinterSettings.PrinterName) == true)
                {
                    System.Windows.Forms.Clipboard.Clear();

                    string clip = "";
                    clip = OwnFunctions.ClsFunktionen.ModGetPdfClipBordtext("ElstamDatenabholung", mstrMandantenName);

                    System.Windows.Forms.Clipboard.SetText(clip);

                    this.printDocument1.DocumentName = clip;
                }
                else
                {
                    this.printDocument1.DocumentName = "Elstam";
                }

                // Printing happens only when the preview returns a start page above 0. Example:
                // pages 2 to 4 give pageColIndex 1 and mintAnzSeiten 3, so drCol pages 1, 2 and 3
                // are printed.
                if (frm.FromPage > 0)
                {
                    fromPage = frm.FromPage;
                    bisPage = frm.BisPage;
                    this.pageColIndex = fromPage-1;

                    mintCount = 0;
                    mintAnzSeiten = bisPage - fromPage + 1;
                    printDocument1.Print();
                }
            }
        }


        /// <summary>
        /// ruft das Drucken auf.
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void TStripDrucken_Click_1(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The progress bar is reset to 0 after the print has finished.
            Drucken();

            //progressbar wieder zurücksetzen
            progressBar1.Value = 0;

        }

        private void TStripExcelExp_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }


        /// <summary>
        /// druckt den Inhalt des Formulars als Bild aus (extra Druckmodul)
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void TStripScreenShot_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // After confirmation the form itself is printed as an image, using new default
            // PrinterSettings.
            if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                OwnFunctions.ControlDrucken.PrintControl(this, new PrinterSettings());
            }
        }


        #endregion

        #region Programmbedingte Formateinstellungen

        /// <summary>
        /// setzt die Skalierung abhängig von den Einstellungen im Programm bzw. der Bildschirmauflösung
        /// </summary>
        /// <remarks></remarks>
        private void FormSkalieren()
        {
            // With a positive scale, panel1 is anchored only top-left while the controls are
            // resized, so the resize does not also stretch it by its anchors. Full anchoring is
            // restored afterwards.
            if (OwnFunctions.GlobalParam.ScaleAuswertungen > 0)
            {
                panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
                PanelFortschriftt.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
                OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, true);
            }
            else
            {
                // With a scale of 0 or less the helper is still called, but with false as its last
                // argument.
                OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, false);
            }

            if (OwnFunctions.GlobalParam.ScaleAuswertungen > 0)
            {
                panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
                PanelFortschriftt.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            }

        }


        #endregion

        #region Elster-Übermittlung

        /// <summary>
        /// ruft den Versand für Datenabholung auf.
        /// </summary>
        /// <remarks></remarks>
        private bool ElsterDatenabholung(bool blnPlausi)
        {
            string strFehler = "";

            // drCol is cleared before every run, and the worker fills it using the current page
            // measures.
            drCol.Init();
            mclsElstam.DrCollectionSet(drCol, pageHeight, pageWidth);

            // Databases are initialized and the test flag is set before the client databases. Then
            // the run parameters are set, and only then is Elstam called.
            mclsElstam.InitDatenbankenAbholung();
            mclsElstam.Test = ChkTest.Checked;
            mclsElstam.InitDatenbanken(mintMandNr);
            mclsElstam.verfahren = "ElsterDatenabholung";
            mclsElstam.Datenart = "ElsterLohn2Daten";
            // true comes from BtPlausi_Click for a check-only run, false from BtVersenden_Click
            // for the real transfer.
            mclsElstam.Plausi = blnPlausi;
            mclsElstam.MockSystem = false;
            // For any other Dienst value, the request type and the worker's Dienst keep whatever
            // they held before.
            switch (mintDienst)
            {
                case 5:
                    mclsElstam.ElsterDatenAbholungsArt = "Monatsliste";
                    mclsElstam.Dienst = 5;
                    break;
                case 6:
                    mclsElstam.ElsterDatenAbholungsArt = "Bruttoliste";
                    mclsElstam.Dienst = 5;
                    break;
                default:
                    break;
            }

            // Elstam reports success as a bool. On failure the error text returned through
            // strFehler goes into the event log and the worker's hint text is kept.
            if (mclsElstam.Elstam(ref strFehler) == true)
            {
                return true;
            }
            else
            {
                mstrElstamHinweis = mclsElstam.ElstamHinweis;
                this.ListBox1.Items.Add(strFehler);
                return false;
            }

        }

        private void BtPlausi_Click(object sender, EventArgs e)
        {
            // A successful check is the only place in this form where the send button is enabled.
            if (this.ElsterDatenabholung(true) == true)
            {
                BtVersenden.Enabled = true;
            }
        }

        private void BtVersenden_Click(object sender, EventArgs e)
        {
            // The log is cleared and the printer is chosen before the transfer, so a cancelled
            // dialog stops before anything is sent.
            ListBox1.Items.Clear();

            ShowPrintDialog();
            if (mblnDruckAbgebrochen)
                return;

            if (this.ElsterDatenabholung(false) == true)
            {
                switch (mintDienst)
                {
                    case 5:
                        // For monthly lists, today's date is written into the firm row and saved.
                        // OpenCls shows this date in LbInfo the next time it runs.
                        clsFirmen.SetDataViewFieldValue("ElstamMonatsListe", 0, OwnFunctions.ClsFunktionen.DtosToday(false));
                        clsFirmen.DataViewEndEdit(0);
                        clsFirmen.Update(false);
                        break;
                    default:
                        break;
                }

                OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig mit dem Versenden");
                MessageBox.Show("Fertig mit dem Versenden", "ELSTAM", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Rückmeldeformular drucken
                drCol.PageCollectionAdd();
                mintCount = 0;
                pageColIndex = 0;
                mintAnzSeiten = drCol.PageColCount();
                if (drCol.PageColCount() > 0)
                {
                    MessageBox.Show("Es folgt der Druck der ELSTAM-Rueckmeldung", "Drucken Elstam-Protokoll",
                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Drucken();
                }
                // The worker lists replies for other clients in ListBox1. The list is refreshed
                // and the user is told when any were found.
                if (mclsElstam.PostfachAntwortAndereMandanten(ListBox1) == true)
                {
                    ListBox1.Refresh();

                    MessageBox.Show("Es wurden auch Daten für andere Mandantenbereitgestellt. (siehe rechtes Übersichtsfenster)");
                }

            }
            else
            {
                MessageBox.Show("Es sind Fehler aufgetren - keine Daten erhalten", "ELSTAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }



        #endregion

        private void label2_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Prüft, ob noch Datenabholungen ausstehen.
        /// </summary>
        /// <returns></returns>
        private bool GetOffeneElstamMeldungen()
        {
            Layer.DataSimple cls = new Layer.DataSimple();

            // Selects unprocessed transfers of this client whose ErstelltDatenArt compares as text
            // lower than today's date string from DtosToday.
            string strSql = "SELECT TransferTicket FROM LoElstam WHERE MandNr = " + mintMandNr;
            strSql += " AND  Verarbeitet = " + DatenManager.GlobalParam.BoolFalse() + " and "
                    + " ErstelltDatenArt < '" + OwnFunctions.ClsFunktionen.DtosToday(false) + "'" ;


            cls.Open(strSql, "", false, false, "");

            // With at least one open row the user is warned and true is returned. The data object
            // is disposed on both paths.
            if (cls.DataRecordCount() > 0)
            {
                MessageBox.Show("Es sind noch Datenabholungen für den Mandanten offen." + OwnFunctions.ClsFunktionen.VbCrLf() +
                    "Es empfiehlt sich die Datenabholung zuvor auszulösen, " + OwnFunctions.ClsFunktionen.VbCrLf() +
                    "damit das Programm intern sauber die Rückmeldungen zuordnen kann.", "ELSTAM-Datenabhlung", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);               
                cls.Dispose();
                return true;
            }
            cls.Dispose();
            return false;
        }

    }
}
