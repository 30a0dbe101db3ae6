namespace CommonForms
{
    using System;
    using System.Windows.Forms;
    using OwnFunctions;

    /// <summary>
    /// Auswahl der Datenbank, wenn Start sie nicht öffnen kann. Der gewählte Pfad wird in die
    /// Lohn.ini ([DBPATH] DatenbankPfad) geschrieben und GlobalParam.ConnectionString auf die
    /// Verbindung zu ihm gesetzt; geöffnet wird sie erst beim nächsten Programmstart.
    /// </summary>
    public partial class Datenverzeichnis : System.Windows.Forms.Form
    {
        public Datenverzeichnis()
        {
            InitializeComponent();
            PropertySet();
        }

        private void PropertySet()
        {
            this.Load += new System.EventHandler(this.Form_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.BtPfad.Click += new System.EventHandler(this.BtPfad_Click);
            this.BtOk.Click += new System.EventHandler(this.BtOk_Click);
            this.BtAbbrechen.Click += new System.EventHandler(this.BtAbbrechen_Click);
        }

        private void Form_Load(Object sender, System.EventArgs e)
        {
            ColorInForm.SetFormFarben(this);
            IniFiles.FensterGetSetting(this);

            // Der bisherige (nicht zu öffnende) Pfad wird zur Korrektur angezeigt.
            TbPfad.Text = IniFiles.GetSetting("DBPATH", "DatenbankPfad", "");
        }

        private void Form_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            IniFiles.FensterSaveSetting(this);
            e.Cancel = false;
        }

        private void Form_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void BtPfad_Click(object sender, EventArgs e)
        {
            string strFilter = "Datenbank (*.mdb;*.accdb)|*.mdb;*.accdb|Alle Dateien (*.*)|*.*";
            TbPfad.Text = ClsFunktionen.GetFilePath(TbPfad.Text, strFilter);
        }

        /// <summary>
        /// Schreibt den Pfad in die Lohn.ini und setzt den ConnectionString, den Start nach dem
        /// Schließen ausliest. Ohne Pfad bleibt das Formular offen.
        /// </summary>
        private void BtOk_Click(object sender, EventArgs e)
        {
            string strPfad = TbPfad.Text.Trim();
            if (strPfad == "")
            {
                MessageBox.Show("Bitte die Datenbank auswählen.", "Datenverzeichnis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            IniFiles.Write("DBPATH", "DatenbankPfad", strPfad);
            // Wie Start ihn beim nächsten Programmstart aus der Lohn.ini bildet.
            OwnFunctions.GlobalParam.ConnectionString = Lohn.Start.ConnectionString(IniFiles.GetSetting("DBPROVIDER", "DatenProvider", null), strPfad);
            this.Close();
        }

        private void BtAbbrechen_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
