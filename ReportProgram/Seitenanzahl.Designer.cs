namespace ReportProgram
{
    partial class Seitenanzahl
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TbBisSeite = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TbVonSeite = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.RbSeiten = new System.Windows.Forms.RadioButton();
            this.RbAktuell = new System.Windows.Forms.RadioButton();
            this.RbAlles = new System.Windows.Forms.RadioButton();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonAbbruch = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TbBisSeite);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.TbVonSeite);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.RbSeiten);
            this.groupBox1.Controls.Add(this.RbAktuell);
            this.groupBox1.Controls.Add(this.RbAlles);
            this.groupBox1.Location = new System.Drawing.Point(26, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(233, 118);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Druckbereich:";
            // 
            // TbBisSeite
            // 
            this.TbBisSeite.Enabled = false;
            this.TbBisSeite.Location = new System.Drawing.Point(152, 82);
            this.TbBisSeite.Name = "TbBisSeite";
            this.TbBisSeite.Size = new System.Drawing.Size(45, 20);
            this.TbBisSeite.TabIndex = 6;
            this.TbBisSeite.Enter += new System.EventHandler(this.TbBisSeite_Enter);
            this.TbBisSeite.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TbBisSeite_KeyPress);
            this.TbBisSeite.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TbBisSeite_MouseDown);
            this.TbBisSeite.Validating += new System.ComponentModel.CancelEventHandler(this.TbBisSeite_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(123, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "bis:";
            // 
            // TbVonSeite
            // 
            this.TbVonSeite.Enabled = false;
            this.TbVonSeite.Location = new System.Drawing.Point(72, 82);
            this.TbVonSeite.Name = "TbVonSeite";
            this.TbVonSeite.Size = new System.Drawing.Size(45, 20);
            this.TbVonSeite.TabIndex = 4;
            this.TbVonSeite.Enter += new System.EventHandler(this.TbVonSeite_Enter);
            this.TbVonSeite.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TbVonSeite_KeyPress);
            this.TbVonSeite.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TbVonSeite_MouseDown);
            this.TbVonSeite.Validating += new System.ComponentModel.CancelEventHandler(this.TbVonSeite_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "von:";
            // 
            // RbSeiten
            // 
            this.RbSeiten.AutoSize = true;
            this.RbSeiten.Location = new System.Drawing.Point(18, 65);
            this.RbSeiten.Name = "RbSeiten";
            this.RbSeiten.Size = new System.Drawing.Size(55, 17);
            this.RbSeiten.TabIndex = 2;
            this.RbSeiten.Text = "Seiten";
            this.RbSeiten.UseVisualStyleBackColor = true;
            this.RbSeiten.CheckedChanged += new System.EventHandler(this.RbSeiten_CheckedChanged);
            // 
            // RbAktuell
            // 
            this.RbAktuell.AutoSize = true;
            this.RbAktuell.Location = new System.Drawing.Point(18, 42);
            this.RbAktuell.Name = "RbAktuell";
            this.RbAktuell.Size = new System.Drawing.Size(89, 17);
            this.RbAktuell.TabIndex = 1;
            this.RbAktuell.Text = "aktuelle Seite";
            this.RbAktuell.UseVisualStyleBackColor = true;
            // 
            // RbAlles
            // 
            this.RbAlles.AutoSize = true;
            this.RbAlles.Checked = true;
            this.RbAlles.Location = new System.Drawing.Point(18, 19);
            this.RbAlles.Name = "RbAlles";
            this.RbAlles.Size = new System.Drawing.Size(47, 17);
            this.RbAlles.TabIndex = 0;
            this.RbAlles.TabStop = true;
            this.RbAlles.Text = "Alles";
            this.RbAlles.UseVisualStyleBackColor = true;
            // 
            // ButtonOk
            // 
            this.ButtonOk.Location = new System.Drawing.Point(281, 15);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(110, 33);
            this.ButtonOk.TabIndex = 1;
            this.ButtonOk.Text = "OK";
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // ButtonAbbruch
            // 
            this.ButtonAbbruch.Location = new System.Drawing.Point(281, 54);
            this.ButtonAbbruch.Name = "ButtonAbbruch";
            this.ButtonAbbruch.Size = new System.Drawing.Size(110, 34);
            this.ButtonAbbruch.TabIndex = 2;
            this.ButtonAbbruch.Text = "Abbrechen";
            this.ButtonAbbruch.UseVisualStyleBackColor = true;
            this.ButtonAbbruch.Click += new System.EventHandler(this.ButtonAbbruch_Click);
            // 
            // Seitenanzahl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 138);
            this.Controls.Add(this.ButtonAbbruch);
            this.Controls.Add(this.ButtonOk);
            this.Controls.Add(this.groupBox1);
            this.Name = "Seitenanzahl";
            this.Text = "Drucken";
            this.Load += new System.EventHandler(this.Seitenanzahl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox TbVonSeite;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton RbSeiten;
        private System.Windows.Forms.RadioButton RbAktuell;
        private System.Windows.Forms.RadioButton RbAlles;
        private System.Windows.Forms.TextBox TbBisSeite;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button ButtonOk;
        private System.Windows.Forms.Button ButtonAbbruch;
    }
}
