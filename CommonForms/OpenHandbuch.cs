/*
 * Shows a manual text, loaded as RTF from a product-specific database for the entry key set
 * through UnId, lets the user search it, and holds two printing paths. The toolbar print button
 * renders the rich text page by page through PrintRichTextBox.FormatRange, carrying the next
 * unprinted character index from one PrintPage call to the next. Drucken and DruckeHandbuch
 * instead lay out the plain text lines into a DruckCollection of pages, show them in DruckVorschau
 * and then print a chosen page range through printDocument1. That path shares the counters
 * mintCount, pageColIndex and mintAnzSeiten with PrintDocument1_PrintPage. Printer settings are
 * read from the ini file in the constructor and written back, together with the window position,
 * when the form closes.
 */
namespace CommonForms
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;
    using Layer;
    using OwnFunctions;
    using ReportProgram;

    /// <summary>
    /// Handbuch anzeigen
    /// </summary>
    public partial class OpenHandbuch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Klassen
        /// </summary>
        private CsHandbuch csHdb = new CsHandbuch();

        #region "var Declarations"
        /// <summary>
        /// Search position: the index just after the last match, or negative after a failed Find;
        /// the next search starts here.
        /// </summary>
        private int vStart;
        /// <summary>
        /// Key of the manual entry that Form_Load opens; it stays empty unless UnId is set before
        /// the form loads.
        /// </summary>
        private string mstrUnId = "";
        /// <summary>
        /// Last search term, compared with the toolbar text so a changed term restarts the search
        /// at the beginning.
        /// </summary>
        private string strVar = "";
        #endregion

        /// <summary>
        /// Base font of the layout path; F is the regular-style font derived from it and passed to
        /// each text object.
        /// </summary>
        private Font Fart;
        private Font F;

        /// <summary>
        /// Drucken Funktionen
        /// </summary>
        private PrintDialog printDialog1 = new PrintDialog();
        /// <summary>
        /// Used by the preview path; drCol holds the pages that DruckeHandbuch lays out and
        /// PrintDocument1_PrintPage renders.
        /// </summary>
        private PrintDocument printDocument1 = new PrintDocument();
        private PrintElement oText = new PrintElement();
        private DruckCollection drCol = new DruckCollection();
        /// <summary>
        /// Renders richTextBox1 with its formatting for the toolbar print path.
        /// </summary>
        private PrintRichTextBox myRichTextBoxEx = new PrintRichTextBox();
        private int anzahlSeiten = 0;
        /// <summary>
        /// Number of pages printDocument1 emits before PrintDocument1_PrintPage sets HasMorePages
        /// to false.
        /// </summary>
        private int mintAnzSeiten = 1;
        /// <summary>
        /// Write-only; it must be set before the form loads, because Form_Load reads mstrUnId.
        /// </summary>
        public String UnId
        {
            set
            {
                mstrUnId = value;
            }
        }
        /// <summary>
        /// Pages already emitted in the current printDocument1 job.
        /// </summary>
        private int mintCount = 0;
        private int seitenNummer = 0;
        private bool vorschau = true;
        private DruckSettings drSetting = new DruckSettings();
        /// <summary>
        /// Index in the page collection of the next page PrintDocument1_PrintPage renders.
        /// </summary>
        private int pageColIndex = 1;
        /// <summary>
        /// Character index where the next page of the toolbar print path begins.
        /// </summary>
        private int m_nFirstCharOnPage = 0;
        /// <summary>
        /// One-based page range chosen in the preview; only printing after the preview sets it.
        /// </summary>
        private int fromPage = 0;
        private int bisPage = 0;
        /// <summary>
        /// Printable area in centimetres after ConvPixelInCm; pageHeight is the bottom limit
        /// checked by GenugPlatz.
        /// </summary>
        private float pageLeft;
        private float pageTop;
        private float pageWidth;
        private float pageHeight;
        /// <summary>
        /// Right edge used to right-align the page number and to end the header line.
        /// </summary>
        private float mdblRechterRand;
        private bool landScape;
        private float fontSize = 10;
        private string fontName = "Arial";

        /// <summary>
        /// InitializeComponent has to run first, because GetPrinterSettings writes into
        /// toolStripPrinterName.
        /// </summary>
        public OpenHandbuch()
        {
            InitializeComponent();
            GetPrinterSettings();
            // PropertySet
            PropertySet();
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument1_PrintPage);
        }

        /// <summary>
        /// Wires the form events and the screenshot button, which the designer code leaves
        /// unconnected.
        /// </summary>
        private void PropertySet()
        {
            this.TStripScreenShot.Click += new System.EventHandler(this.TStripScreenShot_Click);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Resize += new System.EventHandler(this.Form_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
        }

#region Funktionen

        /// <summary>
        /// Bildschirmdruck des Hintergrunds
        /// </summary>
        private void ToolStripButton1_Click(Object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                // die Funktion für Bildschirm drucken aufrufen
                ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
            };
        }

        /// <summary>
        /// KeyPreview is on, so Escape closes the form even while the rich text box has focus.
        /// </summary>
        private void Form_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Formular verlassen
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            };
        }

        /// <summary>
        /// Restores the window position, then for the product names FIBU2000, OPOS and LOHN opens
        /// the matching database and shows its RTF content. For any other name, or when
        /// OpenHandbuch returns false, the box stays empty.
        /// </summary>
        private void Form_Load(Object sender, System.EventArgs e)
        {
            IniFiles.FensterGetSetting(this);

            if (GlobalParam.CodeProduktName == "FIBU2000")
            {
                if (csHdb.OpenHandbuch("FibuHdb.mdb", mstrUnId))
                {
                    richTextBox1.Rtf = csHdb.HandbuchInhalt;
                }
            };

            if (GlobalParam.CodeProduktName == "OPOS")
            {
                if (csHdb.OpenHandbuch("OposHdb.mdb", mstrUnId))
                {
                    richTextBox1.Rtf = csHdb.HandbuchInhalt;
                }
            };

            // LOHNProgramm
            if (GlobalParam.CodeProduktName == "LOHN")
            {
                if (csHdb.OpenHandbuch("LohnHdb.mdb", mstrUnId))
                {
                    richTextBox1.Rtf = csHdb.HandbuchInhalt;
                }
            }
        }

        /// <summary>
        /// When FarbVerlauf is set, fills the whole window with a vertical gradient from BackColor
        /// at the top to white at the bottom.
        /// </summary>
        private void Form_Paint(Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // den Farbverlauf zeichnen
            if (GlobalParam.FarbVerlauf)
            {
                System.Drawing.Graphics g = e.Graphics;
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
                System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(rect, this.BackColor, System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                g.FillRectangle(b, rect);
            }
        }

        /// <summary>
        /// Saves the window position and printer settings, then closes the manual database.
        /// </summary>
        private void Form_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            IniFiles.FensterSaveSetting(this);
            WritePrinterSettings();

            // wichtig für das Schliessen (true verhindert das Schliessen)
            e.Cancel = false;
            csHdb.CloseHandbuch();
        }

        /// <summary>
        /// Repaints the whole form so the gradient is redrawn for the new size.
        /// </summary>
        private void Form_Resize(Object sender, System.EventArgs e)
        {
            // alle Controls aktualisieren
            this.Invalidate();
        }

        /// <summary>
        /// The exact type check skips controls derived from TextBox.
        /// </summary>
        private void TextBox_Enter(Object sender, System.EventArgs e)
        {
            // wenn das Ereignis von einer Textbox ausgelöst wird
            if (sender.GetType() == typeof(TextBox))
            {
                TextBoxValidation.TextboxEnterValueSet((TextBox)sender);
            };
        }

        private void TextBox_Leave(Object sender, System.EventArgs e)
        {
            TextBoxValidation.TextboxLeaveValueSet((TextBox)sender);
        }
#endregion

        /// <summary>
        /// Either branch renders the page at pageColIndex; the counters then decide whether the job
        /// goes on.
        /// </summary>
        private void PrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            if ((!vorschau & (pageColIndex >= (fromPage - 1)) && (pageColIndex <= (bisPage - 1))))
            {
                drCol.PagePrint(pageColIndex, e);
            }
            else
            {
                drCol.PagePrint(pageColIndex, e);
            };
            mintCount = mintCount + 1;
            pageColIndex = pageColIndex + 1;
            // Example: a range from 2 to 4 gives pageColIndex 1 and mintAnzSeiten 3, so indices 1,
            // 2 and 3 print and the third call ends the job.
            if ((mintCount < mintAnzSeiten))
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            };
        }

        /// <summary>
        /// Druckereinstellungen einlesen
        /// </summary>
        private void GetPrinterSettings()
        {
            // Reads the stored setting string, using the current drSetting serialised as the
            // default, and parses it into drSetting.
            String dr = IniFiles.GetSetting("DruckSettings", "Handbuch", drSetting.SetDruckSettings());
            drSetting.GetDruckSettings(dr, "");
            fontSize = drSetting.FontSize;
            fontName = drSetting.FontName;

            // The label shows the printer name and the orientation on two lines.
            if (drSetting.LandScape)
            {
                toolStripPrinterName.Text = drSetting.PrinterName + ClsFunktionen.VbCrLf(1) + "Querformat";
            }
            else
            {
                toolStripPrinterName.Text = drSetting.PrinterName + ClsFunktionen.VbCrLf(1) + "Hochformat";
            };
        }

        /// <summary>
        /// Druckereinstellungen schreiben
        /// </summary>
        private void WritePrinterSettings()
        {
            // Serialises the current drSetting, including any printer chosen in Drucken.
            IniFiles.Write("DruckSettings", "Handbuch", drSetting.SetDruckSettings());
        }

        /// <summary>
        /// Drucken in Vorschau
        /// </summary>
        private void Drucken()
        {
            // Preview path: asks for a printer, lays out the pages, shows the preview and prints
            // the range chosen there.
            vorschau = true;
            // Preselects the saved printer in the dialog when a name is stored.
            if (!string.IsNullOrEmpty(drSetting.PrinterName))
            {
                drSetting.SetPrinterDialogDefaultValue(printDialog1);
            };
            if ((printDialog1.ShowDialog() == DialogResult.OK))
            {
                // Copies the dialog choice back into drSetting so it is saved when the form
                // closes.
                drSetting.GetPrinterDialogDefaultValue(printDialog1);
                // PrintDocument1 zuweisen
                printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                // When the printable area is empty, the paper size is used as the page bounds
                // instead.
                System.Drawing.RectangleF rectBounds = printDocument1.DefaultPageSettings.PrintableArea;
                if (rectBounds.IsEmpty) rectBounds.Size = new System.Drawing.SizeF(printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Width, printDocument1.PrinterSettings.DefaultPageSettings.PaperSize.Height);
                landScape = drSetting.LandScape;
                pageLeft = Einstellungen.ConvPixelInCm(float.Parse(rectBounds.Left.ToString()));
                pageTop = Einstellungen.ConvPixelInCm(float.Parse(rectBounds.Top.ToString()));
                // In landscape the width and height of the area are swapped.
                if (landScape)
                {
                    pageHeight = Einstellungen.ConvPixelInCm(float.Parse(rectBounds.Width.ToString()));
                    pageWidth = Einstellungen.ConvPixelInCm(float.Parse(rectBounds.Height.ToString()));
                }
                else
                {
                    pageWidth = Einstellungen.ConvPixelInCm(float.Parse(rectBounds.Width.ToString()));
                    pageHeight = Einstellungen.ConvPixelInCm(float.Parse(rectBounds.Height.ToString()));
                };
                mdblRechterRand = pageWidth;
                printDocument1.DocumentName = "Handbuch";
                // vorschau was set to true above, so this branch runs after every confirmed
                // dialog.
                if (vorschau)
                {
                    DruckeHandbuch();
                    DruckVorschau drVorschau = new DruckVorschau();
                    drVorschau.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                    drVorschau.ColDruck(drCol.Col());
                    drVorschau.PageColDruck(drCol.PageCol());
                    drVorschau.PrintDoc(printDocument1);
                    drVorschau.ShowDialog();
                    vorschau = false;
                    // Printing happens only when the preview reports Drucken and a FromPage above
                    // zero; the counters are reset so PrintPage starts at page FromPage.
                    if ((drVorschau.Drucken & drVorschau.FromPage > 0))
                    {
                        fromPage = drVorschau.FromPage;
                        bisPage = drVorschau.BisPage;
                        pageColIndex = fromPage - 1;
                        mintCount = 0;
                        mintAnzSeiten = bisPage - fromPage + 1;
                        printDocument1.Print();
                    }
                };
            };
        }

        /// <summary>
        /// Adds a header to the current page: the company name at 0.5 cm, "Seite:" 3.9 cm left of
        /// the right edge and the page number right-aligned 0.5 cm from it, then a rule. With
        /// pageTop 0.5 the text sits at 1.5, the rule at 2.3 and body text starts at 2.7. The
        /// previous Fart is restored after the header.
        /// </summary>
        private void DruckenKopf(ref float T)
        {
            Font fntGemerkt = Fart;
            Fart = new Font("Arial", (float)10);
            F = new System.Drawing.Font(Fart, System.Drawing.FontStyle.Regular);
            seitenNummer = seitenNummer + 1;
            T = pageTop + 1F;
            drCol.AddTextObjekt(F, System.Drawing.Brushes.Black, OwnFunctions.GlobalParam.FirmenName, 0.5f, T, "L");
            drCol.AddTextObjekt(F, System.Drawing.Brushes.Black, "Seite: ", mdblRechterRand - 3.9f, T, "L");
            drCol.AddTextObjekt(F, System.Drawing.Brushes.Black, seitenNummer.ToString(), mdblRechterRand - 0.5f, T, "R");
            T = T + 0.4F;
            Fart = fntGemerkt;
            F = new System.Drawing.Font(Fart, System.Drawing.FontStyle.Regular);
            T = T + 0.4F;
            drCol.AddLineObjekt(System.Drawing.Brushes.Black, 0.2f, 0.5f, T, mdblRechterRand - 0.5f, T);
            T = T + 0.4F;
        }

        /// <summary>
        /// Example: with pageHeight 28, T 27.5 and height 0.8 the sum 28.3 exceeds the page, so the
        /// current page is closed and a new one gets a header.
        /// </summary>
        private void GenugPlatz(ref float T, float height)
        {
            // wenn der bottomRand unter T ist ein neues drucken
            if (T + height > pageHeight)
            {
                drCol.PageCollectionAddAndNewArrayList();
                DruckenKopf(ref T);
            };
        }

        /// <summary>
        /// Drucken des Handbuchs
        /// </summary>
        private void DruckeHandbuch()
        {
            // Lays out the plain text of the box, so RTF formatting is lost; every line becomes
            // one text object.
            string[] Zeilen = null;
            int i = 0;
            int zeilenCount = 0;
            Zeilen = richTextBox1.Text.Split(new char[] { '\n' });
            // return  eliminieren
            int j = 0;
            foreach(string k in Zeilen)
            {
                // Removes the carriage return left at the end of each line by splitting on line
                // feed.
                Zeilen[j++] = k.TrimEnd(new char[] { '\r' });
            }
            zeilenCount = Zeilen.Count();
            float T = 0F;
            printDocument1.PrinterSettings.CreateMeasurementGraphics();
            //variablen initialisieren
            mintCount = 1;
            seitenNummer = 0;
            // die Collection initialisieren
            drCol.Init();
            // T starts past the page bottom so the first GenugPlatz call opens the first page with
            // its header.
            T = pageHeight + 1F;
            Fart = new Font(fontName, fontSize);
            F = new System.Drawing.Font(Fart, System.Drawing.FontStyle.Regular);
            seitenNummer = 0;
            GenugPlatz(ref T, 0.8F);
            if ((zeilenCount > 0))
            {
                for (i = 0; i < zeilenCount; i++)
                {
                    // Each line reserves 0.8 cm but advances T only by 0.4 cm, drawn in the box's
                    // font and colour.
                    GenugPlatz(ref T, 0.8F);
                    F = richTextBox1.Font;
                    System.Drawing.SolidBrush b = new SolidBrush(richTextBox1.ForeColor);
                    drCol.AddTextObjekt(F, b, Zeilen[i], 0.5f, T, "L");
                    T = T + 0.4F;
                }
            };
            // Adds the last, partly filled page, then resets the counters so
            // PrintDocument1_PrintPage prints every page from index 0.
            drCol.PageCollectionAdd();
            anzahlSeiten = drCol.PageColCount();
            mintCount = 0;
            pageColIndex = 0;
            mintAnzSeiten = anzahlSeiten;
        }


        /// <summary>
        /// Bildschirmdruck der Form auslösen
        /// </summary>
        private void TStripScreenShot_Click(Object sender, EventArgs e)
        {
            if (MessageBox.Show("Wirklich den Bildschrimdruck auslösen?", "Bildschirmdruck", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Bildschirmdruck
                ControlDrucken.PrintControl(this, new System.Drawing.Printing.PrinterSettings());
            };
        }

        /// <summary>
        /// Suchen im Text
        /// </summary>
        private void ToolStripLabelSuchen_Click(Object sender, EventArgs e)
        {
            // Restarts at 0 when the term changed or is empty; a success moves vStart past the
            // match so the next click finds the next occurrence. After a miss vStart is negative
            // and becomes 0 on the next click, so the search wraps around.
            if ((vStart < 0))
            {
                vStart = 0;
            };
            if ((!string.IsNullOrEmpty(strVar) && (strVar != TStripSuchen.Text)))
            {
                strVar = TStripSuchen.Text;
                vStart = 0;
            }
            else
            {
                strVar = TStripSuchen.Text;
                if ((string.IsNullOrEmpty(strVar)))
                {
                    vStart = 0;
                };
            };
            // HideSelection is turned off so the found text stays highlighted while focus is in
            // the toolbar box.
            richTextBox1.SelectionStart = 0;
            richTextBox1.SelectionLength = 0;
            richTextBox1.HideSelection = false;
            // Case-sensitive search from vStart to the end of the text; it returns -1 when nothing
            // is found.
            vStart = richTextBox1.Find(TStripSuchen.Text, vStart, richTextBox1.TextLength, RichTextBoxFinds.MatchCase);
            if ((vStart < 0))
            {
                MessageBox.Show("Kein Eintrag (mehr) gefunden", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                vStart = vStart + this.TStripSuchen.TextLength;
            };
        }

        #region "Drucken"
        /// <summary>
        /// Uses a new document and dialog on each click, independent of the saved drSetting;
        /// cancelling the dialog prints nothing.
        /// </summary>
        private void TStripDrucken_Click(Object sender, System.EventArgs e)
        {
            //PrintDocument1 initialisieren
            PrintDocument pd = new PrintDocument();
            PrintDialog dg = new PrintDialog();
            myRichTextBoxEx.SetRtb = this.richTextBox1;
            if ((dg.ShowDialog() == DialogResult.OK))
            {
                // PrintDocument1 zuweisen
                pd.PrinterSettings = dg.PrinterSettings;
            }
            else
            {
                return;
            };
            //Einstellungen für  das Dokument
            pd.BeginPrint += new PrintEventHandler(PrintDoc_BeginPrint);
            pd.PrintPage += new PrintPageEventHandler(PrintDoc_PrintPage);
            pd.EndPrint += new PrintEventHandler(PrintDoc_EndPrint);
            pd.Print();
        }

        private void PrintDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            // Each job starts again at the first character.
            m_nFirstCharOnPage = 0;	// Count from Zero
        }

        /// <summary>
        /// FormatRange returns the index of the first character that did not fit, which becomes the
        /// start of the next page; pages follow until that index reaches TextLength.
        /// </summary>
        private void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Print the content of RichTextBox. Store the last character printed.
            m_nFirstCharOnPage =
              myRichTextBoxEx.FormatRange(
                 false,                 // Draw Text, don't Measure
                 e,                     // Parameters from the PrintPage event
                 m_nFirstCharOnPage,        // Starting point
                 richTextBox1.TextLength);     // Ending Point (pass in the end of document)
            // Check for more pages
            if (m_nFirstCharOnPage < richTextBox1.TextLength)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        private void PrintDoc_EndPrint(object sender, PrintEventArgs e)
        {
            // Ends the formatting started by FormatRange once the job is done.
            myRichTextBoxEx.FormatRangeDone();
        }
#endregion
    }
}
