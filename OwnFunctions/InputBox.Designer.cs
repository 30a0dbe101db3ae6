namespace OwnFunctions
{
    partial class InputBox
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LbPrompt;
        private System.Windows.Forms.TextBox TbEingabe;
        private System.Windows.Forms.Button BtOk;
        private System.Windows.Forms.Button BtAbbruch;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LbPrompt = new System.Windows.Forms.Label();
            this.TbEingabe = new System.Windows.Forms.TextBox();
            this.BtOk = new System.Windows.Forms.Button();
            this.BtAbbruch = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // LbPrompt
            //
            this.LbPrompt.Location = new System.Drawing.Point(12, 9);
            this.LbPrompt.Name = "LbPrompt";
            this.LbPrompt.Size = new System.Drawing.Size(460, 60);
            //
            // TbEingabe
            //
            this.TbEingabe.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TbEingabe.Location = new System.Drawing.Point(12, 75);
            this.TbEingabe.Name = "TbEingabe";
            this.TbEingabe.Size = new System.Drawing.Size(460, 20);
            //
            // BtOk
            //
            this.BtOk.Location = new System.Drawing.Point(316, 105);
            this.BtOk.Name = "BtOk";
            this.BtOk.Size = new System.Drawing.Size(75, 23);
            this.BtOk.Text = "OK";
            this.BtOk.Click += new System.EventHandler(this.BtOk_Click);
            //
            // BtAbbruch
            //
            this.BtAbbruch.Location = new System.Drawing.Point(397, 105);
            this.BtAbbruch.Name = "BtAbbruch";
            this.BtAbbruch.Size = new System.Drawing.Size(75, 23);
            this.BtAbbruch.Text = "Abbrechen";
            this.BtAbbruch.Click += new System.EventHandler(this.BtAbbruch_Click);
            //
            // InputBox
            //
            this.AcceptButton = this.BtOk;
            this.CancelButton = this.BtAbbruch;
            this.ClientSize = new System.Drawing.Size(484, 140);
            this.Controls.Add(this.LbPrompt);
            this.Controls.Add(this.TbEingabe);
            this.Controls.Add(this.BtOk);
            this.Controls.Add(this.BtAbbruch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            base.Text = "Eingabe";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
