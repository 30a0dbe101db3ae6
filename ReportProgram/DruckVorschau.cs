/*
 * Shows a caller-supplied PrintDocument in a preview form with a toolbar for paging, zooming and
 * choosing a print range. The caller passes the document with PrintDoc and the page list with
 * PageColDruck before the form loads. Load then fills the zoom list, binds the document to the
 * preview and takes the page total from the list's count. Paging moves a zero-based index in
 * mintSeitenIndex, shown one-based in the first text box. The print button asks for a range in a
 * Seitenanzahl dialog, stores the choice in Drucken, FromPage and BisPage, and closes the form, so
 * the caller reads those properties once the form has closed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ReportProgram
{
    /// <summary>
    /// Summary description for DruckVorschau.
    /// </summary>
    public  class DruckVorschau : System.Windows.Forms.Form
    {
        private System.Collections.ArrayList col;
        /// <summary>
        /// Page list from PageColDruck; only its Count is read here, as the page total for the
        /// counter, the paging limits and the print dialog.
        /// </summary>
        private System.Collections.ArrayList pageCol;
        private System.Windows.Forms.PrintPreviewControl printPreviewControl1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.ToolStripButton tbMoveFirst;
        private System.Windows.Forms.ToolStripButton tbMovePrevious;
        private System.Windows.Forms.ToolStripTextBox toolStripTBFirst;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTBLast;
        private System.Windows.Forms.ToolStripButton tbMoveNext;
        private System.Windows.Forms.ToolStripButton tbMoveLast;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private int fromPage; //Hilfsvariablen für den Effekt set von callingprogram
        private int bisPage;
        /// <summary>
        /// Page total copied from pageCol.Count in Load; it stays 0 when the list is empty, which
        /// keeps the next and last buttons from moving.
        /// </summary>
        private int maxPage;
        /// <summary>
        /// Becomes true only when the print dialog ends with OK; closing the form any other way
        /// leaves it false.
        /// </summary>
        private bool drucken = false;
        private ToolStripComboBox tbZoomComboBox;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        //Hilfsvariablen für den Effekt get vom callingprogram 
        public int FromPage { get { return fromPage; } set { fromPage = value; } }
        public int BisPage { get { return bisPage; } set { bisPage = value; } }
        public bool Drucken { get { return drucken; } set { drucken = value; } }

        //------------------------------------------------------------
        //Druckdokument übergeben
        public void PrintDoc(PrintDocument pd)
        {
            // Replaces the document the designer created, so the preview renders through the
            // PrintPage handlers of the passed document; call this before the form loads, since
            // Load binds it to the preview control.
            this.printDocument1 = pd;
        }
        //------------------------------------------------------------
        //ColDruck
        public void ColDruck(System.Collections.ArrayList colDr)
        {
            this.col = colDr;
        }
        //------------------------------------------------------------
        //PageColDruck
        public void PageColDruck(System.Collections.ArrayList pageCol)
        {
            // Call this before the form loads, because Load reads pageCol.Count.
            this.pageCol = pageCol;
        }

        /// <summary>
        /// Zero-based index of the page shown first in the preview; Load resets it to 0 when pages
        /// exist, and the paging handlers keep it between 0 and maxPage - 1 and mirror it one-based
        /// in toolStripTBFirst.
        /// </summary>
        private int mintSeitenIndex = 1;
        //------------------------------------------------------------
        public DruckVorschau()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region
        //------------------------------------------------------------
        private void DruckVorschau_Load(object sender, System.EventArgs e)
        {
            // The order of these items fixes the index-to-zoom mapping in
            // TbZoomComboBox_SelectedIndexChanged, so reordering them needs the switch changed to
            // match.
            tbZoomComboBox.Items.Add("400 %");
            tbZoomComboBox.Items.Add("300 %");
            tbZoomComboBox.Items.Add("200 %");
            tbZoomComboBox.Items.Add("150 %");
            tbZoomComboBox.Items.Add("125 %");
            tbZoomComboBox.Items.Add("100 %");
            tbZoomComboBox.Items.Add("75 %");
            tbZoomComboBox.Items.Add("50 %");
            // Index 5 is 100 %; setting it raises SelectedIndexChanged, which sets Zoom to 1.
            tbZoomComboBox.SelectedIndex = 5;

            printPreviewControl1.Document = printDocument1;
            printPreviewControl1.Show();

            if (pageCol.Count > 0)
            {
                toolStripTBFirst.Text = "1";
                toolStripTBLast.Text = pageCol.Count.ToString();
                // The preview's StartPage is zero-based while the counter counts from one, so page
                // 1 is index 0.
                mintSeitenIndex = 0;
                this.maxPage = pageCol.Count;
                printPreviewControl1.StartPage = 0;
            }
            else
            {
                // With no pages the counter reads 0 / 0 and maxPage stays 0.
                toolStripTBFirst.Text = "0";
                toolStripTBLast.Text = "0";
            }
        }
        //------------------------------------------------------------
        private void DruckVorschau_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The caller's Print() after the preview goes to the printer, not into the preview.
            printDocument1.PrintController = new StandardPrintController();
        }

        //------------------------------------------------------------
        private void PrintDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
        }
        //------------------------------------------------------------
        private void PrintPreviewControl1_Click(object sender, System.EventArgs e)
        {

        }
        #endregion
        #region Toolstrip-Event Handlers
        private void TbMoveFirst_Click(object sender, EventArgs e)
        {
            this.mintSeitenIndex = 0;
            // Shows the index one-based, e.g. index 0 displays 1.
            this.toolStripTBFirst.Text = string.Format("{0:d}", this.mintSeitenIndex + 1);
            printPreviewControl1.StartPage = this.mintSeitenIndex;
        }

        private void TbMoveNext_Click(object sender, EventArgs e)
        {
            // Stops at the last page: with maxPage 5 the index goes no higher than 4, and with
            // maxPage 0 the test never passes.
            if (this.mintSeitenIndex < maxPage - 1)
            {
                this.mintSeitenIndex++;
                this.toolStripTBFirst.Text = string.Format("{0:d}", this.mintSeitenIndex + 1);
                printPreviewControl1.StartPage = this.mintSeitenIndex;
            }
        }
        private void TbMoveLast_Click(object sender, EventArgs e)
        {
            // With an empty document, maxPage - 1 would give an index of -1.
            if (maxPage < 1)
            {
                return;
            }
            this.mintSeitenIndex = maxPage - 1;
            this.toolStripTBFirst.Text = string.Format("{0:d}", this.mintSeitenIndex + 1);
            printPreviewControl1.StartPage = this.mintSeitenIndex;
        }

        private void TbMovePrevious_Click(object sender, EventArgs e)
        {
            // On the first page the index stays at 0.
            if (this.mintSeitenIndex > 0)
            {
                this.mintSeitenIndex--;
                this.toolStripTBFirst.Text = string.Format("{0:d}", this.mintSeitenIndex + 1);
                printPreviewControl1.StartPage = this.mintSeitenIndex;
            }
        }

        private void TbZoomComboBox_Click(object sender, EventArgs e)
        {

        }

        private void TbZoomComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices follow the order in which Load added the items, from 0 for 400 % to 7 for 50
            // %.
            switch (tbZoomComboBox.SelectedIndex)
            {
                case 0:
                    printPreviewControl1.Zoom = 4;
                    break;

                case 1:
                    printPreviewControl1.Zoom = 3;
                    break;
                case 2:
                    printPreviewControl1.Zoom = 2;
                    break;
                case 3:
                    printPreviewControl1.Zoom = 1.5;
                    break;
                case 4:
                    printPreviewControl1.Zoom = 1.25;
                    break;
                case 5:
                    printPreviewControl1.Zoom = 1;
                    break;
                case 6:
                    printPreviewControl1.Zoom = 0.75;
                    break;
                case 7:
                    printPreviewControl1.Zoom = 0.5;
                    break;
                case 8:
                    printPreviewControl1.Zoom = 0.25;
                    break;
                default:
                    break;
            }

        }

        private void ToolStripButton1_Click(object sender, EventArgs e)
        {
            // The dialog starts with the full range 1 to maxPage as its default.
            Seitenanzahl Seite = new Seitenanzahl();
            Seite.VonSeite = 1;
            Seite.BisSeite = maxPage;
            // ShowDialog blocks until the dialog closes, so OkPressed and the range fields are
            // read only after the user has finished.
            Seite.ShowDialog();

            if (Seite.OkPressed == true)
            {
                Drucken = true;
                // Printing the whole document takes precedence over the current page, which takes
                // precedence over a typed range.
                if (Seite.AllesDrucken == true)
                {
                    FromPage = 1;
                    BisPage = maxPage;
                }
                else if (Seite.AktuelleSeiteDrucken == true)
                {
                    // One-based current page, e.g. mintSeitenIndex 2 gives pages 3 to 3.
                    FromPage = mintSeitenIndex + 1;
                    BisPage = mintSeitenIndex + 1;
                }
                else
                {
                    // Takes the range entered in the dialog as it stands.
                    FromPage = Seite.VonSeite;
                    BisPage = Seite.BisSeite;
                }
                // Close raises FormClosing, which switches the document to a standard print
                // controller before control returns to the caller.
                this.Close();
            }
        }

        private void ToolStripButton2_Click(object sender, EventArgs e)
        {
            // Moving up the list means a larger zoom, e.g. from index 5 (100 %) to index 4 (125
            // %); index 0 (400 %) is the limit.
            if (tbZoomComboBox.SelectedIndex > 0)
            {
                tbZoomComboBox.SelectedIndex = tbZoomComboBox.SelectedIndex - 1;
            }
        }
        private void ToolStripButton3_Click(object sender, EventArgs e)
        {
            // The list holds 8 items, so zooming out stops at index 7, 50 %.
            if (tbZoomComboBox.SelectedIndex < tbZoomComboBox.Items.Count - 1)
            {
                tbZoomComboBox.SelectedIndex = tbZoomComboBox.SelectedIndex + 1;
            }
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on explicit disposal, not from the
            // finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class then disposes the form and its child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DruckVorschau));
            this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbMoveFirst = new System.Windows.Forms.ToolStripButton();
            this.tbMovePrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTBFirst = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTBLast = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbMoveNext = new System.Windows.Forms.ToolStripButton();
            this.tbMoveLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tbZoomComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // printPreviewControl1
            // 
            this.printPreviewControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.printPreviewControl1.Location = new System.Drawing.Point(0, 47);
            this.printPreviewControl1.Name = "printPreviewControl1";
            this.printPreviewControl1.Size = new System.Drawing.Size(580, 275);
            this.printPreviewControl1.TabIndex = 0;
            this.printPreviewControl1.Click += new System.EventHandler(this.PrintPreviewControl1_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbMoveFirst,
            this.tbMovePrevious,
            this.toolStripSeparator4,
            this.toolStripTBFirst,
            this.toolStripLabel1,
            this.toolStripTBLast,
            this.toolStripSeparator3,
            this.tbMoveNext,
            this.tbMoveLast,
            this.toolStripSeparator1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.tbZoomComboBox,
            this.toolStripSeparator2,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(580, 50);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbMoveFirst
            // 
            this.tbMoveFirst.AutoSize = false;
            this.tbMoveFirst.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbMoveFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMoveFirst.Image = ((System.Drawing.Image)(resources.GetObject("tbMoveFirst.Image")));
            this.tbMoveFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMoveFirst.Name = "tbMoveFirst";
            this.tbMoveFirst.Size = new System.Drawing.Size(47, 47);
            this.tbMoveFirst.Text = "+";
            this.tbMoveFirst.ToolTipText = "zur ersten Seite";
            this.tbMoveFirst.Click += new System.EventHandler(this.TbMoveFirst_Click);
            // 
            // tbMovePrevious
            // 
            this.tbMovePrevious.AutoSize = false;
            this.tbMovePrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMovePrevious.Image = ((System.Drawing.Image)(resources.GetObject("tbMovePrevious.Image")));
            this.tbMovePrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMovePrevious.Name = "tbMovePrevious";
            this.tbMovePrevious.Size = new System.Drawing.Size(47, 47);
            this.tbMovePrevious.Text = "-";
            this.tbMovePrevious.ToolTipText = "vorherige Seite";
            this.tbMovePrevious.Click += new System.EventHandler(this.TbMovePrevious_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 50);
            // 
            // toolStripTBFirst
            // 
            this.toolStripTBFirst.Name = "toolStripTBFirst";
            this.toolStripTBFirst.ReadOnly = true;
            this.toolStripTBFirst.Size = new System.Drawing.Size(35, 50);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(12, 47);
            this.toolStripLabel1.Text = "/";
            // 
            // toolStripTBLast
            // 
            this.toolStripTBLast.Name = "toolStripTBLast";
            this.toolStripTBLast.ReadOnly = true;
            this.toolStripTBLast.Size = new System.Drawing.Size(35, 50);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 50);
            // 
            // tbMoveNext
            // 
            this.tbMoveNext.AutoSize = false;
            this.tbMoveNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("tbMoveNext.Image")));
            this.tbMoveNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMoveNext.Name = "tbMoveNext";
            this.tbMoveNext.Size = new System.Drawing.Size(47, 47);
            this.tbMoveNext.Text = "toolStripButton1";
            this.tbMoveNext.ToolTipText = "nächste Seite";
            this.tbMoveNext.Click += new System.EventHandler(this.TbMoveNext_Click);
            // 
            // tbMoveLast
            // 
            this.tbMoveLast.AutoSize = false;
            this.tbMoveLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbMoveLast.Image = ((System.Drawing.Image)(resources.GetObject("tbMoveLast.Image")));
            this.tbMoveLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbMoveLast.Name = "tbMoveLast";
            this.tbMoveLast.Size = new System.Drawing.Size(47, 47);
            this.tbMoveLast.Text = "toolStripButton4";
            this.tbMoveLast.ToolTipText = "zur letzten Seite";
            this.tbMoveLast.Click += new System.EventHandler(this.TbMoveLast_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 50);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(47, 47);
            this.toolStripButton2.Text = "Plus";
            this.toolStripButton2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStripButton2.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.toolStripButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.toolStripButton2.Click += new System.EventHandler(this.ToolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoSize = false;
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(47, 47);
            this.toolStripButton3.Click += new System.EventHandler(this.ToolStripButton3_Click);
            // 
            // tbZoomComboBox
            // 
            this.tbZoomComboBox.Name = "tbZoomComboBox";
            this.tbZoomComboBox.Size = new System.Drawing.Size(75, 50);
            this.tbZoomComboBox.SelectedIndexChanged += new System.EventHandler(this.TbZoomComboBox_SelectedIndexChanged);
            this.tbZoomComboBox.Click += new System.EventHandler(this.TbZoomComboBox_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 50);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(47, 50);
            this.toolStripButton1.Text = "Drucken";
            this.toolStripButton1.Click += new System.EventHandler(this.ToolStripButton1_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument1_PrintPage);
            // 
            // DruckVorschau
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 326);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.printPreviewControl1);
            this.Name = "DruckVorschau";
            this.Text = "DruckVorschau";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DruckVorschau_FormClosing);
            this.Load += new System.EventHandler(this.DruckVorschau_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }

}
