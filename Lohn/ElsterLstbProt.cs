/*
 * Runs the protocol request for wage tax certificates that were already sent under a company's
 * transfer ticket, and prints either those certificates or the day's log file. Form_Load binds the
 * Mandant list, reads permissions and calls OpenCls, which loads three shared DataSimple sets:
 * clsPrimary (company row), clsPers (processing rows) and clsLst (certificates of the ticket).
 * Later methods read and write these sets by row index. BtAnforderung starts GetEricProtokoll,
 * which asks clsElstam for the protocol and, by its return code, deletes certificate rows, stamps
 * dates, clears the ticket and enables the print buttons. Both print buttons set mintDruckArt and
 * call Drucken, which fixes the page geometry, lets a builder fill drCol, shows the preview and
 * then pages through drCol in PrintDocument1_PrintPage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Text;
using Microsoft.Win32;

namespace Lohn
{
	/// <summary>
	/// Form for one Mandant at a time; changing the Mandant in the combo reloads all data through
	/// OpenCls.
	/// </summary>
	public class ElsterLstbProt : Form
	{
        /// <summary>
        /// Company settings from LoFirmenAllgemein for the current Mandant; every read and write
        /// uses row 0, including the TransferTicket that is cleared after processing.
        /// </summary>
        Layer.DataSimple clsPrimary = new Layer.DataSimple();
        /// <summary>
        /// Processing rows of LoPersVerarbDaten with Jahr = 0 and Monat = 0;
        /// SetzeDatumInVerarbeitungsDaten filters them by PersonalNr to stamp LstBeschDatum.
        /// </summary>
        Layer.DataSimple clsPers = new Layer.DataSimple();
        /// <summary>
        /// Certificate rows of LoLstBescheinigung that belong to the current transfer ticket,
        /// ordered by PersonalNr unless DruckenBescheinigungen sorts them again.
        /// </summary>
        Layer.DataSimple clsLst = new Layer.DataSimple();
        /// <summary>
        /// Renders one certificate into drCol; DruckenLstBescheinigung fills its properties before
        /// each render.
        /// </summary>
        Layer.ClsLstBescheinigung clsLstBesch = new Layer.ClsLstBescheinigung();

        /// <summary>
        /// Stays false until Form_Load has finished, so combo events raised while the list is bound
        /// or preselected do not start a Mandant change.
        /// </summary>
        private bool mblnAktion = false;
        /// <summary>
        /// 0 means no Mandant was preset through MandNr; Form_Load then takes the combo's selected
        /// value and leaves the combo enabled.
        /// </summary>
        private int mintMandNr = 0;

        /// <summary>
        /// Base font for body text; DruckenKopf replaces it for the header and puts it back at the
        /// end.
        /// </summary>
        private Font Fart;
		private Font F;
        /// <summary>
        /// Page count of drCol after a builder has finished; copied into mintAnzSeiten.
        /// </summary>
        private int anzahlSeiten = 0;
        /// <summary>
        /// Counts headers drawn, so it is the number printed after "Seite:" on each page.
        /// </summary>
        private int seitenNummer = 0;
        /// <summary>
        /// Pages already sent in the current print job; PrintPage stops when it reaches
        /// mintAnzSeiten.
        /// </summary>
        private int mintCount = 0;
        private int mintAnzSeiten = 0;
        /// <summary>
        /// 1-based page range picked in the preview; Drucken turns fromPage into the 0-based
        /// pageColIndex.
        /// </summary>
        private int fromPage = 0;
        private int bisPage = 0;
        /// <summary>
        /// Page geometry in centimetres, taken from the printable area in Drucken; builders and
        /// GenugPlatz position text against it.
        /// </summary>
        private float pageLeft = 0F;					
		private float pageTop = 0F;
		private float pageWidth = 0F;
		private float pageHeight = 0F;

        System.ComponentModel.IContainer components;
        /// <summary>
        /// Transport object for the Elster request; its DescribeStatus and DescribeProgress events
        /// are hooked up in Form_Load.
        /// </summary>
        Layer.ClsElstam clsElstam = new Layer.ClsElstam();

        private ToolStrip toolStrip1;
        private ToolStripComboBox ToolStripComboBox1;
        private ToolStripSeparator ToolStripSeparator1;
        private ToolStripButton TStripDrucken;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripLabel toolStripPrinterName;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton TStripScreenShot;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton TStripExcelExp;
        private Panel panel1;
        private Label LbTranfer;
        private Button BtAnforderung;
        private ListBox ListBox1;
        private Panel PanelFortschriftt;
        private Label LbVerarbStatus;
        private Label label4;
        private ProgressBar progressBar1;
        private Label LbAuswahl;
        private Label label3;
        private Label LbTestdaten;
        private Label label2;
        private Button BtFehlerProt;
        private Label label1;
        private Button BtLstBesch;
        private Label label6;
        private Label LbMessage;
        private PrintDialog printDialog1 = new PrintDialog();
        private System.Drawing.Printing.PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();
        /// <summary>
        /// Printer choice, orientation and font, stored under mstrSettingName in the settings file
        /// and written back on close.
        /// </summary>
        private ReportProgram.DruckSettings drSetting = new ReportProgram.DruckSettings();
        private ReportProgram.PrintElement oText = new ReportProgram.PrintElement();
        /// <summary>
        /// Collects text and line objects page by page; the preview and PrintPage both read from
        /// it.
        /// </summary>
        private ReportProgram.DruckCollection drCol = new ReportProgram.DruckCollection();
        private string mstrSettingName = "DruckLstbProt";
        private string mstrMandantenName = "";
        private string mstrAsciiDatei = "";
        /// <summary>
        /// 0-based index of the drCol page that the next PrintPage call prints.
        /// </summary>
        private int pageColIndex = 1;
        private bool landScape;
        private bool vorschau = true;
        private float fontSize = 10;
        private string fontName = "Arial";
        /// <summary>
        /// The values from here to mstrFiAmtNr are filled from the company row in OpenCls.
        /// </summary>
        private string mstrZertPin = "";
        private string mstrZertPfad = "";
        private string mstrTransferTicket = "";
        private string mstrTestMerker = "";
        private string mstrDatenLieferant = "";
        private string mstrStNrAG = "";
        private string mstrONR = "";
        private string mstrFiAmtNr = "";
        /// <summary>
        /// Right edge used for right-aligned header columns and passed to clsLstBesch; set to
        /// pageWidth in Drucken and Uebertragungsprotokoll.
        /// </summary>
        private float mdblRechterRand = 0;
        /// <summary>
        /// True only for the two TestMerker values checked in OpenCls; in test mode no dates are
        /// stamped, certificate printing stays off, and closing the form deletes the ticket's
        /// certificate rows.
        /// </summary>
        private bool mblnTest = false;
        /// <summary>
        /// Chooses the builder in Drucken: 1 prints certificates, 2 prints the log file, and any
        /// other value makes Drucken return before the preview.
        /// </summary>
        private int mintDruckArt = 0;
        /// <summary>
        /// Set in OpenCls from the year of the first certificate row and handed to clsElstam as
        /// LstbAnfrageArt.
        /// </summary>
        private string mstrLstbProtokollArt = "";

        /// <summary>
        /// Call order matters: PropertySet attaches handlers to controls that InitializeComponent
        /// creates, and FormSkalieren resizes those controls before GetPrinterSettings fills the
        /// printer label.
        /// </summary>
        public ElsterLstbProt()
		{
            InitializeComponent();
            PropertySet();
			FormSkalieren();
            GetPrinterSettings();
            // Every page that printDocument1.Print requests is served by PrintDocument1_PrintPage
            // from drCol.
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintDocument1_PrintPage);
		}
        
        /// <summary>
        /// Raised by clsElstam; the text is read from its mstrDescribeStatus field at the time of
        /// the event. It is shown in the status label and also appended to ListBox1, so the list
        /// keeps the whole history.
        /// </summary>
        private void Elstam_DescribeStatus(object objSender, EventArgs e)
        {
            string strMeldung = clsElstam.mstrDescribeStatus;
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, strMeldung);
            ListBox1.Items.Add(strMeldung);
        }

        /// <summary>
        /// Progress text only overwrites the status label and is not added to the list.
        /// </summary>
        private void Elstam_DescribeProgress(object objSender, EventArgs e)
        {
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, clsElstam.mstrDescribeProgress);
        }
        /// <summary>
        /// ReportDesigner Druckpositionen belegen.
        /// </summary>
        private void DruckPositionenBelegen()
        {
        }
        /// <summary>
        /// Element sind auf DIN A4 ausgelegt. Bei nur geänderter Orientierung wird ein skalieren der Druckpositionen benötigt.
        /// </summary>
        private void SkaliereDruckPositionen()
        {
            if (landScape)
            {
            }
        }
        /// <summary>
        /// Mandantennummer
        /// </summary>
        public int MandNr
        {
            // Write-only; it must be set before the form is shown, because Form_Load reads it and
            // a nonzero value locks the combo to that Mandant.
            set { mintMandNr = value;  }
        }

        #region Ereignisse
        /// <summary>
        /// Attaches the form and toolstrip handlers; calling it a second time would attach each
        /// handler twice.
        /// </summary>
        private void PropertySet()
        {
            ToolStripComboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(ToolStripComboBox1_KeyDown);
            ToolStripComboBox1.SelectedIndexChanged += new System.EventHandler(ToolStripComboBox1_SelectedIndexChanged);
            ToolStripComboBox1.TextChanged += new System.EventHandler(ToolStripComboBox1_TextChanged);
            TStripScreenShot.Click += new System.EventHandler(TStripScreenShot_Click);
            TStripDrucken.Click += new System.EventHandler(TStripDrucken_Click_1);
            TStripExcelExp.Click += new System.EventHandler(TStripExcelExp_Click);
            Load += new System.EventHandler(Form_Load);
            Paint += new System.Windows.Forms.PaintEventHandler(Form_Paint);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form_FormClosing);
            Resize += new System.EventHandler(Form_Resize);
            KeyDown += new System.Windows.Forms.KeyEventHandler(Form_KeyDown);

        }

        #endregion
        #region Form/Toolstrip-Ereignisse
        /// <summary>
        /// Bindet die Mandanten an das Comboboxfeld
        /// </summary>
        private void BindeToolStripComboBox()
        {
            // Assigning DataSource raises SelectedIndexChanged, which does nothing here because
            // mblnAktion is still false during Form_Load.
            ToolStripComboBox1.ComboBox.DataSource = Layer.csMandanten.DtMandanten();
            ToolStripComboBox1.ComboBox.DisplayMember = "cbListField";
            ToolStripComboBox1.ComboBox.ValueMember = "MandNr";
            // With DropDownList the TextChanged handler skips its call, so Mandant changes arrive
            // only through SelectedIndexChanged.
            ToolStripComboBox1.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            if (ToolStripComboBox1.ComboBox.Items.Count > 0)
            {
                try
                {
                    // Preselects the globally active Mandant; if the assignment throws, the first
                    // entry is selected instead.
                    ToolStripComboBox1.ComboBox.SelectedValue = OwnFunctions.GlobalParam.MandNr;
                }
                catch
                {
                    ToolStripComboBox1.ComboBox.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Formularbilschirmschirmdruckholen.
        /// </summary>
        private void ToolStripButton1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", 
                                    "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                OwnFunctions.ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
            }
        }
        /// <summary>
        /// Berechtigungen lesen und anwenden
        /// </summary>
        private void LeseBerechtigungen()
        {
            // ModAdminRecht returns an integer right for the user certificate, this Mandant and
            // the key "L.5.3.1". Only an exact value of 15 enables the print button; any other
            // value disables it.
            int intBerechtigung = new Layer.BenutzerVerw().ModAdminRecht(OwnFunctions.GlobalParam.glngzertifikat, mintMandNr, "L.5.3.1", OwnFunctions.GlobalParam.CodeProduktName);
            if (intBerechtigung == 15)
            {
                TStripDrucken.Enabled = true;
            }
            else
            {
                TStripDrucken.Enabled = false;
            }
            
        }
        /// <summary>
        /// Startet den Vorgang zum ändern des Mandaten.
        /// </summary>
        private void MandantChangeEreignis()
        {
            // Runs only after Form_Load has finished; the new Mandant is also written to the
            // global parameter before permissions and data are reloaded for it.
            if (mblnAktion)
            {
                if (ToolStripComboBox1.ComboBox.Items.Count > 0)
                {
                    mintMandNr = Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
                    OwnFunctions.GlobalParam.MandNr = mintMandNr;
                    LeseBerechtigungen();
                    OpenCls();
                }
                else
                {
                    MessageBox.Show("Keine Mandanten im Programm hinterlegt. Bitte diese erst erfassen!");
                }
            }
        }
        /// <summary>
        /// Tastaturereignisse
        /// </summary>
        private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Close raises FormClosing, so Escape also saves the window and printer settings and,
			// in test mode, deletes the ticket's certificate rows.
			if (e.KeyCode == Keys.Escape) 
			{
				Close();
			}
			if (e.KeyCode == Keys.F1) 
			{
				// F1 opens the manual page identified by the fixed UnId.
				CommonForms.OpenHandbuch oOpenHbdNew = new CommonForms.OpenHandbuch();
				oOpenHbdNew.UnId = "{F7E706F4-83FD-436A-B10C-29CB6320FBEB}";
				oOpenHbdNew.ShowDialog();				
			}
        }
        /// <summary>
        /// Formularereignisse
        /// </summary>
		private void Form_Load(object sender, System.EventArgs e)
		{
            // A preset Mandant locks the combo, so the user cannot switch away from it.
            if (mintMandNr != 0)
            {
                ToolStripComboBox1.ComboBox.Enabled = false;
            }
            OwnFunctions.ColorInForm.SetFormFarben(this);
            toolStrip1.CausesValidation = true;
            OwnFunctions.IniFiles.FensterGetSetting(this);
            // Subscribed here, once per load, so status messages from clsElstam reach the label
            // and the list.
            clsElstam.DescribeStatus += new System.EventHandler(Elstam_DescribeStatus);
            clsElstam.DescribeProgress += new System.EventHandler(Elstam_DescribeProgress);
            BindeToolStripComboBox();
            // With a preset Mandant the combo is set to it; otherwise the Mandant is taken from
            // whatever BindeToolStripComboBox selected.
            if (mintMandNr != 0)
            {
                ToolStripComboBox1.ComboBox.SelectedValue = mintMandNr;
            }
            else
            {
                mintMandNr = Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
            }
            LeseBerechtigungen();
            OpenCls();
            ToolStripComboBox1.Focus();
            // Set last, so only user changes after loading go through MandantChangeEreignis.
            mblnAktion = true;
        }
        /// <summary>
        /// Clsliste öffnen
        /// </summary>
        private void OpenCls()
        {
            // intI stays 0, so every company value below comes from the first row of clsPrimary.
            int intI = 0;
            string strFehler = "";
            // Loads the processing rows of all employees of the Mandant;
            // SetzeDatumInVerarbeitungsDaten later filters them by PersonalNr.
            clsPers.Open("SELECT MandNr, PersonalNr, Sperre, Jahr, Monat, LstBeschDatum  " +
                         "FROM LoPersVerarbDaten " +
                         "WHERE MandNr = " + mintMandNr + " AND Jahr = 0 AND Monat = 0", "", false, false, "");
            mstrMandantenName = Layer.ClsAllgLohnFunktionen.ModMandantName(mintMandNr, true);
            clsPrimary.Open("SELECT Sperre, MandNr,NamenSortierung,Name,Strasse,Ort,Finanzamt,SteuerNr,Bundesland,BundeslandFi,EMail,TransferTicket, PrivateKey, Certificate," +
                  "TestMerker, ZertArt,ZertPath,ZertPin " +
                  "FROM LoFirmenAllgemein " +
                  "WHERE MandNr=" + mintMandNr, "", false, false, "");
            mstrTransferTicket = clsPrimary.GetDataFieldValue("TransferTicket", intI);
            mstrTestMerker = clsPrimary.GetDataFieldValue("TestMerker", intI);
            // Only these two values set test mode here; GetEricProtokoll treats a wider set of
            // values as test for clsElstam.Test.
            if ((mstrTestMerker == "220000000") || (mstrTestMerker == "240000000"))
            {
                mblnTest = true;
            }
            else
            {
                mblnTest = false;
            }
            // A non-empty strFehler carries the validation error text. The user is warned, but
            // loading continues.
            mstrDatenLieferant = Layer.ClsAllgLohnFunktionen.ModDatenLieferant(mintMandNr, ref strFehler);
            if (strFehler != "")
            {
                MessageBox.Show("Achtung:" + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                    "Das Finanzamt verlangt ab 2008 die E-Mail-Adresse des Datenlieferanten." + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                    "Die Mail-Adresse muss zuvor angelegt werden." + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                    "Folgender Fehler wurde festgestellt:" + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                    strFehler, "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // The stored pin goes through ModZertPin before use; the raw column value is not kept.
            mstrZertPin = Layer.ClsAllgLohnFunktionen.ModZertPin(clsPrimary.GetDataFieldValue("ZertPin", intI));
            mstrZertPfad = clsPrimary.GetDataFieldValue("ZertPath", intI);
            mstrStNrAG = clsPrimary.GetDataFieldValue("SteuerNr", intI);
            // mstrFiAmtNr takes the first four characters of the Ordnungsnummer only when the
            // check succeeds. Otherwise it keeps its previous value. strFehler is reused here after
            // the data supplier check.
            if (OwnFunctions.CsElsterOrdnungsNr.OrdnungsNummerOk(clsPrimary.GetDataFieldValue("SteuerNr", intI),
                Layer.ClsAllgLohnFunktionen.ModFiAmtBundesLand(clsPrimary.GetDataFieldIntValue("Bundesland", intI),
                clsPrimary.GetDataFieldIntValue("BundeslandFi", intI)), ref mstrONR, ref strFehler) == true)
            {
                mstrFiAmtNr = OwnFunctions.ClsFunktionen.Left(mstrONR, 4, true);
            }
            // Without a ticket all three action buttons are disabled. With a ticket only the
            // request button is enabled; the print buttons are enabled later by GetEricProtokoll,
            // depending on the protocol result.
            LbTestdaten.Visible = false;
            if (mstrTransferTicket == "")
            {
                LbTranfer.Text = "Kein Transferticket vorhanden";
                BtAnforderung.Enabled = false;
                BtLstBesch.Enabled = false;
                BtFehlerProt.Enabled = false;
            }
            else
            {
                LbTranfer.Text = mstrTransferTicket;
                BtAnforderung.Enabled = true;
                BtLstBesch.Enabled = false;
                if ((mstrTestMerker == "220000000") || (mstrTestMerker == "240000000"))
                {
                    LbTestdaten.Visible = true;
                }
                BtFehlerProt.Enabled = false;
            }
            // SqlText doubles quotes so the ticket can be embedded as a SQL string literal; an
            // empty ticket selects rows whose ticket is the empty string.
            clsLst.Open("SELECT * FROM LoLstBescheinigung WHERE MandNr = " + mintMandNr + " AND TransferTicket = '" +
                SqlText(mstrTransferTicket) + "' ORDER BY PersonalNr ", "", false, false, "");
            // The year of the first row decides the protocol kind. For example, Jahr "2025" gives
            // Val 2025 < 2026, so "ELOProtokoll" is used, and 2026 or later gives "KMVProtokoll".
            // With no rows the previous value is kept and a message is shown.
            if (clsLst.DataRecordCount() > 0)
            {
                if (OwnFunctions.ClsFunktionen.Val(clsLst.GetDataFieldValue("Jahr", 0)) < 2026)
                {
                    mstrLstbProtokollArt = "ELOProtokoll";
                }
                else
                {
                    mstrLstbProtokollArt = "KMVProtokoll";
                }
            }
            else
            {
                MessageBox.Show("Transferticket nicht gefunden, bitte setzen Sie sich mit uns in Verbindung",
                            "Öffnen der LST-Bescheinigung",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Bilddarstellung
        /// </summary>
        private void Form_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Paints a vertical gradient from the form's BackColor to white over the full form
            // size when the global gradient option is on.
            if (OwnFunctions.GlobalParam.FarbVerlauf)
            {
      
                Graphics g = e.Graphics;
                RectangleF rectFODelta = new Rectangle(0, 0, this.Width, this.Height);
                System.Drawing.Drawing2D.LinearGradientBrush lingbrush = new System.Drawing.Drawing2D.LinearGradientBrush(rectFODelta, this.BackColor, Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

                g.FillRectangle(lingbrush, rectFODelta);
            }
        }
        /// <summary>
        /// Überprüft die zu speichernden Formularwerte.
        /// </summary>
        private void Form_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Window and printer settings are saved before anything else, so they persist even in
            // test mode.
            OwnFunctions.IniFiles.FensterSaveSetting(this);
            WritePrinterSettings();
            e.Cancel = false;
            // In test mode all LoLstBescheinigung rows carrying the current ticket are deleted
            // through a separate DataSimple instance, which is disposed right after the command.
            if (mblnTest)
            {
                Layer.DataSimple clsDataSimple = new Layer.DataSimple();
                clsDataSimple.SQL_Command("DELETE FROM LoLstBescheinigung WHERE Transferticket ='" + SqlText(mstrTransferTicket) + "'", false);
                clsDataSimple.Dispose();
            }
        }
        /// <summary>
        /// Form in Bildschirm platzieren für grösse
        /// </summary>
		private void Form_Resize(object sender, System.EventArgs e)
        {
            // Forces a repaint so the gradient in Form_Paint is redrawn for the new size.
            Invalidate();
        }
        /// <summary>
        /// Mandantenänderung
        /// </summary>
		private void ToolStripComboBox1_TextChanged(object sender, EventArgs e)
        {
            // The combo is switched to DropDownList in BindeToolStripComboBox, so after binding
            // this handler does not start a Mandant change.
            if (ToolStripComboBox1.ComboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                MandantChangeEreignis();
            }
        }
        /// <summary>
        /// Änderung anhand des Indexes
        /// </summary>
		private void ToolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mblnAktion)
            {
                MandantChangeEreignis();
            }
        }
        /// <summary>
        /// Ereignis auf die letzte Taste.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripComboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    break;
            }
        }
        private bool Validation()
		{
			return true;
		}
        //Drucken
        /// <summary>
        /// PrintPageEreignis
        /// </summary>
        private void PrintDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Prints the drCol page at pageColIndex, then advances both counters. Example: a
            // preview range of 3 to 5 starts at index 2 with mintAnzSeiten 3, so indexes 2, 3 and
            // 4 are printed; after the third page mintCount is 3 and HasMorePages becomes false.
            if (vorschau == false && pageColIndex >= fromPage - 1 && pageColIndex <= bisPage - 1)
            {
                drCol.PagePrint(pageColIndex, e);
            }
            else
            {
                drCol.PagePrint(pageColIndex, e);
            }
            mintCount++;
            pageColIndex++;
            if (mintCount < mintAnzSeiten)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }
        /// <summary>
        /// Druckereinstellungen aus ini holen. Das ist der Zwischenspeicher im OWn De.
        /// Beim ersten Start ist hier immmer der DefaultDrucker hinterlegt.
        /// </summary>
        private void GetPrinterSettings()
        {
            //Alle Druckersettings aus Datei holen. Auf dieser Basis wird der PrinterDialog erstellt
            string strEinstellungen = OwnFunctions.IniFiles.GetSetting("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
            // The default passed to GetSetting is drSetting's own serialized state, so on first
            // start the current defaults are parsed back in unchanged.
            drSetting.GetDruckSettings(strEinstellungen);
            fontSize = drSetting.FontSize;
            fontName = drSetting.FontName;
            // The label shows the printer name and, on a second line, the stored orientation.
            if (drSetting.LandScape == true)
            {
                toolStripPrinterName.Text = drSetting.PrinterName + OwnFunctions.ClsFunktionen.VbCrLf(1) + "Querformat";
            }
            else
            {
                toolStripPrinterName.Text = drSetting.PrinterName + OwnFunctions.ClsFunktionen.VbCrLf(1) + "Hochformat";
            }
        }
        /// <summary>
        /// Beim Schliessen der Maske noch einmal schreiben
        /// </summary>
        private void WritePrinterSettings()
        {
            // Stores the current serialized settings, including any printer picked in Drucken,
            // because Drucken copies the dialog result into drSetting.
            OwnFunctions.IniFiles.Write("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
        }

        private void ShowPrintDialog()
        {
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Druckerauswahl");
            
            if (string.IsNullOrEmpty(drSetting.PrinterName) == false)
            {
                drSetting.SetPrinterDialogDefaultValue(printDialog1);
            }
            if (printDialog1.ShowDialog() == DialogResult.Cancel)
            {
                MessageBox.Show("Sie haben die Routine für die Druckervoreinstellung abgebrochen" +
                OwnFunctions.ClsFunktionen.VbCrLf(1) + "So kann kein Druck erfolgen. Die Kennzeichnung wird zurückgenommen",
                                "Validierung",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }
            else
            {
                drSetting.GetPrinterDialogDefaultValue(printDialog1);
                printDocument1.PrinterSettings = printDialog1.PrinterSettings;

                RectangleF rect = printDocument1.DefaultPageSettings.PrintableArea;
                if (rect.IsEmpty) rect.Size = new SizeF(printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
                landScape = drSetting.LandScape;
                pageLeft = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Left.ToString()));
                pageTop = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Top.ToString()));
                if (landScape == true)
                {
                    pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
                    pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
                }
                else
                {
                    pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
                    pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
                }
            }
        }

        /// <summary>
        /// Shows the printer dialog, computes page geometry, builds pages for mintDruckArt, shows
        /// the preview and prints the chosen range. The geometry has to be set before the builder
        /// runs, because builders and GenugPlatz position everything against pageWidth and
        /// pageHeight.
        /// </summary>
        private void Drucken()
        {
            vorschau = true;
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Druckerauswahl");
            printDocument1.PrinterSettings.DefaultPageSettings.Landscape = true;
            
            // A stored printer name preselects that printer in the dialog.
            if (string.IsNullOrEmpty(drSetting.PrinterName) == false)
            {
                drSetting.SetPrinterDialogDefaultValue(printDialog1);
            }
            // Cancelling the dialog ends the method without building pages or changing the
            // geometry.
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                drSetting.GetPrinterDialogDefaultValue(printDialog1);
                printDocument1.PrinterSettings = printDialog1.PrinterSettings;

                // If the printer reports no printable area, the paper size is used as the page
                // size.
                RectangleF rect = printDocument1.DefaultPageSettings.PrintableArea;
                if (rect.IsEmpty) rect.Size = new SizeF(printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
                landScape = drSetting.LandScape;
                pageLeft = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Left.ToString()));
                pageTop = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Top.ToString()));
                // In landscape the printable rectangle's width becomes pageHeight and its height
                // becomes pageWidth; in portrait they are taken as they are.
                if (landScape == true)
                {
                    pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
                    pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
                }
                else
                {
                    pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
                    pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
                }
                // Header columns and certificate layout align to this right edge.
                mdblRechterRand = pageWidth;
                if (vorschau == true)
                {
                    // Log file printing is selected by 2 and certificates by 1; any other value
                    // returns before a preview is shown.
                    if (mintDruckArt == 2)
                    {
                        Uebertragungsprotokoll();
                    }
                    else if (mintDruckArt == 1)
                    {
                        DruckenBescheinigungen();
                    }
                    else
                    {
                        return;
                    }
                    // The preview gets drCol's objects, its page list and printDocument1, so
                    // printing from the preview uses the same document and printer.
                    ReportProgram.DruckVorschau drVor = new ReportProgram.DruckVorschau();
                    drVor.WindowState = FormWindowState.Maximized;
                    drVor.ColDruck(drCol.Col());
                    drVor.PageColDruck(drCol.PageCol());
                    drVor.PrintDoc(printDocument1);
                    drVor.ShowDialog();
                    vorschau = false;
                    // Drucken is true only when the user chose to print in the preview; otherwise
                    // nothing is sent to the printer.
                    if (drVor.Drucken)
                    {
                        // For a PDF printer a file name is built from the print kind and the
                        // Mandant, placed on the clipboard and used as the document name; other
                        // printers get a fixed document name.
                        if (OwnFunctions.ClsFunktionen.PdfDruckSelected(printDocument1.PrinterSettings.PrinterName) == true)
                        {
                            Clipboard.Clear();
                            string strWert = "";
                            if (mintDruckArt == 2)
                            {
                                strWert = "LSTB_Fehlerprotokoll";
                            }
                            else
                            {
                                strWert = "LSTB_Bescheinigung";
                            }
                            strWert = OwnFunctions.ClsFunktionen.ModGetPdfClipBordtext(strWert,
                                mstrMandantenName,
                                mintMandNr,
                                "", 0, 0, "", "",
                                false, false, false, "", "", "");
                            Clipboard.SetText(strWert);
                            printDocument1.DocumentName = strWert;
                        }
                        else
                        {
                            printDocument1.DocumentName = "LST-Bescheinigung";
                        }
                        // A FromPage of 0 or less means no range was picked, and nothing is
                        // printed. Otherwise the counters are reset so PrintPage starts at
                        // fromPage - 1 and stops after bisPage - fromPage + 1 pages.
                        if (drVor.FromPage > 0)
                        {
                            fromPage = drVor.FromPage;
                            bisPage = drVor.BisPage;
                            pageColIndex = fromPage - 1;
                            mintCount = 0;
                            mintAnzSeiten = (bisPage - fromPage) + 1;
                            printDocument1.Print();
                        }
                    }
                }
            }
        }

        // Drucken Starten
        private void TStripDrucken_Click_1(object sender, EventArgs e)
        {
            // The progress bar is reset after the whole print run, including preview and printing.
            Drucken();
            progressBar1.Value = 0;
        }

        private void TStripExcelExp_Click(object sender, EventArgs e)
        {
        }

        private void TStripScreenShot_Click(object sender, EventArgs e)
        {
            // Asks first, then prints an image of this form on a new default PrinterSettings
            // instance.
            if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                OwnFunctions.ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
            }
        }
        #endregion
        /// <summary>
        /// Form skalieren, wenn im Globalen Bereich ein Wert grösser 0 hinterlegt ist.
        /// </summary>
        private void FormSkalieren()
        {
            // With a scale factor above 0, the main panel and the list are first anchored only
            // Top|Left so scaling moves and resizes them without the anchors stretching them too.
            // Afterwards they are anchored on all four sides again, and the progress panel stays
            // Bottom|Left.
            if (OwnFunctions.GlobalParam.ScaleAuswertungen > 0)
            {
                panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
                PanelFortschriftt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));

                OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, true);
            }
            else
            {
                OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, false);
            }
            if (OwnFunctions.GlobalParam.ScaleAuswertungen > 0)
            {
                panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                | System.Windows.Forms.AnchorStyles.Left)
                                | System.Windows.Forms.AnchorStyles.Right)));
                PanelFortschriftt.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
                ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                | System.Windows.Forms.AnchorStyles.Left)
                                | System.Windows.Forms.AnchorStyles.Right)));
            }
        }
        /// <summary>
        /// CSV Liste für Verwies erstellen.
        /// </summary>
        private void ListeCSV()
        {
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Erstelle CSV-DAtei");
            List<string> strListe = new List<string>();
            string strDatei = "Verweisliste";
            string strPath = OwnFunctions.GlobalParam.DataBasePfadOnly + strDatei;
            if (OwnFunctions.ClsFunktionen.FileExists(strPath, true) == true)
            {
                return;
            }
            strListe.Add("Verweis");

            progressBar1.Value = 0;

            OwnFunctions.ClsFunktionen.ExportToCsv(strPath, strListe, strDatei);
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig");
            MessageBox.Show("Fertig mit dem Export", "Exceö-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            progressBar1.Value = 0;
        }

        #region LST-Bescheinigung
        private void BtAnforderung_Click(object sender, EventArgs e)
        {
            // Requests the protocol for the current ticket and applies the result.
            GetEricProtokoll();
        }

        private void GetEricProtokoll()
        {
            bool blnAusfuehren = false;
            int intI = 0;
            int intProtocolRv = 0;
            int intPnr = 0;
            string strEricRueckgabe = "";
            string strElsterRueckgabe = "";
            string strNdsFehler = "";
            // Präparatiton
            clsElstam.DrCollectionSet(drCol, pageHeight, pageWidth);
            clsElstam.InitDatenbankenAbholung();
            //Eric Setting
            switch (mstrTestMerker)
            {
                case "700000004":
                case "700000001":
                case "220000000":
                case "240000000":
                    clsElstam.Test = true;
                    break;
                default:
                    clsElstam.Test = false;
                    break;
            }
            // The settings from here to DatenAbholungTransferTicket define a protocol request for
            // the stored transfer ticket in the mailbox, of the kind chosen in OpenCls.
            clsElstam.MockSystem = false;
            clsElstam.InitDatenbanken(mintMandNr);
            clsElstam.verfahren = "ElsterDatenabholung";
            clsElstam.Datenart = "PostfachAnfrage";
            clsElstam.LstbAnfrageArt = mstrLstbProtokollArt;
            clsElstam.Plausi = false;
            clsElstam.DatenAbholungTransferTicket = mstrTransferTicket;
            // On success the return code and protocol XML are taken from clsElstam. On failure the
            // Eric text is logged and the method stops, leaving buttons and data unchanged.
            if (clsElstam.Elstam(ref strEricRueckgabe) == true)
            {
                intProtocolRv = clsElstam.LstProtRc;
                strElsterRueckgabe = clsElstam.ElstamProtXml;
            }
            else
            {
                MessageBox.Show("Fehler bei der Protokollabholung");
                Layer.ClsAllgLohnFunktionen.ModLogDatei(strEricRueckgabe);
                return;
            }
            // The whole protocol XML is logged before any data is changed.
            Layer.ClsAllgLohnFunktionen.ModLogDatei(strElsterRueckgabe);
            // Codes 0, 1, 2, 3 and 6 get a result text; any other code leaves the label's previous
            // text, which is still made visible.
            if (intProtocolRv == 0)
            {
                LbMessage.Text = "Lohnsteuerbescheinigungen komplett verarbeitet";
            }
            else if (intProtocolRv == 1)
            {
                LbMessage.Text = "Lohnsteuerbescheinigungen teilweise verarbeitet";
            }
            else if ((intProtocolRv == 2) || (intProtocolRv == 6))
            {
                LbMessage.Text = "Fehler: Lohnsteuerbescheinigungen NICHT verarbeitet";
            }
            else if (intProtocolRv == 3)
            {
                LbMessage.Text = "noch nicht verarbeitet - bitte später erneut versuchen";
            }
            LbMessage.Visible = true;
            LbMessage.Refresh();
            // Code 0 finishes the ticket, 1 removes failed employees and then finishes, 2 and 6
            // delete the whole delivery, and 3 keeps everything so the request can be repeated.
            switch (intProtocolRv)
            {
                case 0:
                    //----------Alles erfolgreich---------------
                    if (mblnTest == true)
                    {
                        // In test mode only the first certificate row is deleted, and only when
                        // its ticket matches the company's ticket; nothing else is stamped or
                        // cleared.
                        if (clsLst.GetDataFieldValue("TransferTicket", 0) == clsPrimary.GetDataFieldValue("TransferTicket", 0))
                        {
                            clsLst.DataViewDelete(0);
                            MessageBox.Show("Testlohnsteuerbescheinigung wird nun entfernt", "Löschen aus Datenbank", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show("Testlohnsteuerbescheinigung kann nicht entfernt werden", "Löschen aus Datenbank", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        // In live mode printing is enabled, each employee's LstBeschDatum is
                        // stamped and the company ticket is cleared and saved, so the next OpenCls
                        // finds no pending ticket.
                        BtLstBesch.Enabled = true;
                        SetzeDatumInVerarbeitungsDaten();
                        clsPrimary.SetDataViewFieldValue("TransferTicket", 0, "");
                        clsPrimary.DataViewEndEdit(0);
                        clsPrimary.Update();
                    }
                    break;
                case 1:
                    //-------------Teilweise verarbeitet----------------------
                    blnAusfuehren = true;
                    // Each pass of both loops ends with blnAusfuehren set to false, so the error
                    // block is evaluated once.
                    while (blnAusfuehren == true)
                    {
                        blnAusfuehren = true;
                        while (blnAusfuehren == true)
                        {
                            // A return of -1 means the protocol holds no error block. Otherwise
                            // strNdsFehler holds ';'-separated entries. Only entries containing
                            // "ordnungsMerkmal" yield a personnel number, and only numbers > 0 are
                            // removed.
                            if (Layer.clsElstamFunc.ModGetNdtFehlerFromTransferXML(strElsterRueckgabe, ref strNdsFehler) == -1)
                            {
                                blnAusfuehren = false;
                            }
                            else
                            {
                                //String schneiden
                                if (strNdsFehler != "")
                                {
                                    // Empty entries are skipped. For example "x;;ordnungsMerkmal…"
                                    // gives three entries, and only the third is searched for a
                                    // personnel number.
                                    string[] arrString = strNdsFehler.Split(';');
                                    intI = 0;
                                    for (intI = 0; intI < arrString.Length; intI++)
                                    {
                                        if (arrString[intI] != "")
                                        {
                                            if (OwnFunctions.ClsFunktionen.InStr(arrString[intI], "ordnungsMerkmal") > 0)
                                            {
                                                int intPos = 0;
                                                // ModGetOrdnungsMerkmal extracts the number from the
                                                // entry as text; Val turns text without a number
                                                // into 0, which the next check skips.
                                                intPnr = OwnFunctions.ClsFunktionen.Val(Layer.clsElstamFunc.ModGetOrdnungsMerkmal(arrString[intI], ref intPos));
                                                if (intPnr > 0)
                                                {
                                                    // Removes that employee's certificate row from
                                                    // clsLst and logs that no certificate exists for the
                                                    // personnel number.
                                                    LoeschePersNrAusLstBesch(intPnr);
                                                    Layer.ClsAllgLohnFunktionen.ModLogDatei("Keine Lst-Bescheinigung für Personalnummer " + intPnr.ToString("0"));
                                                }
                                            }
                                        }
                                    }
                                }
                                blnAusfuehren = false;
                            }
                        }
                    }
                    MessageBox.Show("Achtung: Es wurde nur ein Teil der Lohnsteuerbescheinigungen verarbeitet" + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                        "Die nicht verarbeiteten Mitarbeiter finden Sie am Ende des Protokolls." + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                        "Für diese Mitarbeiter muss der Fehler behoben werden und anschliessend " + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                        "neu übertragen werden.", "Unvollständige Übertragung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Failed employees are removed first; then dates are stamped, the ticket is
                    // cleared, and both print buttons are enabled.
                    SetzeDatumInVerarbeitungsDaten();
                    clsPrimary.SetDataViewFieldValue("TransferTicket", 0, "");
                    clsPrimary.DataViewEndEdit(0);
                    clsPrimary.Update();
                    BtFehlerProt.Visible = true;
                    BtFehlerProt.Enabled = true;
                    BtLstBesch.Enabled = true;
                    break;
                case 2:
                case 6:
                    //-------------------Fehler, Tarnsfer kann nicht verarbeitet werden----------------------
                    blnAusfuehren = true;
                    // Errors go only to ListBox1, one item per ';'-separated entry, after a
                    // heading line with the return code; without an error block the whole XML is
                    // logged instead.
                    while (blnAusfuehren == true)
                    {
                        if (Layer.clsElstamFunc.ModGetNdtFehlerFromTransferXML(strElsterRueckgabe, ref strNdsFehler) == -1)
                        {
                            Layer.ClsAllgLohnFunktionen.ModLogDatei("ElsterFehler" + strElsterRueckgabe);
                            blnAusfuehren = false;
                        }
                        else
                        {
                            ListBox1.Items.Add(intProtocolRv.ToString("0") + " Datenlieferung wurde überhaupt nicht verarbeitet");
                            //String schneiden
                            string[] arrString = strNdsFehler.Split(';');
                            intI = 0;
                            for (intI = 0; intI < arrString.Length; intI++)
                            {
                                ListBox1.Items.Add(arrString[intI]);
                            }
                            blnAusfuehren = false;
                        }
                    }
                    MessageBox.Show("Achtung: Datenlieferung fehlerhaft!" + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                        "Den/die Fehler beheben (ggfls. mit uns in Verbindung setzen) und LST-Bescheinigung wiederholen.", "Unvollständige Übertragung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The delivery was not processed, so every certificate row of the ticket is
                    // deleted through SQL and the ticket is cleared; only the error protocol can
                    // be printed afterwards.
                    clsPrimary.SQL_Command("DELETE FROM LoLstBescheinigung WHERE TransferTicket ='" + SqlText(clsPrimary.GetDataFieldValue("TransferTicket", 0)) + "'", false);
                    clsPrimary.SetDataViewFieldValue("TransferTicket", 0, "");
                    clsPrimary.DataViewEndEdit(0);
                    clsPrimary.Update();
                    BtLstBesch.Enabled = false;
                    BtFehlerProt.Visible = true;
                    BtFehlerProt.Enabled = true;
                    break;
                case 3:
                    //-------------------noch nicht verarbeitet------------------
                    MessageBox.Show("Achtung: Daten wurden noch nicht verarbeitet!" + OwnFunctions.ClsFunktionen.VbCrLf(1) +
                        "Bitte Protokollanforderung später noch einmal wiederholen.", "Unvollständige Übertragung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The ticket stays stored, so pressing the request button later asks again for
                    // the same delivery.
                    BtLstBesch.Enabled = false;
                    break;
            }
            // In test mode certificate printing stays disabled whatever the return code was.
            if (mblnTest)
            {
                BtLstBesch.Enabled = false;
            }
        }
        /// <summary>
        /// Datenverarbeitungsfelder werden nach erfolgreicher Übertragung mit dem letzen Datum aktualisiert.
        /// </summary>
        private void SetzeDatumInVerarbeitungsDaten()
        {
            // For every certificate row the processing row of the same PersonalNr gets the
            // certificate's EndeDatum as LstBeschDatum. Employees without a processing row are
            // skipped, and nothing is written in test mode.
            int lngPersNr = 0;
            string strEndeDatum = "";

            if (mblnTest == true)
            {
                return;
            }
            for (int i = 0; i < clsLst.DataRecordCount(); i++)
            {
                lngPersNr = clsLst.GetDataFieldIntValue("PersonalNr", i);
                strEndeDatum = clsLst.GetDataFieldValue("EndeDatum", i);
                clsPers.DataViewFilter("PersonalNr = " + lngPersNr);
                if (clsPers.DataRecordCount() > 0)
                {
                    clsPers.SetDataViewFieldValue("LstBeschDatum", 0, strEndeDatum);
                    clsPers.DataViewEndEdit(0);
                    clsPers.Update();
                }
                // Clearing the filter after each person is needed because the next DataViewFilter
                // call and later reads expect the full set.
                clsPers.DataViewFilter("");
            }
        }
        /// <summary>
        /// Mitarbeiter aus der Lst-Bescheinigung löschen.
        /// </summary>
        /// <param name="lngPnr">Personalnnummer</param>
        private void LoeschePersNrAusLstBesch(int lngPnr)
        {
            // Deletes only the first matching row, and only when its ticket equals the company's
            // ticket; the filter is cleared afterwards so row indexes refer to the full set again.
            clsLst.DataViewFilter("PersonalNr = " + lngPnr);
            if ((clsLst.DataRecordCount() > 0) && (clsLst.GetDataFieldValue("TransferTicket", 0) == clsPrimary.GetDataFieldValue("TransferTicket", 0)))
            {
                clsLst.DataViewDelete(0);
            }
            clsLst.DataViewFilter("");
        }
        /// <summary>
        /// Fehlerdatei aus dem Xml-Protokoll holen.
        /// </summary>
        private void BtFehlerProt_Click(object sender, EventArgs e)
        {
            // Mid is 1-based; the log name joins characters 9-10, 6-7 and 3-4 of today's date
            // string, in that order, between "log" and ".txt" in the database folder.
            string strDate = OwnFunctions.ClsFunktionen.DtosToday(false);
            strDate = OwnFunctions.ClsFunktionen.Mid(strDate, 9, 2) + OwnFunctions.ClsFunktionen.Mid(strDate, 6, 2) + OwnFunctions.ClsFunktionen.Mid(strDate, 3, 2);
            mstrAsciiDatei = OwnFunctions.GlobalParam.DataBasePfadOnly + "log" + strDate + ".txt";
            // Without today's log file nothing is built or printed.
            if (OwnFunctions.ClsFunktionen.FileExistsCheck(mstrAsciiDatei) == false)
            {
                MessageBox.Show("Die Log-Datei von heute exisitiert nicht", "Fehlerprotkoll", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            mintDruckArt = 2;
            Drucken();
        }
        /// <summary>
        /// Logdatei mit Fehlermeldungen lesen und zeilenweise auf eine Seite mit bestimmter Zeilenzahl drucken.
        /// </summary>
        private void Uebertragungsprotokoll()
        {
            // Reads the log file named by BtFehlerProt_Click and lays out its text in rows of at
            // most 60 characters. New pages and headers come through GenugPlatz.
            int intT = 0;
            float T = 0F;
            mintDruckArt = 2;

            string[] lines;  
            string[] vWert;
            int xx;
            // Uses the system's default code page, so the log must be written in that encoding for
            // umlauts to come out right.
            lines = System.IO.File.ReadAllLines(mstrAsciiDatei, System.Text.Encoding.Default);
            int lineCount = lines.Count();

            try
            {
                mintCount = 1;
                seitenNummer = 0;
                DruckPositionenBelegen();
                drCol.Init();
                // The body font size is set to 8 for the log, replacing the size loaded from the
                // printer settings for the rest of the session.
                fontSize = 8;
                Fart = new Font(fontName, fontSize);
                F = new Font(Fart, FontStyle.Regular);
                mdblRechterRand = pageWidth;
                // Starting below the page bottom makes the first GenugPlatz call open a page and
                // draw its header.
                T = pageHeight + 1;
                if (lines.Count() > 0)
                {
                    for (int i = 0; i < lineCount; i++)
                    {
                        // Each line is also split on embedded line breaks, and empty pieces are
                        // dropped, so blank log lines produce no printed rows.
                        vWert = lines[i].Split(new string[]{"\n","\r\n"}, System.StringSplitOptions.RemoveEmptyEntries);
                        for (intT = 0; intT < vWert.Length; intT++)
                        {
                            // Chunks start at 1, 61, 121 and so on. A 130-character line gives
                            // rows with characters 1-60, 61-120 and 121-130, each 0.4 cm below the
                            // previous one.
                            for (xx = 1; xx <= vWert[intT].Length; xx += 60)
                            {
                                GenugPlatz(ref T, 0.4F);
                                drCol.AddTextObjekt(F, Brushes.Black, OwnFunctions.ClsFunktionen.Mid(vWert[intT], xx, 60), 2F, T, "L");
                                T += 0.4F;
                            }
                        }
                    }
                }
            }
            catch
            {
                // On any error a message is shown, and the pages collected so far are still closed
                // and counted below.
                MessageBox.Show("Fehler beim Druck des Fehlerprotokoll ", "Druck Fehlerprotokoll", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Closes the last page and resets the counters, so the preview and PrintPage start
            // from page index 0 of all pages.
            drCol.PageCollectionAdd();
            anzahlSeiten = drCol.PageColCount();
            mintCount = 0;
            pageColIndex = 0;
            mintAnzSeiten = anzahlSeiten;
            progressBar1.Value = 0;
            progressBar1.Value = 0;
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig mit  dem Vorabprotokoll");
        }
        /// <summary>
        /// Gibt es am Ende der Seite zuwenig Platz für den aktuellen Zeilenabschnitt, dann wird die Seite beendet und die nächste Seite generiert.
        /// </summary>
        private void GenugPlatz(ref float T, float height)
        {
            // Example: with pageHeight 28, T 27.8 and height 0.4, the sum 28.2 exceeds 28, so the
            // page is closed and a new one starts with a header that moves T back to the top.
            if (T + height > pageHeight)
            {
                drCol.PageCollectionAddAndNewArrayList();
                DruckenKopf(ref T);
            }
        }
        /// <summary>
        /// Copfbereich der Vorschau
        /// </summary>   
        private void DruckenKopf(ref float T)
        {
            // Draws firm, page number, Mandant, date, title and a rule at the top of a new page. T
            // leaves at pageTop + 3.2 (1, +0.4, +1, +0.4, +0.4), where the caller writes its next
            // row. The caller's font is saved in F1 and restored at the end, so body text keeps
            // its size.
            string strTitel = "";
            Font F1;

            F1 = Fart;
            Fart = new Font("Arial", 10);
            F = new Font(Fart, FontStyle.Regular);
            seitenNummer++;
            T = pageTop + 1;
            drCol.AddTextObjekt(F, Brushes.Black, OwnFunctions.GlobalParam.FirmenName, 0.5F, T, "L");
            // Labels start 3.9 cm left of the right edge, and the values are right-aligned 0.5 cm
            // inside it.
            drCol.AddTextObjekt(F, Brushes.Black, "Seite: ", mdblRechterRand - 3.9F, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, seitenNummer.ToString(), mdblRechterRand - 0.5F, T, "R");
            T += 0.4F;
            drCol.AddTextObjekt(F, Brushes.Black, "Mandant: " + mstrMandantenName, 0.5F, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Datum:", mdblRechterRand - 3.9F, T, "L");

            drCol.AddTextObjekt(F, Brushes.Black, OwnFunctions.ClsFunktionen.Date(), mdblRechterRand - 0.5F, T, "R");
            T += 1;

            Fart = new Font("Arial", 12);
            F = new Font(Fart, FontStyle.Bold);

            T += 0.4F;
            strTitel = "Protokollanfrage";
            // The title is centred at half the right edge.
            drCol.AddTextObjekt(F, Brushes.Black, strTitel, mdblRechterRand/2, T, "C");

            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Bold);
 
            T += 0.4F;
            drCol.AddLineObjekt(Brushes.Black, 0.2F, 0.5F, T, mdblRechterRand - 0.5F, T);
            Fart = F1;
            F = new Font(Fart, FontStyle.Regular);
        }
        /// <summary>
        /// Druckt die Lohnsteuerbescheinungen.
        /// </summary>
        private void DruckenBescheinigungen()
        {
            // Clears pages from an earlier print, so the preview contains only this run's
            // certificates.
            drCol.Init();
            // The sort question appears only when the company has name sorting switched on and
            // there are at least two certificates; the default answer is No, which keeps the
            // PersonalNr order from OpenCls.
            if (clsPrimary.GetDataFieldBoolValue("NamenSortierung",0) == true)
            {
                if (clsLst.DataRecordCount() > 1)
                {
                    if (MessageBox.Show("Sollen die Bescheinigungen nach dem Namen sortiert werden?" +
                        OwnFunctions.ClsFunktionen.CrLf() + "Andernfalls erfolgt die Sortierung nach der Personalnummer",
                        "Validierung",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        clsLst.DataViewSort("Name,PersonalNr");
                    }

                }
            }
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Beginne Druck der Lohnsteuerbescheinigungen");
            progressBar1.Value = 0;
            // One progress step per certificate row.
            int intAnzahl = clsLst.DataRecordCount();
            progressBar1.Maximum = intAnzahl;
            for (int i = 0; i < intAnzahl; i++)
            {
                DruckenLstBescheinigung(i);
                // A certificate with AnzahlU above 0 resets the employee's interruption counter in
                // the master data.
                if (clsLst.GetDataFieldIntValue("AnzahlU", i) > 0)
                {
                    SetzeUnterbrechnungImStammZurueck(clsLst.GetDataFieldIntValue("PersonalNr", i));
                }
                progressBar1.Value += 1;
            }
            // Closes the last page and sets the counters read by the preview and PrintPage.
            drCol.PageCollectionAdd();
            anzahlSeiten = drCol.PageColCount();
            pageColIndex = 0;
            mintAnzSeiten = anzahlSeiten;
            progressBar1.Value = 0;
            progressBar1.Value = 0;
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig mit  dem Vorabprotokoll");
        }
        /// <summary>
        /// Startet die Druckroutine.
        /// </summary>
        private void BtLstBesch_Click(object sender, EventArgs e)
        {
            // Without rows for the ticket nothing is built; otherwise printing runs in certificate
            // mode.
            if (clsLst.DataRecordCount() == 0)
            {
                MessageBox.Show("Keine Daten zum Drucken vorhanden", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                mintDruckArt = 1;
                Drucken();
            }
        }
        /// <summary>
        /// Überprüfungsmerker werden auf Null gesetzt.
        /// </summary>
        /// <param name="lngPnr">Personalnummer des Mitarbeiters</param>
        private void SetzeUnterbrechnungImStammZurueck(int lngPnr)
        {
            // Sets Unterbrechungen to 0 for one employee of this Mandant through its own
            // DataSimple instance, which is disposed after the command.
            Layer.DataSimple clsDataSimple = new Layer.DataSimple();
            clsDataSimple.SQL_Command("UPDATE LoPersAllgemein SET Unterbrechungen = 0 WHERE MandNr = " +
                mintMandNr + " AND PersonalNr = " + lngPnr, false);
            clsDataSimple.Dispose();
        }
        /// <summary>
        /// Verdoppelt Hochkommas, damit der Wert als SQL-Text eingesetzt werden kann.
        /// </summary>
        private static string SqlText(string strWert)
        {
            // null becomes an empty string, and each single quote is doubled, so "a'b" becomes
            // "a''b".
            return strWert == null ? "" : strWert.Replace("'", "''");
        }
        /// <summary>
        /// Druckt Lohnsteuerbescheinigung in PDF
        /// </summary>
        /// <param name="c"></param>
        private void DruckenLstBescheinigung(int c)
        {
            // Copies one certificate row, selected by index c, into clsLstBesch and renders it
            // into drCol. Some columns feed properties with other names, for example Kist1Abf to
            // Kst1Abf, NettoKug to Kug, VbSZ to VersorgEz, ZuschussSv to AgZuschussSv and Sv to
            // AnSv.
            string strFreierWert = "";
            string strFreierWertName = "";
            string strFreierText = "";

            clsLstBesch.DruckCollectionSet(drCol);
            clsLstBesch.Links = 10.5F;
            clsLstBesch.RechterRand = mdblRechterRand;
            clsLstBesch.UntererRand = pageHeight;
            clsLstBesch.Jahr = clsLst.GetDataFieldIntValue("Jahr", c);
            clsLstBesch.AusElster = true;
            clsLstBesch.Anrede = clsLst.GetDataFieldValue("Anrede", c);
            clsLstBesch.Name = clsLst.GetDataFieldValue("Name", c);
            clsLstBesch.Strasse = clsLst.GetDataFieldValue("Strasse", c);
            clsLstBesch.Ort = clsLst.GetDataFieldValue("Ort", c);
            clsLstBesch.ETin = clsLst.GetDataFieldValue("ETin", c); ;
            clsLstBesch.IdNr = clsLst.GetDataFieldValue("IdNr", c);
            clsLstBesch.PersNr = clsLst.GetDataFieldIntValue("PersonalNr", c);
            clsLstBesch.GebDatum = clsLst.GetDataFieldValue("GebDatum", c);
            clsLstBesch.TransferTicket = clsLst.GetDataFieldValue("TransferTicket", c);
            clsLstBesch.STKL = clsLst.GetDataFieldValue("StKl", c);
            clsLstBesch.ZKF = clsLst.GetDataFieldValue("ZKF", c);
            clsLstBesch.FreiBetrag = clsLst.GetDataFieldValue("Freibetrag", c);
            clsLstBesch.Hinzu = clsLst.GetDataFieldValue("Hinzu", c);
            clsLstBesch.Religion = clsLst.GetDataFieldValue("Religion", c);
            clsLstBesch.Tabelle = clsLst.GetDataFieldValue("Tabelle", c);
            clsLstBesch.Grossbuchstaben = clsLst.GetDataFieldValue("Grossbuchstaben", c);
            clsLstBesch.AGS = clsLst.GetDataFieldValue("AGS", c);
            clsLstBesch.AgName = clsLst.GetDataFieldValue("AgName", c);
            clsLstBesch.AgStrasse = clsLst.GetDataFieldValue("AgStrasse", c);
            clsLstBesch.AgOrt = clsLst.GetDataFieldValue("AgOrt", c);
            clsLstBesch.StartDatum = clsLst.GetDataFieldValue("StartDatum", c);
            clsLstBesch.EndeDatum = clsLst.GetDataFieldValue("EndeDatum", c);
            clsLstBesch.AnzahlU = clsLst.GetDataFieldIntValue("AnzahlU", c);
            clsLstBesch.BRUTTO = clsLst.GetDataFieldDecValue("Brutto", c);
            clsLstBesch.Lst = clsLst.GetDataFieldDecValue("Lst", c); ;
            clsLstBesch.Solz = clsLst.GetDataFieldDecValue("Solz", c);
            clsLstBesch.Kst1 = clsLst.GetDataFieldDecValue("Kst1", c); ;
            clsLstBesch.Kst2 = clsLst.GetDataFieldDecValue("Kst2", c); ;
            clsLstBesch.Versorg = clsLst.GetDataFieldDecValue("Versorg", c); ;
            clsLstBesch.StPflAbfindung = clsLst.GetDataFieldDecValue("StPflAbfindung", c); ;
            clsLstBesch.LstAbf = clsLst.GetDataFieldDecValue("LstAbf", c);
            clsLstBesch.SolzAbf = clsLst.GetDataFieldDecValue("SolzAbf", c);
            clsLstBesch.Kst1Abf = clsLst.GetDataFieldDecValue("Kist1Abf", c);
            clsLstBesch.Kst2Abf = clsLst.GetDataFieldDecValue("Kist2Abf", c); ;
            clsLstBesch.Kug = clsLst.GetDataFieldDecValue("NettoKug", c);
            clsLstBesch.StFrWegeGeld = clsLst.GetDataFieldDecValue("StFrWegeGeld", c);
            clsLstBesch.FahrtZuschussWA =  clsLst.GetDataFieldDecValue("FahrtZuschussWA", c); ;
            clsLstBesch.StFrPensZuschuss =  clsLst.GetDataFieldDecValue("StFrPensZuschuss", c); ;
            clsLstBesch.StPflAbfindungVoll =  clsLst.GetDataFieldDecValue("StPflAbfindungVoll", c);; ;
            clsLstBesch.VerpflegZuschuss =  clsLst.GetDataFieldDecValue("VerpflegZuschuss", c); ;
            clsLstBesch.StFrHaushZuschuss =  clsLst.GetDataFieldDecValue("StFrHaushZuschuss", c); ;
            clsLstBesch.RVAG = clsLst.GetDataFieldDecValue("RvAG", c);
            clsLstBesch.RVAN = clsLst.GetDataFieldDecValue("RvAN", c);
            clsLstBesch.RVAgBv = clsLst.GetDataFieldDecValue("RvAGBv", c);
            clsLstBesch.RVAnBv = clsLst.GetDataFieldDecValue("RvAnBv", c);
            clsLstBesch.KvAn = clsLst.GetDataFieldDecValue("KvAn", c); ;
            clsLstBesch.PVAN = clsLst.GetDataFieldDecValue("PvAn", c); ;
            clsLstBesch.AVAN = clsLst.GetDataFieldDecValue("AvAn", c); ;
            clsLstBesch.PkvKvPv = clsLst.GetDataFieldDecValue("PKvKvPv", c); ;
            clsLstBesch.AgZuschussSv = clsLst.GetDataFieldDecValue("ZuschussSv", c); ;
            clsLstBesch.AnSv = clsLst.GetDataFieldDecValue("Sv", c); ;
            clsLstBesch.BemgrLageVB = clsLst.GetDataFieldDecValue("BemgrLageVB", c); ;
            clsLstBesch.VbErsterBezug = clsLst.GetDataFieldValue("VbErsterBezug", c); ;
            clsLstBesch.FiAmt = clsLst.GetDataFieldValue("FiAmt", c);
            clsLstBesch.FiAmtNr = clsLst.GetDataFieldValue("FiAmtNr", c);
            clsLstBesch.VersorgEz = clsLst.GetDataFieldDecValue("VbSZ", c);; ;
            clsLstBesch.AnWiBau = clsLst.GetDataFieldDecValue("AnWiBau", c); ;
            clsLstBesch.ArbAngKammer = clsLst.GetDataFieldDecValue("ArbAngKammer", c); ;
            // Test mit freiem Wert
            strFreierWert = clsLst.GetDataFieldValue("Wert", c);
            strFreierWertName = clsLst.GetDataFieldValue("WertName", c);
            strFreierText = clsLst.GetDataFieldValue("FreierText", c);
            // The three free values are passed by reference, so ModErgaenzeFreienText can replace
            // them before they are given to the certificate.
            Layer.ClsAllgLohnFunktionen.ModErgaenzeFreienText(mintMandNr,
                   clsLst.GetDataFieldIntValue("PersonalNr", c),
                   clsLst.GetDataFieldValue("TransferTicket", c),
                   ref strFreierWertName,
                   ref strFreierWert, ref strFreierText, false);

            clsLstBesch.FreierText = strFreierText;
            clsLstBesch.FreierWert = strFreierWert;
            clsLstBesch.FreierWertName = strFreierWertName;

            clsLstBesch.AgZuschussKv = clsLst.GetDataFieldDecValue("AgZuschussKv", c); ;
            clsLstBesch.AgZuschussPKv = clsLst.GetDataFieldDecValue("AgZuschussPKv", c); ;
            clsLstBesch.AgZuschussPv = clsLst.GetDataFieldDecValue("AgZuschussPv", c);

            // A non-blank RefKmId, after trimming, marks the certificate as a correction.
            if (OwnFunctions.ClsFunktionen.Trim(clsLst.GetDataFieldValue("RefKmId", c)) != "")
            {
                clsLstBesch.Korrektur = true;
            }
            else
            {
                clsLstBesch.Korrektur = false;
            }
            clsLstBesch.Storno = clsLst.GetDataFieldBoolValue("Storno", c);
            // Renders the certificate with all properties set above into the shared drCol.
            clsLstBesch.DruckenLstBeschElektrAb2016();
            // AnzahlU above 0 resets the employee's interruption counter through
            // SetzeUnterbrechnungImStammZurueck.
            if (clsLst.GetDataFieldIntValue("AnzahlU", c) > 0)
            {
                SetzeUnterbrechnungImStammZurueck(clsLst.GetDataFieldIntValue("PersonalNr", c));
            }
        }
        #endregion
        #region Code, der vom Windows Form-Designer generiert wird

        /// <summary>
        /// Releases the designer container when the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The print and CSV toolstrip buttons start hidden, and LbMessage and
        /// LbVerarbStatus stay hidden until code shows them. KeyPreview lets Form_KeyDown see
        /// Escape and F1 before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElsterLstbProt));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripDrucken = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPrinterName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripScreenShot = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripExcelExp = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.LbMessage = new System.Windows.Forms.Label();
            this.BtFehlerProt = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.BtLstBesch = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.LbTestdaten = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LbTranfer = new System.Windows.Forms.Label();
            this.BtAnforderung = new System.Windows.Forms.Button();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.PanelFortschriftt = new System.Windows.Forms.Panel();
            this.LbVerarbStatus = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.LbAuswahl = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.PanelFortschriftt.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripComboBox1,
            this.ToolStripSeparator1,
            this.TStripDrucken,
            this.toolStripSeparator2,
            this.toolStripPrinterName,
            this.toolStripSeparator3,
            this.TStripScreenShot,
            this.toolStripSeparator4,
            this.TStripExcelExp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1075, 50);
            this.toolStrip1.TabIndex = 18;
            this.toolStrip1.TabStop = true;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ToolStripComboBox1
            // 
            this.ToolStripComboBox1.Name = "ToolStripComboBox1";
            this.ToolStripComboBox1.Size = new System.Drawing.Size(121, 50);
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 50);
            // 
            // TStripDrucken
            // 
            this.TStripDrucken.AutoSize = false;
            this.TStripDrucken.Image = ((System.Drawing.Image)(resources.GetObject("TStripDrucken.Image")));
            this.TStripDrucken.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripDrucken.Name = "TStripDrucken";
            this.TStripDrucken.Size = new System.Drawing.Size(63, 63);
            this.TStripDrucken.Text = "Drucken";
            this.TStripDrucken.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripDrucken.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TStripDrucken.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 50);
            // 
            // toolStripPrinterName
            // 
            this.toolStripPrinterName.AutoSize = false;
            this.toolStripPrinterName.Name = "toolStripPrinterName";
            this.toolStripPrinterName.Size = new System.Drawing.Size(300, 47);
            this.toolStripPrinterName.Text = "Druckername";
            this.toolStripPrinterName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 50);
            // 
            // TStripScreenShot
            // 
            this.TStripScreenShot.AutoSize = false;
            this.TStripScreenShot.Image = ((System.Drawing.Image)(resources.GetObject("TStripScreenShot.Image")));
            this.TStripScreenShot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripScreenShot.Name = "TStripScreenShot";
            this.TStripScreenShot.Size = new System.Drawing.Size(63, 63);
            this.TStripScreenShot.Text = "Bilddruck";
            this.TStripScreenShot.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripScreenShot.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 50);
            // 
            // TStripExcelExp
            // 
            this.TStripExcelExp.AutoSize = false;
            this.TStripExcelExp.Image = ((System.Drawing.Image)(resources.GetObject("TStripExcelExp.Image")));
            this.TStripExcelExp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripExcelExp.Name = "TStripExcelExp";
            this.TStripExcelExp.Size = new System.Drawing.Size(63, 63);
            this.TStripExcelExp.Text = "Export csv";
            this.TStripExcelExp.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripExcelExp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TStripExcelExp.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.LbMessage);
            this.panel1.Controls.Add(this.BtFehlerProt);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.BtLstBesch);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.LbTestdaten);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.LbTranfer);
            this.panel1.Controls.Add(this.BtAnforderung);
            this.panel1.Controls.Add(this.ListBox1);
            this.panel1.Controls.Add(this.PanelFortschriftt);
            this.panel1.Controls.Add(this.LbAuswahl);
            this.panel1.Location = new System.Drawing.Point(12, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1051, 597);
            this.panel1.TabIndex = 19;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(47, 176);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 129;
            this.label6.Text = "Ergebnis:";
            // 
            // LbMessage
            // 
            this.LbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LbMessage.AutoSize = true;
            this.LbMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbMessage.ForeColor = System.Drawing.Color.Blue;
            this.LbMessage.Location = new System.Drawing.Point(172, 176);
            this.LbMessage.Name = "LbMessage";
            this.LbMessage.Size = new System.Drawing.Size(55, 15);
            this.LbMessage.TabIndex = 128;
            this.LbMessage.Tag = "NoChange";
            this.LbMessage.Text = "label15";
            this.LbMessage.Visible = false;
            // 
            // BtFehlerProt
            // 
            this.BtFehlerProt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtFehlerProt.Image = ((System.Drawing.Image)(resources.GetObject("BtFehlerProt.Image")));
            this.BtFehlerProt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtFehlerProt.Location = new System.Drawing.Point(689, 133);
            this.BtFehlerProt.Name = "BtFehlerProt";
            this.BtFehlerProt.Size = new System.Drawing.Size(298, 29);
            this.BtFehlerProt.TabIndex = 127;
            this.BtFehlerProt.Text = "Febhlerprotokoll drucken";
            this.BtFehlerProt.UseVisualStyleBackColor = true;
            this.BtFehlerProt.Click += new System.EventHandler(this.BtFehlerProt_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(348, 137);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 18);
            this.label1.TabIndex = 126;
            this.label1.Tag = "NoChange";
            this.label1.Text = "2.";
            // 
            // BtLstBesch
            // 
            this.BtLstBesch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtLstBesch.Image = ((System.Drawing.Image)(resources.GetObject("BtLstBesch.Image")));
            this.BtLstBesch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtLstBesch.Location = new System.Drawing.Point(385, 133);
            this.BtLstBesch.Name = "BtLstBesch";
            this.BtLstBesch.Size = new System.Drawing.Size(298, 29);
            this.BtLstBesch.TabIndex = 125;
            this.BtLstBesch.Text = "Lohnsteuerbescheinigungen drucken";
            this.BtLstBesch.UseVisualStyleBackColor = true;
            this.BtLstBesch.Click += new System.EventHandler(this.BtLstBesch_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(47, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 18);
            this.label3.TabIndex = 123;
            this.label3.Tag = "NoChange";
            this.label3.Text = "1.";
            // 
            // LbTestdaten
            // 
            this.LbTestdaten.AutoSize = true;
            this.LbTestdaten.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbTestdaten.ForeColor = System.Drawing.Color.Red;
            this.LbTestdaten.Location = new System.Drawing.Point(172, 92);
            this.LbTestdaten.Name = "LbTestdaten";
            this.LbTestdaten.Size = new System.Drawing.Size(72, 13);
            this.LbTestdaten.TabIndex = 122;
            this.LbTestdaten.Tag = "NoChange";
            this.LbTestdaten.Text = "Testdaten !";
            this.LbTestdaten.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 121;
            this.label2.Text = "für Transferticket";
            // 
            // LbTranfer
            // 
            this.LbTranfer.AutoSize = true;
            this.LbTranfer.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.LbTranfer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbTranfer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.LbTranfer.Location = new System.Drawing.Point(172, 65);
            this.LbTranfer.Name = "LbTranfer";
            this.LbTranfer.Size = new System.Drawing.Size(86, 13);
            this.LbTranfer.TabIndex = 120;
            this.LbTranfer.Tag = "NoChange";
            this.LbTranfer.Text = "Transferticket";
            // 
            // BtAnforderung
            // 
            this.BtAnforderung.Image = ((System.Drawing.Image)(resources.GetObject("BtAnforderung.Image")));
            this.BtAnforderung.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtAnforderung.Location = new System.Drawing.Point(78, 131);
            this.BtAnforderung.Name = "BtAnforderung";
            this.BtAnforderung.Size = new System.Drawing.Size(255, 33);
            this.BtAnforderung.TabIndex = 118;
            this.BtAnforderung.Text = "Protokoll anfordern";
            this.BtAnforderung.UseVisualStyleBackColor = true;
            this.BtAnforderung.Click += new System.EventHandler(this.BtAnforderung_Click);
            // 
            // ListBox1
            // 
            this.ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.Location = new System.Drawing.Point(45, 203);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(964, 303);
            this.ListBox1.TabIndex = 117;
            // 
            // PanelFortschriftt
            // 
            this.PanelFortschriftt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PanelFortschriftt.Controls.Add(this.LbVerarbStatus);
            this.PanelFortschriftt.Controls.Add(this.label4);
            this.PanelFortschriftt.Controls.Add(this.progressBar1);
            this.PanelFortschriftt.Location = new System.Drawing.Point(45, 512);
            this.PanelFortschriftt.Name = "PanelFortschriftt";
            this.PanelFortschriftt.Size = new System.Drawing.Size(964, 62);
            this.PanelFortschriftt.TabIndex = 110;
            // 
            // LbVerarbStatus
            // 
            this.LbVerarbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LbVerarbStatus.AutoSize = true;
            this.LbVerarbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbVerarbStatus.ForeColor = System.Drawing.Color.Blue;
            this.LbVerarbStatus.Location = new System.Drawing.Point(144, 7);
            this.LbVerarbStatus.Name = "LbVerarbStatus";
            this.LbVerarbStatus.Size = new System.Drawing.Size(55, 15);
            this.LbVerarbStatus.TabIndex = 113;
            this.LbVerarbStatus.Tag = "NoChange";
            this.LbVerarbStatus.Text = "label15";
            this.LbVerarbStatus.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 111;
            this.label4.Text = "Fortschritt:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(141, 30);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(426, 18);
            this.progressBar1.TabIndex = 112;
            // 
            // LbAuswahl
            // 
            this.LbAuswahl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbAuswahl.Location = new System.Drawing.Point(42, 18);
            this.LbAuswahl.Name = "LbAuswahl";
            this.LbAuswahl.Size = new System.Drawing.Size(420, 20);
            this.LbAuswahl.TabIndex = 109;
            this.LbAuswahl.Tag = "Ueberschrift";
            this.LbAuswahl.Text = "Protokollanforderung:";
            this.LbAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ElsterLstbProt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1075, 685);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "ElsterLstbProt";
            this.ShowInTaskbar = false;
            this.Text = "Lohnsteuerbescheinigung: Protokollanforderung";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.PanelFortschriftt.ResumeLayout(false);
            this.PanelFortschriftt.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
