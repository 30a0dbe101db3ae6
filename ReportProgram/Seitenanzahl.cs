/*
 * A print-range dialog that lets the user choose between printing everything, the current page or
 * a page range, and hands that choice back through public properties. The caller sets VonSeite and
 * BisSeite before showing the form so that Load can prefill the two range boxes, then reads
 * OkPressed and the flags once the form has closed. The range boxes are enabled only while
 * RbSeiten is checked, accept only digits and control keys, and refuse to give up focus while
 * empty. ButtonOk_Click parses and checks the range before it closes the form, while Abbrechen
 * closes it without touching OkPressed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ReportProgram
{
    public partial class Seitenanzahl : Form
    {
        private int vonSeite;
        private int bisSeite;
        private bool aktuelleSeiteDrucken;
        private bool seitenDrucken;
        private bool okPressed;

        public Seitenanzahl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies whatever VonSeite and BisSeite hold at this moment into the boxes, so the caller
        /// must set them before the form loads; if they were never set, both boxes show "0".
        /// </summary>
        private void Seitenanzahl_Load(object sender, EventArgs e)
        {
            TbVonSeite.Text = vonSeite.ToString();
            TbBisSeite.Text = bisSeite.ToString();
        }

        /// <summary>
        /// Starts true to match RbAlles, which the designer checks by default.
        /// </summary>
        private bool allesDrucken = true;
        public bool AllesDrucken
        {
            get { return allesDrucken; }
            set { allesDrucken = value; }
        }
        public bool AktuelleSeiteDrucken
        {
            get { return aktuelleSeiteDrucken; }
            set { aktuelleSeiteDrucken = value; }
        }
        public bool OkPressed
        {
            get { return okPressed; }
            set { okPressed = value; }
        }
        public bool SeitenDrucken
        {
            get { return seitenDrucken; }
            set { seitenDrucken = value; }
        }
        public int VonSeite
        {
            get { return vonSeite; }
            set { vonSeite = value; }
        }
        public int BisSeite
        {
            get { return bisSeite; }
            set { bisSeite = value; }
        }

        private void ButtonAbbruch_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each flag is recomputed from its radio button on every click, so earlier values set
        /// through the properties are overwritten.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if (RbAktuell.Checked)
                aktuelleSeiteDrucken = true;
            else
                aktuelleSeiteDrucken = false;

            if (RbAlles.Checked)
                allesDrucken = true;
            else
                allesDrucken = false;

            if (RbSeiten.Checked)
            {
                seitenDrucken = true;
                // TryParse writes straight into the backing fields, so a failed parse (for example
                // an empty box or a number above Int32.MaxValue) leaves that field at 0, and
                // seitenDrucken stays true although okPressed stays false.
                if (!Int32.TryParse(TbVonSeite.Text, out vonSeite) || !Int32.TryParse(TbBisSeite.Text, out bisSeite))
                {
                    MessageBox.Show("Bitte gültige Seitenzahlen eintragen", "Überprüfung Eingabe");
                    this.TbVonSeite.Focus();
                    return;
                }

                // Equal bounds pass, so 4 to 4 prints a single page, while 5 to 3 is rejected.
                if (vonSeite > bisSeite)
                {
                    MessageBox.Show("Die Bis-Seite kann nicht kleinter als die Von-Seite sein!");
                    this.TbVonSeite.Focus();
                    return;
                }

            }
            else
                seitenDrucken = false;

            okPressed = true;
            this.Close();
        }

        /// <summary>
        /// (char)8 is backspace, which char.IsControl already accepts; a false result makes the
        /// KeyPress handlers set Handled so the key never reaches the box.
        /// </summary>
        public bool CheckNumberEingabe(KeyPressEventArgs e)
        {
            if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != (char)8)
            {
                return false;
            }
            return true;
            
        }

        private void TbVonSeite_KeyPress(object sender, KeyPressEventArgs e)
        {
            
            if (!CheckNumberEingabe(e))
            {
                e.Handled = true;
            }
        }

        private void TbBisSeite_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!CheckNumberEingabe(e))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cancelling keeps the focus in the empty box until the user types a page number.
        /// </summary>
        private void TbVonSeite_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(TbVonSeite.Text))
            {
                MessageBox.Show("Bitte Seite eintragen", "Überprüfung Eingabe");
                e.Cancel = true;
            }
        }

        private void TbBisSeite_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(TbBisSeite.Text))
            {
                MessageBox.Show("Bitte Seite eintragen", "Überprüfung Eingabe");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Selecting on both Enter and MouseDown means a typed number replaces the old value
        /// instead of being appended to it.
        /// </summary>
        private void TbVonSeite_Enter(object sender, EventArgs e)
        {
            TbVonSeite.SelectAll();
        }

        private void TbVonSeite_MouseDown(object sender, MouseEventArgs e)
        {
            TbVonSeite.SelectAll();
        }

        private void TbBisSeite_MouseDown(object sender, MouseEventArgs e)
        {
            TbBisSeite.SelectAll();
        }

        private void TbBisSeite_Enter(object sender, EventArgs e)
        {
            TbBisSeite.SelectAll();
        }

        private void RbSeiten_CheckedChanged(object sender, EventArgs e)
        {
            if (RbSeiten.Checked)
            {
                this.TbVonSeite.Enabled = true;
                this.TbBisSeite.Enabled = true;
            }
            else
            {
                this.TbVonSeite.Enabled = false;
                this.TbBisSeite.Enabled = false;
            }
        }
    }
}
