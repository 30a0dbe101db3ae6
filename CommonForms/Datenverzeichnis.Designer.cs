namespace CommonForms
{
    partial class Datenverzeichnis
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
            this.TbPfad = new System.Windows.Forms.TextBox();
            this.BtPfad = new System.Windows.Forms.Button();
            this.BtOk = new System.Windows.Forms.Button();
            this.BtAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LbAuswahl
            // 
            this.LbAuswahl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbAuswahl.Location = new System.Drawing.Point(12, 12);
            this.LbAuswahl.Name = "LbAuswahl";
            this.LbAuswahl.Size = new System.Drawing.Size(560, 20);
            this.LbAuswahl.TabIndex = 0;
            this.LbAuswahl.Tag = "Ueberschrift";
            this.LbAuswahl.Text = "Die Datenbank konnte nicht geöffnet werden. Bitte die Datenbank auswählen.";
            this.LbAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Datenbank:";
            // 
            // TbPfad
            // 
            this.TbPfad.Location = new System.Drawing.Point(90, 48);
            this.TbPfad.Name = "TbPfad";
            this.TbPfad.Size = new System.Drawing.Size(440, 20);
            this.TbPfad.TabIndex = 2;
            // 
            // BtPfad
            // 
            this.BtPfad.Location = new System.Drawing.Point(536, 46);
            this.BtPfad.Name = "BtPfad";
            this.BtPfad.Size = new System.Drawing.Size(36, 23);
            this.BtPfad.TabIndex = 3;
            this.BtPfad.Text = "...";
            this.BtPfad.UseVisualStyleBackColor = true;
            // 
            // BtOk
            // 
            this.BtOk.Location = new System.Drawing.Point(250, 88);
            this.BtOk.Name = "BtOk";
            this.BtOk.Size = new System.Drawing.Size(158, 30);
            this.BtOk.TabIndex = 4;
            this.BtOk.Text = "Übernehmen";
            this.BtOk.UseVisualStyleBackColor = true;
            // 
            // BtAbbrechen
            // 
            this.BtAbbrechen.Location = new System.Drawing.Point(414, 88);
            this.BtAbbrechen.Name = "BtAbbrechen";
            this.BtAbbrechen.Size = new System.Drawing.Size(158, 30);
            this.BtAbbrechen.TabIndex = 5;
            this.BtAbbrechen.Text = "Abbrechen";
            this.BtAbbrechen.UseVisualStyleBackColor = true;
            // 
            // Datenverzeichnis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 131);
            this.Controls.Add(this.LbAuswahl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TbPfad);
            this.Controls.Add(this.BtPfad);
            this.Controls.Add(this.BtOk);
            this.Controls.Add(this.BtAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "Datenverzeichnis";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datenverzeichnis";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LbAuswahl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TbPfad;
        private System.Windows.Forms.Button BtPfad;
        private System.Windows.Forms.Button BtOk;
        private System.Windows.Forms.Button BtAbbrechen;
    }
}
