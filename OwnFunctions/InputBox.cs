using System;
using System.Drawing;
using System.Windows.Forms;

namespace OwnFunctions
{
    /// <summary>
    /// Eingabedialog: zeigt den Hinweis und den Vorgabetext; Text liefert die Eingabe, Abbruch ist
    /// true, wenn der Dialog nicht mit OK geschlossen wurde.
    /// </summary>
    public partial class InputBox : Form
    {
        public bool Abbruch { get; set; } = true;

        /// <summary>
        /// Die Eingabe (die Fensterüberschrift bleibt base.Text).
        /// </summary>
        public new string Text
        {
            get => TbEingabe.Text;
            set => TbEingabe.Text = value;
        }

        public InputBox(string strPrompt, string strVorgabe)
        {
            InitializeComponent();
            LbPrompt.Text = strPrompt;
            TbEingabe.Text = strVorgabe;
        }

        private void BtOk_Click(object sender, EventArgs e)
        {
            Abbruch = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtAbbruch_Click(object sender, EventArgs e)
        {
            Abbruch = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
