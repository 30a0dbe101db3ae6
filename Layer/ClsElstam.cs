/*
 * Collects the settings for a tax-data transfer run through write-only properties, returns its
 * results through read-only ones, and prints a paged protocol into a DruckCollection.
 * DrCollectionSet has to run before any printing, because it supplies the collection, the page
 * bottom and the right edge. GenugPlatz checks whether the next line still fits on the page. If it
 * does not, it starts a new page and calls DruckenBelegKopf, which redraws the page header and
 * moves the vertical position T down past it. DruckenText wraps long text through GenugPlatz.
 * Status changes are reported by storing text in a field and then raising DescribeStatus with
 * empty event arguments.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DatenManager;
using LorleLor;
using OwnFunctions;
using ReportProgram;

namespace Layer
{
    public partial class ClsElstam
    {
        #region Deklarationen

        /// <summary>
        /// Both events carry EventArgs.Empty, so subscribers have to fetch the current text from
        /// the object itself instead of from the arguments.
        /// </summary>
        public event EventHandler DescribeProgress;
        public event EventHandler DescribeStatus;

        private int ElsterRc;
        /// <summary>
        /// Every AddTextObjekt call uses this font. DruckenBelegKopf switches it several times and
        /// always leaves it at Arial 10 regular for the body lines that follow.
        /// </summary>
        private Font currentFont;
        private Font Fart;
        /// <summary>
        /// The right edge anchors the page number and date, which are right-aligned at
        /// mdblRechterRand - 0.5, and the titles, which are centred at mdblRechterRand / 2.
        /// </summary>
        private float mdblRechterRand;
        /// <summary>
        /// GenugPlatz compares the current position plus the line height against this bottom limit
        /// to decide when to break the page.
        /// </summary>
        private float mdblUntererRand;
        /// <summary>
        /// GenugPlatz increments this before drawing the header, so the header shows the number of
        /// the page it opens.
        /// </summary>
        private int mlngSeitenNr;
        private int mintMandNr;
        private bool mblnTest;
        private bool mblnAusOttoRm;      // Aus Otto-Rueckmledungen herunterladen
        private bool mblnMockSystem = false;
        private bool mblnPostfachAnfrageAlle;
        private int mintDienst;
        private int mintColItem;
        private bool mblnPlausi;
        /// <summary>
        /// Defaults to page preview until the DruckVorschau setter overrides it.
        /// </summary>
        private int mlngDruckVorschau = (int)enmVorschau.SeitenVorschau;
        private int mlngLstProtRc;
        /// <summary>
        /// These are x positions shared by two header layouts. For Dienst 1 to 4 the same positions
        /// carry other headings, for example "Name" at mPOS_GUELTIGAB and "Gültig ab" at
        /// mPOS_RELEHEG.
        /// </summary>
        private const float mPOS_IDNR = 2;
        private const float mPOS_GUELTIGAB = 5.5f;
        private const float mPOS_STKL = 7.5f;
        private const float mPOS_KIFAKTOR = 9;
        private const float mPOS_FAKTOR = 11;
        private const float mPOS_RELAN = 13;
        private const float mPOS_RELEHEG = 14;
        private const float mPOS_FREIJAHR = 17;
        private const float mPOS_FREIMONAT = 19;
        #endregion
      
        /// <summary>
        /// Chooses the header variant in DruckenBelegKopf. Values 1 to 4 produce a
        /// registration-style header, and any other value produces the tax-feature column header.
        /// </summary>
        public int Dienst
        {
            set
            {
                mintDienst = value;
            }
        }

        public int LstProtRc
        {
            get
            {
                return mlngLstProtRc;
            }
        }

        public string EricFehler
        {
            get
            {
                return mstrEricFehler;
            }
        }

        public string EricRueckgabeXml
        {
            get
            {
                return mstrEricRueckgabeXml;
            }
        }

        public string ElstamProtXml
        {
            get
            {
                return mstrElstamLstbProtXml;
            }
        }

        public string ElsterDatenAbholungsArt
        {
            set
            {
                mstrElsterDatenAbholungsArt = value;
            }
        }

        public string LstbDatenteil
        {
            set
            {
                mstrLstbDatenteil = value;
            }
        }

        public bool MockSystem
        {
            set { mblnMockSystem = value; }
        }
        public bool AusOttoRm
        {
            set { mblnAusOttoRm = value;   }     // Aus Otto-Rueckmledungen herunterladen
        }

        public bool PostfachAnfrageAlle
        {
            set { mblnPostfachAnfrageAlle = value; }
        }

        public string MockRequest
        {
            set { mstrMockRequest = value; }
        }

        public DataSimple RsDatenteilSet
        {
            set { mrsDatenteil = value; }
        }

        public string DatenAbholungTransferTicket
        {
            set { mstrDatenAbholungTransferTicket = value; }
        }

        public string ElsterDatenAbholungID
        {
            set { mstrElsterDatenAbholungID = value; }
        }

        public string LstbAnfrageArt
        {
            set { mstrLstbAnfrageArt = value; }
        }


        public string TransferTicket
        {
            get
            {
                return mstrTransferTicket;
            }
        }

        public string TransferTicketLstB
        {
            set { mstrTransferTicketLstB = value; }
        }


        public string verfahren
        {
            set
            {
                mstrVerfahren = value;
            }
        }

        public int DruckVorschau
        {
            set
            {
                mlngDruckVorschau = value;
            }
        }

        public string PdfDatei
        {
            set { mstrPdfDatei = value; }
        }

        public string ElstamHinweis
        {
            get
            {
                return mstrElstamHinweis;
            }
        }

        public string Datenart
        {
            set
            {
                mstrDatenArt = value;
            }
        }

        public string ZertPfadMock
        {
            set { mstrZertPfadMock = value; }
        }

        /// <summary>
        /// Lists one line per queued mailbox request that belongs to another client. It returns
        /// false, and adds nothing, when the list is empty.
        /// </summary>
        public bool PostfachAntwortAndereMandanten(ListBox lBox)
        {
            if (ListPostfachAnfrageAndererMandant.Count > 0)
            {
                for (int lpc = 0; lpc < ListPostfachAnfrageAndererMandant.Count; lpc++)
                {
                    // The client number is looked up from the employer tax number and printed with
                    // three digits, so 7 becomes "007".
                    int mandnr = GetMandNr(ListPostfachAnfrageAndererMandant[lpc].AgSteuerNr);
                    // The delivery ticket is shown when it is set. When it is empty, the request
                    // ticket is shown in its place.
                    if (ListPostfachAnfrageAndererMandant[lpc].LieferTicket != "")
                    {
                        lBox.Items.Add("Mandant: " + mandnr.ToString("000") + " " + ListPostfachAnfrageAndererMandant[lpc].AgSteuerNr + " Ticket:" + ListPostfachAnfrageAndererMandant[lpc].LieferTicket);
                    }
                    else
                    {
                        lBox.Items.Add("Mandant: " + mandnr.ToString("000") + " " + ListPostfachAnfrageAndererMandant[lpc].AgSteuerNr + " Ticket:" + ListPostfachAnfrageAndererMandant[lpc].Anforderungsticket);
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Handles progress callbacks from ericErstell. The title line is always reported, and a
        /// second status event follows only when an error text is present.
        /// </summary>
        public void ElsterProgressAnzeige(System.Object objSender, EventArgs e)
        {
            // The text has to be stored before the event is raised, because the event itself
            // carries no text.
            mstrDescribeStatus = ericErstell.TitelZeile;
            Describe_Status();
            if (ericErstell.FehlerText != "")
            {
                mstrDescribeStatus = ericErstell.FehlerText;
                Describe_Status();
            }
            return;
        }

        /// <summary>
        /// The marker depends on mstrDatenArt, so Datenart must be set before Test. Otherwise the
        /// marker is chosen from the previous data type. Any type other than the two named ones
        /// gets the third marker, and turning test mode off clears the marker.
        /// </summary>
        public bool Test
        {
            set
            {
                mblnTest = value;
                if (mblnTest)
                {
                    if (mstrDatenArt == "LStB")
                    {
                        mstrTestMerker = "220000000"; // Testmerker 220
                    }
                    else if (mstrDatenArt == "LStMitteilung")
                    {
                        mstrTestMerker = "240000000"; // Testmerker 240
                    }
                    else
                    {
                        mstrTestMerker = "700000001"; // Testmerker 700000001
                    }
                }
                else
                {
                    mstrTestMerker = "";
                }
            }
        }


        /// <summary>
        /// Must be called before TestDruck, DruckenText or DruckenBelegKopf. Those methods write
        /// into drCol and use pgHeight as the page-break limit.
        /// </summary>
        public void DrCollectionSet(DruckCollection DrCol, float pgHeight, float dblRechterRand)
        {
            drCol = DrCol;
            mdblUntererRand = pgHeight;
            mdblRechterRand = dblRechterRand;
            Fart = new Font("Arial", 10);
        }

        protected virtual void OnDescribeProgress(EventArgs e)
        {
            // The null check avoids a NullReferenceException when nothing has subscribed.
            if (DescribeProgress != null)
                DescribeProgress(this, e);
        }

        public void Describe_Progress()
        {
            OnDescribeProgress(EventArgs.Empty);
        }

        protected virtual void OnDescribeStatus(EventArgs e)
        {
            if (DescribeStatus != null)
                DescribeStatus(this, e);
        }

        public void Describe_Status()
        {
            OnDescribeStatus(EventArgs.Empty);
        }

        public bool Plausi
        {
            set
            {
                mblnPlausi = value;
            }
        }

        public string MockOnr
        {
            set
            {
                mstrMockONR = value;
            }
        }

        public string MockAnfrageArt
        {
            set
            {
                mstrMockAnfrageArt = value;
            }
        }
        /// <summary>
        /// Works out the next accounting month as the month after the one stored in LoMonatsDatei.
        /// It falls back to the passed month and year when the query returns no rows.
        /// </summary>
        private string NextAbrechnung(int intMandNr, int intAbrMonat, int intAbrJahr)
        {
            int AbrMonat;
            int AbrJahr;
            DataSimple clsD = new DataSimple();

            AbrMonat = 0;
            AbrJahr = 0;
            clsD.Open("SELECT Monat,Jahr From LoMonatsDatei where MandNr = " + mintMandNr, "", false, false);
            if (clsD.DataRecordCount() > 0)
            {
                // Only the first row is read. A stored month of 12 in year Y becomes month 13,
                // which the check below turns into month 1 of year Y+1.
                AbrMonat = clsD.GetDataFieldIntValue("Monat", 0) + 1;
                AbrJahr = clsD.GetDataFieldIntValue("Jahr", 0);
                if (AbrMonat == 13)
                {
                    AbrMonat = 1;
                    AbrJahr = AbrJahr + 1;
                }
            }
            else
            {
                // With no stored row, the passed values are advanced in the same way, so
                // intAbrMonat 5 gives month 6 of the same year.
                AbrMonat = intAbrMonat + 1;
                AbrJahr = intAbrJahr;
                if (AbrMonat == 13)
                {
                    AbrMonat = 1;
                    AbrJahr = AbrJahr + 1;
                }
            }
            clsD.Dispose();
            // The result is the string that ClsFunktionen.ModEOM returns for the computed month
            // and year.
            return ClsFunktionen.ModEOM(AbrMonat, AbrJahr);
        }

        private bool ElstamBetrifftLaufendeAbrechnung()
        {
            int ANGltAbMonat;
            int ANGltAbJahr;
            int MonatAbgerechnet;
            int AbrMonat;
            int AbrJahr;
            
            ANGltAbMonat = 0;
            ANGltAbJahr = 0;
            MonatAbgerechnet = 0;

            // This condition equals !mblnTest || !mblnMockSystem. It is false only for a test run
            // against the mock system, and that case returns false.
            if (!mblnTest || (mblnTest && !mblnMockSystem))
            {
                MonatAbgerechnet = FirmGeneralData.GetDataFieldIntValue("MonatAbgerechnet", 0);
                AbrJahr = FirmGeneralData.GetDataFieldIntValue("AbrechnungsJahr", 0);
                // Only a settled month of 12 reaches the comparison. In that case the next run is
                // January of AbrechnungsJahr + 1, and the valid-from date has to match it.
                if (MonatAbgerechnet + 1 == 13)
                {
                    AbrMonat = 1;
                    AbrJahr += 1;
                    // Characters 6 to 7 are read as the month and characters 1 to 4 as the year,
                    // so mstrElstamANGueltigAb has to start in the form yyyy-mm.
                    ANGltAbMonat = ClsFunktionen.Val(ClsFunktionen.Mid(mstrElstamANGueltigAb, 6, 2));
                    ANGltAbJahr = ClsFunktionen.Val(ClsFunktionen.Mid(mstrElstamANGueltigAb, 1, 4));
                    if (AbrMonat == ANGltAbMonat && AbrJahr == ANGltAbJahr)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Produces five pages that each carry only the header "Test Elster Druck".
        /// </summary>
        public void TestDruck()
        {

            for (int t = 0; t < 5; t++)
            {
                mstrProtokollText = "Test Elster Druck";
                // Starting each pass at the page bottom makes T + 0.4 exceed the limit, so every
                // call to GenugPlatz forces a new page and header.
                float tDbl = mdblUntererRand;
                GenugPlatz(ref tDbl, 0.4f);
            }

            return;
        }

        /// <summary>
        /// Prints strVar on one line when it fits within intLen characters. Otherwise it splits the
        /// text into chunks of intLen characters, one chunk per line, and advances T by 0.4 for
        /// each line.
        /// </summary>
        private void DruckenText(ref float T, string strVar, int intLen, float dblPos)
        {


            // A short value is placed at mPOS_GUELTIGAB without a page check.
            if (strVar.Length <= intLen)
            {
                drCol.AddTextObjekt(currentFont, Brushes.Black, strVar, mPOS_GUELTIGAB, T, "L");
                T = T + 0.4f;
            }
            else
            {
                // Each chunk checks for space first, so a long text can continue on a new page
                // below a fresh header. A dblPos of 0 selects the default column.
                do
                {
                    GenugPlatz(ref T, 0.4f);
                    if (dblPos == 0)
                    {
                        drCol.AddTextObjekt(currentFont, Brushes.Black, ClsFunktionen.Left(strVar, intLen), mPOS_GUELTIGAB, T, "L");
                    }
                    else
                    {
                        drCol.AddTextObjekt(currentFont, Brushes.Black, ClsFunktionen.Left(strVar, intLen), dblPos, T, "L");
                    }
                    // The text is cut with Mid from position intLen + 1. The loop repeats until
                    // what is left trims to empty, so a 25-character text with intLen 10 takes
                    // three lines and moves T by 1.2. Trailing blanks do not add a line.
                    strVar = ClsFunktionen.Mid(strVar, intLen + 1, 0);
                    T = T + 0.4f;
                } while (!(ClsFunktionen.Trim(strVar) == ""));
            }
            return;
        }

        /// <summary>
        /// Draws the page header and leaves T just below the separator line, ready for body text.
        /// </summary>
        private void DruckenBelegKopf(ref float T)
        {
            //  Belegkopf für neue Seite
            //  Maximal zwei Zeilen Schriftgröße 12 Pt wegen der Überschrift

            Fart = new Font("Arial", 10);
            currentFont = new Font(Fart, FontStyle.Regular);
            // The header always starts at 0.5 from the top. Whatever T held from the previous page
            // is discarded.
            T = 0.5f;
            drCol.AddTextObjekt(currentFont, Brushes.Black, OwnFunctions.GlobalParam.FirmenName, 0.5f, T, "L");
            drCol.AddTextObjekt(currentFont, Brushes.Black, "Seite: ", mdblRechterRand - 3.9f, T, "L");
            drCol.AddTextObjekt(currentFont, Brushes.Black, mlngSeitenNr.ToString(), mdblRechterRand - 0.5f, T, "R");
            T = T + 0.4f;
            drCol.AddTextObjekt(currentFont, Brushes.Black, "Datum:", mdblRechterRand - 3.9f, T, "L");
            drCol.AddTextObjekt(currentFont, Brushes.Black, ClsFunktionen.Date(), mdblRechterRand - 0.5f, T, "R");
            Fart = new Font("Arial", 12);
            currentFont = new Font(Fart, FontStyle.Bold);
            T = T + 0.4f;
            drCol.AddTextObjekt(currentFont, Brushes.Black, mstrProtokollText, mdblRechterRand / 2f, T, "C");
            // The subtitle and the source-file line are drawn only when their fields are
            // non-empty. Each one adds vertical space, so the column heading row moves down
            // accordingly.
            if (mstrProtokollTextArt != "")
            {
                T = T + 0.5f;
                drCol.AddTextObjekt(currentFont, Brushes.Black, mstrProtokollTextArt, mdblRechterRand / 2f, T, "C");
            }
            if (mstrRmOttoFile != "")
            {
                T = T + 0.8f;
                Fart = new Font("Arial", 9);
                currentFont = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(currentFont, Brushes.Black, "Verarbeitung der OTTO-Rückmeldung: " + mstrRmOttoFile, 0.5f, T, "L");
            }
            Fart = new Font("Arial", 8);
            currentFont = new Font(Fart, FontStyle.Regular);
            T = T + 0.8f;
            // Dienst values 1 to 4 print an action sentence with the client number and tax number,
            // and then their own column labels. Any other value prints the tax-feature legend and
            // a second label row.
            switch (mintDienst)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    Fart = new Font("Arial", 9);
                    currentFont = new Font(Fart, FontStyle.Regular);
                    if (mintDienst == 1)
                    {
                        drCol.AddTextObjekt(currentFont, Brushes.Black, "Erstanmeldung erfolgt für den Mandanten " + mintMandNr.ToString("0") + " mit der Ordnungs/Steuernummer: " + taxNumber, 0.5f, T, "L");
                    }
                    else if (mintDienst == 2)
                    {
                        drCol.AddTextObjekt(currentFont, Brushes.Black, "Ummeldung erfolgt für den Mandanten " + mintMandNr.ToString("0") + " mit der Ordnungs/Steuernummer: " + taxNumber, 0.5f, T, "L");
                    }
                    else if (mintDienst == 3)
                    {
                        drCol.AddTextObjekt(currentFont, Brushes.Black, "Anmeldung erfolgt für den Mandanten " + mintMandNr.ToString("0") + " mit der Ordnungs/Steuernummer: " + taxNumber, 0.5f, T, "L");
                    }
                    else if (mintDienst == 4)
                    {
                        drCol.AddTextObjekt(currentFont, Brushes.Black, "Abmeldung erfolgt für den Mandanten " + mintMandNr.ToString("0") + " mit der Ordnungs/Steuernummer: " + taxNumber, 0.5f, T, "L");
                    }
                    Fart = new Font("Arial", 8);
                    currentFont = new Font(Fart, FontStyle.Regular);
                    T = T + 0.8f;
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "PersNR.", 0.5f, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "IdNR", mPOS_IDNR, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Name", mPOS_GUELTIGAB, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Haupt-AG", mPOS_RELAN, T, "R");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Gültig ab", mPOS_RELEHEG, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Referenzdatum AG", mPOS_FREIMONAT, T, "R");
                    break;
                default:
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Steuermerkmale Arbeitnehmer", 0.5f, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Freibetrag = FB/Hinzu = HZ", mPOS_FREIMONAT, T, "R");
                    T = T + 0.4f;
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "PersNR.", 0.5f, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "IdNR", mPOS_IDNR, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Gueltig ab", mPOS_GUELTIGAB, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "StKl", mPOS_STKL, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Ki-F.", mPOS_KIFAKTOR, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Faktor", mPOS_FAKTOR, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Rel AN/Eheg", mPOS_RELAN, T, "L");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Jahr", mPOS_FREIJAHR, T, "R");
                    drCol.AddTextObjekt(currentFont, Brushes.Black, "Monat", mPOS_FREIMONAT, T, "R");
                    break;
            }
            T = T + 0.4f;
            // The separator runs across the page from 0.5 to mdblRechterRand - 0.5 at the current
            // height.
            drCol.AddLineObjekt(Brushes.Black, 0.2f, 0.5f, T, mdblRechterRand - 0.5f, T);
            T = T + 0.2f;
            // The body font is restored here so that text printed after the header is not in the
            // 8-point heading font.
            Fart = new Font("Arial", 10);
            currentFont = new Font(Fart, FontStyle.Regular);
        }

        /// <summary>
        /// Starts a new page only when a line of height dblHöhe would cross the bottom limit. When
        /// that happens, T returns rewritten to just below the new header.
        /// </summary>
        private void GenugPlatz(ref float T, float dblHöhe = 0.4f)
        {
            bool blnNeueSeite = false;
            blnNeueSeite = false;
            // For example, with a limit of 27.0 and T at 26.8, a 0.4 line reaches 27.2 and forces
            // a break. With T at 26.6 it ends exactly at 27.0 and still fits.
            if (T + dblHöhe > mdblUntererRand)
            {
                blnNeueSeite = true;
            }
            if (blnNeueSeite)
            {
                // The page is added before the header is drawn, so the header lands on the new
                // page.
                drCol.PageCollectionAddAndNewArrayList();
                mlngSeitenNr++;
                DruckenBelegKopf(ref T);
            }
            return;
        }
     }
}
