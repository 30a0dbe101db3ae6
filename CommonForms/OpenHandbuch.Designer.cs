namespace CommonForms
{
    partial class OpenHandbuch
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenHandbuch));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripDrucken = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPrinterName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripScreenShot = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.TStripSuchen = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripLabelSuchen = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripSeparator1,
            this.TStripDrucken,
            this.toolStripSeparator2,
            this.toolStripPrinterName,
            this.toolStripSeparator3,
            this.TStripScreenShot,
            this.toolStripSeparator4,
            this.TStripSuchen,
            this.ToolStripLabelSuchen});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 50);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.TabStop = true;
            this.toolStrip1.Text = "toolStrip1";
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
            this.TStripDrucken.Click += new System.EventHandler(this.TStripDrucken_Click);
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
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Location = new System.Drawing.Point(0, 53);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(793, 474);
            this.richTextBox1.TabIndex = 3;
            this.richTextBox1.Text = "";
            // 
            // TStripSuchen
            // 
            this.TStripSuchen.Name = "TStripSuchen";
            this.TStripSuchen.Size = new System.Drawing.Size(120, 50);
            // 
            // ToolStripLabelSuchen
            // 
            this.ToolStripLabelSuchen.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripLabelSuchen.Image")));
            this.ToolStripLabelSuchen.Name = "ToolStripLabelSuchen";
            this.ToolStripLabelSuchen.Size = new System.Drawing.Size(65, 47);
            this.ToolStripLabelSuchen.Text = "Suchen:";
            this.ToolStripLabelSuchen.Click += new System.EventHandler(this.ToolStripLabelSuchen_Click);
            // 
            // OpenHandbuch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(800, 533);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.Name = "OpenHandbuch";
            this.ShowInTaskbar = false;
            this.Text = "Handbuch";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TStripDrucken;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripPrinterName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton TStripScreenShot;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.ToolStripTextBox TStripSuchen;
        private System.Windows.Forms.ToolStripLabel ToolStripLabelSuchen;
    }
}
