namespace Lohn {
    partial class ElstamDatenabholung {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElstamDatenabholung));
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
            this.ListTicket = new System.Windows.Forms.ListBox();
            this.PanelPassw = new System.Windows.Forms.Panel();
            this.ChkNrTFT = new System.Windows.Forms.CheckBox();
            this.ChkAusOtto = new System.Windows.Forms.CheckBox();
            this.BtTransferticket = new System.Windows.Forms.Button();
            this.TbTransferTicket = new System.Windows.Forms.TextBox();
            this.BtBereitstellen = new System.Windows.Forms.Button();
            this.BtPfad = new System.Windows.Forms.Button();
            this.TbPfad = new System.Windows.Forms.TextBox();
            this.TbPassw = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ChkPostfachAnfrageAlle = new System.Windows.Forms.CheckBox();
            this.ChkTest = new System.Windows.Forms.CheckBox();
            this.BtVersenden = new System.Windows.Forms.Button();
            this.BtPlausi = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PanelFortschriftt = new System.Windows.Forms.Panel();
            this.LbVerarbStatus = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.LbAuswahl = new System.Windows.Forms.Label();
            this.ChkLogDatei = new System.Windows.Forms.CheckBox();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.PanelPassw.SuspendLayout();
            this.panel2.SuspendLayout();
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
            this.toolStrip1.Size = new System.Drawing.Size(1165, 50);
            this.toolStrip1.TabIndex = 24;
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
            this.panel1.Controls.Add(this.ListTicket);
            this.panel1.Controls.Add(this.PanelPassw);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.ListBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.PanelFortschriftt);
            this.panel1.Controls.Add(this.LbAuswahl);
            this.panel1.Location = new System.Drawing.Point(12, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1141, 580);
            this.panel1.TabIndex = 25;
            // 
            // ListTicket
            // 
            this.ListTicket.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ListTicket.FormattingEnabled = true;
            this.ListTicket.Location = new System.Drawing.Point(45, 89);
            this.ListTicket.Name = "ListTicket";
            this.ListTicket.Size = new System.Drawing.Size(460, 264);
            this.ListTicket.TabIndex = 135;
            // 
            // PanelPassw
            // 
            this.PanelPassw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelPassw.Controls.Add(this.ChkLogDatei);
            this.PanelPassw.Controls.Add(this.ChkNrTFT);
            this.PanelPassw.Controls.Add(this.ChkAusOtto);
            this.PanelPassw.Controls.Add(this.BtTransferticket);
            this.PanelPassw.Controls.Add(this.TbTransferTicket);
            this.PanelPassw.Controls.Add(this.BtBereitstellen);
            this.PanelPassw.Controls.Add(this.BtPfad);
            this.PanelPassw.Controls.Add(this.TbPfad);
            this.PanelPassw.Controls.Add(this.TbPassw);
            this.PanelPassw.Location = new System.Drawing.Point(710, 367);
            this.PanelPassw.Name = "PanelPassw";
            this.PanelPassw.Size = new System.Drawing.Size(424, 114);
            this.PanelPassw.TabIndex = 134;
            this.PanelPassw.Visible = false;
            // 
            // ChkNrTFT
            // 
            this.ChkNrTFT.AutoSize = true;
            this.ChkNrTFT.Location = new System.Drawing.Point(106, 94);
            this.ChkNrTFT.Name = "ChkNrTFT";
            this.ChkNrTFT.Size = new System.Drawing.Size(98, 17);
            this.ChkNrTFT.TabIndex = 149;
            this.ChkNrTFT.Text = "nur TFT setzen";
            this.ChkNrTFT.UseVisualStyleBackColor = true;
            // 
            // ChkAusOtto
            // 
            this.ChkAusOtto.AutoSize = true;
            this.ChkAusOtto.Location = new System.Drawing.Point(19, 94);
            this.ChkAusOtto.Name = "ChkAusOtto";
            this.ChkAusOtto.Size = new System.Drawing.Size(82, 17);
            this.ChkAusOtto.TabIndex = 148;
            this.ChkAusOtto.Text = "aus OttoRm";
            this.ChkAusOtto.UseVisualStyleBackColor = true;
            // 
            // BtTransferticket
            // 
            this.BtTransferticket.Location = new System.Drawing.Point(322, 66);
            this.BtTransferticket.Name = "BtTransferticket";
            this.BtTransferticket.Size = new System.Drawing.Size(95, 23);
            this.BtTransferticket.TabIndex = 147;
            this.BtTransferticket.Text = "Transferticket";
            this.BtTransferticket.UseVisualStyleBackColor = true;
            this.BtTransferticket.Click += new System.EventHandler(this.BtTransferticket_Click);
            // 
            // TbTransferTicket
            // 
            this.TbTransferTicket.Location = new System.Drawing.Point(19, 69);
            this.TbTransferTicket.Name = "TbTransferTicket";
            this.TbTransferTicket.Size = new System.Drawing.Size(293, 20);
            this.TbTransferTicket.TabIndex = 146;
            // 
            // BtBereitstellen
            // 
            this.BtBereitstellen.Enabled = false;
            this.BtBereitstellen.Location = new System.Drawing.Point(322, 22);
            this.BtBereitstellen.Name = "BtBereitstellen";
            this.BtBereitstellen.Size = new System.Drawing.Size(99, 38);
            this.BtBereitstellen.TabIndex = 145;
            this.BtBereitstellen.Text = "Daten abholen";
            this.BtBereitstellen.UseVisualStyleBackColor = true;
            this.BtBereitstellen.Click += new System.EventHandler(this.BtBereitstellen_Click);
            // 
            // BtPfad
            // 
            this.BtPfad.Image = ((System.Drawing.Image)(resources.GetObject("BtPfad.Image")));
            this.BtPfad.Location = new System.Drawing.Point(273, 10);
            this.BtPfad.Name = "BtPfad";
            this.BtPfad.Size = new System.Drawing.Size(39, 33);
            this.BtPfad.TabIndex = 144;
            this.BtPfad.UseVisualStyleBackColor = true;
            this.BtPfad.Click += new System.EventHandler(this.BtPfad_Click);
            // 
            // TbPfad
            // 
            this.TbPfad.Location = new System.Drawing.Point(19, 43);
            this.TbPfad.Name = "TbPfad";
            this.TbPfad.Size = new System.Drawing.Size(293, 20);
            this.TbPfad.TabIndex = 34;
            // 
            // TbPassw
            // 
            this.TbPassw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.TbPassw.Location = new System.Drawing.Point(16, 10);
            this.TbPassw.Name = "TbPassw";
            this.TbPassw.PasswordChar = '*';
            this.TbPassw.Size = new System.Drawing.Size(154, 20);
            this.TbPassw.TabIndex = 33;
            this.TbPassw.Validating += new System.ComponentModel.CancelEventHandler(this.TbPassw_Validating);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.Controls.Add(this.ChkPostfachAnfrageAlle);
            this.panel2.Controls.Add(this.ChkTest);
            this.panel2.Controls.Add(this.BtVersenden);
            this.panel2.Controls.Add(this.BtPlausi);
            this.panel2.Location = new System.Drawing.Point(20, 367);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(684, 89);
            this.panel2.TabIndex = 132;
            // 
            // ChkPostfachAnfrageAlle
            // 
            this.ChkPostfachAnfrageAlle.AutoSize = true;
            this.ChkPostfachAnfrageAlle.Location = new System.Drawing.Point(283, 16);
            this.ChkPostfachAnfrageAlle.Name = "ChkPostfachAnfrageAlle";
            this.ChkPostfachAnfrageAlle.Size = new System.Drawing.Size(258, 17);
            this.ChkPostfachAnfrageAlle.TabIndex = 139;
            this.ChkPostfachAnfrageAlle.Text = "Sonderfall: Postfachanfrage ohne Einschränkung";
            this.ChkPostfachAnfrageAlle.UseVisualStyleBackColor = true;
            this.ChkPostfachAnfrageAlle.Visible = false;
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
            this.BtVersenden.Location = new System.Drawing.Point(283, 36);
            this.BtVersenden.Name = "BtVersenden";
            this.BtVersenden.Size = new System.Drawing.Size(215, 38);
            this.BtVersenden.TabIndex = 136;
            this.BtVersenden.Text = "Versenden";
            this.BtVersenden.UseVisualStyleBackColor = true;
            this.BtVersenden.Click += new System.EventHandler(this.BtVersenden_Click);
            // 
            // BtPlausi
            // 
            this.BtPlausi.Location = new System.Drawing.Point(25, 39);
            this.BtPlausi.Name = "BtPlausi";
            this.BtPlausi.Size = new System.Drawing.Size(215, 38);
            this.BtPlausi.TabIndex = 135;
            this.BtPlausi.Text = "Plausibilität prüfen";
            this.BtPlausi.UseVisualStyleBackColor = true;
            this.BtPlausi.Click += new System.EventHandler(this.BtPlausi_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(508, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 131;
            this.label2.Text = "Ereignisverlauf";
            // 
            // ListBox1
            // 
            this.ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.Location = new System.Drawing.Point(511, 89);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(623, 264);
            this.ListBox1.TabIndex = 130;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 13);
            this.label1.TabIndex = 127;
            this.label1.Text = "Transferickets und ID#s";
            // 
            // PanelFortschriftt
            // 
            this.PanelFortschriftt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PanelFortschriftt.Controls.Add(this.LbVerarbStatus);
            this.PanelFortschriftt.Controls.Add(this.label4);
            this.PanelFortschriftt.Controls.Add(this.progressBar1);
            this.PanelFortschriftt.Location = new System.Drawing.Point(45, 487);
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
            // ChkLogDatei
            // 
            this.ChkLogDatei.AutoSize = true;
            this.ChkLogDatei.Location = new System.Drawing.Point(210, 94);
            this.ChkLogDatei.Name = "ChkLogDatei";
            this.ChkLogDatei.Size = new System.Drawing.Size(123, 17);
            this.ChkLogDatei.TabIndex = 150;
            this.ChkLogDatei.Text = "Logdatei verarbeiten";
            this.ChkLogDatei.UseVisualStyleBackColor = true;
            // 
            // ElstamDatenabholung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1165, 655);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "ElstamDatenabholung";
            this.ShowInTaskbar = false;
            this.Text = "Elstam: Datenabholung";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.PanelPassw.ResumeLayout(false);
            this.PanelPassw.PerformLayout();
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
        private System.Windows.Forms.Panel PanelFortschriftt;
        private System.Windows.Forms.Label LbVerarbStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label LbAuswahl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox ListBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ChkTest;
        private System.Windows.Forms.Button BtVersenden;
        private System.Windows.Forms.Button BtPlausi;
        private System.Windows.Forms.Panel PanelPassw;
        private System.Windows.Forms.Button BtTransferticket;
        private System.Windows.Forms.TextBox TbTransferTicket;
        private System.Windows.Forms.Button BtBereitstellen;
        private System.Windows.Forms.Button BtPfad;
        private System.Windows.Forms.TextBox TbPfad;
        private System.Windows.Forms.TextBox TbPassw;
        private System.Windows.Forms.CheckBox ChkAusOtto;
        private System.Windows.Forms.CheckBox ChkPostfachAnfrageAlle;
        private System.Windows.Forms.ListBox ListTicket;
        private System.Windows.Forms.CheckBox ChkNrTFT;
        private System.Windows.Forms.CheckBox ChkLogDatei;
    }
}
