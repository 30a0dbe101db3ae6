using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OwnFunctions
{
    /// <summary>
    /// Dialog for choosing the program-wide colours, gradient flag and background image. Picks only
    /// change the sample controls here; nothing is stored until ButtonUebernahme_Click runs.
    /// </summary>
    public class ColorSetzen : Form
    {
        #region members

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button ButtonTStripHintergrund;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox ToolStripComboBox1;
        private System.Windows.Forms.ToolStripButton TStripMoveFirst;
        private System.Windows.Forms.ToolStripButton TStripMovePrevious;
        private System.Windows.Forms.ToolStripButton TStripMoveNext;
        private System.Windows.Forms.ToolStripButton TStripMoveLast;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TStripListenAnsicht;
        private System.Windows.Forms.ToolStripButton TStripNew;
        private System.Windows.Forms.ToolStripButton TStripBearbeiten;
        private System.Windows.Forms.ToolStripButton TStripSave;
        private System.Windows.Forms.ToolStripButton TStripUndo;
        private System.Windows.Forms.ToolStripButton TStripDelete;
        private System.Windows.Forms.ToolStripButton TStripRefresh;
        private System.Windows.Forms.ToolStripLabel ToolStripLabelSuchen;
        private System.Windows.Forms.ToolStripTextBox TStripSuchen;
        private System.Windows.Forms.Button ButtonStandardToolbar;
        private System.Windows.Forms.Button ButtonLabel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button ButtonTextFocus;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button ButtonVordergrund;
        private System.Windows.Forms.Button ButtonHintergrund;
        private System.Windows.Forms.Button ButtonStandard;
        private System.Windows.Forms.Button ButtonUebernahme;
        private System.Windows.Forms.Button ButtonLabel;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel PanelAuswahl;
        private System.Windows.Forms.Button BtAuswahlFarbe;
        private System.Windows.Forms.Button ButtonBtBackColor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ButtonBtForeColor;
        private System.Windows.Forms.Button ButtonBtSchaltfläche;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TbHintergrundBild;
        private System.Windows.Forms.Button BtFibuExePfad;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button BtInfoHintergrundText;
        private System.Windows.Forms.Panel PanelInfo;
        private System.Windows.Forms.Label LbInfoText;
        private System.Windows.Forms.Button BtInfoVorderGrundText;
        private System.Windows.Forms.Button BtHintergrundText;

        #endregion
        #region constructor

        public ColorSetzen()
        {
            // Must run first: GetFarben and the handlers below use controls that are created here.
            InitializeComponent();
            // ################# Formfarben festlegen ##################
            GetFarben();
            //
            ButtonUebernahme.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            // Runs after GetFarben so the loaded colours are in place. A missing key counts as
            // "0", which leaves the gradient off. Setting Checked raises CheckedChanged, which
            // invalidates the form so the gradient is drawn.
            if (IniFiles.GetSetting("FarbenSettings", "FarbVerlauf", "0") == "1")
            {
                checkBox1.Checked = true;
            }
        }

        #endregion
        // #################################################### Methode GetFarben ##########################################
        #region methods

        private void GetFarben()
        {
            // Loads the stored colours onto this form. The focus colour and image path are then
            // set by hand from GlobalParam and the settings file, so rerunning this discards
            // unsaved picks for those two.
            ColorInForm.SetFormFarben(this);
            // #################################### Farbe speziell neu setzen ####################################
            textBox1.BackColor = GlobalParam.ColorTextBoxFocsFarbe;
            //
            // Hintergrundbild ermitteln
            //
            TbHintergrundBild.Text = OwnFunctions.IniFiles.GetSetting("HintergrundBild", "PfadName", "");
        }

        #endregion
        #region events
 
        // ############################################ Button-Fold ################################

        private void ButtonHintergrund_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.BackColor = colorDialog1.Color;
            }
        }

        private void ButtonVordergrund_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                groupBox1.BackColor = colorDialog1.Color;
            }
        }

        /// <summary>
        /// Resets the samples to Windows system colours. The toolbar, focus field and info panel
        /// are left as they are.
        /// </summary>
        private void ButtonStandard_Click(object sender, EventArgs e)
        {
            // If the box was checked, unchecking raises CheckedChanged, which reruns GetFarben;
            // it runs first, so the assignments below are not overwritten.
            checkBox1.Checked = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            groupBox1.BackColor = System.Drawing.SystemColors.Control;
            label1.BackColor = System.Drawing.SystemColors.Control;
            label1.ForeColor = System.Drawing.SystemColors.WindowText;
            label2.ForeColor = System.Drawing.SystemColors.WindowText;
            ButtonBtBackColor.BackColor = System.Drawing.SystemColors.Control;
            ButtonBtSchaltfläche.BackColor = System.Drawing.SystemColors.Control;
            ButtonBtForeColor.BackColor = System.Drawing.SystemColors.Control;
            ButtonBtBackColor.ForeColor = System.Drawing.SystemColors.WindowText;
            ButtonBtSchaltfläche.ForeColor = System.Drawing.SystemColors.WindowText;
            ButtonBtForeColor.ForeColor = System.Drawing.SystemColors.WindowText;
            PanelAuswahl.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
        }

        private void ButtonUebernahme_Click(object sender, EventArgs e)
        {
            // Each colour is stored as "R;G;B" in that order. Alpha is not stored. Example: Color.FromArgb(192, 192, 255) is written as
            // "192;192;255".
            string nrRed;
            string nrGreen;
            string nrBlue;
            //
            // Farben übernehmen
            //
            //
            nrRed = this.BackColor.R.ToString();
            nrGreen = this.BackColor.G.ToString();
            nrBlue = this.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "FormBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            // Each value goes both to the settings file and to GlobalParam, so forms opened later
            // use it without rereading the file.
            GlobalParam.ColorForm = this.BackColor;
            //
            nrRed = groupBox1.BackColor.R.ToString();
            nrGreen = groupBox1.BackColor.G.ToString();
            nrBlue = groupBox1.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "GroupBoxBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorGroup = groupBox1.BackColor;
            //
            nrRed = label2.ForeColor.R.ToString();
            nrGreen = label2.ForeColor.G.ToString();
            nrBlue = label2.ForeColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "LabelForeColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorLabelForeColor = label2.ForeColor;
            //
            nrRed = label1.ForeColor.R.ToString();
            nrGreen = label1.ForeColor.G.ToString();
            nrBlue = label1.ForeColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "UeberschriftForeColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorTextBoxUeberschriftForeColor = label1.ForeColor;
            //
            nrRed = label1.BackColor.R.ToString();
            nrGreen = label1.BackColor.G.ToString();
            nrBlue = label1.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "UeberschriftBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorTextBoxUeberschriftBackColor = label1.BackColor;
            //
            nrRed = label1.BackColor.R.ToString();
            nrGreen = label1.BackColor.G.ToString();
            nrBlue = label1.BackColor.B.ToString();
            // LabelBackColor gets label1's back colour, the same value stored as
            // UeberschriftBackColor just above.
            OwnFunctions.IniFiles.Write("FarbenSettings", "LabelBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorLabelBackColor = label1.BackColor;
            //
            if (checkBox1.Checked)
            {
                // The flag is stored as the string "1" or "0", the same values the constructor
                // compares against.
                OwnFunctions.IniFiles.Write("FarbenSettings", "FarbVerlauf", "1");
                GlobalParam.SetFarbVerlauf("1");
            }
            else
            {
                OwnFunctions.IniFiles.Write("FarbenSettings", "FarbVerlauf", "0");
                GlobalParam.SetFarbVerlauf("0");
            }
            // Stripfarben

            nrRed = toolStrip1.BackColor.R.ToString();
            nrGreen = toolStrip1.BackColor.G.ToString();
            nrBlue = toolStrip1.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "ToolbarBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorToolbarBackColor = toolStrip1.BackColor;

            // Focus
            nrRed = textBox1.BackColor.R.ToString();
            nrGreen = textBox1.BackColor.G.ToString();
            nrBlue = textBox1.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "TextBoxFocusBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorTextBoxFocsFarbe = textBox1.BackColor;
            // Buttonfarben
            
            nrRed = ButtonBtBackColor.BackColor.R.ToString();
            nrGreen = ButtonBtBackColor.BackColor.G.ToString();
            nrBlue = ButtonBtBackColor.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "ButtonBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorButtonBackColorFarbe = ButtonBtBackColor.BackColor;
            //
            nrRed = ButtonBtForeColor.ForeColor.R.ToString();
            nrGreen = ButtonBtForeColor.ForeColor.G.ToString();
            nrBlue = ButtonBtForeColor.ForeColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "ButtonForeColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorButtonForeColorFarbe = ButtonBtForeColor.ForeColor;
            //
            nrRed = PanelAuswahl.BackColor.R.ToString();
            nrGreen = PanelAuswahl.BackColor.G.ToString();
            nrBlue = PanelAuswahl.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "AuswahlBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorAuswahlBackColorFarbe = PanelAuswahl.BackColor;
            //
            // Hintergrundbild
            //
            OwnFunctions.IniFiles.Write("HintergrundBild", "PfadName", TbHintergrundBild.Text);
            // Info-Farben Neu
            nrRed = PanelInfo.BackColor.R.ToString();
            nrGreen = PanelInfo.BackColor.G.ToString();
            nrBlue = PanelInfo.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "PanelInfoBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorInfoPanelBackColor = PanelInfo.BackColor;
            // The info label's back colour is forced to Transparent before it is read.
            // Color.Transparent has R, G and B of 255 and alpha 0, so "255;255;255" is written and
            // the alpha is lost.
            LbInfoText.BackColor = Color.Transparent;
            nrRed = LbInfoText.BackColor.R.ToString();
            nrGreen = LbInfoText.BackColor.G.ToString();
            nrBlue = LbInfoText.BackColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "LabelInfoBackColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            // GlobalParam keeps the transparent value itself, not the stored white.
            GlobalParam.ColorInfoLabelBackColor = Color.Transparent;
            //
            nrRed = LbInfoText.ForeColor.R.ToString();
            nrGreen = LbInfoText.ForeColor.G.ToString();
            nrBlue = LbInfoText.ForeColor.B.ToString();
            OwnFunctions.IniFiles.Write("FarbenSettings", "LabelInfoForeColor", nrRed + ";" + nrGreen + ";" + nrBlue);
            GlobalParam.ColorInfoLabelForeColor = LbInfoText.ForeColor;
            
        }

        private void ButtonLabel_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                label2.ForeColor = colorDialog1.Color;
            }
        }


        private void ButtonLabel2_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                label1.BackColor = colorDialog1.Color;
            }
        }



        // #################################### Formevents ##########################
        private void ColorSetzen_Paint(object sender, PaintEventArgs e)
        {
            // The gradient only replaces the plain back colour while the box is checked. Otherwise
            // the normal background painting stands.
            if (checkBox1.Checked)
            {
                Graphics g = e.Graphics;
                RectangleF rec = new Rectangle(0, 0, this.Width, this.Height);
                // Runs vertically from the form's back colour at the top to white at the bottom,
                // over the full window size.
                LinearGradientBrush lgb = new LinearGradientBrush(rec, this.BackColor, Color.White, LinearGradientMode.Vertical);
                g.FillRectangle(lgb, rec);
                // Makes the group box transparent so the gradient shows through it. The group box
                // keeps that value after the box is unchecked unless something else resets it.
                groupBox1.BackColor = System.Drawing.Color.Transparent;
            }
        }
        #endregion
        /// <summary>
        /// Checking only repaints. Unchecking reloads the stored colours and the image path, then
        /// repaints without the gradient.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            { this.Invalidate(); }
            else
            {
                GetFarben();
                // Redraws the heading label at once instead of waiting for the next paint.
                label1.Refresh();
                this.Invalidate();
            }
        }


        // ############ Methoden #######################
        private void ButtonTStripHintergrund_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                toolStrip1.BackColor = colorDialog1.Color;
            }
        }

        /// <summary>
        /// Uses the same grey as the toolbar's initial colour.
        /// </summary>
        private void ButtonStandardToolbar_Click(object sender, EventArgs e)
        {
            toolStrip1.BackColor = Color.FromArgb(224, 224, 224);
        }

        private void ButtonTextFocus_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox1.BackColor= colorDialog1.Color;
            }

        }

        /// <summary>
        /// All three sample buttons share one back colour. The save step reads it from
        /// ButtonBtBackColor only.
        /// </summary>
        private void ButtonBtBackColor_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                ButtonBtBackColor.BackColor = colorDialog1.Color;
                ButtonBtSchaltfläche.BackColor = colorDialog1.Color;
                ButtonBtForeColor.BackColor = colorDialog1.Color;
            }

        }

        /// <summary>
        /// All three sample buttons share one text colour. The save step reads it from
        /// ButtonBtForeColor only.
        /// </summary>
        private void ButtonBtForeColor_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                ButtonBtForeColor.ForeColor = colorDialog1.Color;
                ButtonBtSchaltfläche.ForeColor = colorDialog1.Color;
                ButtonBtBackColor.ForeColor = colorDialog1.Color;
            }
        }

        /// <summary>
        /// This button is only a preview. Its colours are set through the two buttons below it.
        /// </summary>
        private void ButtonBtSchaltfläche_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Das Aussehen bitte über die beiden unten stehenden Schaltflächen bestimmen");
        }

        private void BtAuswahlFarbe_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                PanelAuswahl.BackColor = colorDialog1.Color;
            }
        }

        private void BtFibuExePfad_Click(object sender, EventArgs e)
        {
            OpenFileDialog open1 = new OpenFileDialog();
            // Starts the dialog at the current path. Cancelling keeps the text unchanged.
            open1.FileName = TbHintergrundBild.Text;
            open1.Filter = "Files(*.BMP; *.JPG; *.GIF;*.WMF;; *.JPEG;*.BMP;*.PNG)| *.BMP; *.JPG; *.GIF; *.WMF;; *.JPEG;*.BMP;*.PNG | All files(*.*) | *.*";
            if (open1.ShowDialog() == DialogResult.OK)
            {
                TbHintergrundBild.Text=open1.FileName;
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                label1.ForeColor = colorDialog1.Color;
            }

        }

        /// <summary>
        /// Second preset: light greys, dark purple heading and field text, blue-grey buttons with
        /// black text. Like the first preset, it leaves the focus field colour alone.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // As in ButtonStandard_Click, unchecking can trigger GetFarben, so it comes before
            // the preset colours are set.
            checkBox1.Checked = false;
            // Fomularfarbe

            this.BackColor = Color.FromArgb(248, 248, 248);
            groupBox1.BackColor = Color.FromArgb(230, 230, 230);
            label1.BackColor= Color.FromArgb(255, 255, 255);
            label1.ForeColor= Color.FromArgb(64, 0, 64);
            label2.ForeColor= Color.FromArgb(64, 0, 64);
            ButtonBtBackColor.BackColor= Color.FromArgb(185, 185, 255);
            ButtonBtSchaltfläche.BackColor= Color.FromArgb(185, 185, 255);
            ButtonBtForeColor.BackColor= Color.FromArgb(185, 185, 255);
            ButtonBtBackColor.ForeColor= Color.FromArgb(0, 0, 0);
            ButtonBtSchaltfläche.ForeColor= Color.FromArgb(0, 0, 0);
            ButtonBtForeColor.ForeColor= Color.FromArgb(0, 0, 0);
            // Info-Farben Neu
            PanelInfo.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            LbInfoText.ForeColor = System.Drawing.Color.Black;
            PanelAuswahl.BackColor= Color.FromArgb(192, 192, 255);
            toolStrip1.BackColor= Color.FromArgb(224, 224, 224);

        }

        /// <summary>
        /// The button for this handler starts hidden. Any colour picked here is replaced by
        /// Transparent when saving.
        /// </summary>
        private void BtInfoHintergrund_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                LbInfoText.BackColor = colorDialog1.Color;
            }

        }

        private void BtHintergrundText_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                PanelInfo.BackColor = colorDialog1.Color;
            }

        }

        private void BtInfoVorderGrundText_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                LbInfoText.ForeColor = colorDialog1.Color;
            }

        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorSetzen));
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ButtonStandardToolbar = new System.Windows.Forms.Button();
            this.ButtonTStripHintergrund = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.TStripMoveFirst = new System.Windows.Forms.ToolStripButton();
            this.TStripMovePrevious = new System.Windows.Forms.ToolStripButton();
            this.TStripMoveLast = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TStripMoveNext = new System.Windows.Forms.ToolStripButton();
            this.TStripListenAnsicht = new System.Windows.Forms.ToolStripButton();
            this.TStripNew = new System.Windows.Forms.ToolStripButton();
            this.TStripBearbeiten = new System.Windows.Forms.ToolStripButton();
            this.TStripSave = new System.Windows.Forms.ToolStripButton();
            this.TStripUndo = new System.Windows.Forms.ToolStripButton();
            this.TStripDelete = new System.Windows.Forms.ToolStripButton();
            this.TStripRefresh = new System.Windows.Forms.ToolStripButton();
            this.ToolStripLabelSuchen = new System.Windows.Forms.ToolStripLabel();
            this.TStripSuchen = new System.Windows.Forms.ToolStripTextBox();
            this.ButtonLabel2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.ButtonTextFocus = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ButtonVordergrund = new System.Windows.Forms.Button();
            this.ButtonHintergrund = new System.Windows.Forms.Button();
            this.ButtonStandard = new System.Windows.Forms.Button();
            this.ButtonUebernahme = new System.Windows.Forms.Button();
            this.ButtonLabel = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PanelAuswahl = new System.Windows.Forms.Panel();
            this.BtAuswahlFarbe = new System.Windows.Forms.Button();
            this.ButtonBtBackColor = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.ButtonBtForeColor = new System.Windows.Forms.Button();
            this.ButtonBtSchaltfläche = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TbHintergrundBild = new System.Windows.Forms.TextBox();
            this.BtFibuExePfad = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.BtInfoHintergrundText = new System.Windows.Forms.Button();
            this.PanelInfo = new System.Windows.Forms.Panel();
            this.LbInfoText = new System.Windows.Forms.Label();
            this.BtInfoVorderGrundText = new System.Windows.Forms.Button();
            this.BtHintergrundText = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.PanelAuswahl.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.PanelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ButtonStandardToolbar);
            this.groupBox2.Controls.Add(this.ButtonTStripHintergrund);
            this.groupBox2.Controls.Add(this.toolStrip1);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.Blue;
            this.groupBox2.Location = new System.Drawing.Point(18, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1081, 136);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Menugestaltung";
            // 
            // ButtonStandardToolbar
            // 
            this.ButtonStandardToolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ButtonStandardToolbar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ButtonStandardToolbar.Location = new System.Drawing.Point(155, 83);
            this.ButtonStandardToolbar.Name = "ButtonStandardToolbar";
            this.ButtonStandardToolbar.Size = new System.Drawing.Size(126, 33);
            this.ButtonStandardToolbar.TabIndex = 7;
            this.ButtonStandardToolbar.Text = "Standard";
            this.ButtonStandardToolbar.UseVisualStyleBackColor = true;
            this.ButtonStandardToolbar.Click += new System.EventHandler(this.ButtonStandardToolbar_Click);
            // 
            // ButtonTStripHintergrund
            // 
            this.ButtonTStripHintergrund.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ButtonTStripHintergrund.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ButtonTStripHintergrund.Location = new System.Drawing.Point(8, 83);
            this.ButtonTStripHintergrund.Name = "ButtonTStripHintergrund";
            this.ButtonTStripHintergrund.Size = new System.Drawing.Size(126, 33);
            this.ButtonTStripHintergrund.TabIndex = 6;
            this.ButtonTStripHintergrund.Text = "Hintergrund";
            this.ButtonTStripHintergrund.UseVisualStyleBackColor = true;
            this.ButtonTStripHintergrund.Click += new System.EventHandler(this.ButtonTStripHintergrund_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripComboBox1,
            this.TStripMoveFirst,
            this.TStripMovePrevious,
            this.TStripMoveLast,
            this.ToolStripSeparator1,
            this.TStripMoveNext,
            this.TStripListenAnsicht,
            this.TStripNew,
            this.TStripBearbeiten,
            this.TStripSave,
            this.TStripUndo,
            this.TStripDelete,
            this.TStripRefresh,
            this.ToolStripLabelSuchen,
            this.TStripSuchen});
            this.toolStrip1.Location = new System.Drawing.Point(3, 18);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1075, 50);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ToolStripComboBox1
            // 
            this.ToolStripComboBox1.Name = "ToolStripComboBox1";
            this.ToolStripComboBox1.Size = new System.Drawing.Size(121, 50);
            // 
            // TStripMoveFirst
            // 
            this.TStripMoveFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TStripMoveFirst.Image = ((System.Drawing.Image)(resources.GetObject("TStripMoveFirst.Image")));
            this.TStripMoveFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripMoveFirst.Name = "TStripMoveFirst";
            this.TStripMoveFirst.Size = new System.Drawing.Size(23, 47);
            this.TStripMoveFirst.Text = "zum ersten Datensatz";
            // 
            // TStripMovePrevious
            // 
            this.TStripMovePrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TStripMovePrevious.Image = ((System.Drawing.Image)(resources.GetObject("TStripMovePrevious.Image")));
            this.TStripMovePrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripMovePrevious.Name = "TStripMovePrevious";
            this.TStripMovePrevious.Size = new System.Drawing.Size(23, 47);
            this.TStripMovePrevious.Text = "zum vorherigen Datensatz";
            // 
            // TStripMoveLast
            // 
            this.TStripMoveLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TStripMoveLast.Image = ((System.Drawing.Image)(resources.GetObject("TStripMoveLast.Image")));
            this.TStripMoveLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripMoveLast.Name = "TStripMoveLast";
            this.TStripMoveLast.Size = new System.Drawing.Size(23, 47);
            this.TStripMoveLast.Text = "zum letzten Datensatz";
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 50);
            // 
            // TStripMoveNext
            // 
            this.TStripMoveNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TStripMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("TStripMoveNext.Image")));
            this.TStripMoveNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripMoveNext.Name = "TStripMoveNext";
            this.TStripMoveNext.Size = new System.Drawing.Size(23, 47);
            this.TStripMoveNext.Text = "zum nächsten Datensatz";
            // 
            // TStripListenAnsicht
            // 
            this.TStripListenAnsicht.AutoSize = false;
            this.TStripListenAnsicht.Image = ((System.Drawing.Image)(resources.GetObject("TStripListenAnsicht.Image")));
            this.TStripListenAnsicht.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripListenAnsicht.Name = "TStripListenAnsicht";
            this.TStripListenAnsicht.Size = new System.Drawing.Size(63, 63);
            this.TStripListenAnsicht.Text = "Übersicht";
            this.TStripListenAnsicht.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripListenAnsicht.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TStripNew
            // 
            this.TStripNew.AutoSize = false;
            this.TStripNew.Image = ((System.Drawing.Image)(resources.GetObject("TStripNew.Image")));
            this.TStripNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripNew.Name = "TStripNew";
            this.TStripNew.Size = new System.Drawing.Size(63, 63);
            this.TStripNew.Text = "Neu";
            this.TStripNew.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TStripBearbeiten
            // 
            this.TStripBearbeiten.AutoSize = false;
            this.TStripBearbeiten.Image = ((System.Drawing.Image)(resources.GetObject("TStripBearbeiten.Image")));
            this.TStripBearbeiten.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripBearbeiten.Name = "TStripBearbeiten";
            this.TStripBearbeiten.Size = new System.Drawing.Size(63, 63);
            this.TStripBearbeiten.Text = "Bearbeiten";
            this.TStripBearbeiten.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripBearbeiten.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TStripSave
            // 
            this.TStripSave.AutoSize = false;
            this.TStripSave.Image = ((System.Drawing.Image)(resources.GetObject("TStripSave.Image")));
            this.TStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripSave.Name = "TStripSave";
            this.TStripSave.Size = new System.Drawing.Size(63, 63);
            this.TStripSave.Text = "Speichern";
            this.TStripSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TStripUndo
            // 
            this.TStripUndo.AutoSize = false;
            this.TStripUndo.Image = ((System.Drawing.Image)(resources.GetObject("TStripUndo.Image")));
            this.TStripUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripUndo.Name = "TStripUndo";
            this.TStripUndo.Size = new System.Drawing.Size(63, 63);
            this.TStripUndo.Text = "Cancel";
            this.TStripUndo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripUndo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TStripDelete
            // 
            this.TStripDelete.AutoSize = false;
            this.TStripDelete.Image = ((System.Drawing.Image)(resources.GetObject("TStripDelete.Image")));
            this.TStripDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripDelete.Name = "TStripDelete";
            this.TStripDelete.Size = new System.Drawing.Size(63, 63);
            this.TStripDelete.Text = "Löschen";
            this.TStripDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TStripRefresh
            // 
            this.TStripRefresh.AutoSize = false;
            this.TStripRefresh.Image = ((System.Drawing.Image)(resources.GetObject("TStripRefresh.Image")));
            this.TStripRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TStripRefresh.Name = "TStripRefresh";
            this.TStripRefresh.Size = new System.Drawing.Size(63, 63);
            this.TStripRefresh.Text = "Refresh";
            this.TStripRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TStripRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ToolStripLabelSuchen
            // 
            this.ToolStripLabelSuchen.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripLabelSuchen.Image")));
            this.ToolStripLabelSuchen.Name = "ToolStripLabelSuchen";
            this.ToolStripLabelSuchen.Size = new System.Drawing.Size(65, 47);
            this.ToolStripLabelSuchen.Text = "Suchen:";
            // 
            // TStripSuchen
            // 
            this.TStripSuchen.Name = "TStripSuchen";
            this.TStripSuchen.Size = new System.Drawing.Size(100, 50);
            // 
            // ButtonLabel2
            // 
            this.ButtonLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonLabel2.ForeColor = System.Drawing.Color.Black;
            this.ButtonLabel2.Location = new System.Drawing.Point(42, 31);
            this.ButtonLabel2.Name = "ButtonLabel2";
            this.ButtonLabel2.Size = new System.Drawing.Size(150, 21);
            this.ButtonLabel2.TabIndex = 6;
            this.ButtonLabel2.Text = "Überschrift Hintergrund";
            this.ButtonLabel2.UseVisualStyleBackColor = true;
            this.ButtonLabel2.Click += new System.EventHandler(this.ButtonLabel2_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(39, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(299, 16);
            this.label1.TabIndex = 0;
            this.label1.Tag = "Ueberschrift";
            this.label1.Text = "Überschrift-Bezeichnung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(39, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 16);
            this.label2.TabIndex = 1;
            this.label2.Tag = "Transparent";
            this.label2.Text = "Feld:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(121, 103);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(217, 22);
            this.textBox1.TabIndex = 2;
            // 
            // ButtonTextFocus
            // 
            this.ButtonTextFocus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonTextFocus.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonTextFocus.Location = new System.Drawing.Point(121, 131);
            this.ButtonTextFocus.Name = "ButtonTextFocus";
            this.ButtonTextFocus.Size = new System.Drawing.Size(217, 33);
            this.ButtonTextFocus.TabIndex = 9;
            this.ButtonTextFocus.Text = "<-- Farbe bei Focus auf Text";
            this.ButtonTextFocus.UseVisualStyleBackColor = true;
            this.ButtonTextFocus.Click += new System.EventHandler(this.ButtonTextFocus_Click);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(205, 31);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(158, 21);
            this.button1.TabIndex = 19;
            this.button1.Text = "Überschrift Vordergrund";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.ButtonTextFocus);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ButtonLabel2);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(21, 171);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(369, 186);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Vordergrund";
            // 
            // ButtonVordergrund
            // 
            this.ButtonVordergrund.Location = new System.Drawing.Point(18, 425);
            this.ButtonVordergrund.Name = "ButtonVordergrund";
            this.ButtonVordergrund.Size = new System.Drawing.Size(116, 33);
            this.ButtonVordergrund.TabIndex = 1;
            this.ButtonVordergrund.Text = "Vordergrund";
            this.ButtonVordergrund.UseVisualStyleBackColor = true;
            this.ButtonVordergrund.Click += new System.EventHandler(this.ButtonVordergrund_Click);
            // 
            // ButtonHintergrund
            // 
            this.ButtonHintergrund.Location = new System.Drawing.Point(18, 386);
            this.ButtonHintergrund.Name = "ButtonHintergrund";
            this.ButtonHintergrund.Size = new System.Drawing.Size(119, 33);
            this.ButtonHintergrund.TabIndex = 2;
            this.ButtonHintergrund.Text = "Hintergrund";
            this.ButtonHintergrund.UseVisualStyleBackColor = true;
            this.ButtonHintergrund.Click += new System.EventHandler(this.ButtonHintergrund_Click);
            // 
            // ButtonStandard
            // 
            this.ButtonStandard.Location = new System.Drawing.Point(853, 397);
            this.ButtonStandard.Name = "ButtonStandard";
            this.ButtonStandard.Size = new System.Drawing.Size(208, 33);
            this.ButtonStandard.TabIndex = 3;
            this.ButtonStandard.Text = "Standardwerte (Windows)";
            this.ButtonStandard.UseVisualStyleBackColor = true;
            this.ButtonStandard.Click += new System.EventHandler(this.ButtonStandard_Click);
            // 
            // ButtonUebernahme
            // 
            this.ButtonUebernahme.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ButtonUebernahme.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonUebernahme.Location = new System.Drawing.Point(853, 449);
            this.ButtonUebernahme.Name = "ButtonUebernahme";
            this.ButtonUebernahme.Size = new System.Drawing.Size(208, 33);
            this.ButtonUebernahme.TabIndex = 4;
            this.ButtonUebernahme.Tag = "ColorIsSet";
            this.ButtonUebernahme.Text = "Übernehmen";
            this.ButtonUebernahme.UseVisualStyleBackColor = false;
            this.ButtonUebernahme.Click += new System.EventHandler(this.ButtonUebernahme_Click);
            // 
            // ButtonLabel
            // 
            this.ButtonLabel.Location = new System.Drawing.Point(173, 386);
            this.ButtonLabel.Name = "ButtonLabel";
            this.ButtonLabel.Size = new System.Drawing.Size(186, 33);
            this.ButtonLabel.TabIndex = 5;
            this.ButtonLabel.Text = "Feld Bezeichnung Vordergrund";
            this.ButtonLabel.UseVisualStyleBackColor = true;
            this.ButtonLabel.Click += new System.EventHandler(this.ButtonLabel_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(21, 363);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(138, 17);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "Farbe verlaufen lasssen";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(146, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Hintergrund Periodenauswahl";
            // 
            // PanelAuswahl
            // 
            this.PanelAuswahl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.PanelAuswahl.Controls.Add(this.label4);
            this.PanelAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PanelAuswahl.Location = new System.Drawing.Point(827, 178);
            this.PanelAuswahl.Name = "PanelAuswahl";
            this.PanelAuswahl.Size = new System.Drawing.Size(234, 57);
            this.PanelAuswahl.TabIndex = 15;
            this.PanelAuswahl.Tag = "PanelAuswahl";
            // 
            // BtAuswahlFarbe
            // 
            this.BtAuswahlFarbe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtAuswahlFarbe.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BtAuswahlFarbe.Location = new System.Drawing.Point(827, 243);
            this.BtAuswahlFarbe.Name = "BtAuswahlFarbe";
            this.BtAuswahlFarbe.Size = new System.Drawing.Size(234, 26);
            this.BtAuswahlFarbe.TabIndex = 16;
            this.BtAuswahlFarbe.Text = "Hintergrund Auswahl";
            this.BtAuswahlFarbe.UseVisualStyleBackColor = true;
            this.BtAuswahlFarbe.Click += new System.EventHandler(this.BtAuswahlFarbe_Click);
            // 
            // ButtonBtBackColor
            // 
            this.ButtonBtBackColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonBtBackColor.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonBtBackColor.Location = new System.Drawing.Point(31, 72);
            this.ButtonBtBackColor.Name = "ButtonBtBackColor";
            this.ButtonBtBackColor.Size = new System.Drawing.Size(96, 27);
            this.ButtonBtBackColor.TabIndex = 14;
            this.ButtonBtBackColor.Text = "Hintergrund";
            this.ButtonBtBackColor.UseVisualStyleBackColor = true;
            this.ButtonBtBackColor.Click += new System.EventHandler(this.ButtonBtBackColor_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Location = new System.Drawing.Point(28, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 15;
            this.label3.Tag = "Transparent";
            this.label3.Text = "Schaltflächenfarbe:";
            // 
            // ButtonBtForeColor
            // 
            this.ButtonBtForeColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonBtForeColor.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonBtForeColor.Location = new System.Drawing.Point(170, 72);
            this.ButtonBtForeColor.Name = "ButtonBtForeColor";
            this.ButtonBtForeColor.Size = new System.Drawing.Size(96, 27);
            this.ButtonBtForeColor.TabIndex = 16;
            this.ButtonBtForeColor.Text = "Vordergrund";
            this.ButtonBtForeColor.UseVisualStyleBackColor = true;
            this.ButtonBtForeColor.Click += new System.EventHandler(this.ButtonBtForeColor_Click);
            // 
            // ButtonBtSchaltfläche
            // 
            this.ButtonBtSchaltfläche.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonBtSchaltfläche.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonBtSchaltfläche.Location = new System.Drawing.Point(170, 31);
            this.ButtonBtSchaltfläche.Name = "ButtonBtSchaltfläche";
            this.ButtonBtSchaltfläche.Size = new System.Drawing.Size(138, 37);
            this.ButtonBtSchaltfläche.TabIndex = 17;
            this.ButtonBtSchaltfläche.Text = "Schaltfläche";
            this.ButtonBtSchaltfläche.UseVisualStyleBackColor = true;
            this.ButtonBtSchaltfläche.Click += new System.EventHandler(this.ButtonBtSchaltfläche_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ButtonBtSchaltfläche);
            this.groupBox3.Controls.Add(this.ButtonBtForeColor);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.ButtonBtBackColor);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.ForeColor = System.Drawing.Color.Blue;
            this.groupBox3.Location = new System.Drawing.Point(396, 171);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(396, 110);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Schaltflächen";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label5.Location = new System.Drawing.Point(31, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 13);
            this.label5.TabIndex = 15;
            this.label5.Tag = "Transparent";
            this.label5.Text = "Auswahl:";
            // 
            // TbHintergrundBild
            // 
            this.TbHintergrundBild.Location = new System.Drawing.Point(18, 41);
            this.TbHintergrundBild.Name = "TbHintergrundBild";
            this.TbHintergrundBild.Size = new System.Drawing.Size(375, 20);
            this.TbHintergrundBild.TabIndex = 16;
            // 
            // BtFibuExePfad
            // 
            this.BtFibuExePfad.Location = new System.Drawing.Point(352, 13);
            this.BtFibuExePfad.Name = "BtFibuExePfad";
            this.BtFibuExePfad.Size = new System.Drawing.Size(41, 21);
            this.BtFibuExePfad.TabIndex = 17;
            this.BtFibuExePfad.Text = "...";
            this.BtFibuExePfad.UseVisualStyleBackColor = true;
            this.BtFibuExePfad.Click += new System.EventHandler(this.BtFibuExePfad_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.BtFibuExePfad);
            this.groupBox4.Controls.Add(this.TbHintergrundBild);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.ForeColor = System.Drawing.Color.Blue;
            this.groupBox4.Location = new System.Drawing.Point(393, 403);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(399, 79);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Hintergrundbild";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(853, 363);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(208, 33);
            this.button2.TabIndex = 19;
            this.button2.Text = "Standardwerte 1";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // BtInfoHintergrundText
            // 
            this.BtInfoHintergrundText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtInfoHintergrundText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BtInfoHintergrundText.Location = new System.Drawing.Point(678, 350);
            this.BtInfoHintergrundText.Name = "BtInfoHintergrundText";
            this.BtInfoHintergrundText.Size = new System.Drawing.Size(114, 26);
            this.BtInfoHintergrundText.TabIndex = 21;
            this.BtInfoHintergrundText.Text = "Hintergrund InfoText";
            this.BtInfoHintergrundText.UseVisualStyleBackColor = true;
            this.BtInfoHintergrundText.Visible = false;
            this.BtInfoHintergrundText.Click += new System.EventHandler(this.BtInfoHintergrund_Click);
            // 
            // PanelInfo
            // 
            this.PanelInfo.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.PanelInfo.Controls.Add(this.LbInfoText);
            this.PanelInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PanelInfo.Location = new System.Drawing.Point(396, 287);
            this.PanelInfo.Name = "PanelInfo";
            this.PanelInfo.Size = new System.Drawing.Size(396, 57);
            this.PanelInfo.TabIndex = 20;
            this.PanelInfo.Tag = "PanelInfo";
            // 
            // LbInfoText
            // 
            this.LbInfoText.AutoSize = true;
            this.LbInfoText.Location = new System.Drawing.Point(16, 7);
            this.LbInfoText.Name = "LbInfoText";
            this.LbInfoText.Size = new System.Drawing.Size(84, 13);
            this.LbInfoText.TabIndex = 0;
            this.LbInfoText.Tag = "LabelInfo";
            this.LbInfoText.Text = "Informationstext ";
            // 
            // BtInfoVorderGrundText
            // 
            this.BtInfoVorderGrundText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtInfoVorderGrundText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BtInfoVorderGrundText.Location = new System.Drawing.Point(537, 350);
            this.BtInfoVorderGrundText.Name = "BtInfoVorderGrundText";
            this.BtInfoVorderGrundText.Size = new System.Drawing.Size(135, 26);
            this.BtInfoVorderGrundText.TabIndex = 22;
            this.BtInfoVorderGrundText.Text = "Farbe InfoText";
            this.BtInfoVorderGrundText.UseVisualStyleBackColor = true;
            this.BtInfoVorderGrundText.Click += new System.EventHandler(this.BtInfoVorderGrundText_Click);
            // 
            // BtHintergrundText
            // 
            this.BtHintergrundText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtHintergrundText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BtHintergrundText.Location = new System.Drawing.Point(396, 350);
            this.BtHintergrundText.Name = "BtHintergrundText";
            this.BtHintergrundText.Size = new System.Drawing.Size(135, 26);
            this.BtHintergrundText.TabIndex = 23;
            this.BtHintergrundText.Text = "Hintergrund InfoText";
            this.BtHintergrundText.UseVisualStyleBackColor = true;
            this.BtHintergrundText.Click += new System.EventHandler(this.BtHintergrundText_Click);
            // 
            // ColorSetzen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1111, 504);
            this.Controls.Add(this.BtHintergrundText);
            this.Controls.Add(this.BtInfoVorderGrundText);
            this.Controls.Add(this.BtInfoHintergrundText);
            this.Controls.Add(this.PanelInfo);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.BtAuswahlFarbe);
            this.Controls.Add(this.PanelAuswahl);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.ButtonLabel);
            this.Controls.Add(this.ButtonUebernahme);
            this.Controls.Add(this.ButtonStandard);
            this.Controls.Add(this.ButtonHintergrund);
            this.Controls.Add(this.ButtonVordergrund);
            this.Controls.Add(this.groupBox1);
            this.KeyPreview = true;
            this.Name = "ColorSetzen";
            this.ShowInTaskbar = false;
            this.Text = "Extras: Individuelles Programmausssehen gestalten";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColorSetzen_Paint);
            this.groupBox2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.PanelAuswahl.ResumeLayout(false);
            this.PanelAuswahl.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.PanelInfo.ResumeLayout(false);
            this.PanelInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
