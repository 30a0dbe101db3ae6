namespace Lohn
{
    partial class ElstamManuelleErg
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
            this.LbAuswahl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TbIdNr = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TbGeburtsDatum = new System.Windows.Forms.TextBox();
            this.LbDatum = new System.Windows.Forms.Label();
            this.TbDatum = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TbRefGueltigAb = new System.Windows.Forms.TextBox();
            this.ChkHauptArbgeber = new System.Windows.Forms.CheckBox();
            this.BtUebernehmen = new System.Windows.Forms.Button();
            this.BtSchliessen = new System.Windows.Forms.Button();
            this.LbVerarbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LbAuswahl
            // 
            this.LbAuswahl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbAuswahl.Location = new System.Drawing.Point(12, 12);
            this.LbAuswahl.Name = "LbAuswahl";
            this.LbAuswahl.Size = new System.Drawing.Size(600, 20);
            this.LbAuswahl.TabIndex = 0;
            this.LbAuswahl.Tag = "Ueberschrift";
            this.LbAuswahl.Text = "Sonderfall: manuelle Aufnahme";
            this.LbAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Mitarbeiter des Mandanten";
            // 
            // ListBox1
            // 
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.Location = new System.Drawing.Point(12, 60);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(300, 238);
            this.ListBox1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(330, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Ident-Nr:";
            // 
            // TbIdNr
            // 
            this.TbIdNr.Location = new System.Drawing.Point(430, 60);
            this.TbIdNr.MaxLength = 11;
            this.TbIdNr.Name = "TbIdNr";
            this.TbIdNr.Size = new System.Drawing.Size(100, 20);
            this.TbIdNr.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(330, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Geburtsdatum:";
            // 
            // TbGeburtsDatum
            // 
            this.TbGeburtsDatum.Location = new System.Drawing.Point(430, 90);
            this.TbGeburtsDatum.MaxLength = 10;
            this.TbGeburtsDatum.Name = "TbGeburtsDatum";
            this.TbGeburtsDatum.Size = new System.Drawing.Size(83, 20);
            this.TbGeburtsDatum.TabIndex = 6;
            // 
            // LbDatum
            // 
            this.LbDatum.AutoSize = true;
            this.LbDatum.Location = new System.Drawing.Point(330, 123);
            this.LbDatum.Name = "LbDatum";
            this.LbDatum.Size = new System.Drawing.Size(44, 13);
            this.LbDatum.TabIndex = 7;
            this.LbDatum.Text = "Eintritt:";
            // 
            // TbDatum
            // 
            this.TbDatum.Location = new System.Drawing.Point(430, 120);
            this.TbDatum.MaxLength = 10;
            this.TbDatum.Name = "TbDatum";
            this.TbDatum.Size = new System.Drawing.Size(83, 20);
            this.TbDatum.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(330, 153);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Referenzdatum:";
            // 
            // TbRefGueltigAb
            // 
            this.TbRefGueltigAb.Location = new System.Drawing.Point(430, 150);
            this.TbRefGueltigAb.MaxLength = 10;
            this.TbRefGueltigAb.Name = "TbRefGueltigAb";
            this.TbRefGueltigAb.Size = new System.Drawing.Size(83, 20);
            this.TbRefGueltigAb.TabIndex = 10;
            // 
            // ChkHauptArbgeber
            // 
            this.ChkHauptArbgeber.AutoSize = true;
            this.ChkHauptArbgeber.Location = new System.Drawing.Point(430, 180);
            this.ChkHauptArbgeber.Name = "ChkHauptArbgeber";
            this.ChkHauptArbgeber.Size = new System.Drawing.Size(110, 17);
            this.ChkHauptArbgeber.TabIndex = 11;
            this.ChkHauptArbgeber.Text = "Hauptarbeitgeber";
            this.ChkHauptArbgeber.UseVisualStyleBackColor = true;
            // 
            // BtUebernehmen
            // 
            this.BtUebernehmen.Location = new System.Drawing.Point(330, 230);
            this.BtUebernehmen.Name = "BtUebernehmen";
            this.BtUebernehmen.Size = new System.Drawing.Size(135, 31);
            this.BtUebernehmen.TabIndex = 12;
            this.BtUebernehmen.Text = "Übernehmen";
            this.BtUebernehmen.UseVisualStyleBackColor = true;
            // 
            // BtSchliessen
            // 
            this.BtSchliessen.Location = new System.Drawing.Point(477, 230);
            this.BtSchliessen.Name = "BtSchliessen";
            this.BtSchliessen.Size = new System.Drawing.Size(135, 31);
            this.BtSchliessen.TabIndex = 13;
            this.BtSchliessen.Text = "Schließen";
            this.BtSchliessen.UseVisualStyleBackColor = true;
            // 
            // LbVerarbStatus
            // 
            this.LbVerarbStatus.AutoSize = true;
            this.LbVerarbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbVerarbStatus.ForeColor = System.Drawing.Color.Blue;
            this.LbVerarbStatus.Location = new System.Drawing.Point(12, 310);
            this.LbVerarbStatus.Name = "LbVerarbStatus";
            this.LbVerarbStatus.Size = new System.Drawing.Size(55, 15);
            this.LbVerarbStatus.TabIndex = 14;
            this.LbVerarbStatus.Tag = "NoChange";
            this.LbVerarbStatus.Text = "label15";
            this.LbVerarbStatus.Visible = false;
            // 
            // ElstamManuelleErg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 336);
            this.Controls.Add(this.LbAuswahl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ListBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TbIdNr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TbGeburtsDatum);
            this.Controls.Add(this.LbDatum);
            this.Controls.Add(this.TbDatum);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TbRefGueltigAb);
            this.Controls.Add(this.ChkHauptArbgeber);
            this.Controls.Add(this.BtUebernehmen);
            this.Controls.Add(this.BtSchliessen);
            this.Controls.Add(this.LbVerarbStatus);
            this.KeyPreview = true;
            this.Name = "ElstamManuelleErg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ELSTAM: manuelle Aufnahme";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LbAuswahl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox ListBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TbIdNr;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TbGeburtsDatum;
        private System.Windows.Forms.Label LbDatum;
        private System.Windows.Forms.TextBox TbDatum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TbRefGueltigAb;
        private System.Windows.Forms.CheckBox ChkHauptArbgeber;
        private System.Windows.Forms.Button BtUebernehmen;
        private System.Windows.Forms.Button BtSchliessen;
        private System.Windows.Forms.Label LbVerarbStatus;
    }
}
