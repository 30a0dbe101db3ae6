using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonForms;
using OwnFunctions;
using Layer;
using ReportProgram;


namespace Lohn
{
	public partial class ElstamDatenabholung : Form
	{
		private bool vorschau = true;
		private float fontSize = 10f;
		private string fontName = "Arial";
		private bool mblnAktion = false;
		private bool mblnDruckAbgebrochen;
		private bool mblnPwOk = false;
		private bool mblnDruckerAuwahl = false;
		
		ClsElstam mclsElstam = new ClsElstam();
		
		DataSimple clsPrimary = new DataSimple();
		DataSimple clsElstamId = new DataSimple();
		
		private int mintMandNr = 0;
		
		public int MandNr{
			set {mintMandNr = value;}
		}
		private int mintDienst = 0;
		private string mstrElstamHinweis = "";
		private string mstrKey = "";
		
		PrintDialog printDialog1 = new PrintDialog();
		System.Drawing.Printing.PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();

		ReportProgram.DruckSettings drSetting = new ReportProgram.DruckSettings();
		ReportProgram.PrintElement oText = new ReportProgram.PrintElement();
		ReportProgram.DruckCollection drCol = new ReportProgram.DruckCollection();
		private string mstrSettingName = "DruckElstamAnf";
		
		private int mintCount = 0;
		private string mstrMandantenName = "";
		private int pageColIndex = 1;
		private int mintAnzSeiten = 0;
		private float pageLeft = 0;
		private float pageTop = 0;
		private float pageWidth = 0;
		private float pageHeight = 0;
		private float mdblRechterRand = 0;
		private int fromPage = 0, bisPage = 0;
		
		private bool landScape = false;

		public ElstamDatenabholung() : base()
		{
			this.InitializeComponent();
			this.PropertySet();
			FormSkalieren();
			this.GetPrinterSettings();
			// Attached once here. Every Print call on printDocument1 goes through
			// PrintDocument1_PrintPage.
			printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument1_PrintPage);

		}
		private void Elstam_DescribeStatus(object objSender, System.EventArgs e)
		{
			try {
				// Each status message from ClsElstam is appended. If reading it fails, an abort
				// line is added instead.
				ListBox1.Items.Add(mclsElstam.mstrDescribeStatus);
			}
			catch {
				ListBox1.Items.Add("Abbruch bei ELSTAM");
			}
		}
		private void Elstam_DescribeProgress(object objSender, System.EventArgs e)
		{
			ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, mclsElstam.mstrDescribeProgress);
		}
		
		private void DruckPositionenBelegen()
		{
		}
		private void SkaliereDruckPositionen()
		{
			if (landScape){
			}
			else {
			}
		}
		#region Allgemein
		/// <summary>
		/// Event handlers are wired in code, including Load, so this must run in the constructor
		/// before the form is shown.
		/// </summary>
		private  void PropertySet()
		{
			this.ToolStripComboBox1.KeyDown += new KeyEventHandler(this.ToolStripComboBox1_KeyDown);
			this.ToolStripComboBox1.SelectedIndexChanged += new EventHandler(this.ToolStripComboBox1_SelectedIndexChanged);
			this.ToolStripComboBox1.TextChanged += new EventHandler(this.ToolStripComboBox1_TextChanged);
			this.TStripScreenShot.Click += new EventHandler(this.TStripScreenShot_Click);
			this.TStripDrucken.Click += new EventHandler(this.TStripDrucken_Click_1);
			
			this.TStripExcelExp.Click += new EventHandler(this.TStripExcelExp_Click);
			
			this.Load += new EventHandler(this.Form_Load);
			this.Paint += new PaintEventHandler(this.Form_Paint);
			this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
			this.Resize += new EventHandler(this.Form_Resize);
			
			this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
		}
		private  void BindeToolStripComboBox()
		{
			// Mandantenliste
			ToolStripComboBox1.ComboBox.DataSource = csMandanten.DtMandanten();
			ToolStripComboBox1.ComboBox.DisplayMember = "cbListField";
			ToolStripComboBox1.ComboBox.ValueMember = "MandNr";
			ToolStripComboBox1.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			
			if(ToolStripComboBox1.ComboBox.Items.Count > 0){
				try{
					// If assigning the global client number throws, the first client in the list
					// is shown instead.
					ToolStripComboBox1.ComboBox.SelectedValue = GlobalParam.MandNr;
				}
				catch {
					ToolStripComboBox1.ComboBox.SelectedIndex = 0;
                }
			}
			
		}
		
		private  void ToolStripButton1_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
				ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
			}
		}
		private void LeseBerechtigungen()
		{
			BenutzerVerw Berecht = new BenutzerVerw();
			// Only permission level 15 for "L.10" enables the pre-check. Any other value disables
			// it.
			if(Berecht.ModAdminRecht(GlobalParam.glngzertifikat, mintMandNr, "L.10", GlobalParam.CodeProduktName) == 15){
				BtPlausi.Enabled = true;
			}
			else {
				BtPlausi.Enabled = false;
			}
		}
		
		private void MandantChangeEreignis()
		{
			if(mblnAktion) {
				if(ToolStripComboBox1.ComboBox.Items.Count > 0) {
					// Convert.ToInt32 yields 0 for a null SelectedValue.
					mintMandNr = Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
					GlobalParam.MandNr = mintMandNr;
					LeseBerechtigungen();
					OpenCls();
				}
				else {
					MessageBox.Show("Keine Mandanten im Programm hinterlegt. Bitte diese erst erfassen!");
				}
			}
		}
		
		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape) {
				this.Close();
				return;
			}
			if (e.KeyCode == Keys.F1) {
				OpenHandbuch Hand = new OpenHandbuch();
				Hand.UnId = "{C7052E40-2153-4FB8-9225-F85CC6F81A18}";
				Hand.ShowDialog();
				return;
			}
			if (e.KeyCode == Keys.F12) {
				PanelPassw.Visible = true;
				TbPassw.Focus();
				return;
			}
			return;
		}

		private void Form_Load(System.Object sender, System.EventArgs e)
		{
			// A client number set through MandNr before loading locks the client selection to that
			// number.
			if(mintMandNr != 0){
				ToolStripComboBox1.ComboBox.Enabled = false;
			}
			if(GlobalParam.DeuvTest){
				MessageBox.Show("Du arbeitest mit der Testversion");
				ChkTest.Checked = true;
			}
			else {
				ChkTest.Checked = false;
				ChkTest.Visible = false;
			}
			
			ColorInForm.SetFormFarben(this);
			this.toolStrip1.CausesValidation = true;
			
			IniFiles.FensterGetSetting(this);
			
			mclsElstam.DescribeStatus += new EventHandler(Elstam_DescribeStatus);
			mclsElstam.DescribeProgress += new EventHandler(Elstam_DescribeProgress);
			
			BindeToolStripComboBox();
			
			// Without a preset number, the combo box's selection is used, and an empty list gives
			// 0.
			if(mintMandNr == 0){
				mintMandNr = Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
			}
			LeseBerechtigungen();
			
			OpenCls();
			
			ToolStripComboBox1.Focus();
			
			
			// Set only at the very end of loading. Binding the combo box and selecting the client
			// raise its change events, and while this flag is false MandantChangeEreignis ignores
			// them, so OpenCls runs once here instead of again for each event.
			mblnAktion = true;
		}
		
		private void OpenCls()
		{
			mstrMandantenName = ClsAllgLohnFunktionen.ModMandantName(mintMandNr, true);
			
			// BtPlausi.Enabled reflects the permission at this point. GetOffeneElstamMeldungen may
			// enable it again when data exists, so the result is combined with the saved value:
			// data alone never enables the pre-check without the permission.
			bool blnRecht = BtPlausi.Enabled;
			BtVersenden.Enabled = false;
			GetOffeneElstamMeldungen();
			BtPlausi.Enabled = BtPlausi.Enabled && blnRecht;

		}
		private  void Form_Paint(object sender, PaintEventArgs e) {
			if (GlobalParam.FarbVerlauf) {
				Graphics g = e.Graphics;
				System.Drawing.RectangleF rect = new Rectangle(0, 0, this.Width, this.Height);
				LinearGradientBrush brush = new LinearGradientBrush(rect, this.BackColor, System.Drawing.Color.White, LinearGradientMode.Vertical);
				
				g.FillRectangle(brush, rect);
			}
		}
		
		private  void Form_FormClosing(System.Object sender, CancelEventArgs e)
		{
			IniFiles.FensterSaveSetting(this);
			// Printer settings are written on every close, even when they did not change.
			WritePrinterSettings();
			e.Cancel = false;
		}
		
		
		private  void Form_Resize(System.Object sender, System.EventArgs e)
		{
			// Repaints so the gradient is redrawn for the new size.
			this.Invalidate();
		}
	
		private  void ToolStripComboBox1_TextChanged(System.Object sender, System.EventArgs e)
		{
			// The combo box is always switched to DropDownList during binding, so changes normally
			// go through SelectedIndexChanged. Text changes raised before the style is set fall
			// into the period when mblnAktion is still false.
			if(ToolStripComboBox1.ComboBox.DropDownStyle != ComboBoxStyle.DropDownList) {
				MandantChangeEreignis();
			}
		}
		
		private  void ToolStripComboBox1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if(mblnAktion) {
				MandantChangeEreignis();
			}
		}
		
		private  void ToolStripComboBox1_KeyDown(System.Object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Return:
					break;
				case Keys.Tab:
					break;
			}
		}
		private bool Validation()
		{
			return true;
		}
		#endregion
		#region Drucken
		
		private  void PrintDocument1_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{

			// pageColIndex is zero-based and fromPage/bisPage are one-based, hence the -1.
			// mintCount counts the pages of the current job only. For pages 2 to 4, indices 1, 2
			// and 3 are printed, and the third call sets HasMorePages to false.
			if (!vorschau && pageColIndex >= (fromPage - 1) && pageColIndex <= (bisPage - 1)) {
				drCol.PagePrint(pageColIndex, e);
			}
			else {
				drCol.PagePrint(pageColIndex, e);
			}
			mintCount += 1;
			pageColIndex++;

			if (mintCount < mintAnzSeiten) {
				e.HasMorePages = true;
			}
			else {
				e.HasMorePages = false;
			}
		}
		
		#endregion
		
		private void GetPrinterSettings()
		{
			string tmpStr = "";
			
			// If no entry exists in the ini file, the serialization of the current drSetting is
			// used as the default.
			tmpStr = IniFiles.GetSetting("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
			drSetting.GetDruckSettings(tmpStr);
			fontSize = drSetting.FontSize;
			fontName = drSetting.FontName;
			
			if(drSetting.LandScape) {
				toolStripPrinterName.Text = drSetting.PrinterName + ClsFunktionen.VbCrLf(1) + "Querformat";
			}
			else {
				toolStripPrinterName.Text = drSetting.PrinterName + ClsFunktionen.VbCrLf(1) + "Hochformat";
			}
		}
		private void WritePrinterSettings()
		{
			IniFiles.Write("DruckSettings", mstrSettingName, drSetting.SetDruckSettings());
			
		}
		
		
		private void DruckerAuswahl()
		{
			if(!string.IsNullOrEmpty(drSetting.PrinterName)){
				drSetting.SetPrinterDialogDefaultValue(printDialog1);
			}
			
			if(printDialog1.ShowDialog() == DialogResult.OK){
				// Set only when the dialog is confirmed. Nothing in this form resets it to false.
				mblnDruckerAuwahl = true;
				
				drSetting.GetPrinterDialogDefaultValue(printDialog1);
				printDocument1.PrinterSettings = printDialog1.PrinterSettings;
				System.Drawing.RectangleF rect = printDocument1.DefaultPageSettings.PrintableArea;
				// If the printer reports no printable area, the full paper size is used and the
				// origin stays at 0,0.
				if (rect.IsEmpty) rect.Size = new System.Drawing.SizeF(printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
				
				
				landScape = drSetting.LandScape;
				
				pageLeft = Einstellungen.ConvPixelInCm(float.Parse(rect.Left.ToString()));
				pageTop = Einstellungen.ConvPixelInCm(float.Parse(rect.Top.ToString()));
				// When the stored setting is landscape, width and height are swapped so pageWidth
				// holds the horizontal extent of the printed page.
				if(landScape){
					pageHeight = Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
					pageWidth = Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
				}
				else {
					pageWidth = Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
					pageHeight = Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
				}
			}
			
		}
		
		private void Drucken()
		{
			DruckVorschau druckansicht = new DruckVorschau();
			druckansicht.WindowState = FormWindowState.Maximized;
			druckansicht.ColDruck(drCol.Col());
			druckansicht.PageColDruck(drCol.PageCol());
			druckansicht.PrintDoc(printDocument1);
			druckansicht.ShowDialog();
			
			// From here on, page printing is no longer treated as preview.
			vorschau = false;
			if (druckansicht.Drucken) {
				
				if(ClsFunktionen.PdfDruckSelected(printDocument1.PrinterSettings.PrinterName)){
					// Beim Drucken werden die Clipboarddaten automatisch gefüllt
					//  und stehen zur Verfügung.
					System.Windows.Forms.Clipboard.Clear();
					string strClip ="";
					strClip = ClsFunktionen.ModGetPdfClipBordtext("ElstamDatenabholung", mstrMandantenName, 0, "", 0,0, "","", false,false, false, "","", "");
					System.Windows.Forms.Clipboard.SetText(strClip);
					printDocument1.DocumentName = strClip;

				}
				else {
					printDocument1.DocumentName = "Elstam";
				}
				
				// Nothing is sent to the printer unless the preview returned a start page above
				// zero.
				if (druckansicht.FromPage > 0) {
					fromPage = druckansicht.FromPage;
					bisPage = druckansicht.BisPage;

					// The first page is converted to a zero-based index and the page count is the
					// inclusive range. For pages 2 to 4: pageColIndex = 1, mintAnzSeiten = 4 - 2 +
					// 1 = 3.
					pageColIndex = fromPage - 1;
					mintCount = 0;
					mintAnzSeiten = bisPage - fromPage + 1;
					printDocument1.Print();
				}
			}

		}
		
		void TStripDrucken_Click_1(object sender, EventArgs e)
		{
			Drucken();
			progressBar1.Value = 0;
		}
		void TStripExcelExp_Click(object sender, EventArgs e)
		{
		}
		
		void TStripScreenShot_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
				ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
			}
		}
		
		private void FormSkalieren()
		{
			if(GlobalParam.ScaleAuswertungen > 0){
				// Panels are anchored top-left while controls are scaled, so the scaling does not
				// also stretch them through their anchors. Full anchoring is restored afterwards.
				panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				PanelFortschriftt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				
				ColorInForm.ScaleControlsGrösseÄndern(GlobalParam.ScaleAuswertungen, this, true);
			}
			else {
				ColorInForm.ScaleControlsGrösseÄndern(GlobalParam.ScaleAuswertungen, this, false);
				
			}
			
			if(GlobalParam.ScaleAuswertungen > 0){
				
				panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				PanelFortschriftt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			}
			
			
		}
		private void GetOffeneElstamMeldungen()
		{
			//		ElstamAnfrage
			
			ListTicket.Items.Clear();
			ListBox1.Items.Clear();
			// ErstelltDatenArt is compared as text with DtosToday, so only records created before
			// today are listed. This relies on both values using the same sortable format.
			clsPrimary.Open("SELECT * FROM LoElstam WHERE MandNr = " + mintMandNr + " AND  Verarbeitet = " + DatenManager.GlobalParam.BoolFalse() + " and ErstelltDatenArt < '"+ ClsFunktionen.DtosToday(false) + "' ORDER BY ErstelltDatenart", "",false, false, "");
			// Any record enables the pre-check, even if every record is of type ElsterLohnDaten
			// and none appears in the ticket list.
			if(clsPrimary.DataRecordCount() > 0){
				BtPlausi.Enabled = true;
				for (int i = 0; i <= clsPrimary.DataRecordCount() - 1; i++) {
					if(clsPrimary.GetDataFieldValue("DatenArt", i) != "ElsterLohnDaten"){
						ListTicket.Items.Add(clsPrimary.GetDataFieldValue("TransferTicket", i) + " " + ClsFunktionen.CTOD(clsPrimary.GetDataFieldValue("ErstelltDatenart", i)) + " " + clsPrimary.GetDataFieldValue("DatenArt", i));
					}
				}
			}
			else {
				// With no records, the user decides whether a query without data is still allowed.
				// Answering No disables the pre-check, and Yes enables it only as far as the
				// permission allows.
				if (MessageBox.Show("Keine Daten für die Datenabholung gefunden." + ClsFunktionen.VbCrLf(1) +
				                    "Es kann aber eine Leerabfrage für das für den Mandanten hinterlegte ElsterZertifkat gestellt werden." + ClsFunktionen.VbCrLf(1) +
				                    "Verarbeitet werden dann (mandantenübergreifend) ALLE von ELSTER für dieses Zertfitikat bereitgestellten "  + ClsFunktionen.VbCrLf(1) +
				                    "und noch nicht abgeholten und quittierten Bestätigungslisten."  + ClsFunktionen.VbCrLf(1) +
				                    "Dies ist durchaus sinnvoll."  + ClsFunktionen.VbCrLf(1),
				                    "Datenabholung", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
					BtPlausi.Enabled = false;
				}
				else {
					BtPlausi.Enabled = true;
				}
			}
			
			// Loaded for all clients, not only the current one.
			clsElstamId.Open("SELECT * FROM LoElstamID WHERE Verarbeitet = " + DatenManager.GlobalParam.BoolFalse(), "",false, false, "");
		}
		/// <summary>
		/// Returns false if the ELSTER call failed. With blnPlausi true the run is only a
		/// pre-check, and only a successful pre-check enables BtVersenden.
		/// </summary>
		private bool SendeOffeneElstamMeldungen(bool blnPlausi)
		{
			bool blnFehler = false;
			
			mstrElstamHinweis = "";
			ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Prüfe Anforderungen");
			progressBar1.Value = 0;
			
			
			blnFehler = false;
			
			// The collection is emptied before each run so pages from an earlier run are not
			// printed again. The page size that applies is whatever the last printer selection
			// left.
			drCol.Init();
			mclsElstam.DrCollectionSet(drCol, pageHeight, pageWidth);
			
			
			if(!ElsterDatenabholung(blnPlausi)){
				blnFehler = true;
			}
			
			ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig");
			progressBar1.Value = 0;
			if(blnFehler){
				if(mstrElstamHinweis != ""){
					MessageBox.Show(mstrElstamHinweis, "Validierung" , MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else {
					MessageBox.Show("Es sind bei zumindest einem Transferticket Fehler aufgetreten - Datenabholung schlägt dort fehl", "Validierung" , MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				return false;
			}
			else {
				if(blnPlausi){
					MessageBox.Show("Keine Fehler bei der Vorabprüfung aufgetreten." + ClsFunktionen.VbCrLf(1) + "Das Versenden kann ausgelöst werden.", "Validierung" , MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else {
					MessageBox.Show("Die Elstam-Meldungen wurden erfolgreich abgsetzt.", "ELSTAM-Datenabholung", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			return true;
		}
		
		private bool ElsterDatenabholung(bool blnPlausi)
		{
			
			//Dienste 9 (ElsterTransfer) und dann 8 (Datenabholung)
			string AbfrageAntwort = "";
			
			mclsElstam.InitDatenbankenAbholung();
			mclsElstam.Test = ChkTest.Checked;
			mclsElstam.InitDatenbanken(mintMandNr);
			
			mclsElstam.verfahren = "ElsterDatenabholung";
			mclsElstam.Datenart = "ElsterLohn2Daten";
			mclsElstam.Plausi = blnPlausi;
			mclsElstam.MockSystem = false;
			mintDienst = 8;
			
			switch(mintDienst) {
				case 8:
					//Mit dem Ticket wird das Versenden der L2-Daten überprüft
					mclsElstam.MockSystem = false;
					mclsElstam.DatenAbholungTransferTicket = mstrKey;
					mclsElstam.Datenart = "ElsterLohn2Daten";
					mclsElstam.ElsterDatenAbholungsArt = "AnmeldeBestaetigungsListe";
					mclsElstam.Dienst = 8;
					break;
				case 9:
					// mit der erhaltenen ID kann dann hiermit die BestätigungsListe runtergeladen werden...
					//Info: Ist die DatenId nicht bekannt hilft möglicherweise ein nochmaliger Aufruf der '8' für eine erneute Transferticket Ausgabe.

					if(mstrKey == ""){
						MessageBox.Show("Datenabholungsid nicht vorhanden - Abbruch.", "Validierung" , MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
					mclsElstam.ElsterDatenAbholungsArt = "DownloadDatenUeberId";
					mclsElstam.ElsterDatenAbholungID = mstrKey;
					mclsElstam.MockSystem = false;
					mclsElstam.Dienst = 9;

					break;
				case 10:
					// und mit dieser DatenTransferId kann dann die Datenabholung von diesem Transferticket quittiert werden...
					if(mstrKey == ""){
						MessageBox.Show("Datenabholungs-Id nicht vorhanden - Abbruch.", "Validierung" , MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
					mclsElstam.ElsterDatenAbholungsArt = "VersandBestaetigung";
					mclsElstam.ElsterDatenAbholungID = mstrKey;
					mclsElstam.MockSystem = false;
					mclsElstam.Dienst = 10;
					break;
			}

			
			// On failure the hint and the raw response are kept. SendeOffeneElstamMeldungen shows
			// the hint, or a generic message if the hint is empty.
			if(!mclsElstam.Elstam(ref AbfrageAntwort)){
				mstrElstamHinweis = mclsElstam.ElstamHinweis;
				ListBox1.Items.Add(AbfrageAntwort);
				return false;
			}
			
			return true;
		}
		
		
		private void BtPlausi_Click(object sender, EventArgs e)
		{
			if(SendeOffeneElstamMeldungen(true)){
				BtVersenden.Enabled = true;
			}

			
		}

		private void BtVersenden_Click(object sender, EventArgs e)
		{
			
			ListBox1.Items.Clear();
			// Must run before sending, because the page width and height passed to DrCollectionSet
			// come from the chosen printer's printable area.
			DruckerAuswahl();
			if(!mblnDruckerAuwahl) {
				MessageBox.Show("Bitte den Drucker für die Informationen bestimmen", "Druckerauswahl", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			
			if(SendeOffeneElstamMeldungen(false)){
				
				// Turns the elements collected during sending into pages. The page index and count
				// are reset so printing starts at the first page.
				drCol.PageCollectionAdd();
				
				mintCount = 0;
				pageColIndex = 0;
				mintAnzSeiten = drCol.PageColCount();
				if (drCol.PageColCount() > 0) {
					MessageBox.Show("Es folgt der Druck der ELSTAM-Rueckmeldung", "Drucken Elstam-Protokoll",  MessageBoxButtons.OK, MessageBoxIcon.Information);
					//----------------------------
					Drucken();
					//----------------------------
				}
			}
			// Postfachinhalt für andere Mandanten anfordern...
			if(mclsElstam.PostfachAntwortAndereMandanten(ListBox1)) {
				ListBox1.Refresh();
				MessageBox.Show("Es wurden auch Daten für andere Mandantenbereitgestellt. (siehe rechtes Übersichtsfenster)");
			}
			
		}
		
		private void TbPassw_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(TbPassw.Text.ToLower() == "<admin-password>"){
				MessageBox.Show("Passwort OK");
				mblnPwOk = true;
				BtBereitstellen.Enabled = true;
			}
			else {
				MessageBox.Show("Passwort fehlerhaft");
			}
		}
		
		private void BtBereitstellen_Click(object sender, EventArgs e)
		{
			string strPostfachAnfrage = "";
			string ApiErrorMessage = "";
			// At least one mode must be ticked. 'nurTFT' takes precedence and only updates the
			// transfer ticket. After that a path is required, and the log file mode takes
			// precedence over 'ausOttoRm'.
			if(!ChkNrTFT.Checked && ! ChkAusOtto.Checked && !ChkLogDatei.Checked){
				MessageBox.Show("Bitte 'ausOttoRm' oder 'nurTFT' oder 'aus Logdatei' aktivieren");
				return;
			}
			
			if(ChkNrTFT.Checked){
				mclsElstam.InitDatenbanken(mintMandNr);
				mclsElstam.AktualisiereTransferTicker(TbTransferTicket.Text);
				MessageBox.Show("Fertig");
				return;
			}
			if(TbPfad.Text == ""){
				MessageBox.Show("Bitte 'ausOttoRm oder nurTFT aktivieren");
				return;
			}
			
			drCol.Init();
			// The printer is chosen before anything is read, so DrCollectionSet below gets the
			// page size. Cancelling stops the run with no data processed.
			ShowPrintDialog();
			if(mblnDruckAbgebrochen) {
				return;
			}

			if(ChkLogDatei.Checked){
				mclsElstam.InitDatenbanken(mintMandNr);
				mclsElstam.LeseDatenAusLogDatei(TbPfad.Text);
				if(mclsElstam.PostfachAntwortAndereMandanten(ListBox1)) {
					ListBox1.Refresh();
					MessageBox.Show("Es wurden auch Daten für andere Mandantenbereitgestellt.");
				}
				
				MessageBox.Show("Fertig");
				return;
			}
			
			
			ClsAllgLohnFunktionen.ModGetXmlInhalt(TbPfad.Text, ref strPostfachAnfrage);
			
			mclsElstam.DrCollectionSet(drCol, pageHeight, pageWidth);
			
			mclsElstam.InitDatenbankenAbholung();
			mclsElstam.Test = ChkTest.Checked;
			mclsElstam.InitDatenbanken(mintMandNr);
			
			mclsElstam.verfahren = "ElsterDatenabholung";
			mclsElstam.Datenart = "TestDatenabholung";
			mclsElstam.AusOttoRm = ChkAusOtto.Checked;
			mclsElstam.MockSystem = false;
			mclsElstam.PostfachAnfrageAlle = ChkPostfachAnfrageAlle.Checked;
			mclsElstam.DatenAbholungTransferTicket = TbTransferTicket.Text;
			
			if(ChkAusOtto.Checked){
				mclsElstam.GetÄnderungsListenInhalt(strPostfachAnfrage, "", "");
			}
			else {
				if(mclsElstam.Elstam(ref ApiErrorMessage)){
					mclsElstam.GetDatenAusPostfachAnfrage(strPostfachAnfrage);
					mclsElstam.VerarbeiteID(strPostfachAnfrage, false);
				}
			}
			
			
			drCol.PageCollectionAdd();
			
			mintCount = 0;
			pageColIndex = 0;
			mintAnzSeiten = drCol.PageColCount();
			if (drCol.PageColCount() > 0) {
				MessageBox.Show("Es folgt der Druck der ELSTAM-Rueckmeldung", "Drucken Elstam-Protokoll",  MessageBoxButtons.OK, MessageBoxIcon.Information);
				Drucken();
			}
			
		}
		
		private void BtPfad_Click(object sender, EventArgs e)
		{
			string strFilter = "Zertifikat-Dateien (*.txt)|*.txt|Alle Dateien (*.*)|*.*)";
			TbPfad.Text = ClsFunktionen.GetFilePath(TbPfad.Text, strFilter);
		}
		private void BtTransferticket_Click(object sender, EventArgs e)
		{
			int intPos1 = 0;
			string strSelText = "";
			if(ListTicket.Items.Count > 0){
				// A single entry is used without being selected. With several entries, exactly one
				// must be selected.
				if(ListTicket.Items.Count == 1){
					strSelText = ListTicket.Items[0].ToString();
				}
				else {
					if(ListTicket.SelectedItems.Count == 1){
						strSelText = ListTicket.SelectedItem.ToString();
					}
					else {
						MessageBox.Show("Bitte das gewünschte Transferticket markieren");
						return;
					}
				}
				// The ticket is the text up to the first space, matching how
				// GetOffeneElstamMeldungen builds the entries (ticket, date, type). An entry
				// without a space is taken whole.
				intPos1 = ClsFunktionen.InStr(strSelText, " ");
				if(intPos1 > 0){
					TbTransferTicket.Text = ClsFunktionen.Left(strSelText, intPos1 - 1);
				}
				else {
					TbTransferTicket.Text = strSelText;
				}
			}
		}
		private void ShowPrintDialog()
		{
			ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Druckerauswahl");
			
			if(!string.IsNullOrEmpty(drSetting.PrinterName)){
				drSetting.SetPrinterDialogDefaultValue(printDialog1);
			}
			
			// Only Cancel aborts. Any other dialog result continues with the dialog's printer
			// settings.
			mblnDruckAbgebrochen = printDialog1.ShowDialog() == DialogResult.Cancel;
			if(mblnDruckAbgebrochen){
				MessageBox.Show("Sie haben die Routine für die Druckervoreinstellung abgebrochen" + ClsFunktionen.VbCrLf(1) + "So kann kein Druck erfolgen. Die Kennzeichnung wird zurückgenommen", "Validierung" , MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			drSetting.GetPrinterDialogDefaultValue(printDialog1);
			printDocument1.PrinterSettings = printDialog1.PrinterSettings;
			System.Drawing.RectangleF rect = printDocument1.DefaultPageSettings.PrintableArea;
			if (rect.IsEmpty) rect.Size = new System.Drawing.SizeF(printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
			
			
			landScape = drSetting.LandScape;
			
			pageLeft = Einstellungen.ConvPixelInCm(float.Parse(rect.Left.ToString()));
			pageTop = Einstellungen.ConvPixelInCm(float.Parse(rect.Top.ToString()));
			if(landScape){
				pageHeight = Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
				pageWidth = Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
			}
			else {
				pageWidth = Einstellungen.ConvPixelInCm(float.Parse(rect.Width.ToString()));
				pageHeight = Einstellungen.ConvPixelInCm(float.Parse(rect.Height.ToString()));
			}
			
		}
	}
}
