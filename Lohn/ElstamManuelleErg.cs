/*
 * Lets the user add, by hand, an employee of one client to the caller's record set for ELSTAM
 * registration or deregistration. On load the captions follow Dienst, the employees with year 0
 * data are read and filtered to MandNr, and those not yet in RsSet are listed. Picking one
 * prefills the boxes from the employee master. Übernehmen writes one row to RsSet, adds the
 * personnel number to ListAdd and rebuilds the list, so that employee drops out. MandNr, Dienst
 * and RsSet must be set before the form is shown, because Form_Load and InRsSet read them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Layer;
using OwnFunctions;

namespace Lohn
{
    /// <summary>
    /// Sonderfall der ELSTAM-An- und Abmeldung: ein Mitarbeiter des Mandanten, den die Auswahl
    /// nicht gefunden hat, wird von Hand in RsSet aufgenommen, mit den Spalten, die
    /// ElstamAnAbmeldung.RsCreate anlegt. ListAdd nennt die aufgenommenen Personalnummern
    /// ("" wenn keine); der Aufrufer baut danach seine Liste aus RsSet neu auf.
    /// </summary>
    public partial class ElstamManuelleErg : Form
    {
        /// <summary>
        /// Holds the employee query; FillListBox and the click handlers address its rows by
        /// position.
        /// </summary>
        Layer.DataSimple clsPrimary = new Layer.DataSimple();
        /// <summary>
        /// The caller's record set. Rows are added to it in place, so the caller sees them without
        /// a copy being passed back.
        /// </summary>
        Layer.DataSimple mRs;
        /// <summary>
        /// Zeile von clsPrimary je Eintrag von ListBox1.
        /// </summary>
        List<int> mListIndex = new List<int>();
        /// <summary>
        /// Value 4 selects deregistration throughout the form; any other value is treated as
        /// registration.
        /// </summary>
        int mintMandNr;
        int mintDienst;
        /// <summary>
        /// Each added number ends in ";". Adding 17 and then 42 gives "17;42;".
        /// </summary>
        string mstrListAdd = "";

        public int MandNr
        {
            set { mintMandNr = value; }
        }
        public int Dienst
        {
            set { mintDienst = value; }
        }
        /// <summary>
        /// Write-only, like MandNr and Dienst; it must be assigned before Load, since OpenCls calls
        /// InRsSet on it.
        /// </summary>
        public Layer.DataSimple RsSet
        {
            set { mRs = value; }
        }
        public string ListAdd
        {
            get { return mstrListAdd; }
        }

        public ElstamManuelleErg()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because it wires events to controls that must
            // already exist.
            PropertySet();
        }

        private void PropertySet()
        {
            Load += Form_Load;
            Paint += Form_Paint;
            FormClosing += Form_FormClosing;
            KeyDown += Form_KeyDown;
            ListBox1.SelectedIndexChanged += ListBox1_SelectedIndexChanged;
            BtUebernehmen.Click += BtUebernehmen_Click;
            BtSchliessen.Click += BtSchliessen_Click;
            OwnFunctions.TextBoxValidation.PropertySetDatumsFelder(TbGeburtsDatum, false);
            OwnFunctions.TextBoxValidation.PropertySetDatumsFelder(TbDatum, false);
            OwnFunctions.TextBoxValidation.PropertySetDatumsFelder(TbRefGueltigAb, false);
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Dienst 4 retitles the form and relabels the date box for leaving, so TbDatum holds
            // the exit date and not the entry date.
            if (mintDienst == 4)
            {
                Text = "ELSTAM: Abmeldung - manuelle Aufnahme";
                LbAuswahl.Text = "Sonderfall Abmeldung: manuelle Aufnahme";
                LbDatum.Text = "Austritt:";
            }
            else
            {
                Text = "ELSTAM: Anmeldung - manuelle Aufnahme";
                LbAuswahl.Text = "Sonderfall Anmeldung: manuelle Aufnahme";
                LbDatum.Text = "Eintritt:";
            }

            ColorInForm.SetFormFarben(this);
            // Restores stored window settings; Form_FormClosing saves them again.
            IniFiles.FensterGetSetting(this);

            // Called last, so the list is filled only after the captions and colours are set.
            OpenCls();
        }

        /// <summary>
        /// Liest die Mitarbeiter (Jahressatz 0) und zeigt die des Mandanten, die noch nicht in
        /// RsSet stehen.
        /// </summary>
        private void OpenCls()
        {
            // The WHERE on Jahr = 0 keeps only employees that have a year 0 row, even though the
            // join is a LEFT JOIN. The query does not restrict the client.
            clsPrimary.Open("SELECT LoPersAllgemein.MandNr, LoPersAllgemein.PersonalNr, Name, Vorname, ArbEintritt, ArbAustritt, GeburtsDatum, IdNr, SteuerKlasse, ElstamAn " +
                " FROM LoPersAllgemein LEFT JOIN LoPersVerarbDaten ON " +
                " LoPersAllgemein.MandNr = LoPersVerarbDaten.MandNr AND LoPersAllgemein.PersonalNr = LoPersVerarbDaten.PersonalNr " +
                " WHERE LoPersVerarbDaten.Jahr = 0 ORDER BY LoPersAllgemein.PersonalNr ", "", false, false, "");
            // The client restriction is applied here, to the loaded rows, and not in SQL.
            clsPrimary.DataViewFilter("MandNr = " + mintMandNr);
            FillListBox();
        }

        private void FillListBox()
        {
            // Both lists are cleared and refilled together, so they stay parallel. If rows 0 and 2
            // are shown, list index 1 maps to row 2.
            ListBox1.Items.Clear();
            mListIndex.Clear();
            for (int i = 0; i < clsPrimary.DataRecordCount(); i++)
            {
                if (!InRsSet(clsPrimary.GetDataFieldIntValue("PersonalNr", i)))
                {
                    ListBox1.Items.Add(clsPrimary.GetDataFieldIntValue("PersonalNr", i).ToString("0") + " - " + clsPrimary.GetDataFieldValue("Name", i) + ", " + clsPrimary.GetDataFieldValue("Vorname", i));
                    mListIndex.Add(i);
                }
            }
        }

        /// <summary>
        /// A linear scan that compares only PersonalNr, not MandNr, against every row of RsSet.
        /// </summary>
        private bool InRsSet(int intPersonalNr)
        {
            for (int i = 0; i < mRs.DataRecordCount(); i++)
            {
                if (mRs.GetDataFieldIntValue("PersonalNr", i) == intPersonalNr)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Schlägt die Werte aus dem Personalstamm vor; der Anwender kann sie ändern. Bei der
        /// Abmeldung ist das Referenzdatum die Anmeldung (ElstamAn), sonst der Eintritt.
        /// </summary>
        private void ListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means nothing is selected, for example after the list has been cleared.
            if (ListBox1.SelectedIndex < 0)
            {
                return;
            }
            int c = mListIndex[ListBox1.SelectedIndex];

            TbIdNr.Text = clsPrimary.GetDataFieldValue("IdNr", c);
            // CTOD turns the stored value into the text shown in the box; SchreibeInRs converts it
            // back with DTOS.
            TbGeburtsDatum.Text = ClsFunktionen.CTOD(clsPrimary.GetDataFieldValue("GeburtsDatum", c));
            if (mintDienst == 4)
            {
                TbDatum.Text = ClsFunktionen.CTOD(clsPrimary.GetDataFieldValue("ArbAustritt", c));
                TbRefGueltigAb.Text = ClsFunktionen.CTOD(clsPrimary.GetDataFieldValue("ElstamAn", c));
            }
            else
            {
                TbDatum.Text = ClsFunktionen.CTOD(clsPrimary.GetDataFieldValue("ArbEintritt", c));
                TbRefGueltigAb.Text = ClsFunktionen.CTOD(clsPrimary.GetDataFieldValue("ArbEintritt", c));
            }
            // Wie in ElstamAnAbmeldung: Steuerklasse 600 ist kein Hauptarbeitgeber.
            ChkHauptArbgeber.Checked = clsPrimary.GetDataFieldIntValue("SteuerKlasse", c) != 600;
        }

        private void BtUebernehmen_Click(object sender, EventArgs e)
        {
            if (ListBox1.SelectedIndex < 0)
            {
                MessageBox.Show("Bitte einen Mitarbeiter auswählen", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int c = mListIndex[ListBox1.SelectedIndex];
            // The text is read now because FillListBox rebuilds the items below.
            string strEintrag = ListBox1.SelectedItem.ToString();

            // The row is written first, so InRsSet finds it during the refill and the employee
            // leaves the list.
            SchreibeInRs(c);
            mstrListAdd = mstrListAdd + clsPrimary.GetDataFieldIntValue("PersonalNr", c).ToString("0") + ";";
            OwnFunctions.ClsFunktionen.LbVerarbStatusFill(LbVerarbStatus, true, "Aufgenommen: " + strEintrag);
            // The refill clears the selection, so the same employee cannot be added twice by a
            // second click.
            FillListBox();
        }

        /// <summary>
        /// Eine Zeile in RsSet, belegt wie ElstamAnAbmeldung.SchreibeInRs: Steuerdaten 0, bei der
        /// Anmeldung nur der Eintritt, bei der Abmeldung nur der Austritt.
        /// </summary>
        private void SchreibeInRs(int c)
        {
            int ACount = 0;
            // Appends an empty row and returns its index through ACount; every following setter
            // addresses that index.
            mRs.DataViewAddNewRow(ref ACount);
            mRs.SetDataViewFieldIntValue("MandNr", ACount, mintMandNr, true);
            mRs.SetDataViewFieldIntValue("PersonalNr", ACount, clsPrimary.GetDataFieldIntValue("PersonalNr", c), true);
            mRs.SetDataViewFieldValue("Name", ACount, clsPrimary.GetDataFieldValue("Name", c), true);
            // The row takes the user's edited box values, not the master data, for IdNr, the dates
            // and the HauptArbgeber flag.
            mRs.SetDataViewFieldValue("IdNr", ACount, TbIdNr.Text.Trim(), true);
            mRs.SetDataViewFieldIntValue("Dienst", ACount, mintDienst, true);
            mRs.SetDataViewFieldValue("GeburtsDatum", ACount, ClsFunktionen.DTOS(TbGeburtsDatum.Text), true);
            // Only the date that matches the service is filled. Deregistration leaves ArbEintritt
            // empty, and registration leaves ArbAustritt empty.
            if (mintDienst == 4)
            {
                mRs.SetDataViewFieldValue("ArbEintritt", ACount, "", true);
                mRs.SetDataViewFieldValue("ArbAustritt", ACount, ClsFunktionen.DTOS(TbDatum.Text), true);
            }
            else
            {
                mRs.SetDataViewFieldValue("ArbEintritt", ACount, ClsFunktionen.DTOS(TbDatum.Text), true);
                mRs.SetDataViewFieldValue("ArbAustritt", ACount, "", true);
            }
            mRs.SetDataViewFieldValue("RefGueltigAb", ACount, ClsFunktionen.DTOS(TbRefGueltigAb.Text), true);
            // All tax fields start at zero or empty; only the main-employer flag comes from the
            // form.
            mRs.SetDataViewFieldDecValue("Steuerklasse", ACount, 0, true);
            mRs.SetDataViewFieldDecValue("KinderFaktor", ACount, 0, true);
            mRs.SetDataViewFieldValue("Religion", ACount, "", true);
            mRs.SetDataViewFieldDecValue("FreiBetragJahr", ACount, 0, true);
            mRs.SetDataViewFieldDecValue("FreiBetragMonat", ACount, 0, true);
            mRs.SetDataViewFieldDecValue("FreiBetragWoche", ACount, 0, true);
            mRs.SetDataViewFieldDecValue("FreiBetragTag", ACount, 0, true);
            mRs.SetDataViewFieldDecValue("HinzuBetrag", ACount, 0, true);
            mRs.SetDataViewFieldBoolValue("HauptArbgeber", ACount, ChkHauptArbgeber.Checked, true);
            // Each accepted employee is ended and passed to Update at once, not collected until
            // the form closes.
            mRs.DataViewEndEdit(ACount);
            mRs.Update(false);
        }

        private void BtSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        private void Form_Paint(object sender, PaintEventArgs e)
        {
            // The gradient is painted only when the global setting is on; otherwise the default
            // background stays.
            if (OwnFunctions.GlobalParam.FarbVerlauf)
            {
                Graphics g = e.Graphics;
                Rectangle MyRectangle = new Rectangle(0, 0, Width, Height);
                // The gradient runs vertically from the form's BackColor to white across the whole
                // form size.
                System.Drawing.Drawing2D.LinearGradientBrush MyBrush = new System.Drawing.Drawing2D.LinearGradientBrush(MyRectangle, BackColor, Color.White, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                g.FillRectangle(MyBrush, MyRectangle);
            }
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            IniFiles.FensterSaveSetting(this);
            // Closing is never held back; the window settings are saved on every close.
            e.Cancel = false;
        }
    }
}
