namespace Lohn
{
    partial class ElstamAnforderungen
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElstamAnforderungen));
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
            this.LbInfo = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ChkTest = new System.Windows.Forms.CheckBox();
            this.BtVersenden = new System.Windows.Forms.Button();
            this.BtPlausi = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.PanelFortschriftt = new System.Windows.Forms.Panel();
            this.LbVerarbStatus = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.LbAuswahl = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.PanelFortschriftt.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255))))) ;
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
            this.toolStrip1.Size = new System.Drawing.Size(781, 50);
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
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.LbInfo);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.ListBox1);
            this.panel1.Controls.Add(this.PanelFortschriftt);
            this.panel1.Controls.Add(this.LbAuswahl);
            this.panel1.Location = new System.Drawing.Point(12, 53);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(757, 604);
            this.panel1.TabIndex = 27;
            // 
            // LbInfo
            // 
            this.LbInfo.AutoSize = true;
            this.LbInfo.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.LbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbInfo.ForeColor = System.Drawing.Color.Blue;
            this.LbInfo.Location = new System.Drawing.Point(42, 53);
            this.LbInfo.Name = "LbInfo";
            this.LbInfo.Size = new System.Drawing.Size(52, 18);
            this.LbInfo.TabIndex = 133;
            this.LbInfo.Tag = "NoChange";
            this.LbInfo.Text = "label1";
            this.LbInfo.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.Controls.Add(this.ChkTest);
            this.panel2.Controls.Add(this.BtVersenden);
            this.panel2.Controls.Add(this.BtPlausi);
            this.panel2.Location = new System.Drawing.Point(20, 391);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(684, 89);
            this.panel2.TabIndex = 132;
            // 
            // ChkTest
            // 
            this.ChkTest.AutoSize = true;
            this.ChkTest.Location = new System.Drawing.Point(25, 16);
            this.ChkTest.Name = "ChkTest";
            this.ChkTest.Size = new System.Drawing.Size(242, 17);
            this.ChkTest.TabIndex = 137;
            this.ChkTest.Text = "(Testen - nur für die Programmierung gedacht)";
            this.ChkTest.UseVisualStyleBackColor = true;
            // 
            // BtVersenden
            // 
            this.BtVersenden.Image = ((System.Drawing.Image)(resources.GetObject("BtVersenden.Image")));
            this.BtVersenden.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtVersenden.Location = new System.Drawing.Point(270, 39);
            this.BtVersenden.Name = "BtVersenden";
            this.BtVersenden.Size = new System.Drawing.Size(215, 38);
            this.BtVersenden.TabIndex = 136;
            this.BtVersenden.Text = "Versenden";
            this.BtVersenden.UseVisualStyleBackColor = true;
            // 
            // BtPlausi
            // 
            this.BtPlausi.Location = new System.Drawing.Point(25, 39);
            this.BtPlausi.Name = "BtPlausi";
            this.BtPlausi.Size = new System.Drawing.Size(215, 38);
            this.BtPlausi.TabIndex = 135;
            this.BtPlausi.Text = "Plausibilität prüfen";
            this.BtPlausi.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 131;
            this.label2.Text = "Ereignisverlauf";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // ListBox1
            // 
            this.ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.Location = new System.Drawing.Point(45, 97);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(659, 277);
            this.ListBox1.TabIndex = 130;
            // 
            // PanelFortschriftt
            // 
            this.PanelFortschriftt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PanelFortschriftt.Controls.Add(this.LbVerarbStatus);
            this.PanelFortschriftt.Controls.Add(this.label4);
            this.PanelFortschriftt.Controls.Add(this.progressBar1);
            this.PanelFortschriftt.Location = new System.Drawing.Point(45, 511);
            this.PanelFortschriftt.Name = "PanelFortschriftt";
            this.PanelFortschriftt.Size = new System.Drawing.Size(929, 62);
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
            this.LbAuswahl.TabIndex = 0;
            this.LbAuswahl.Tag = "Ueberschrift";
            this.LbAuswahl.Text = "Anforderung: Elstam-Datenabholung";
            this.LbAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ElstamAnforderungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 670);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "ElstamAnforderungen";
            this.ShowInTaskbar = false;
            this.Text = "Elstam: Anforderungen";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.PanelFortschriftt.ResumeLayout(false);
            this.PanelFortschriftt.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox ToolStripComboBox1;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TStripDrucken;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripPrinterName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton TStripScreenShot;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton TStripExcelExp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ChkTest;
        private System.Windows.Forms.Button BtVersenden;
        private System.Windows.Forms.Button BtPlausi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox ListBox1;
        private System.Windows.Forms.Panel PanelFortschriftt;
        private System.Windows.Forms.Label LbVerarbStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label LbAuswahl;
        private System.Windows.Forms.Label LbInfo;
    }
}
