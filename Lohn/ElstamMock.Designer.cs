namespace Lohn
{
    partial class ElstamMock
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripDrucken = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPrinterName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripScreenShot = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LbAuswahl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TbZertPfad = new System.Windows.Forms.TextBox();
            this.BtZertPfad = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.CbMockRequest = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CbAnfrageArt = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TbOnr = new System.Windows.Forms.TextBox();
            this.BtPlausi = new System.Windows.Forms.Button();
            this.BtVersenden = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.PanelFortschriftt = new System.Windows.Forms.Panel();
            this.LbVerarbStatus = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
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
            this.TStripScreenShot});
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
            this.TStripDrucken.Name = "TStripDrucken";
            this.TStripDrucken.Size = new System.Drawing.Size(63, 47);
            this.TStripDrucken.Text = "Drucken";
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
            this.TStripScreenShot.Name = "TStripScreenShot";
            this.TStripScreenShot.Size = new System.Drawing.Size(63, 47);
            this.TStripScreenShot.Text = "Bilddruck";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.LbAuswahl);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.TbZertPfad);
            this.panel1.Controls.Add(this.BtZertPfad);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.CbMockRequest);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.CbAnfrageArt);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.TbOnr);
            this.panel1.Controls.Add(this.BtPlausi);
            this.panel1.Controls.Add(this.BtVersenden);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.ListBox1);
            this.panel1.Controls.Add(this.PanelFortschriftt);
            this.panel1.Location = new System.Drawing.Point(12, 53);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(757, 520);
            this.panel1.TabIndex = 27;
            // 
            // LbAuswahl
            // 
            this.LbAuswahl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbAuswahl.Location = new System.Drawing.Point(20, 15);
            this.LbAuswahl.Name = "LbAuswahl";
            this.LbAuswahl.Size = new System.Drawing.Size(715, 20);
            this.LbAuswahl.TabIndex = 0;
            this.LbAuswahl.Tag = "Ueberschrift";
            this.LbAuswahl.Text = "ELStAM-Testsystem: Testanfragen";
            this.LbAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Testzertifikat:";
            // 
            // TbZertPfad
            // 
            this.TbZertPfad.Location = new System.Drawing.Point(190, 50);
            this.TbZertPfad.Name = "TbZertPfad";
            this.TbZertPfad.Size = new System.Drawing.Size(440, 20);
            this.TbZertPfad.TabIndex = 2;
            // 
            // BtZertPfad
            // 
            this.BtZertPfad.Location = new System.Drawing.Point(636, 48);
            this.BtZertPfad.Name = "BtZertPfad";
            this.BtZertPfad.Size = new System.Drawing.Size(36, 23);
            this.BtZertPfad.TabIndex = 3;
            this.BtZertPfad.Text = "...";
            this.BtZertPfad.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(160, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Test-IdNr (leer: Postfachanfrage):";
            // 
            // CbMockRequest
            // 
            this.CbMockRequest.FormattingEnabled = true;
            this.CbMockRequest.Items.AddRange(new object[] {
            "02256378497",
            "05546289373",
            "02256381470",
            "00156382741",
            "06649281378",
            "04456278312",
            "07745281963",
            "04459281371",
            "08849271369",
            "04936180721",
            "04539180728",
            "09536180726",
            "05546281391",
            "00156382792",
            "09945271361",
            "08895271366",
            "04456281972",
            "02256378413",
            "09956281377",
            "00156978427",
            "02256389749",
            "01156382790",
            "02256381943",
            "05546281973",
            "06965284375",
            "06165284978",
            "08189273467",
            "00216384755",
            "05156293748",
            "04605183279",
            "06165289473",
            "03136284958",
            "05156284373",
            "04146985372",
            "03136985470",
            "09139576848",
            "09129576835",
            "05132574687",
            "04620315987",
            "09139562876",
            "08187342950"});
            this.CbMockRequest.Location = new System.Drawing.Point(190, 80);
            this.CbMockRequest.MaxLength = 11;
            this.CbMockRequest.Name = "CbMockRequest";
            this.CbMockRequest.Size = new System.Drawing.Size(140, 21);
            this.CbMockRequest.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 113);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Anfrageart:";
            // 
            // CbAnfrageArt
            // 
            this.CbAnfrageArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbAnfrageArt.FormattingEnabled = true;
            this.CbAnfrageArt.Items.AddRange(new object[] {
            "ANMELDEN",
            "UMMELDEN",
            "ABMELDEN"});
            this.CbAnfrageArt.Location = new System.Drawing.Point(190, 110);
            this.CbAnfrageArt.Name = "CbAnfrageArt";
            this.CbAnfrageArt.Size = new System.Drawing.Size(140, 21);
            this.CbAnfrageArt.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 143);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Ordnungsnummer:";
            // 
            // TbOnr
            // 
            this.TbOnr.Location = new System.Drawing.Point(190, 140);
            this.TbOnr.MaxLength = 13;
            this.TbOnr.Name = "TbOnr";
            this.TbOnr.Size = new System.Drawing.Size(140, 20);
            this.TbOnr.TabIndex = 9;
            // 
            // BtPlausi
            // 
            this.BtPlausi.Location = new System.Drawing.Point(190, 175);
            this.BtPlausi.Name = "BtPlausi";
            this.BtPlausi.Size = new System.Drawing.Size(215, 38);
            this.BtPlausi.TabIndex = 10;
            this.BtPlausi.Text = "Plausibilität prüfen";
            this.BtPlausi.UseVisualStyleBackColor = true;
            // 
            // BtVersenden
            // 
            this.BtVersenden.Location = new System.Drawing.Point(415, 175);
            this.BtVersenden.Name = "BtVersenden";
            this.BtVersenden.Size = new System.Drawing.Size(215, 38);
            this.BtVersenden.TabIndex = 11;
            this.BtVersenden.Text = "Versenden";
            this.BtVersenden.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 225);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Ereignisverlauf";
            // 
            // ListBox1
            // 
            this.ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.HorizontalScrollbar = true;
            this.ListBox1.Location = new System.Drawing.Point(20, 241);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(715, 199);
            this.ListBox1.TabIndex = 13;
            // 
            // PanelFortschriftt
            // 
            this.PanelFortschriftt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PanelFortschriftt.Controls.Add(this.LbVerarbStatus);
            this.PanelFortschriftt.Controls.Add(this.label4);
            this.PanelFortschriftt.Controls.Add(this.progressBar1);
            this.PanelFortschriftt.Location = new System.Drawing.Point(20, 450);
            this.PanelFortschriftt.Name = "PanelFortschriftt";
            this.PanelFortschriftt.Size = new System.Drawing.Size(715, 62);
            this.PanelFortschriftt.TabIndex = 14;
            // 
            // LbVerarbStatus
            // 
            this.LbVerarbStatus.AutoSize = true;
            this.LbVerarbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbVerarbStatus.ForeColor = System.Drawing.Color.Blue;
            this.LbVerarbStatus.Location = new System.Drawing.Point(110, 7);
            this.LbVerarbStatus.Name = "LbVerarbStatus";
            this.LbVerarbStatus.Size = new System.Drawing.Size(55, 15);
            this.LbVerarbStatus.TabIndex = 0;
            this.LbVerarbStatus.Tag = "NoChange";
            this.LbVerarbStatus.Text = "label15";
            this.LbVerarbStatus.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Fortschritt:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(110, 30);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(426, 18);
            this.progressBar1.TabIndex = 2;
            // 
            // ElstamMock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 585);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "ElstamMock";
            this.ShowInTaskbar = false;
            this.Text = "ELSTAM: Testsystem";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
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
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LbAuswahl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TbZertPfad;
        private System.Windows.Forms.Button BtZertPfad;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox CbMockRequest;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CbAnfrageArt;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TbOnr;
        private System.Windows.Forms.Button BtPlausi;
        private System.Windows.Forms.Button BtVersenden;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox ListBox1;
        private System.Windows.Forms.Panel PanelFortschriftt;
        private System.Windows.Forms.Label LbVerarbStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
