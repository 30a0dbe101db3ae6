/*
 * Lets the user pick a Mandant and gather employees for one of four Dienst modes (1 to 4) into the
 * in-memory table mRs. Each gathered employee is listed in CheckedListBox1, and rejected rows go
 * to ListBox1. The ticked rows are handed to ClsElstam, first as a plausibility check and then as
 * a send, and the protocol pages it fills into drCol are printed through a preview. Callers set
 * the write-only properties before the form is shown, because Form_Load and OpenCls read them. The
 * user then gathers employees, checks them, and sends. BtVersenden is only enabled after a
 * successful check, and the send asks for a printer first because page geometry must be known
 * before ClsElstam builds pages.
 */
using CommonForms;
using Layer;
using OwnFunctions;
using ReportProgram;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lohn
{
	/// <summary>
	/// One instance serves a single Dienst. The Dienst, Mandant and optional LoPersElstam row are
	/// fixed by the property setters before Load, and OpenCls decides from them what is gathered
	/// automatically.
	/// </summary>
	public class ElstamAnAbmeldung : Form
	{
		/// <summary>
		/// Runs the check and the send. Its DescribeStatus and DescribeProgress events are hooked
		/// up in Form_Load and feed ListBox2 and the status label.
		/// </summary>
		Layer.ClsElstam mclsElstam = new Layer.ClsElstam();
		/// <summary>
		/// Result of the latest employee query. SchreibeInRs and AnDatenKomplett read it by row
		/// index, so it must not be reopened between the query and those calls.
		/// </summary>
		Layer.DataSimple clsPrimary = new Layer.DataSimple();
		/// <summary>
		/// LoPersElstam rows of the current Mandant. The gathering code uses them to skip employees
		/// already recorded there, and OpenCls narrows them to a single row when PersElstamUnId is
		/// set.
		/// </summary>
		Layer.DataSimple clsPersElstam = new Layer.DataSimple();
		Layer.DataSimple clsFirmen = new Layer.DataSimple();
		/// <summary>
		/// Working table built by RsCreate, with one row per offered employee. Its rows stay in the
		/// same order as the CheckedListBox1 items, and Elstam relies on that order when it filters
		/// by ticked index.
		/// </summary>
		Layer.DataSimple mRs = new Layer.DataSimple();
		/// <summary>
		/// When non-empty, OpenCls loads only the LoPersElstam row with this UnId instead of
		/// searching the personnel tables.
		/// </summary>
		string mstrPersElstamUnId = string.Empty;
		/// <summary>
		/// Reference date as a string. It is compared with the literal "2013/01/01" and with today
		/// by the StringCompare helpers, so it must be in the same sortable form that DTOS and
		/// DtosToday produce.
		/// </summary>
		string mstrRefdatum = string.Empty;
		/// <summary>
		/// Stays false until the end of Form_Load, so the SelectedIndexChanged raised while the
		/// combo box is bound does not reload data a second time.
		/// </summary>
		bool mblnAktion;
		int mintMandNr;
		int mintDienst;
		/// <summary>
		/// Tested for 0 and 1. A value of 1 selects employees whose ElstamAn is already set and
		/// skips the repeat question in StelleAlleAktivenBereit.
		/// </summary>
		int mintUmmeldungArt;
		bool mblnAusAbmAusSteuerDaten;
		/// <summary>
		/// True only for right level 15. Every place that re-enables BtPlausi uses this flag, so
		/// the right is never bypassed by a later list rebuild.
		/// </summary>
		bool mblnPlausiRecht;
		/// <summary>
		/// Set by ShowPrintDialog; BtVersenden_Click stops when it is true.
		/// </summary>
		bool mblnDruckAbgebrochen;

		PrintDialog printDialog1 = new PrintDialog();
		System.Drawing.Printing.PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();
		ReportProgram.DruckSettings drSetting = new DruckSettings();
		ReportProgram.PrintElement oText = new ReportProgram.PrintElement();
		/// <summary>
		/// Collects the protocol pages that mclsElstam fills during a send. Drucken hands them to
		/// the preview, and PrintDocument1_PrintPage prints them by index.
		/// </summary>
		ReportProgram.DruckCollection drCol = new ReportProgram.DruckCollection();
		/// <summary>
		/// Pages printed so far in the current job. PrintDocument1_PrintPage stops when this
		/// reaches mintAnzSeiten.
		/// </summary>
		int mintCount;
		int mintAnzSeiten;
		/// <summary>
		/// One-based first page of the range chosen in the preview.
		/// </summary>
		int fromPage;
		int bisPage;
		/// <summary>
		/// Zero-based index into drCol's page collection for the next page to print. Drucken sets
		/// it to fromPage - 1.
		/// </summary>
		int pageColIndex = 1;

		/// <summary>
		/// Page geometry in centimetres, computed by ShowPrintDialog and passed to DrCollectionSet
		/// when a send starts.
		/// </summary>
		float pageLeft;
		float pageTop;
		float pageWidth;
		float pageHeight;
		float mdblRechterRand;
		bool landScape;
		/// <summary>
		/// True until the first preview dialog has closed.
		/// </summary>
		bool vorschau = true;
		float fontSize = 10;
		string fontName = "Arial";
		/// <summary>
		/// Key under the "DruckSettings" section where the printer choice is read and written.
		/// </summary>
		string mstrSettingName = "DruckElstamAnf";
		string mstrMandantenName = "";

		/// <summary>
		/// Write-only setters. They must be called before Show, because Form_Load uses a non-zero
		/// MandNr to lock the combo box.
		/// </summary>
		public int MandNr
		{
			set { mintMandNr = value; }
		}
		public int Dienst
		{
			set { mintDienst = value; }
		}
		public int ElstamUmmeldungArt
		{
			set { mintUmmeldungArt = value; }
		}
		public bool AusAbmAusSteuerDaten
		{
			set { mblnAusAbmAusSteuerDaten = value; }
		}
		public string PersElstamUnId
		{
			set { mstrPersElstamUnId = value; }
		}
		/// <summary>
		/// PropertySet must run before any event can fire, so the button and form handlers exist.
		/// GetPrinterSettings fills the printer label from the stored setting.
		/// </summary>
		public ElstamAnAbmeldung()
		{
			InitializeComponent();
			PropertySet();
			FormSkalieren();
			GetPrinterSettings();
			printDocument1.PrintPage += PrintDocument1_PrintPage;
		}
		/// <summary>
		/// Appends the latest status text from mclsElstam to ListBox2. Any exception is swallowed,
		/// so a failing status display cannot interrupt a run.
		/// </summary>
		private void Elstam_DescribeStatus(object objSender, EventArgs e)
		{
			try
			{
				ListBox2.Items.Add(mclsElstam.mstrDescribeStatus);
			}
			catch
			{

			}
		}
		/// <summary>
		/// Shows the latest progress text of mclsElstam in the status label.
		/// </summary>
		private void Elstam_DescribeProgress(object objSender, EventArgs e)
		{
			OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, mclsElstam.mstrDescribeProgress);
		}
		private void DruckPositionenBelegen()
		{
		}
		private void SkaliereDruckPositionen()
		{
			if (landScape)
			{

			}
		}
		/// <summary>
		/// Hooks up the handlers that the designer code does not. BtPlausi and BtVersenden get
		/// their Click handlers only here, while BtSonderfall and BtBereitstellen are wired in
		/// InitializeComponent.
		/// </summary>
		private void PropertySet()
		{
			ToolStripComboBox1.KeyDown += ToolStripComboBox1_KeyDown;
			ToolStripComboBox1.SelectedIndexChanged += ToolStripComboBox1_SelectedIndexChanged;
			ToolStripComboBox1.TextChanged += ToolStripComboBox1_TextChanged;
			TStripScreenShot.Click += TStripScreenShot_Click;
			TStripDrucken.Click += TStripDrucken_Click_1;
			TStripExcelExp.Click += TStripExcelExp_Click;
			BtPlausi.Click += BtPlausi_Click;
			BtVersenden.Click += BtVersenden_Click;
			Load += Form_Load;
			Paint += Form_Paint;
			FormClosing += Form_FormClosing;
			Resize += Form_Resize;
			KeyDown += Form_KeyDown;
			OwnFunctions.TextBoxValidation.PropertySetDatumsFelder(TbAbDatum, false);

		}

		/// <summary>
		/// Binds the combo box to the Mandant table, shown by cbListField and valued by MandNr, and
		/// tries to preselect the global MandNr. If that assignment throws, the first entry is
		/// selected instead. The style is set to DropDownList, so ToolStripComboBox1_TextChanged
		/// never triggers a reload.
		/// </summary>
		private void BindeToolStripComboBox()
		{
			ToolStripComboBox1.ComboBox.DataSource = Layer.csMandanten.DtMandanten();
			ToolStripComboBox1.ComboBox.DisplayMember = "cbListField";
			ToolStripComboBox1.ComboBox.ValueMember = "MandNr";
			ToolStripComboBox1.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			if (ToolStripComboBox1.ComboBox.Items.Count > 0)
			{
				try
				{
					ToolStripComboBox1.ComboBox.SelectedValue = OwnFunctions.GlobalParam.MandNr;
				}
				catch
				{
					ToolStripComboBox1.ComboBox.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Asks for confirmation and then prints the form itself with default printer settings, the
		/// same as TStripScreenShot_Click.
		/// </summary>
		private void ToolStripButton1_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				OwnFunctions.ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
			}
		}
		/// <summary>
		/// Asks BenutzerVerw for the right level on "L.10" for the current certificate, Mandant and
		/// product. Only level 15 enables the check; for example, level 15 enables BtPlausi and
		/// level 7 disables it.
		/// </summary>
		private void LeseBerechtigungen()
		{
			BenutzerVerw cls = new BenutzerVerw();
			int intRecht = 0;
			intRecht = cls.ModAdminRecht(OwnFunctions.GlobalParam.glngzertifikat, mintMandNr, "L.10", OwnFunctions.GlobalParam.CodeProduktName);
			mblnPlausiRecht = intRecht == 15;
			if (intRecht == 15)
			{
				BtPlausi.Enabled = true;
			}
			else
			{
				BtPlausi.Enabled = false;
			}
		}
		/// <summary>
		/// Runs only after Form_Load has finished. It writes the new Mandant into
		/// GlobalParam.MandNr, re-reads the rights for it, and rebuilds the lists through OpenCls.
		/// With an empty combo box it only shows a message.
		/// </summary>
		private void MandantChangeEreignis()
		{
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
		/// KeyPreview is on, so the form sees these keys before the controls. Escape closes the
		/// form. F1 opens the help page chosen by Dienst and returns; for any other Dienst value no
		/// UnId is set. F12 in Dienst 3 reveals the date panel and enables Bereitstellen.
		/// </summary>
		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();

			if (e.KeyCode == Keys.F1)
			{
				CommonForms.OpenHandbuch frm = new OpenHandbuch();
				switch (mintDienst)
				{
					case 4: // Abmeldung
						frm.UnId = "{8B7EF011-50D4-475A-9FC1-4D277F19DD4A}";
						break;
					case 3: // Anmeldung
						frm.UnId = "{B7E34F6E-1812-415E-9E98-ED3B18A6E00F}";
						break;
					case 1: // Erstanmeldung
						frm.UnId = "{373D7641-016A-4D11-93D8-CFFB7D4D6D5F}";
						break;
					case 2: // Ummeldung
						frm.UnId = "{976D04A3-6A6C-4D12-A760-E3EA2F7A6DBB}";
						break;
				}

				frm.ShowDialog();
				return;
			}

			if (e.KeyCode == Keys.F12 && mintDienst == 3)
			{
				PanelAbruf.Visible = true;
				BtBereitstellen.Enabled = true;
				TbAbDatum.Visible = true;

			}



		}
		/// <summary>
		/// The order of steps matters here. Captions and visibility are set per Dienst, window
		/// settings are restored, the ClsElstam events are hooked up, and the combo box is bound.
		/// Then the rights are read and OpenCls gathers data. mblnAktion is switched on last, so
		/// combo changes made during setup do not reload.
		/// </summary>
		private void Form_Load(object sender, EventArgs e)
		{
			// A Mandant passed in by the caller cannot be changed on this form.
			if (mintMandNr != 0)
			{
				ToolStripComboBox1.ComboBox.Enabled = false;
			}

			// The test check box is shown only in test mode. Otherwise it is hidden and unchecked,
			// so Elstam sets mclsElstam.Test to false.
			if (OwnFunctions.GlobalParam.DeuvTest)
			{
				MessageBox.Show("Du arbeitest mit der Testeverion");
				ChkTest.Checked = true;
			}
			else
			{
				ChkTest.Checked = false;
				ChkTest.Visible = false;
			}

			// Dienst 1 and 2 show the date panel for choosing the reference date. Dienst 3 and 4
			// show the button for manual entries instead.
			switch (mintDienst)
			{
				case 1:
					Text = "ELSTAM: Erstanmeldung ELSTAM";
					LbAuswahl.Text = "Anmeldung: Erstanmeldung ELSTAM";
					PanelAbruf.Visible = true;
					break;
				case 2:
					if (mintUmmeldungArt == 0)
					{
						Text = "ELSTAM: Ummeldung wegen Wechsel des Abrechners";
					}
					else
					{
						Text = "ELSTAM: Ummeldung wegen Wechsel der Steuernummer";
					}

					Text = "ELSTAM: Ummeldung:";
					LbAuswahl.Text = "Ummeldung";
					PanelAbruf.Visible = true;
					break;
				case 3:
					BtSonderfall.Visible = true;
					LbAuswahl.Text = "ELSTAM Arbeitnehmeranmeldung"; // Anmeldung
					break;
				case 4:
					Text = "ELSTAM: Arbeitnehmerabmeldung";
					BtSonderfall.Visible = true;
					LbAuswahl.Text = "ELSTAM Arbeitnehmerabmeldung"; // Abmeldung
					break;
			}



			ColorInForm.SetFormFarben(this);
			toolStrip1.CausesValidation = true;

			IniFiles.FensterGetSetting(this);

			mclsElstam.DescribeStatus += Elstam_DescribeStatus;
			mclsElstam.DescribeProgress += Elstam_DescribeProgress;

			BindeToolStripComboBox();
			// A MandNr set by the caller stays and is shown in the locked combo box.
			if (mintMandNr != 0)
			{
				ToolStripComboBox1.ComboBox.SelectedValue = mintMandNr;
			}
			else
			{
				// Without a preset Mandant, the one chosen by BindeToolStripComboBox is taken.
				mintMandNr = Convert.ToInt32(ToolStripComboBox1.ComboBox.SelectedValue);
			}
			LeseBerechtigungen();
			OpenCls();

			ToolStripComboBox1.Focus();
			mblnAktion = true;

		}
		/// <summary>
		/// Resets the buttons and loads the Mandant name and its LoPersElstam rows. With a
		/// PersElstamUnId set, exactly one matching row is listed, with today as the date.
		/// Otherwise the LoFirmenAllgemein row decides the next step. Dienst 1 and 2 only preset
		/// the date and wait for Bereitstellen, while Dienst 3 and 4 gather employees at once,
		/// dated today.
		/// </summary>
		private void OpenCls()
		{

			mstrMandantenName = ClsAllgLohnFunktionen.ModMandantName(mintMandNr, true);
			// Check and send stay disabled until a new list exists, so a send can never use the
			// list of a previous Mandant.
			BtPlausi.Enabled = false;
			BtVersenden.Enabled = false;
			BtBereitstellen.Enabled = true;

			clsPersElstam.Open("SELECT * FROM LoPersElstam WHERE MandNr = " + mintMandNr, "", false, false, "");

			if (mstrPersElstamUnId != "")
			{
				clsPersElstam.Open("SELECT * FROM LoPersElstam WHERE MandNr = " + mintMandNr + " AND UnId = '" + mstrPersElstamUnId.Replace("'", "''") + "'", "", false, false, "");
				// With zero rows or more than one matching row, nothing is listed.
				if (clsPersElstam.DataRecordCount() == 1)
				{
					TbAbDatum.Text = ClsFunktionen.CTOD(ClsFunktionen.DtosToday(false));
					RsCreate();
					SchreibeInRsAusExtern(0);

				}
			}
			else
			{
				clsPersElstam.Open("SELECT * FROM LoPersElstam WHERE MandNr = " + mintMandNr, "", false, false, "");

				clsFirmen.Open("SELECT Sperre,MandNr,ElstamErstAnmeldung,MonatAbgerechnet,AbrechnungsJahr " + " FROM LoFirmenAllgemein WHERE MandNr=" + mintMandNr, "", false, false, "");
				// Without a LoFirmenAllgemein row for the Mandant, nothing is preset or gathered.
				if (clsFirmen.DataRecordCount() > 0)
				{

					switch (mintDienst)
					{
						case 1: // Erstanmeldung
						case 2:
							if (mintUmmeldungArt == 0)
							{
								// If ElstamErstAnmeldung is already stored, the user is asked
								// whether more employees must be provided. Answering No disables
								// Bereitstellen. In both cases the method returns without
								// presetting the date.
								if (clsFirmen.GetDataFieldValue("ElstamErstAnmeldung", 0) != "")
								{
									if (MessageBox.Show("Achtung: Erstanmeldung ist schon für diesen Mandanten zum " + ClsFunktionen.CTOD(clsFirmen.GetDataFieldValue("ElstamErstAnmeldung", 0)) + " erfolgt. Siehe Firmenstammdaten/Finanzamt." + ClsFunktionen.CrLf() + "Müssen wegen bis heute fehlender Identnummer weitere Mitarbeiter ebenfalls für die Erstanmeldung bereitgestellt werden?", "Validierung", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
									{
										BtBereitstellen.Enabled = false;
									}
									return;
								}
								// Presets the date from the last billed month and year, as
								// computed by GetLfdAbrechnungsmonat; with AbrechnungsJahr 0 it
								// falls back to today.
								TbAbDatum.Text = ClsFunktionen.CTOD(GetLfdAbrechnungsmonat(clsFirmen.GetDataFieldIntValue("MonatAbgerechnet", 0), clsFirmen.GetDataFieldIntValue("AbrechnungsJahr", 0)));

							}
							else
							{
								TbAbDatum.Text = ClsFunktionen.CTOD(GetLfdAbrechnungsmonat(clsFirmen.GetDataFieldIntValue("MonatAbgerechnet", 0), clsFirmen.GetDataFieldIntValue("AbrechnungsJahr", 0)));
							}
							break;
						// Dienst 3 and 4 gather immediately, using today both as the field value
						// and as the reference date.
						case 3: // Anmeldung
							TbAbDatum.Text = ClsFunktionen.CTOD(ClsFunktionen.DtosToday(false));
							mstrRefdatum = ClsFunktionen.DtosToday(false);

							StelleAlleAnzumeldendenBereit();

							break;
						case 4: // Abmeldung
							TbAbDatum.Text = ClsFunktionen.CTOD(ClsFunktionen.DtosToday(false));
							mstrRefdatum = ClsFunktionen.DtosToday(false);

							StelleAlleAbzumeldendenBereit();
							break;
					}
				}
			}
		}


		/// <summary>
		/// When FarbVerlauf is on, paints a vertical gradient from BackColor to white over the
		/// whole window. Form_Resize invalidates the form, so the gradient is redrawn at the new
		/// size.
		/// </summary>
		private void Form_Paint(object sender, PaintEventArgs e)
		{
			if (OwnFunctions.GlobalParam.FarbVerlauf)
			{
				Graphics g = e.Graphics;
				Rectangle MyRectangle = new Rectangle(0, 0, Width, Height);
				System.Drawing.Drawing2D.LinearGradientBrush MyBrush = new System.Drawing.Drawing2D.LinearGradientBrush(MyRectangle, BackColor, Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				g.FillRectangle(MyBrush, MyRectangle);
			}
		}

		/// <summary>
		/// Saves the window position and the printer setting. The close is never cancelled.
		/// </summary>
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			IniFiles.FensterSaveSetting(this);

			WritePrinterSettings();

			e.Cancel = false;
		}

		private void Form_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Acts only when the combo box is not a DropDownList. BindeToolStripComboBox sets that
		/// style, so Mandant changes arrive through SelectedIndexChanged instead.
		/// </summary>
		private void ToolStripComboBox1_TextChanged(object sender, EventArgs e)
		{
			if (ToolStripComboBox1.ComboBox.DropDownStyle != ComboBoxStyle.DropDownList)
			{
				MandantChangeEreignis();
			}
		}

		private void ToolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mblnAktion == true)
			{
				MandantChangeEreignis();
			}
		}

		private void ToolStripComboBox1_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Down:
				case Keys.Up:
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Returns true in every case.
		/// </summary>
		private bool Validation()
		{
			return true;

		}

		/// <summary>
		/// Prints the drCol page at pageColIndex, then advances both counters and requests another
		/// page while fewer than mintAnzSeiten have been printed. For example, with pages 2 to 4
		/// chosen: pageColIndex starts at 1 and mintAnzSeiten is 3, so indexes 1, 2 and 3 are
		/// printed, after which HasMorePages becomes false.
		/// </summary>
		private void PrintDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{

			if (vorschau == false && pageColIndex >= fromPage - 1 && pageColIndex <= bisPage - 1)
			{
				drCol.PagePrint(pageColIndex, e);
			}
			else
			{
				drCol.PagePrint(pageColIndex, e);
			}

			mintCount += 1;
			pageColIndex += 1;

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
		/// Reads the stored setting string, using the current drSetting serialization as the
		/// default, and loads it into drSetting. The printer name and orientation are shown in the
		/// tool strip label.
		/// </summary>
		private void GetPrinterSettings()
		{
			string strDrSetting = IniFiles.GetSetting("DruckSettings", mstrSettingName, this.drSetting.SetDruckSettings());
			this.drSetting.GetDruckSettings(strDrSetting, "");
			fontSize = this.drSetting.FontSize;
			fontName = this.drSetting.FontName;
			if (this.drSetting.LandScape == true)
				toolStripPrinterName.Text = this.drSetting.PrinterName + ClsFunktionen.VbCrLf() + "Querformat";
			else
				toolStripPrinterName.Text = this.drSetting.PrinterName + ClsFunktionen.VbCrLf() + "Hochformat";
		}

		private void WritePrinterSettings()
		{
			OwnFunctions.IniFiles.Write("DruckSettings", mstrSettingName, this.drSetting.SetDruckSettings());
		}
		/// <summary>
		/// Presets the dialog with the stored printer, if there is one. On cancel it sets
		/// mblnDruckAbgebrochen and returns. Otherwise it stores the choice back into drSetting and
		/// assigns it to printDocument1. It then converts the printable area to centimetres for the
		/// pages that mclsElstam will build.
		/// </summary>
		private void ShowPrintDialog()
		{
			OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Druckerauswahl");
			DialogResult result;

			if (!String.IsNullOrEmpty(this.drSetting.PrinterName))
			{
				this.drSetting.SetPrinterDialogDefaultValue(printDialog1);
			}

			result = printDialog1.ShowDialog();
			mblnDruckAbgebrochen = result == DialogResult.Cancel;
			if (result == DialogResult.Cancel)
			{
				// After a cancel the caller neither sends nor prints.
				MessageBox.Show("Sie haben die Routine für die Druckervoreinstellung abgebrochen" + ClsFunktionen.VbCrLf() + "So kann kein Druck erfolgen. Die Kennzeichnung wird zurückgenommen", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			this.drSetting.GetPrinterDialogDefaultValue(printDialog1);

			printDocument1.PrinterSettings = printDialog1.PrinterSettings;

			System.Drawing.RectangleF marg = printDocument1.DefaultPageSettings.PrintableArea;
			// An empty printable area is replaced by the full paper size of the printer's default
			// page settings.
			if (marg.IsEmpty) marg.Size = new SizeF(printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
			landScape = this.drSetting.LandScape;
			pageLeft = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(marg.Left.ToString()));
			pageTop = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(marg.Top.ToString()));

			// In landscape, width and height are taken crosswise from the printable area, so
			// pageWidth holds the area's height.
			if (landScape == true)
			{
				pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(marg.Width.ToString()));
				pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(marg.Height.ToString()));
			}
			else
			{
				pageWidth = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(marg.Width.ToString()));
				pageHeight = ReportProgram.Einstellungen.ConvPixelInCm(float.Parse(marg.Height.ToString()));
			}
		}

		/// <summary>
		/// Shows drCol's pages in a maximised preview. If the user chooses to print and the
		/// selected printer is a PDF printer, a file name is built, put on the clipboard and used
		/// as the document name; otherwise the document name is "Elstam". Printing starts only when
		/// the preview returns a FromPage above 0, and the counters are reset to that range first.
		/// </summary>
		private void Drucken()
		{

			ReportProgram.DruckVorschau prvDialog = new ReportProgram.DruckVorschau();
			prvDialog.WindowState = FormWindowState.Maximized;
			prvDialog.ColDruck(drCol.Col());
			prvDialog.PageColDruck(drCol.PageCol());
			prvDialog.PrintDoc(printDocument1);
			prvDialog.ShowDialog();
			vorschau = false;

			if (prvDialog.Drucken == true)
			{
				if (OwnFunctions.ClsFunktionen.PdfDruckSelected(this.printDocument1.PrinterSettings.PrinterName))
				{
					System.Windows.Forms.Clipboard.Clear();


					String strFileName = "";
					strFileName = OwnFunctions.ClsFunktionen.ModGetPdfClipBordtext("Elstam", mstrMandantenName, 0, "", 0, 0, "", "", false, false, false, "", "", "");

					System.Windows.Forms.Clipboard.SetText(strFileName);
					printDocument1.DocumentName = strFileName;

				}
				else
				{
					printDocument1.DocumentName = "Elstam";
				}
				if (prvDialog.FromPage > 0)
				{
					fromPage = prvDialog.FromPage;
					bisPage = prvDialog.BisPage;
					pageColIndex = fromPage - 1;
					mintCount = 0;
					// For example, pages 3 to 5 give mintAnzSeiten 3 and pageColIndex 2.
					mintAnzSeiten = (bisPage - fromPage + 1);
					printDocument1.Print();
				}
			}
		}
		private void TStripDrucken_Click_1(object sender, EventArgs e)
		{
			Drucken();
			// The progress bar is reset after every print attempt, whether or not anything was
			// printed.
			progressBar1.Value = 0;
		}

		private void TStripExcelExp_Click(object sender, EventArgs e)
		{

		}
		private void TStripScreenShot_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				OwnFunctions.ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
			}
		}
		/// <summary>
		/// When ScaleAuswertungen is above 0, the main panel and lists are anchored only left and
		/// top while ScaleControlsGrösseÄndern resizes the controls. Their stretching anchors are
		/// restored afterwards. At 0 or below, the helper is called with false and the anchors stay
		/// untouched.
		/// </summary>
		private void FormSkalieren()
		{
			// Formular selbst
			if (OwnFunctions.GlobalParam.ScaleAuswertungen > 0)
			{
				panel1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
				PanelFortschriftt.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;

				CheckedListBox1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
				ListBox1.Anchor = AnchorStyles.Left | AnchorStyles.Top;
				ListBox2.Anchor = AnchorStyles.Left | AnchorStyles.Top;

				OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, true);
			}
			else
			{
				OwnFunctions.ColorInForm.ScaleControlsGrösseÄndern(OwnFunctions.GlobalParam.ScaleAuswertungen, this, false);
			}

			if (OwnFunctions.GlobalParam.ScaleAuswertungen > 0)
			{
				panel1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
				PanelFortschriftt.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;

				CheckedListBox1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
				ListBox1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
				ListBox2.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;

			}

		}

		/// <summary>
		/// Needs at least one ticked employee. Elstam(true) runs the check only, and on success
		/// enables BtVersenden. OpenCls disables that button again, and this handler is the only
		/// place that enables it.
		/// </summary>
		private void BtPlausi_Click(object sender, EventArgs e)
		{
			if (!ListboxChecked())
			{
				MessageBox.Show("Keine Arbeitnehmer selektiert", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Überprüfung auf Plausibiliät");
			if (Elstam(true) == true)
			{
				BtVersenden.Enabled = true;
				MessageBox.Show("Die Plausibilitätsprüfung war erfolgreich" + ClsFunktionen.VbCrLf() + "Sie können nun den Versand auslösen", "Überprüfung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Fertig mit der Überprüfung auf Plausibiliät");

		}

		/// <summary>
		/// The printer dialog comes before the send because Elstam(false) passes pageHeight and
		/// pageWidth to DrCollectionSet. ListBox1 is cleared first, so the warning in Elstam about
		/// employees in the error list does not appear during a send.
		/// </summary>
		private void BtVersenden_Click(object sender, EventArgs e)
		{
			ListBox1.Items.Clear();
			ShowPrintDialog();
			if (mblnDruckAbgebrochen)
				return;

			if (Elstam(false) == true)
			{
				// After a successful send, the collected pages are finalised and counted. The
				// printing counters are reset, and the preview opens only if at least one page
				// exists.
				drCol.PageCollectionAdd();

				mintCount = 0;
				pageColIndex = 0;
				mintAnzSeiten = drCol.PageColCount();
				if (drCol.PageColCount() > 0)
				{
					MessageBox.Show("Es folgt der Druck der ELSTAM-Rueckmeldung", "Drucken Elstam-Protokoll", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					Drucken();
				}
			}
		}

		/// <summary>
		/// Returns today when no year is stored, that is, when intJahr is 0. Otherwise it passes
		/// the month end from ModEOM for the given month and year to ModNextDatum with 1.
		/// </summary>
		private string GetLfdAbrechnungsmonat(int intMonat, int intJahr)
		{
			if (intJahr == 0)
			{
				return ClsFunktionen.DtosToday(false);
			}
			else
			{
				return ClsFunktionen.ModNextDatum(ClsFunktionen.ModEOM(intMonat, intJahr), 1);
			}
		}
		/// <summary>
		/// The first call defines the columns and builds the view. Later calls only delete the
		/// rows, so the schema stays the same across gatherings and a list always starts empty.
		/// </summary>
		private void RsCreate()
		{

			if (mRs.DataViewColumnsCount() == 0)
			{

				mRs.DataTableCreateIntField("MandNr");
				mRs.DataTableCreateIntField("PersonalNr");
				mRs.DataTableCreateStringField("Name");
				mRs.DataTableCreateStringField("IDNR");
				mRs.DataTableCreateIntField("Dienst");
				mRs.DataTableCreateStringField("GeburtsDatum");
				mRs.DataTableCreateStringField("ArbEintritt");
				mRs.DataTableCreateStringField("ArbAustritt");
				mRs.DataTableCreateStringField("RefGueltigAb");
				mRs.DataTableCreateBoolField("HauptArbgeber");
				mRs.DataTableCreateIntField("Steuerklasse");
				mRs.DataTableCreateDecField("KinderFaktor");
				mRs.DataTableCreateStringField("Religion");
				mRs.DataTableCreateDecField("FreibetragJahr");
				mRs.DataTableCreateDecField("FreibetragMonat");
				mRs.DataTableCreateDecField("FreibetragWoche");
				mRs.DataTableCreateDecField("FreibetragTag");
				mRs.DataTableCreateDecField("HinzuBetrag");
				mRs.DataViewSetFromTable();
			}
			else
			{
				if (mRs.DataRecordCount() > 0)
				{
					mRs.DataViewDeleteAllRows();
				}
			}

		}
		/// <summary>
		/// Copies LoPersElstam row c2 into a new mRs row. RefGueltigAb comes from ArbEintritt in
		/// Dienst 3 and from the stored RefGueltigAb in Dienst 4; in Dienst 1 and 2 it is not set.
		/// The tax fields are zeroed. The employee is listed with the date that matches the Dienst,
		/// Bereitstellen is disabled, and BtPlausi follows the right.
		/// </summary>
		private void SchreibeInRsAusExtern(int c2)
		{
			int ACount = 0;
			mRs.DataViewAddNewRow(ref ACount);
			mRs.SetDataViewFieldIntValue("MandNr", ACount, mintMandNr, true);

			mRs.SetDataViewFieldIntValue("PersonalNr", ACount, clsPersElstam.GetDataFieldIntValue("PersonalNr", c2), true);
			mRs.SetDataViewFieldValue("Name", ACount, clsPersElstam.GetDataFieldValue("Name", c2), true);
			mRs.SetDataViewFieldValue("IdNr", ACount, clsPersElstam.GetDataFieldValue("IdNr", c2), true);
			mRs.SetDataViewFieldIntValue("Dienst", ACount, mintDienst, true);
			mRs.SetDataViewFieldValue("GeburtsDatum", ACount, clsPersElstam.GetDataFieldValue("GeburtsDatum", c2), true);
			mRs.SetDataViewFieldValue("ArbEintritt", ACount, clsPersElstam.GetDataFieldValue("ArbEintritt", c2), true);
			mRs.SetDataViewFieldValue("ArbAustritt", ACount, clsPersElstam.GetDataFieldValue("ArbAustritt", c2), true);
			if (mintDienst == 3)
			{
				mRs.SetDataViewFieldValue("RefGueltigAb", ACount, clsPersElstam.GetDataFieldValue("ArbEintritt", c2), true);
			}
			else
			{
				if (mintDienst == 4)
				{
					mRs.SetDataViewFieldValue("RefGueltigAb", ACount, clsPersElstam.GetDataFieldValue("RefGueltigAb", c2), true);
				}
			}

			mRs.SetDataViewFieldDecValue("Steuerklasse", ACount, 0, true);
			mRs.SetDataViewFieldDecValue("KinderFaktor", ACount, 0, true);
			mRs.SetDataViewFieldValue("Religion", ACount, "", true);
			mRs.SetDataViewFieldDecValue("FreiBetragJahr", ACount, 0, true);
			mRs.SetDataViewFieldDecValue("FreiBetragMonat", ACount, 0, true);
			mRs.SetDataViewFieldDecValue("FreiBetragWoche", ACount, 0, true);
			mRs.SetDataViewFieldDecValue("FreiBetragTag", ACount, 0, true);
			mRs.SetDataViewFieldDecValue("HinzuBetrag", ACount, 0, true);
			mRs.SetDataViewFieldBoolValue("HauptArbgeber", ACount, clsPersElstam.GetDataFieldBoolValue("HauptArbGeber", c2), true);
			mRs.DataViewEndEdit(ACount);
			mRs.Update(false);
			switch (mintDienst)
			{
				case 1:
				case 2:
					CheckedListBox1.Items.Add(clsPersElstam.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPersElstam.GetDataFieldValue("Name", c2));
					break;
				case 3:
					CheckedListBox1.Items.Add(clsPersElstam.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPersElstam.GetDataFieldValue("Name", c2) + " zum " + ClsFunktionen.CTOD(clsPersElstam.GetDataFieldValue("ArbEintritt", c2)));

					break;
				case 4:
					CheckedListBox1.Items.Add(clsPersElstam.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPersElstam.GetDataFieldValue("Name", c2) + " zum " + ClsFunktionen.CTOD(clsPersElstam.GetDataFieldValue("ArbAustritt", c2)));
					break;
			}
			BtBereitstellen.Enabled = false;
			BtPlausi.Enabled = mblnPlausiRecht;

		}

		/// <summary>
		/// Clears all three lists and mRs, then queries the current-year rows (Jahr 0) of the
		/// Mandant. The query keeps rows with ElstamSperre off, not Gesperrt, Abrechnungsart other
		/// than 6, Steuerklasse from 1 to 700, and an IdNr, where ElstamAn is either empty or
		/// earlier than ArbWiedereintritt.
		/// </summary>
		private void StelleAlleAnzumeldendenBereit()
		{
			string strMerker = string.Empty;
			string strWhere;

			CheckedListBox1.Items.Clear();
			ListBox1.Items.Clear();
			ListBox2.Items.Clear();
			RsCreate();

			strWhere = " WHERE LoPersVerarbDaten.MandNr = " + mintMandNr + " AND LoPersVerarbDaten.Jahr = 0" + " AND ElstamSperre = " + DatenManager.GlobalParam.BoolFalse();
			strWhere = strWhere + " AND (ElstamAn ='' OR (ElstamAn <> '' AND ArbWiedereintritt > ElstamAn)) ";
			strWhere = strWhere + " AND Abrechnungsart <> 6 AND Steuerklasse > 0 and Steuerklasse <= 700 AND IdNr <> '' AND Gesperrt = " + DatenManager.GlobalParam.BoolFalse();

			// The reference date is read back from the text box, which OpenCls has just set to
			// today.
			mstrRefdatum = ClsFunktionen.DTOS(TbAbDatum.Text);

			clsPrimary.Open("SELECT LoPersAllgemein.PersonalNr, Name,Vorname, ArbEintritt,ArbAustritt,ArbWiedereintritt,SteuerKlasse"
				 + ",AbrechnungsArt,GeburtsDatum,IdNr, SteuerKlasse  ,ElstamAn,ElstamAb " +
				" FROM LoPersAllgemein LEFT JOIN LoPersVerarbDaten ON " +
				" LoPersAllgemein.MandNr = LoPersVerarbDaten.MandNr AND LoPersAllgemein.PersonalNr = LoPersVerarbDaten.PersonalNr " + strWhere + " ORDER BY LoPersAllgemein.PersonalNr ", "", false, false, "");

			if (clsPrimary.DataRecordCount() > 0)
			{
				for (int i = 0; i < clsPrimary.DataRecordCount(); i++)
				{
					strMerker = "";
					// Rows with ElstamAn set and ElstamAb empty are passed over; only the other
					// rows are tested below.
					if (clsPrimary.GetDataFieldValue("ElstamAn", i) != "" && clsPrimary.GetDataFieldValue("ElstamAb", i) == "")
					{
						// diese Abfrage ist ggfs ob bei einem MD das Steuerkennzeichen vorgibt
					}
					else
					{
						// ModAnmeldeRelevant supplies in strMerker the date to report, which
						// becomes the entry date. The row is dropped if ElstamAb lies after that
						// date or if LoPersElstam already holds this report. A missing birth date
						// sends the row to the error list instead of mRs.
						if (Layer.ClsAllgLohnFunktionen.ModAnmeldeRelevant(ref strMerker, clsPrimary, i, mstrRefdatum) == true)
						{
							if (ClsFunktionen.StringCompareGroesser(clsPrimary.GetDataFieldValue("ElstamAb", i), strMerker) == false)
							{
								if (Layer.ClsAllgLohnFunktionen.ModAnmeldungInPersElstam(clsPrimary.GetDataFieldIntValue("PersonalNr", i), strMerker, clsPersElstam) == false)
								{
									if (clsPrimary.GetDataFieldValue("GeburtsDatum", i) != "")
									{
										SchreibeInRs(i, 3, strMerker, "", mstrRefdatum);
									}
									else
									{
										ListBox1.Items.Add("Fehler: " + clsPrimary.GetDataFieldIntValue("PersonalNr", i).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", i) + " zum " + ClsFunktionen.CTOD(strMerker) + " Kein Geburtsdatum");

									}
								}
							}
						}
					}
				}
			}


			// With no row gathered, both Bereitstellen and the check stay disabled and the user is
			// told. Otherwise only the check is enabled, subject to the right.
			if (mRs.DataRecordCount() == 0)
			{
				MessageBox.Show("Keine Arbeitnehmer zum Anmeldung vom Programm gefunden!" + ClsFunktionen.VbCrLf() +
					"Eine ELSTAM-Meldung ist erst frühstens am Tag der Arbeitsaufnahme möglich.", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				BtBereitstellen.Enabled = false;
				BtPlausi.Enabled = false;
				return;
			}
			else
			{
				BtBereitstellen.Enabled = false;
				BtPlausi.Enabled = mblnPlausiRecht;
			}
		}

		/// <summary>
		/// Derives the valid-from date from the Dienst. Dienst 1 and 2 take the later of the entry
		/// and reference dates; for example, entry "2020/03/01" with reference "2021/01/01" gives
		/// the reference date. Dienst 3 takes the reference date for entries before 2013/01/01 and
		/// the entry date otherwise. Dienst 4 takes the reference date, which the callers pass as
		/// ElstamAn.
		/// </summary>
		private void SchreibeInRs(int c2, int intDienst, string strEintritt, string strAustritt, string strRefDatum)
		{
			int ACount = 0;
			string strRefGueltigAb = string.Empty;

			bool blnExist = false;

			switch (mintDienst)
			{
				case 1:
				case 2:
					strRefGueltigAb = ClsFunktionen.IIf(ClsFunktionen.StringCompareKleiner(strEintritt, strRefDatum), strRefDatum, strEintritt);
					break;
				case 3:
					strRefGueltigAb = ClsFunktionen.IIf(ClsFunktionen.StringCompareKleiner(strEintritt, "2013/01/01"), strRefDatum, strEintritt);
					break;
				case 4:
					strRefGueltigAb = strRefDatum;
					break;
			}

			blnExist = false;
			// An IdNr already present in mRs marks the employee as a duplicate, so the same person
			// is reported only once per list.
			if (mRs.DataRecordCount() > 0)
			{
				for (int i = 0; i < mRs.DataRecordCount(); i++)
				{
					if (mRs.GetDataFieldValue("IDNR", i) == clsPrimary.GetDataFieldValue("IdNr", c2))
					{
						int c = mRs.GetDataFieldIntValue("PersonalNr", i);
						blnExist = true;
						break;
					}
				}
			}
			// A date outside the range that ValidateRefDatum accepts, or a duplicate, is written
			// to ListBox1 and gets no mRs row.
			if (ValidateRefDatum(strRefGueltigAb) == false)
			{
				ListBox1.Items.Add("Fehler: " + clsPrimary.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", c2) + " zum " + ClsFunktionen.CTOD(strEintritt) + " - Fehler Referenzdatum: " + strRefGueltigAb);
			}
			else if (blnExist)
			{
				ListBox1.Items.Add("Fehler: " + clsPrimary.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", c2) + " zum " + ClsFunktionen.CTOD(strEintritt) + " - Fehler Referenzdatum:  - wird nicht nur ein Mal übertragen ");
			}
			else
			{
				// The list entry is added before the mRs row, so list index and row index stay
				// aligned.
				switch (mintDienst)
				{
					case 1:
					case 2:
						CheckedListBox1.Items.Add(clsPrimary.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", c2));
						break;
					case 3:
						CheckedListBox1.Items.Add(clsPrimary.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", c2) + " zum " + ClsFunktionen.CTOD(strEintritt));

						break;
					case 4:
						CheckedListBox1.Items.Add(clsPrimary.GetDataFieldIntValue("PersonalNr", c2).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", c2) + " zum " + ClsFunktionen.CTOD(strAustritt));
						break;
				}


				mRs.DataViewAddNewRow(ref ACount);
				mRs.SetDataViewFieldIntValue("MandNr", ACount, mintMandNr, true);

				mRs.SetDataViewFieldValue("PersonalNr", ACount, clsPrimary.GetDataFieldValue("PersonalNr", c2), true);
				mRs.SetDataViewFieldValue("Name", ACount, clsPrimary.GetDataFieldValue("Name", c2), true);
				mRs.SetDataViewFieldValue("IdNr", ACount, clsPrimary.GetDataFieldValue("IdNr", c2), true);
				mRs.SetDataViewFieldIntValue("Dienst", ACount, mintDienst, true);
				mRs.SetDataViewFieldValue("GeburtsDatum", ACount, clsPrimary.GetDataFieldValue("GeburtsDatum", c2), true);
				mRs.SetDataViewFieldValue("ArbEintritt", ACount, strEintritt, true);
				mRs.SetDataViewFieldValue("ArbAustritt", ACount, strAustritt, true);
				// Traced case by case, strWert always ends up equal to strRefGueltigAb: for Dienst
				// 1 and 2 that date is already the later of the two, and for Dienst 3 both
				// expressions pick the same branch.
				string strWert = "";
				switch (mintDienst)
				{
					case 1:
					case 2:
						strWert = ClsFunktionen.IIf(ClsFunktionen.StringCompareKleiner(strEintritt, strRefGueltigAb), strRefGueltigAb, strEintritt);
						break;
					case 3:
						strWert = ClsFunktionen.IIf(ClsFunktionen.StringCompareKleiner(strEintritt, "2013/01/01"), strRefGueltigAb, strEintritt);
						break;
					case 4:
						strWert = strRefGueltigAb;
						break;
				}

				mRs.SetDataViewFieldValue("RefGueltigAb", ACount, strWert, true);
				mRs.SetDataViewFieldDecValue("Steuerklasse", ACount, 0, true);
				mRs.SetDataViewFieldDecValue("KinderFaktor", ACount, 0, true);
				mRs.SetDataViewFieldValue("Religion", ACount, "", true);
				mRs.SetDataViewFieldDecValue("FreiBetragJahr", ACount, 0, true);
				mRs.SetDataViewFieldDecValue("FreiBetragMonat", ACount, 0, true);
				mRs.SetDataViewFieldDecValue("FreiBetragWoche", ACount, 0, true);
				mRs.SetDataViewFieldDecValue("FreiBetragTag", ACount, 0, true);
				mRs.SetDataViewFieldDecValue("HinzuBetrag", ACount, 0, true);
				// Steuerklasse 600 marks the employer as not the main employer; every other class
				// is stored as main employer.
				if (clsPrimary.GetDataFieldIntValue("SteuerKlasse", c2) == 600)
				{
					mRs.SetDataViewFieldBoolValue("HauptArbgeber", ACount, false, true);
				}
				else
				{
					mRs.SetDataViewFieldBoolValue("HauptArbgeber", ACount, true, true);
				}
				mRs.DataViewEndEdit(ACount);
				mRs.Update(false);
			}
			// Ticks every item in the list, including those added on earlier calls.
			if (CheckedListBox1.Items.Count > 0)
			{
				for (int i = 0; i < CheckedListBox1.Items.Count; i++)
				{
					CheckedListBox1.SetItemChecked(i, true);
				}
			}
		}

		/// <summary>
		/// Accepts dates from 2013/01/01 through today, both inclusive. For example, "2012/12/31"
		/// and any date after today are rejected.
		/// </summary>
		private bool ValidateRefDatum(string strDatum)
		{
			if (ClsFunktionen.StringCompareKleiner(strDatum, "2013/01/01"))
			{
				return false;
			}

			if (ClsFunktionen.StringCompareGroesser(strDatum, ClsFunktionen.DtosToday(false)))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clears the lists and mRs, then queries current-year rows of the Mandant that have
		/// ElstamAn and ArbAustritt set, ElstamSperre off, Abrechnungsart other than 6,
		/// Steuerklasse from 1 to 600, and an IdNr. The Gesperrt flag is not filtered here.
		/// </summary>
		private void StelleAlleAbzumeldendenBereit()
		{
			string strMerker = string.Empty;
			string strWhere;

			CheckedListBox1.Items.Clear();
			ListBox1.Items.Clear();
			ListBox2.Items.Clear();
			RsCreate();

			strWhere = " WHERE LoPersVerarbDaten.MandNr = " + mintMandNr + " AND LoPersVerarbDaten.Jahr = 0" + " AND ElstamSperre = " + DatenManager.GlobalParam.BoolFalse();
			strWhere = strWhere + " AND ElstamAn <> '' AND ArbAustritt <> '' ";
			strWhere = strWhere + " AND Abrechnungsart <> 6 AND Steuerklasse > 0 and Steuerklasse <= 600 AND IdNr <>''";

			clsPrimary.Open("SELECT LoPersAllgemein.PersonalNr, Name,Vorname, ArbEintritt,ArbAustritt,ArbWiedereintritt,SteuerKlasse" +
				",AbrechnungsArt,GeburtsDatum,IdNr, SteuerKlasse, ElstamAn,ElstamAb   " + " FROM LoPersAllgemein LEFT JOIN LoPersVerarbDaten ON " 
				+ " LoPersAllgemein.MandNr = LoPersVerarbDaten.MandNr AND LoPersAllgemein.PersonalNr = LoPersVerarbDaten.PersonalNr " 
				+ strWhere +" ORDER BY LoPersAllgemein.PersonalNr ", "", false, false, "");

			if (clsPrimary.DataRecordCount() > 0)
			{
				for (int c1 = 0; c1 < clsPrimary.DataRecordCount(); c1++)
				{
					strMerker = "";

					// ModAbmeldeRelevant supplies the exit date in strMerker. A row already
					// recorded in LoPersElstam for this ElstamAn is skipped. Passing ElstamAn as
					// the reference date makes it the RefGueltigAb, so it must also pass
					// ValidateRefDatum.
					if (Layer.ClsAllgLohnFunktionen.ModAbmeldeRelevant(ref strMerker, clsPrimary, c1) == true)
					{
						if (Layer.ClsAllgLohnFunktionen.ModAbmeldungInPersElstam(clsPrimary.GetDataFieldIntValue("PersonalNr", c1), clsPrimary.GetDataFieldValue("ElstamAn", c1), clsPersElstam) == false)
						{
							SchreibeInRs(c1, 4, "", strMerker, clsPrimary.GetDataFieldValue("ElstamAn", c1));
						}

					}

				}
			}

			if (mRs.DataRecordCount() == 0)
			{
				MessageBox.Show("Keine Arbeitnehmer zur Abmeldung vom Programm gefunden!" + ClsFunktionen.VbCrLf() +
					"Eine ELSTAM-Meldung ist erst frühstens am Tag der Arbeitsbeendigung möglich.", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				BtBereitstellen.Enabled = false;
				BtPlausi.Enabled = false;
				return;
			}
			else
			{
				BtBereitstellen.Enabled = false;
				BtPlausi.Enabled = mblnPlausiRecht;
			}
		}


		private bool ListboxChecked()
		{
			if (CheckedListBox1.CheckedItems.Count > 0)
			{
				return true;
			}
			else
			{
				return false;
			}

		}


		/// <summary>
		/// Returns false without contacting mclsElstam when nothing is ticked or when the user
		/// chooses to cancel because ListBox1 holds errors. When blnPlausi is false, drCol is reset
		/// and handed to mclsElstam along with the page geometry, so ShowPrintDialog must have run
		/// first. It then sets up the database, procedure, Datenart and Dienst, and returns the
		/// result of mclsElstam.Elstam.
		/// </summary>
		private bool Elstam(bool blnPlausi)
		{
			string strMsg = string.Empty;
			string strMeldung = string.Empty;

			if (CheckedListBox1.CheckedItems.Count == 0)
			{
				MessageBox.Show("Keine Daten für die Erstanmeldung in Übersicht vorhanden!", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}


			// Only used to name the report type in the warning below.
			switch (mintDienst)
			{
				case 1:
					strMeldung = "ERSTANMELDUNG";
					break;
				case 2:
					strMeldung = "UMMELDUNG";
					break;
				case 3:
					strMeldung = "ANMELDUNG";
					break;
				case 4:
					strMeldung = "ABMELDUNG";
					break;
			}
			if (ListBox1.Items.Count > 0)
			{
				if (MessageBox.Show("Achtung:" + ClsFunktionen.CrLf() + "Es sind für die " + strMeldung + " nicht alle Mitarbeiter sauber geschlüsselt." + ClsFunktionen.CrLf() + "Bevor die Meldung gestartet wird, sollten für alle betroffenen Mitarbeiter die Stammdaten korrekt gesetzt sein." + "Für die in der Fehler-Übersicht befindlichen Mitarbeiter kann die Meldung nicht abgesetzt werden." + ClsFunktionen.CrLf() + "Nur falls die Stammdaten nicht korrekt geetzt werden können, da die Identifikationsnummer z.B. bei Grenzgängern nicht vorhanden ist, sollten Sie diesen Menupunkt auslösen." + ClsFunktionen.CrLf() + ClsFunktionen.CrLf() + "ELSTAM abbrechen?", "ELSTAM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					return false;
				}
			}

			if (blnPlausi == false)
			{
				drCol.Init();
				mclsElstam.DrCollectionSet(drCol, pageHeight, pageWidth);
			}

			mclsElstam.Test = ChkTest.Checked;
			mclsElstam.InitDatenbanken(mintMandNr);
			mclsElstam.InitDatenbankenAbholung();



			mclsElstam.verfahren = "ElsterLohn2";
			// Dienst 1 and 3 share the same Datenart, while Dienst 2 and 4 each have their own.
			switch (mintDienst)
			{
				case 1:
				case 3:
					mclsElstam.Datenart = "DUeAnmelden";
					break;
				case 2:
					mclsElstam.Datenart = "DUeUmmelden";
					break;
				case 4:
					mclsElstam.Datenart = "DUeAbmelden";
					break;
			}

			mclsElstam.Dienst = mintDienst;

			mclsElstam.MockSystem = false;
			mclsElstam.Plausi = blnPlausi;

			// Only the ticked employees are passed; item i of the list stands for row i of mRs.
			string strAuswahl = "";
			foreach (int i in CheckedListBox1.CheckedIndices)
			{
				// Builds a comma-separated list of personnel numbers, for example "12,15" for two
				// ticked rows, which gives the row filter "PersonalNr IN (12,15)".
				strAuswahl += (strAuswahl == "" ? "" : ",") + mRs.GetDataFieldIntValue("PersonalNr", i).ToString("0");
			}
			Layer.DataSimple rsAuswahl = new Layer.DataSimple();
			rsAuswahl.SetDataView(new System.Data.DataView(mRs.DataTable(), "PersonalNr IN (" + strAuswahl + ")", "", System.Data.DataViewRowState.CurrentRows));
			mclsElstam.RsDatenteilSet = rsAuswahl;

			if (mclsElstam.Elstam(ref strMsg) == false)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Opens the manual entry dialog on the same mRs, so rows it adds are stored directly in
		/// the working table. A non-empty ListAdd rebuilds the list from mRs and enables the check
		/// according to the right.
		/// </summary>
		private void BtSonderfall_Click(object sender, EventArgs e)
		{
			ElstamManuelleErg elstamManuelleErg = new ElstamManuelleErg();
			elstamManuelleErg.MandNr = mintMandNr;
			elstamManuelleErg.Dienst = mintDienst;
			elstamManuelleErg.RsSet = mRs;
			elstamManuelleErg.ShowDialog();
			if (elstamManuelleErg.ListAdd != "")
			{
				FillListBox();
				BtPlausi.Enabled = mblnPlausiRecht;
			}
		}

		/// <summary>
		/// Gathers employees for Dienst 1 and 2 from the chosen date, or for Dienst 3 after F12 has
		/// revealed the button. The check is enabled only if something ended up ticked.
		/// </summary>
		private void BtBereitstellen_Click(object sender, EventArgs e)
		{
			OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Bearbeitet wird der Personalstamm");

			StelleAlleAktivenBereit();
			if (CheckedListBox1.CheckedItems.Count > 0)
			{
				BtPlausi.Enabled = mblnPlausiRecht;
			}
			else
			{
				MessageBox.Show("Keine Mitarbeiter zum Ummelden gefunden", "Ummelden", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Builds the list for the date in TbAbDatum. In Dienst 1, and in Dienst 2 with
		/// UmmeldungArt 0, the user is asked before a repeat whenever LoPersElstam already holds
		/// rows. UmmeldungArt 1 selects employees with ElstamAn set; every other value selects
		/// those without it. Each row must be relevant according to ModAnmeldeRelevant and complete
		/// according to AnDatenKomplett before SchreibeInRs is called.
		/// </summary>
		private void StelleAlleAktivenBereit()
		{
			string strMerker = string.Empty;

			CheckedListBox1.Items.Clear();
			ListBox1.Items.Clear();

			// aktiv nur wenn Erstanmeldung noch nicht erfolgt ist

			if (mintDienst == 1 || mintDienst == 2)
			{
				// UmmeldungArt 1 goes straight to gathering, without the repeat question.
				if (mintDienst == 2 && mintUmmeldungArt == 1)
				{

				}
				else
				{
					if (clsPersElstam.DataRecordCount() > 0)
					{
						if (MessageBox.Show("Achtung: In der Personal-Elstam-Datenbank befinden sich schon ELSTAM-Datensätze. " + ClsFunktionen.CrLf() + "Trotzdem Erstabruf wiederholen?", "Erstabruf", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
						{
							return;
						}
					}
				}
			}
			mstrRefdatum = ClsFunktionen.DTOS(TbAbDatum.Text);

			// An empty or unreadable date stops the method before RsCreate runs.
			if (mstrRefdatum == "")
			{
				MessageBox.Show("Referenzdatum muss vorhanden sein!", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				if (TbAbDatum.CanFocus)
				{
					TbAbDatum.Focus();
				}
				return;
			}

			RsCreate();

			if (mintUmmeldungArt == 1)
			{
				clsPrimary.Open("SELECT LoPersAllgemein.PersonalNr, Name,Vorname, ArbEintritt,ArbAustritt,ArbWiedereintritt,SteuerKlasse" + ",AbrechnungsArt,GeburtsDatum,IdNr, SteuerKlasse " + " FROM LoPersAllgemein LEFT JOIN LoPersVerarbDaten ON " + " LoPersAllgemein.MandNr = LoPersVerarbDaten.MandNr AND LoPersAllgemein.PersonalNr = LoPersVerarbDaten.PersonalNr " + " WHERE LoPersVerarbDaten.MandNr = " + mintMandNr + " AND LoPersVerarbDaten.Jahr = 0" + " AND LoPersAllgemein.Gesperrt = " + DatenManager.GlobalParam.BoolFalse() + " AND ElstamSperre = " + DatenManager.GlobalParam.BoolFalse() + " AND ElstamAn <> '' " + " AND Abrechnungsart <> 6 ORDER BY LoPersAllgemein.PersonalNr", "", false, false, "");
			}
			else
			{
				clsPrimary.Open("SELECT LoPersAllgemein.PersonalNr, Name,Vorname, ArbEintritt,ArbAustritt,ArbWiedereintritt,SteuerKlasse" + ",AbrechnungsArt,GeburtsDatum,IdNr, SteuerKlasse " + " FROM LoPersAllgemein LEFT JOIN LoPersVerarbDaten ON " + " LoPersAllgemein.MandNr = LoPersVerarbDaten.MandNr AND LoPersAllgemein.PersonalNr = LoPersVerarbDaten.PersonalNr " + " WHERE LoPersVerarbDaten.MandNr = " + mintMandNr + " AND LoPersVerarbDaten.Jahr = 0" + " AND LoPersAllgemein.Gesperrt = " + DatenManager.GlobalParam.BoolFalse() + " AND ElstamSperre = " + DatenManager.GlobalParam.BoolFalse() + " AND ElstamAn = '' " + " AND Abrechnungsart <> 6 ORDER BY LoPersAllgemein.PersonalNr", "", false, false, "");
			}

			if (clsPrimary.DataRecordCount() > 0)
			{
				// The progress bar maximum is set to the number of rows fetched.
				progressBar1.Maximum = clsPrimary.DataRecordCount();
				for (int c = 0; c < clsPrimary.DataRecordCount(); c++)
				{
					strMerker = "";
					OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, clsPrimary.GetDataFieldIntValue("PersonalNr", c).ToString());

					if (Layer.ClsAllgLohnFunktionen.ModAnmeldeRelevant(ref strMerker, clsPrimary, c, mstrRefdatum) == true)
					{
						if (AnDatenKomplett(c) == true)
						{
							SchreibeInRs(c, mintDienst, strMerker, "", mstrRefdatum);
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks the birth date, the IdNr and the tax class, in that order, and lists a failing
		/// employee in ListBox1. When several checks fail, the later message overwrites the earlier
		/// one; for example, a missing birth date together with tax class 0 is listed as "keine
		/// Steuerklasse vorhanden".
		/// </summary>
		private bool AnDatenKomplett(int c)
		{
			string strFehler = string.Empty;

			if (clsPrimary.GetDataFieldValue("GeburtsDatum", c) == "")
			{
				strFehler = "Geburtsdatum fehlt";
			}
			if (clsPrimary.GetDataFieldValue("IdNr", c) == "")
			{
				strFehler = "Ident-Nr fehlt";
			}
			if (clsPrimary.GetDataFieldIntValue("Steuerklasse", c) == 0)
			{
				strFehler = "keine Steuerklasse vorhanden";
			}
			if (strFehler != "")
			{
				ListBox1.Items.Add(clsPrimary.GetDataFieldIntValue("PersonalNr", c).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", c) + " (" + strFehler + ")");

				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Rebuilds the list from mRs with every item ticked, so item i again stands for row i,
		/// which is what Elstam relies on.
		/// </summary>
		private void FillListBox()
		{
			CheckedListBox1.Items.Clear();
			for (int i = 0; i < mRs.DataRecordCount(); i++)
			{
				switch (mintDienst)
				{
					case 1:
					case 2:
						CheckedListBox1.Items.Add(mRs.GetDataFieldIntValue("PersonalNr", i).ToString("0") + " - " + mRs.GetDataFieldValue("Name", i));
						break;
					case 3:
						CheckedListBox1.Items.Add(mRs.GetDataFieldIntValue("PersonalNr", i).ToString("0") + " - " + mRs.GetDataFieldValue("Name", i) + " zum " + ClsFunktionen.CTOD(mRs.GetDataFieldValue("ArbEintritt", i)));
						break;
					case 4:
						CheckedListBox1.Items.Add(mRs.GetDataFieldIntValue("PersonalNr", i).ToString("0") + " - " + mRs.GetDataFieldValue("Name", i) + " zum " + ClsFunktionen.CTOD(mRs.GetDataFieldValue("ArbAustritt", i)));
						break;
				}

				CheckedListBox1.SetItemChecked(i, true);
			}
		}

		/// <summary>
		/// Disposes the designer container, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Vom Designer generiert

		private IContainer components;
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
		private Panel panel2;
		private CheckBox ChkTest;
		private Button BtVersenden;
		private Button BtPlausi;
		private Label label2;
		private ListBox ListBox1;
		private CheckedListBox CheckedListBox1;
		private Label label1;
		private Panel PanelFortschriftt;
		private Label LbVerarbStatus;
		private Label label4;
		private ProgressBar progressBar1;
		private Label LbAuswahl;
		private Button BtSonderfall;
		private Panel PanelAbruf;
		private TextBox TbAbDatum;
		private Label label5;
		private Label label3;
		private ListBox ListBox2;
		private Button BtBereitstellen;

		/// <summary>
		/// Designer layout. TStripDrucken, TStripExcelExp, BtSonderfall, PanelAbruf and
		/// LbVerarbStatus start hidden, and the code above reveals some of them per Dienst.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ElstamAnAbmeldung));
			this.toolStrip1 = new ToolStrip();
			this.ToolStripComboBox1 = new ToolStripComboBox();
			this.ToolStripSeparator1 = new ToolStripSeparator();
			this.TStripDrucken = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.toolStripPrinterName = new ToolStripLabel();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.TStripScreenShot = new ToolStripButton();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.TStripExcelExp = new ToolStripButton();
			this.panel1 = new Panel();
			this.BtSonderfall = new Button();
			this.PanelAbruf = new Panel();
			this.TbAbDatum = new TextBox();
			this.label5 = new Label();
			this.label3 = new Label();
			this.ListBox2 = new ListBox();
			this.panel2 = new Panel();
			this.BtBereitstellen = new Button();
			this.ChkTest = new CheckBox();
			this.BtVersenden = new Button();
			this.BtPlausi = new Button();
			this.label2 = new Label();
			this.ListBox1 = new ListBox();
			this.CheckedListBox1 = new CheckedListBox();
			this.label1 = new Label();
			this.PanelFortschriftt = new Panel();
			this.LbVerarbStatus = new Label();
			this.label4 = new Label();
			this.progressBar1 = new ProgressBar();
			this.LbAuswahl = new Label();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.PanelAbruf.SuspendLayout();
			this.panel2.SuspendLayout();
			this.PanelFortschriftt.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.BackColor = Color.FromArgb(192, 192, 255);
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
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
			this.toolStrip1.Size = new System.Drawing.Size(1271, 50);
			this.toolStrip1.TabIndex = 26;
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
			this.TStripDrucken.ImageTransparentColor = Color.Magenta;
			this.TStripDrucken.Name = "TStripDrucken";
			this.TStripDrucken.Size = new System.Drawing.Size(63, 63);
			this.TStripDrucken.Text = "Drucken";
			this.TStripDrucken.TextAlign = ContentAlignment.BottomCenter;
			this.TStripDrucken.TextImageRelation = TextImageRelation.ImageAboveText;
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
			this.toolStripPrinterName.TextAlign = ContentAlignment.MiddleLeft;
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
			this.TStripScreenShot.ImageTransparentColor = Color.Magenta;
			this.TStripScreenShot.Name = "TStripScreenShot";
			this.TStripScreenShot.Size = new System.Drawing.Size(63, 63);
			this.TStripScreenShot.Text = "Bilddruck";
			this.TStripScreenShot.TextAlign = ContentAlignment.BottomCenter;
			this.TStripScreenShot.TextImageRelation = TextImageRelation.ImageAboveText;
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
			this.TStripExcelExp.ImageTransparentColor = Color.Magenta;
			this.TStripExcelExp.Name = "TStripExcelExp";
			this.TStripExcelExp.Size = new System.Drawing.Size(63, 63);
			this.TStripExcelExp.Text = "Export csv";
			this.TStripExcelExp.TextAlign = ContentAlignment.BottomCenter;
			this.TStripExcelExp.TextImageRelation = TextImageRelation.ImageAboveText;
			this.TStripExcelExp.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			this.panel1.BackColor = SystemColors.Control;
			this.panel1.Controls.Add(this.BtSonderfall);
			this.panel1.Controls.Add(this.PanelAbruf);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.ListBox2);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.ListBox1);
			this.panel1.Controls.Add(this.CheckedListBox1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.PanelFortschriftt);
			this.panel1.Controls.Add(this.LbAuswahl);
			this.panel1.Location = new System.Drawing.Point(12, 53);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1247, 654);
			this.panel1.TabIndex = 27;
			// 
			// BtSonderfall
			// 
			this.BtSonderfall.Image = ((System.Drawing.Image)(resources.GetObject("BtSonderfall.Image")));
			this.BtSonderfall.ImageAlign = ContentAlignment.MiddleLeft;
			this.BtSonderfall.Location = new System.Drawing.Point(396, 55);
			this.BtSonderfall.Name = "BtSonderfall";
			this.BtSonderfall.Size = new System.Drawing.Size(301, 31);
			this.BtSonderfall.TabIndex = 139;
			this.BtSonderfall.Text = "Sonderfall: manuelle Aufnahme";
			this.BtSonderfall.UseVisualStyleBackColor = true;
			this.BtSonderfall.Visible = false;
			this.BtSonderfall.Click += new System.EventHandler(this.BtSonderfall_Click);
			// 
			// PanelAbruf
			// 
			this.PanelAbruf.BackColor = SystemColors.GradientInactiveCaption;
			this.PanelAbruf.Controls.Add(this.TbAbDatum);
			this.PanelAbruf.Controls.Add(this.label5);
			this.PanelAbruf.Location = new System.Drawing.Point(45, 55);
			this.PanelAbruf.Name = "PanelAbruf";
			this.PanelAbruf.Size = new System.Drawing.Size(345, 31);
			this.PanelAbruf.TabIndex = 135;
			this.PanelAbruf.Tag = "NoChange";
			this.PanelAbruf.Visible = false;
			// 
			// TbAbDatum
			// 
			this.TbAbDatum.Location = new System.Drawing.Point(205, 5);
			this.TbAbDatum.MaxLength = 10;
			this.TbAbDatum.Name = "TbAbDatum";
			this.TbAbDatum.Size = new System.Drawing.Size(83, 20);
			this.TbAbDatum.TabIndex = 129;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(172, 13);
			this.label5.TabIndex = 128;
			this.label5.Text = "Elstanmerkmale abrufen ab Datum:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(393, 102);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(161, 13);
			this.label3.TabIndex = 134;
			this.label3.Text = "Fehler bei folgenden Mitarbeitern";
			// 
			// ListBox2
			// 
			this.ListBox2.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			this.ListBox2.FormattingEnabled = true;
			this.ListBox2.Location = new System.Drawing.Point(757, 118);
			this.ListBox2.Name = "ListBox2";
			this.ListBox2.Size = new System.Drawing.Size(478, 329);
			this.ListBox2.TabIndex = 133;
			// 
			// panel2
			// 
			this.panel2.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			this.panel2.Controls.Add(this.BtBereitstellen);
			this.panel2.Controls.Add(this.ChkTest);
			this.panel2.Controls.Add(this.BtVersenden);
			this.panel2.Controls.Add(this.BtPlausi);
			this.panel2.Location = new System.Drawing.Point(20, 453);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(854, 89);
			this.panel2.TabIndex = 132;
			// 
			// BtBereitstellen
			// 
			this.BtBereitstellen.Location = new System.Drawing.Point(25, 38);
			this.BtBereitstellen.Name = "BtBereitstellen";
			this.BtBereitstellen.Size = new System.Drawing.Size(215, 38);
			this.BtBereitstellen.TabIndex = 138;
			this.BtBereitstellen.Text = "Bereitstellen";
			this.BtBereitstellen.UseVisualStyleBackColor = true;
			this.BtBereitstellen.Click += new System.EventHandler(this.BtBereitstellen_Click);
			// 
			// ChkTest
			// 
			this.ChkTest.AutoSize = true;
			this.ChkTest.Location = new System.Drawing.Point(256, 15);
			this.ChkTest.Name = "ChkTest";
			this.ChkTest.Size = new System.Drawing.Size(242, 17);
			this.ChkTest.TabIndex = 137;
			this.ChkTest.Text = "(Testen - nur für die Programmierung gedacht)";
			this.ChkTest.UseVisualStyleBackColor = true;
			// 
			// BtVersenden
			// 
			this.BtVersenden.Image = ((System.Drawing.Image)(resources.GetObject("BtVersenden.Image")));
			this.BtVersenden.ImageAlign = ContentAlignment.MiddleLeft;
			this.BtVersenden.Location = new System.Drawing.Point(501, 38);
			this.BtVersenden.Name = "BtVersenden";
			this.BtVersenden.Size = new System.Drawing.Size(215, 38);
			this.BtVersenden.TabIndex = 136;
			this.BtVersenden.Text = "Versenden";
			this.BtVersenden.UseVisualStyleBackColor = true;
			// 
			// BtPlausi
			// 
			this.BtPlausi.Location = new System.Drawing.Point(256, 38);
			this.BtPlausi.Name = "BtPlausi";
			this.BtPlausi.Size = new System.Drawing.Size(215, 38);
			this.BtPlausi.TabIndex = 135;
			this.BtPlausi.Text = "Plausibilität prüfen";
			this.BtPlausi.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(766, 102);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 13);
			this.label2.TabIndex = 131;
			this.label2.Text = "Ereignisverlauf";
			// 
			// ListBox1
			// 
			this.ListBox1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
			this.ListBox1.FormattingEnabled = true;
			this.ListBox1.Location = new System.Drawing.Point(396, 118);
			this.ListBox1.Name = "ListBox1";
			this.ListBox1.Size = new System.Drawing.Size(355, 329);
			this.ListBox1.TabIndex = 130;
			// 
			// CheckedListBox1
			// 
			this.CheckedListBox1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
			this.CheckedListBox1.FormattingEnabled = true;
			this.CheckedListBox1.Location = new System.Drawing.Point(46, 118);
			this.CheckedListBox1.Name = "CheckedListBox1";
			this.CheckedListBox1.Size = new System.Drawing.Size(344, 334);
			this.CheckedListBox1.TabIndex = 129;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(43, 102);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(159, 13);
			this.label1.TabIndex = 127;
			this.label1.Text = "korrekt geschlüsselte Mitarbeiter";
			// 
			// PanelFortschriftt
			// 
			this.PanelFortschriftt.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			this.PanelFortschriftt.Controls.Add(this.LbVerarbStatus);
			this.PanelFortschriftt.Controls.Add(this.label4);
			this.PanelFortschriftt.Controls.Add(this.progressBar1);
			this.PanelFortschriftt.Location = new System.Drawing.Point(45, 561);
			this.PanelFortschriftt.Name = "PanelFortschriftt";
			this.PanelFortschriftt.Size = new System.Drawing.Size(929, 62);
			this.PanelFortschriftt.TabIndex = 110;
			// 
			// LbVerarbStatus
			// 
			this.LbVerarbStatus.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			this.LbVerarbStatus.AutoSize = true;
			this.LbVerarbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.LbVerarbStatus.ForeColor = Color.Blue;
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
			this.LbAuswahl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.LbAuswahl.Location = new System.Drawing.Point(42, 18);
			this.LbAuswahl.Name = "LbAuswahl";
			this.LbAuswahl.Size = new System.Drawing.Size(1192, 20);
			this.LbAuswahl.TabIndex = 0;
			this.LbAuswahl.Tag = "Ueberschrift";
			this.LbAuswahl.Text = "Anforderung: Elstam-Datenabholung";
			this.LbAuswahl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ElstamAnAbmeldung
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1271, 719);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.panel1);
			this.KeyPreview = true;
			this.Name = "ElstamAnAbmeldung";
			this.ShowInTaskbar = false;
			this.Text = "Elstam: Anmeldung";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.PanelAbruf.ResumeLayout(false);
			this.PanelAbruf.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.PanelFortschriftt.ResumeLayout(false);
			this.PanelFortschriftt.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}


}
