/*
 * Lays out an annual wage tax certificate ("Lohnsteuerbescheinigung") as positioned text, line and
 * rectangle objects added to a DruckCollection. Callers assign the write-only properties, the
 * right and bottom margins and optionally the target collection, then call
 * DruckenLstBeschElektrAb2016. That method fills a left column with the title, employee address,
 * status, identification data and the framed history blocks drawn by DruckenHistorie. It then
 * restarts the vertical position to draw the numbered form box on the right, one field per
 * DruckenEinzelzeile call. The running vertical position T is passed by ref through every helper,
 * and the shared fields F and Fart carry the current font from one call to the next. When
 * ErgTextPlatzBedarf reports that the additional values will not fit, SchreibeWertName is moved
 * onto a second sheet.
 */
using System;
using ReportProgram;

using System.Windows.Forms;
using System.Drawing;
using OwnFunctions;

namespace Layer
{
    /// <summary>
    /// All input arrives through set-only properties, and no getter exists, so nothing can be read
    /// back. Fields keep their values between calls, so an instance that is reused prints whatever
    /// was assigned last.
    /// </summary>
    public class ClsLstBescheinigung
    {
        // Druckvariablen
        private DruckCollection drCol = new DruckCollection();
        /// <summary>
        /// Fart holds the family and size, and F is a style derived from it. The helpers overwrite
        /// both, so after a call the current font is whatever the helper left. DruckenEinzelzeile,
        /// for example, leaves 7-point regular, and DruckenHistorie draws with the F the caller had
        /// set.
        /// </summary>
        private Font F;
        private Font Fart;
        private float mdblUntererRand;
        /// <summary>
        /// The right edge of the form box and the amount column are both measured back from this
        /// value.
        /// </summary>
        private float mdblRechterRand;
        private float mdblLinkerRand;
        private float mdblObererRand;
        /// <summary>
        /// These four positions are recomputed at the start of DruckenLstBeschElektrAb2016.
        /// SchreibeWertName reads mdblPosText, so it depends on that method having run its setup
        /// first; before that the value is 0.
        /// </summary>
        private float mdblPosLinks;
        private float mdblPosRechts;
        private float mdblPosText;
        private float mdblPosBetrag;

        /// <summary>
        /// Every string starts as empty, so an unset property prints as empty text instead of
        /// throwing. Note that several of these strings are later split or cut by character
        /// position.
        /// </summary>
        private string mstrAnrede = "";
        private string mstrAGS = "";
        private string mstrName = "";
        private string mstrStrasse = "";
        private string mstrOrt = "";
        private string mstrETin = "";
        private string mstrIdNr = "";
        private string mstrGebDatum = "";
        private string mstrTransferTicket = "";
        /// <summary>
        /// The strings from STKL through Religion are history lists separated by ';'. Each entry is
        /// taken apart by clsElstamFunc.ModExtrDatenAusHistorie inside DruckenHistorie.
        /// </summary>
        private string mstrStKl = "";
        private string mstrZKF = "";
        private string mstrFreiBetrag = "";
        private string mstrHinzu = "";
        private string mstrReligion = "";
        private string mstrTabelle = "";
        private string mstrGrossbuchstaben = "";
        private string mstrAgName = "";
        private string mstrAgStrasse = "";
        private string mstrAgOrt = "";
        private string mstrAgStNr = "";
        private string mstrStartDatum = "";
        /// <summary>
        /// mstrEndeDatum is read by character position: characters 9–10 and 6–7 become the end of
        /// the last history period. A value laid out like 2020/12/31 therefore prints as 31.12.
        /// </summary>
        private string mstrEndeDatum = "";
        private string mstrFiAmt = "";
        private string mstrFiAmtNr = "";
        private string mstrVbErsterBezug = "";
        /// <summary>
        /// These three are '#'-separated lists. FreierWertName and FreierWert are paired by index,
        /// and each segment of FreierText is wrapped in steps of 45 characters.
        /// </summary>
        private string mstrFreierText = "";
        private string mstrFreierWert = "";
        private string mstrFreierWertName = "";

        private bool mblnAusELSTER = false;
        /// <summary>
        /// mintJahr is printed in the titles and also selects the year-dependent wording of several
        /// form fields, such as the ETIN row, the letter list and fields 3, 7, 9–19, 28 and 33.
        /// </summary>
        private int mintJahr = 0;
        private int mintAnzahlU = 0;
        private int mintMandNr = 0;
        private int mlngPersNr = 0;

        /// <summary>
        /// The amounts are printed with "0.00" at 10 points. A value of zero leaves its field blank
        /// instead of printing 0.00.
        /// </summary>
        private decimal mcurBrutto = 0;
        private decimal mcurLst = 0;
        private decimal mcurSolz = 0;
        private decimal mcurKst1 = 0;
        private decimal mcurKst2 = 0;
        private decimal mcurVersorg = 0;
        private decimal mcurStpflAbfindung = 0;
        private decimal mcurLstAbf = 0;
        private decimal mcurSolzAbf = 0;
        private decimal mcurKst1Abf = 0;
        private decimal mcurKst2Abf = 0;
        private decimal mcurKug = 0;
        private decimal mcurStFrWegeGeld = 0;
        private decimal mcurFahrtZuschussWA = 0;
        private decimal mcurStFrPensZuschuss = 0;
        private decimal mcurStPflAbfindungVoll = 0;
        private decimal mcurVerpflegZuschuss = 0;
        private decimal mcurStFrHaushZuschuss = 0;
        private decimal mcurAgZuschussSv = 0;
        private decimal mcurAgZuschussKv = 0;
        private decimal mcurAgZuschussPKv = 0;
        private decimal mcurAgZuschussPv = 0;
        private decimal mcurAnSv = 0;
        private decimal mcurKvAn = 0;
        private decimal mcurAvAn = 0;
        private decimal mcurPvAn = 0;
        private decimal mcurRvAG = 0;
        private decimal mcurRvAN = 0;
        private decimal mcurRvAgBv = 0;
        private decimal mcurRvAnBv = 0;
        private decimal mcurBemgrLageVB = 0;
        private decimal mcurVB_EZ = 0;
        private decimal mcurVSterbe = 0;
        private decimal mcurVKapa = 0;
        private decimal mcurArbAngKammer = 0;
        private decimal mcurAnWiBau = 0;
        private decimal mcurPkvKvPv = 0;

        /// <summary>
        /// When mblnStorno is true, only the Storno row is printed and mblnKorrektur is not shown
        /// at all.
        /// </summary>
        private bool mblnKorrektur = false;
        private bool mblnStorno = false;

        public float LinkerRand
        {
            set
            {
                mdblLinkerRand = value;
            }
        }
        public float ObererRand
        {
            set
            {
                mdblObererRand = value;
            }
        }
        public float RechterRand
        {
            set
            {
                mdblRechterRand = value;
            }
        }
        public float UntererRand
        {
            set
            {
                mdblUntererRand = value;
            }
        }

        /// <summary>
        /// Call this before DruckenLstBeschElektrAb2016. It replaces the collection that all later
        /// objects go into, including the page that the print method opens first.
        /// </summary>
        public void DruckCollectionSet(DruckCollection dCol)
        {
            drCol = dCol;
        }

        public int MandNr
        {
            set
            {
                mintMandNr = value;
            }
        }

        public float Links
        {
            set
            {
                mdblPosLinks = value;
            }
        }
        public bool AusElster
        {
            set
            {
                mblnAusELSTER = value;
            }
        }



        public string AgName
        {
            set
            {
                mstrAgName = value;
            }
        }
        public string AgOrt
        {
            set
            {
                mstrAgOrt = value;
            }
        }
        public string AgStNr
        {
            set
            {
                mstrAgStNr = value;
            }
        }
        public string AgStrasse
        {
            set
            {
                mstrAgStrasse = value;
            }
        }
        public string AGS
        {
            set
            {
                mstrAGS = value;
            }
        }
        public string Anrede
        {
            set
            {
                mstrAnrede = value;
            }
        }
        public decimal AnWiBau
        {
            set
            {
                mcurAnWiBau = value;
            }
        }
        public decimal ArbAngKammer
        {
            set
            {
                mcurArbAngKammer = value;
            }
        }
        public string EndeDatum
        {
            set
            {
                mstrEndeDatum = value;
            }
        }
        public string FreierText
        {
            set
            {
                mstrFreierText = value;
            }
        }
        public string FreierWert
        {
            set
            {
                mstrFreierWert = value;
            }
        }
        public string FreierWertName
        {
            set
            {
                mstrFreierWertName = value;
            }
        }
        public string Grossbuchstaben
        {
            set
            {
                mstrGrossbuchstaben = value;
            }
        }
        public string ETin
        {
            set
            {
                mstrETin = value;
            }
        }
        public string FiAmt
        {
            set
            {
                mstrFiAmt = value;
            }
        }
        public string FiAmtNr
        {
            set
            {
                mstrFiAmtNr = value;
            }
        }
        public string FreiBetrag
        {
            set
            {
                mstrFreiBetrag = value;
            }
        }
        public string GebDatum
        {
            set
            {
                mstrGebDatum = value;
            }
        }
        public string Hinzu
        {
            set
            {
                mstrHinzu = value;
            }
        }
        public string IdNr
        {
            set
            {
                mstrIdNr = value;
            }
        }
        public bool Korrektur
        {
            set
            {
                mblnKorrektur = value;
            }
        }
        public bool Storno
        {
            set
            {
                mblnStorno = value;
            }
        }
        public string Name
        {
            set
            {
                mstrName = value;
            }
        }
        public int PersNr
        {
            set
            {
                mlngPersNr = value;
            }
        }
        public string Religion
        {
            set
            {
                mstrReligion = value;
            }
        }
        public string StartDatum
        {
            set
            {
                mstrStartDatum = value;
            }
        }
        public string STKL
        {
            set
            {
                mstrStKl = value;
            }
        }
        public string Strasse
        {
            set
            {
                mstrStrasse = value;
            }
        }
        public string Tabelle
        {
            set
            {
                mstrTabelle = value;
            }
        }
        public string TransferTicket
        {
            set
            {
                mstrTransferTicket = value;
            }
        }
        public string Ort
        {
            set
            {
                mstrOrt = value;
            }
        }
        public string VbErsterBezug
        {
            set
            {
                mstrVbErsterBezug = value;
            }
        }
        public string ZKF
        {
            set
            {
                mstrZKF = value;
            }
        }
        public int AnzahlU
        {
            set
            {
                mintAnzahlU = value;
            }
        }
        public int Jahr
        {
            set
            {
                mintJahr = value;
            }
        }
        public decimal AgZuschussSv
        {
            set
            {
                mcurAgZuschussSv = value;
            }
        }
        public decimal AgZuschussKv
        {
            set
            {
                mcurAgZuschussKv = value;
            }
        }
        public decimal AgZuschussPKv
        {
            set
            {
                mcurAgZuschussPKv = value;
            }
        }
        public decimal AgZuschussPv
        {
            set
            {
                mcurAgZuschussPv = value;
            }
        }
        public decimal AnSv
        {
            set
            {
                mcurAnSv = value;
            }
        }
        public decimal BemgrLageVB
        {
            set
            {
                mcurBemgrLageVB = value;
            }
        }
        public decimal BRUTTO
        {
            set
            {
                mcurBrutto = value;
            }
        }
        public decimal Lst
        {
            set
            {
                mcurLst = value;
            }
        }

        public decimal LstAbf
        {
            set
            {
                mcurLstAbf = value;
            }
        }
        public decimal Kug
        {
            set
            {
                mcurKug = value;
            }
        }
        public decimal Kst1
        {
            set
            {
                mcurKst1 = value;
            }
        }
        public decimal Kst2
        {
            set
            {
                mcurKst2 = value;
            }
        }
        public decimal Kst1Abf
        {
            set
            {
                mcurKst1Abf = value;
            }
        }
        public decimal Kst2Abf
        {
            set
            {
                mcurKst2Abf = value;
            }
        }

        public decimal RVAG
        {
            set
            {
                mcurRvAG = value;
            }
        }
        public decimal RVAgBv
        {
            set
            {
                mcurRvAgBv = value;
            }
        }
        public decimal RVAN
        {
            set
            {
                mcurRvAN = value;
            }
        }
        public decimal RVAnBv
        {
            set
            {
                mcurRvAnBv = value;
            }
        }

        public decimal KvAn
        {
            set
            {
                mcurKvAn = value;
            }
        }
        public decimal PVAN
        {
            set
            {
                mcurPvAn = value;
            }
        }
        public decimal PkvKvPv
        {
            set
            {
                mcurPkvKvPv = value;
            }
        }
        public decimal AVAN
        {
            set
            {
                mcurAvAn = value;
            }
        }
        public decimal Solz
        {
            set
            {
                mcurSolz = value;
            }
        }
        public decimal SolzAbf
        {
            set
            {
                mcurSolzAbf = value;
            }
        }
        public decimal StPflAbfindung
        {
            set
            {
                mcurStpflAbfindung = value;
            }
        }
        public decimal StFrWegeGeld
        {
            set
            {
                mcurStFrWegeGeld = value;
            }
        }
        public decimal FahrtZuschussWA
        {
            set
            {
                mcurFahrtZuschussWA = value;
            }
        }
        public decimal StFrPensZuschuss
        {
            set
            {
                mcurStFrPensZuschuss = value;
            }
        }
        public decimal StPflAbfindungVoll
        {
            set
            {
                mcurStPflAbfindungVoll = value;
            }
        }
        public decimal StFrHaushZuschuss
        {
            set
            {
                mcurStFrHaushZuschuss = value;
            }
        }
        public decimal VerpflegZuschuss
        {
            set
            {
                mcurVerpflegZuschuss = value;
            }
        }



        public decimal Versorg
        {
            set
            {
                mcurVersorg = value;
            }
        }

        public decimal VersorgEz
        {
            set
            {
                mcurVB_EZ = value;
            }
        }
        public decimal VersorgSterbe
        {
            set
            {
                mcurVSterbe = value;
            }
        }
        public decimal VersorgKapa
        {
            set
            {
                mcurVKapa = value;
            }
        }

        /// <summary>
        /// Prints a bold heading, then one "name value" line for each FreierWert entry, then
        /// FreierText wrapped in 45-character steps, advancing the caller's T as it goes.
        /// ErgTextPlatzBedarf adds up the same increments ahead of time. F is left as regular at
        /// the current size.
        /// </summary>
        private void SchreibeWertName(ref float T)
        {
            string[] strSplit;
            string[] strSplitName;
            string strValue = "";
            // The 0.8 gap before the heading matches the 0.8 that ErgTextPlatzBedarf starts with.
            // Starting at T 20.0, the heading sits at 20.8.
            T = T + 0.8f;
            F = new Font(Fart, FontStyle.Bold);
            drCol.AddTextObjekt(F, Brushes.Black, "zusätzlich übermittelt:", mdblPosText, T, "L");
            F = new Font(Fart, FontStyle.Regular);
            // Names are looked up by the index of the value. For "a#b" the lines are
            // FreierWertName segment 0 then "a", and segment 1 then "b", at T+0.4 and T+0.8.
            if (mstrFreierWert != "")
            {
                strSplit = mstrFreierWert.Split('#');
                strSplitName = mstrFreierWertName.Split('#');
                for (int a = 0; a < strSplit.Length; a++)
                {
                    strValue = strSplitName[a] + " " + strSplit[a];
                    T = T + 0.4f;
                    drCol.AddTextObjekt(F, Brushes.Black, strValue, mdblPosText, T, "L");
                }
            }
            // An extra 0.4 gap separates the free text from the values. Each non-empty '#' segment
            // then gets one line per 45-character step.
            if (mstrFreierText != "")
            {
                T = T + 0.4f;
                strSplit = mstrFreierText.Split('#');
                for (int a = 0; a < strSplit.Length; a++)
                {
                    strValue = strSplit[a];
                    if (strValue != "")
                    {
                        // The steps start at position 1 and advance by 45, so a 100-character
                        // segment gives b = 1, 46, 91, which is three lines. An empty segment is
                        // skipped and adds no height.
                        for (int b = 1; b <= strSplit[a].Length; b = b + 45)
                        {
                            strValue = ClsFunktionen.Mid(strSplit[a], b, 45);
                            T = T + 0.4f;
                            drCol.AddTextObjekt(F, Brushes.Black, strValue, mdblPosText, T, "L");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds both page regions in one pass. The left column runs top-down on T, while the form
        /// box restarts T at dblUntererRandGesetzt. Fields that depend on the year are chosen by
        /// comparisons against mintJahr. A second sheet is appended when the additional values were
        /// deferred.
        /// </summary>
        public void DruckenLstBeschElektrAb2016()
        // Druckt Lohnsteuerbescheinigung entsprechend neuem Layout gem. d. Schnittstellenvorgaben (ELSTER)
        {
            float T = 0;
            float dblUntererRandGesetzt = 0;
            bool blnDruckeFS2 = false;

            float dblLinksSpalte1 = 0;
            float dblLinksSpalte2 = 0;

            // The title starts at 0.5. The left column uses x = 2 for labels and x = 9 for
            // right-aligned values, and the form box starts at x = 10.
            T = 0.5f;
            mdblPosLinks = 10f;

            // Amounts are right-aligned 0.6 in from the right margin, and the box edge sits 0.2 in
            // from it. With RechterRand 20.0, amounts end at 19.4 and the frame at 19.8.
            mdblPosBetrag = mdblRechterRand - (float)0.6;
            mdblPosRechts = mdblRechterRand - (float)0.2;
            mdblPosText = 2;

            dblLinksSpalte1 = 2;
            dblLinksSpalte2 = 9;

            // This 0.6 is reserved below the box when testing whether the box fits above the
            // bottom margin.
            float dblBereichErgaenzungstext = (float)0.6;

            // The page is opened here, before any object is added. The same call opens the second
            // sheet near the end of this method.
            drCol.PageCollectionAddAndNewArrayList();

            // In die Mitte der Seite setzen
            dblUntererRandGesetzt = (float)1.1;
            // The box starts at 1.1 unless 1.1 + 27.1 + 0.6 exceeds mdblUntererRand. In that case
            // it is pulled up so the sum equals the margin. With a bottom margin of 28.0 the box
            // starts at 0.3, which also switches the title below to two lines.
            if (dblUntererRandGesetzt + 27.1 + dblBereichErgaenzungstext > mdblUntererRand)
            {
                dblUntererRandGesetzt = mdblUntererRand - (float)27.1 - dblBereichErgaenzungstext;
            }


            Fart = new Font("Arial", 12);
            F = new Font(Fart, FontStyle.Regular);

            // Überschrift mit variierender Platzierung je nach Zeilenbedarf
            // der auf der ersten Seite bedruckbar ist.
            if (dblUntererRandGesetzt < 1.1)
            {
                // The ELSTER flag selects the bold "Ausdruck der elektronischen" wording;
                // otherwise the regular wording is used. The year is formatted with "0", so it
                // always prints as a full integer.
                if (mblnAusELSTER)
                {
                    F = new Font(Fart, FontStyle.Bold);
                    drCol.AddTextObjekt(F, Brushes.Black, "Ausdruck der elektronischen", dblLinksSpalte1, T, "L");
                    T = T + (float)0.5;
                    drCol.AddTextObjekt(F, Brushes.Black, "Lohnsteuerbescheinigung für " + mintJahr.ToString("0"), dblLinksSpalte1, T, "L");
                    F = new Font(Fart, FontStyle.Regular);

                }
                else
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "Lohnsteuerbescheinigung für das ", dblLinksSpalte1, T, "L");
                    T = T + 0.5f;
                    drCol.AddTextObjekt(F, Brushes.Black, "Kalenderjahr " + mintJahr.ToString("0"), dblLinksSpalte1, T, "L");
                }
            }
            else
            {
                if (mblnAusELSTER)
                {
                    F = new Font(Fart, FontStyle.Bold);
                    drCol.AddTextObjekt(F, Brushes.Black, "Ausdruck der elektronischen Lohnsteuerbescheinigung für " + mintJahr.ToString("0"), dblLinksSpalte1, T, "L");
                    F = new Font(Fart, FontStyle.Regular);
                }
                else
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "Lohnsteuerbescheinigung für das Kalenderjahr " + mintJahr.ToString("0"), dblLinksSpalte1, T, "L");
                }
            }

            // The remaining left-column text is 8 points. The two sentences sit 0.4 apart without
            // advancing T, so the address start below does not depend on them.
            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Regular);

            T = T + (float)0.5;
            if (mblnAusELSTER)
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Nachstehende Daten wurden maschinell an", dblLinksSpalte1, T, "L");
                drCol.AddTextObjekt(F, Brushes.Black, "die Finanzverwaltung übertragen", dblLinksSpalte1, T + (float)0.4, "L");
            }
            else
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Nachstehende Daten müssen noch maschinell ", dblLinksSpalte1, T, "L");
                drCol.AddTextObjekt(F, Brushes.Black, "die Finanzverwaltung übertragen werden", dblLinksSpalte1, T + (float)0.4, "L");
            }

            // The address block starts at a fixed 5.5, however many lines the title took. The
            // fourth line is placed 0.8 below the street, not 0.4.
            T = (float)5.5;
            F = new Font(Fart, FontStyle.Italic);
            // Anschrift des Arbeitnehers




            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, mstrAnrede, dblLinksSpalte1, T, "L");
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, mstrName, dblLinksSpalte1, T, "L");
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, mstrStrasse, dblLinksSpalte1, T, "L");
            T = T + (float)0.8;
            drCol.AddTextObjekt(F, Brushes.Black, mstrOrt, dblLinksSpalte1, T, "L");

            F = new Font(Fart, FontStyle.Regular);
            // The status rows start 1.8 below the city line. Labels are left-aligned at column 1
            // and values right-aligned at column 2.
            T = T + (float)1.8;

            // Storno takes precedence over Korrektur. A cancelled certificate shows only "Storno:
            // JA", while any other certificate shows "Korrektur:" with JA or NEIN.
            if (mblnStorno)
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Storno:", dblLinksSpalte1, T, "L");
                drCol.AddTextObjekt(F, Brushes.Black, "JA", dblLinksSpalte2, T, "R");

            }
            else
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Korrektur:", dblLinksSpalte1, T, "L");
                if (mblnKorrektur)
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "JA", dblLinksSpalte2, T, "R");

                }
                else
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "NEIN", dblLinksSpalte2, T, "R");
                }
            }

            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, "Datum:", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, ClsFunktionen.Date(), dblLinksSpalte2, T, "R");


            // ETIN gibt es in 2023 nicht mehr, daher Abfrage zusätzlich mitGueltigAb(ElsterjahresRechenregel)
            if (mintJahr < 2023)
            {
                T = T + (float)0.4;
                drCol.AddTextObjekt(F, Brushes.Black, "ETIN:", dblLinksSpalte1, T, "L");
                drCol.AddTextObjekt(F, Brushes.Black, mstrETin, dblLinksSpalte2, T, "R");
            }
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, "Identifikationsnr.:", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, mstrIdNr, dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, "Personalnummer:", dblLinksSpalte1, T, "L");
            // The personnel number is formatted with "0", so an unset number prints as 0 instead
            // of staying blank.
            drCol.AddTextObjekt(F, Brushes.Black, mlngPersNr.ToString("0"), dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, "Geburtsdatum:", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, ClsFunktionen.CTOD(mstrGebDatum), dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            // The ticket value is placed one row below its label, right-aligned, because it is
            // printed after T has already been advanced.
            drCol.AddTextObjekt(F, Brushes.Black, "Transferticket:", dblLinksSpalte1, T, "L");
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, mstrTransferTicket, dblLinksSpalte2, T, "R");

            T = T + (float)1.2;
            F = new Font(Fart, FontStyle.Bold);
            drCol.AddTextObjekt(F, Brushes.Black, "Dem Lohnsteuerabzug wurden zugrunde gelegt", dblLinksSpalte1, T, "L");
            F = new Font(Fart, FontStyle.Regular);

            // Each history block is drawn the same way: the header row at T, then T+0.4, then
            // DruckenHistorie. That helper draws its frame from 0.4 above the T it receives, so
            // the header sits inside the frame.
            T = T + (float)0.6;
            drCol.AddTextObjekt(F, Brushes.Black, "Steuerklasse/Faktor:", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "vom - bis:", dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            // DruckenHistorie leaves T at the bottom edge of its frame. The 0.2 or 0.6 added after
            // each call is the gap before the next block.
            DruckenHistorie(ref T, dblLinksSpalte1, dblLinksSpalte2, mstrStKl);
            T = T + (float)0.2;
            drCol.AddTextObjekt(F, Brushes.Black, "Zahl der Kinderfreibeträge:", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "vom - bis:", dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            DruckenHistorie(ref T, dblLinksSpalte1, dblLinksSpalte2, mstrZKF);

            T = T + (float)0.2;
            drCol.AddTextObjekt(F, Brushes.Black, "Steuerfreier Jahresfreibetrag", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "vom - bis:", dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            DruckenHistorie(ref T, dblLinksSpalte1, dblLinksSpalte2, mstrFreiBetrag);
            T = T + (float)0.6;
            drCol.AddTextObjekt(F, Brushes.Black, "Jahreshinzurechnungsbetrag", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "vom - bis:", dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            DruckenHistorie(ref T, dblLinksSpalte1, dblLinksSpalte2, mstrHinzu);

            T = T + (float)0.6;
            drCol.AddTextObjekt(F, Brushes.Black, "Kirchensteuermerkmale:", dblLinksSpalte1, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "vom - bis:", dblLinksSpalte2, T, "R");
            T = T + (float)0.4;
            DruckenHistorie(ref T, dblLinksSpalte1, dblLinksSpalte2, mstrReligion);

            // Zusätzliche Werte anzeigen, wenn zusätzliche Werte vorhanden sind
            if (ClsFunktionen.Trim(mstrFreierWert) != "" || ClsFunktionen.Trim(mstrFreierText) != "")
            {
                // The additional values stay on the first page only if they end more than 0.2
                // above the bottom margin. With T 24.0, a need of 3.2 and a margin of 28.0, 27.2 <
                // 27.8, so they are printed here. At T 25.0 they move to the second sheet.
                if (T + ErgTextPlatzBedarf() < mdblUntererRand - 0.2)
                {
                    SchreibeWertName(ref T);
                }
                else
                {
                    // When the values are deferred, T is not advanced here, so the employer block
                    // follows directly after the church tax block.
                    blnDruckeFS2 = true;
                }

            }


            // The employer block ends the left column. Its last line joins the employer's city
            // with ",den " and the date that ClsFunktionen.Date returns.
            T = T + (float)1.2;
            F = new Font(Fart, FontStyle.Bold);
            drCol.AddTextObjekt(F, Brushes.Black, "Arbeitgeber:", dblLinksSpalte1, T, "L");
            F = new Font(Fart, FontStyle.Regular);

            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, mstrAgName, dblLinksSpalte1, T, "L");
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, mstrAgStrasse, dblLinksSpalte1, T, "L");
            T = T + (float)0.4;
            drCol.AddTextObjekt(F, Brushes.Black, mstrAgOrt + ",den " + ClsFunktionen.Date(), dblLinksSpalte1, T, "L");


            // Druckversion Unten Links
            T = mdblUntererRand - (float)0.4;
            // This is placed relative to the bottom margin and not after the content, so it stays
            // in the same place however long the left column grows.
            drCol.AddTextObjekt(F, Brushes.Black, "Version:" + GlobalParam.ProgVersion, (float)0.5, T, "L");


            // Fenster im ersten Vordruck
            T = dblUntererRandGesetzt;
            T = T + (float)0.1;
            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            // The field number sits at the box's left edge and its label 0.5 to the right, both at
            // 7 points. Values switch to 8 or 10 points and are right-aligned.
            drCol.AddTextObjekt(F, Brushes.Black, "1.", mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Bescheinigungszeitraum", mdblPosLinks + (float)0.5, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "vom - bis", mdblPosRechts - 1, T, "R");
            T = T + (float)0.3;
            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Regular);

            // The period is the first five characters of CTOD's result for the start and end
            // dates, joined by " - " and placed in the amount column.
            drCol.AddTextObjekt(F, Brushes.Black, ClsFunktionen.Left(ClsFunktionen.CTOD(mstrStartDatum), 5, true) + " - " +
                        ClsFunktionen.Left(ClsFunktionen.CTOD(mstrEndeDatum), 5, true), mdblPosBetrag, T, "R");
            T = T + (float)0.35;
            // Each separator runs from 0.2 left of the box edge to the right edge, matching the
            // outer frame drawn at the end.
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2F, T, mdblPosRechts, T);

            T = T + 0.1f;
            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, "2.", mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Zeiträume ohne Anspruch", mdblPosLinks + (float)0.5, T, "L");

            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Regular);

            // The custom format "#" prints nothing for zero, so an AnzahlU of 0 shows just "Anzahl
            // U: ". A value of 3 shows "Anzahl U: 3".
            drCol.AddTextObjekt(F, Brushes.Black, "Anzahl U: " + mintAnzahlU.ToString("#"), mdblPosRechts - 1, T, "R");

            T = T + (float)0.3;
            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, "auf Arbeitslohn ", mdblPosLinks + (float)0.5, T, "L");
            T = T + 0.3f;
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);

            T = T + 0.1f;
            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);
            // The letter list depends on the year. Before 2017 it is S,M,F; 2017–2021 adds FR;
            // 2022 adds E in front; from 2023 on it is S,M,F,FR again.
            if (mintJahr < 2017)
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Grossbuchstaben(S,M,F)", mdblPosLinks + (float)0.5, T, "L");
            }
            else if (mintJahr < 2022)
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Grossbuchstaben(S,M,F,FR)", mdblPosLinks + (float)0.5, T, "L");
            }
            else if (mintJahr == 2022)
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Grossbuchstaben(E,S,M,F,FR)", mdblPosLinks + (float)0.5, T, "L");
            }
            else
            {
                drCol.AddTextObjekt(F, Brushes.Black, "Grossbuchstaben(S,M,F,FR)", mdblPosLinks + (float)0.5, T, "L");
            }

            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Regular);
            drCol.AddTextObjekt(F, Brushes.Black, mstrGrossbuchstaben, mdblPosRechts - 1, T, "R");
            T = T + (float)0.4;
            // This short line only covers the amount column, 2.8 wide, and the bold "Euro/Ct"
            // heading sits just below it.
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosRechts - (float)2.8, T, mdblPosRechts, T);

            F = new Font(Fart, FontStyle.Bold);
            drCol.AddTextObjekt(F, Brushes.Black, "Euro/Ct", mdblPosBetrag, T, "R");

            F = new Font(Fart, FontStyle.Regular);
            // DruckenEinzelzeile resets F and Fart to 7-point regular and advances T by the height
            // of each row. The rows below therefore have to stay in field order.
            if (mintJahr < 2025)
            {
                DruckenEinzelzeile(ref T, "3.", "Bruttoarbeitslohn einschl.", " Sachbezüge ohne 9. u. 10.", "", mcurBrutto);
            }
            else
            {
                DruckenEinzelzeile(ref T, "3.", "Bruttoarbeitslohn einschl.", "", "", mcurBrutto);
            }
            DruckenEinzelzeile(ref T, "4.", "Einbehaltene Lohnsteuer von 3.", "", "", mcurLst);
            DruckenEinzelzeile(ref T, "5.", "Einbehaltener Solidaritätszuschlag von 3.", "", "", mcurSolz);
            // Field 6 prints the difference and field 7 prints Kst2 itself. With Kst1 120 and Kst2
            // 40, field 6 shows 80.00 and field 7 shows 40.00.
            DruckenEinzelzeile(ref T, "6.", "Einbehaltene Kirchensteuer des", "Arbeitnehmers von 3.", "", mcurKst1 - mcurKst2);
            if (mintJahr < 2018)
            {
                DruckenEinzelzeile(ref T, "7.", "Einbehaltene Kirchensteuer des Ehegatten von 3.",
                    "(nur bei konfessionsversch. Ehe)", "", mcurKst2);
            }
            else
            {
                DruckenEinzelzeile(ref T, "7.", "Einbehaltene Kirchensteuer des Ehegatten/Lebens-",
                    "partners von 3. (nur bei Konfessionsverschiedenheit)", "", mcurKst2);
            }

            DruckenEinzelzeile(ref T, "8.", "In 3. enthaltene Versorgungsbezüge", "", "", mcurVersorg);
            // From 2025 on, fields 9 and 10 get new wording, and 11–14 are printed as "unbesetzt"
            // with amount 0, so they stay blank. LstAbf, SolzAbf, Kst1Abf and Kst2Abf are shown
            // only for earlier years.
            if (mintJahr >= 2025)
            {
                DruckenEinzelzeile(ref T, "9.", "Versorgungsbezüge für mehrere Kalenderjahre!", "(in 3 enthalten)", "", mcurVKapa);
                DruckenEinzelzeile(ref T, "10.", "Arbeitslohn für mehrere Kalenderjahre,Entschädigungen,", "z.B.Abfindungen (in 3. enhalten ohne 9.)", "", mcurStpflAbfindung);
                // Passing 0 relies on DruckenEinzelzeile skipping zero amounts, so these
                // placeholder rows show no figure.
                DruckenEinzelzeile(ref T, "11.", "unbesetzt", "", "", 0);
                DruckenEinzelzeile(ref T, "12.", "unbesetzt", "", "", 0);
                DruckenEinzelzeile(ref T, "13-14. unbesetzt", "", "", "", 0);
            }
            else
            {
                DruckenEinzelzeile(ref T, "9.", "Ermäßigt besteuerte Versorgungsbezüge für", "mehrere Kalenderjahre", "", mcurVKapa);
                DruckenEinzelzeile(ref T, "10.", "Ermäßigt besteuerter Arbeitslohn für", " mehrere Kalenderjahre (ohne 9.f) und", "ermäßigt besteuerte Entschädigungen", mcurStpflAbfindung);
                DruckenEinzelzeile(ref T, "11.", "Einbehaltene Lohnsteuer von 9.f und 10.", "", "", mcurLstAbf);
                DruckenEinzelzeile(ref T, "12.", "Einbehaltener Solidaritätszuschlag von 9.f und 10.", "", "", mcurSolzAbf);
                // As with field 6, field 13 shows Kst1Abf minus Kst2Abf, and field 14 shows
                // Kst2Abf.
                DruckenEinzelzeile(ref T, "13.", "Einbehaltene Kirchensteur des ", "Arbeitnehmers von 9.f und 10.", "", mcurKst1Abf - mcurKst2Abf);
                if (mintJahr < 2017)
                {
                    DruckenEinzelzeile(ref T, "14.", "Einbehaltene Kirchensteuer des Ehegatten",
                        " von 9.f und 10.f(nur bei konfessionsversch. Ehe)", "", mcurKst2Abf);
                }
                else if (mintJahr < 2018)
                {
                    DruckenEinzelzeile(ref T, "14.", "Einbehaltene Kirchensteuer des Ehegatten",
                        " von 9.f und 10.f(nur bei Konfessionsverschiedenheit)", "", mcurKst2Abf);
                }
                else
                {
                    DruckenEinzelzeile(ref T, "14.", "Einbehaltene Kirchensteuer d.Ehegatten/Lebenspartners",
                        " von 9.f und 10.f(nur bei Konfessionsverschiedenheit)", "", mcurKst2Abf);
                }
            }

            if (mintJahr >= 2025)
            {
                DruckenEinzelzeile(ref T, "15.", "Leistungen die dem Progressionsvorbehalt unterliegen", "z.B. Lohnersatzleistungen", "", mcurKug);
            }
            else
            {
                // This is the only call that fills the optional fourth text line. With four lines
                // the row advances T by 0.43 + 3 × 0.28 − 0.1 = 1.17.
                DruckenEinzelzeile(ref T, "15.", "(Saison-)Kurzarbeitergeld,Zuschuss zum Mutter-", " schaftsgeld,Verdienstausfallentschädigung,",
                       "(Infektionsschutzgesetz),Aufstockungsbetrag", mcurKug, " und Altersteilzeitzuschlag");
            }

            // Field 16 is drawn by hand and not through DruckenEinzelzeile. A vertical divider at
            // 3.8 spanning 1.25 splits the label from its two sub-rows, which are separated by the
            // line drawn 0.4 below the label row.
            T = T + (float)0.4;
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T, mdblPosLinks + (float)3.8, T + (float)1.25);
            // einmal kleine Zeile
            T = T + 0.3f;

            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            // Field 16 has no amount output here, only the labels of its two sub-rows.
            drCol.AddTextObjekt(F, Brushes.Black, "16.", mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Steuerfreier Arbeitslohn ", mdblPosLinks + (float)0.5, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "nach ", mdblPosLinks + (float)0.5, T + (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Doppelbesteuerungs-", mdblPosLinks + 4, T - (float)0.2, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "abkommen-", mdblPosLinks + 4, T + (float)0.1, "L");
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T + (float)0.4, mdblPosRechts, T + (float)0.4);
            drCol.AddTextObjekt(F, Brushes.Black, "Auslandstätigkeits-", mdblPosLinks + 4, T + (float)0.4, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "erlass", mdblPosLinks + 4, T + (float)0.7, "L");

            // The 0.6 puts T on the lower sub-row so that the next DruckenEinzelzeile separator
            // falls beneath it.
            T = T + (float)0.6;
            if (mintJahr >= 2020)
            {
                DruckenEinzelzeile(ref T, "17.", "Steuerfreie Arbeitgeberleistungen die auf die",
                    " Entfernungspauschale anzurechnen sind", "", mcurStFrWegeGeld);
            }
            else
            {
                DruckenEinzelzeile(ref T, "17.", "Steuerfreie Arbeitgeberleistungen für Fahrten",
                    " zwischen Wohnung und erster Tätigkeitsstätte", "", mcurStFrWegeGeld);
            }
            if (mintJahr < 2021)
            {
                DruckenEinzelzeile(ref T, "18.", "Pauschalbesteuerte Arbeitgeberleistungen für ",
                "Fahrten zwischen Wohnung und erster Tätigkeitsstätte", "", mcurFahrtZuschussWA);
            }
            else
            {
                DruckenEinzelzeile(ref T, "18.", "Pauschal mit 15% besteuerte Arbeitgeberleistungen",
                "für Fahrten zwischen Wohnung und erster Tätigkeitsstätte", "", mcurFahrtZuschussWA);
            }
            // From 2025 on, field 19 is a blank placeholder. Before that it carries
            // StPflAbfindungVoll with three lines of wording.
            if (mintJahr >= 2025)
            {
                DruckenEinzelzeile(ref T, "19.", "unbesetzt", "", "", 0);
            }
            else
            {
                DruckenEinzelzeile(ref T, "19.", "Steuerpflichtige Entschädigungen und Arbeitslohn für",
                    "mehrere Kalenderjahre,die nicht ermäßigt ", "besteuert wurden - in 3.f enthalten", mcurStPflAbfindungVoll);
            }
            DruckenEinzelzeile(ref T, "20.", "Steuerfreie Verpflegungszuschüsse bei", "Auswärtstätigkeit", "", mcurVerpflegZuschuss);
            DruckenEinzelzeile(ref T, "21.", "Steuerfreie Arbeitgeberleistungen bei", "doppelter Haushaltsführung", "", mcurStFrHaushZuschuss);

            // Fields 22 and 23 have the same hand-drawn layout: the label left of the 3.8 divider
            // and sub-rows a) and b) right of it. Each sub-row has its own amount, and the font is
            // switched to 10 points only while an amount is printed.
            T = T + (float)0.4;
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T, mdblPosLinks + (float)3.8, T + (float)1.3);

            // einmal kleine Zeile
            T = T + 0.3f;

            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, "22.", mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Arbeitgeber- ", mdblPosLinks + (float)0.5, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "anteil/-zuschuss ", mdblPosLinks + (float)0.5, T + (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "a) zur gesetzlichen", mdblPosLinks + (float)3.9, T - (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Rentenversicherung", mdblPosLinks + (float)3.9, T, "L");
            // Amount a) sits 0.2 above the T of its label, and b) sits 0.4 below it, so that each
            // amount lines up between its two text lines.
            if (mcurRvAG != 0)
            {
                Fart = new Font("Arial", 10);
                F = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(F, Brushes.Black, mcurRvAG.ToString("0.00"), mdblPosBetrag, T - (float)0.2, "R");
                Fart = new Font("Arial", 7);
                F = new Font(Fart, FontStyle.Regular);
            }
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T + (float)0.3, mdblPosRechts, T + (float)0.3);
            drCol.AddTextObjekt(F, Brushes.Black, "b) an berufsständische", mdblPosLinks + (float)3.9, T + (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Versorgungseinrichtungen", mdblPosLinks + (float)3.9, T + (float)0.6, "L");
            if (mcurRvAgBv != 0)
            {
                Fart = new Font("Arial", 10);
                F = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(F, Brushes.Black, mcurRvAgBv.ToString("0.00"), mdblPosBetrag, T + (float)0.4, "R");
                Fart = new Font("Arial", 7);
                F = new Font(Fart, FontStyle.Regular);
            }
            // Together with the next line, the T + 0.9 step covers the two sub-rows, whose text
            // reaches T + 0.6.
            T = T + (float)0.5;

            T = T + (float)0.4;
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T, mdblPosLinks + (float)3.8, T + (float)1.3);

            // einmal kleine Zeile
            T = T + 0.3f;

            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, "23.", mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Arbeitnehmer- ", mdblPosLinks + (float)0.5, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "anteil ", mdblPosLinks + (float)0.5, T + (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "a) zur gesetzlichen", mdblPosLinks + (float)3.9, T - (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Rentenversicherung", mdblPosLinks + (float)3.9, T, "L");
            if (mcurRvAN != 0)
            {
                Fart = new Font("Arial", 10);
                F = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(F, Brushes.Black, mcurRvAN.ToString("0.00"), mdblPosBetrag, T - (float)0.2, "R");
                Fart = new Font("Arial", 7);
                F = new Font(Fart, FontStyle.Regular);
            }
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T + (float)0.3, mdblPosRechts, T + (float)0.3);
            drCol.AddTextObjekt(F, Brushes.Black, "b) an berufsständische", mdblPosLinks + (float)3.9, T + (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Versorgungseinrichtungen", mdblPosLinks + (float)3.9, T + (float)0.6, "L");
            if (mcurRvAnBv != 0)
            {
                Fart = new Font("Arial", 10);
                F = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(F, Brushes.Black, mcurRvAnBv.ToString("0.00"), mdblPosBetrag, T + (float)0.4, "R");
                Fart = new Font("Arial", 7);
                F = new Font(Fart, FontStyle.Regular);
            }
            // The 0.9 step brings T to the bottom of field 23's sub-rows. It is written out whole
            // here instead of 0.5 plus 0.4 as in field 22.
            T = T + (float)0.9;


            // Field 24 has three sub-rows (a, b, c) separated at +0.6 and +1.2, with the 3.8
            // divider spanning 1.8.
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T, mdblPosLinks + (float)3.8, T + (float)1.8);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T + (float)0.6, mdblPosRechts, T + (float)0.6);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks + (float)3.8, T + (float)1.2, mdblPosRechts, T + (float)1.2);

            // einmal kleine Zeile
            T = T + 0.3f;
            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, "24.", mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Steuerfreie Arbeitgeber- ", mdblPosLinks + (float)0.5, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "zuschüsse ", mdblPosLinks + (float)0.5, T + (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "a) zur gesetzlichen", mdblPosLinks + (float)3.9, T - (float)0.3, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Krankenversicherung", mdblPosLinks + (float)3.9, T, "L");
            if (mcurAgZuschussKv != 0)
            {
                Fart = new Font("Arial", 10);
                F = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(F, Brushes.Black, mcurAgZuschussKv.ToString("0.00"), mdblPosBetrag, T - (float)0.2, "R");
                Fart = new Font("Arial", 7);
                F = new Font(Fart, FontStyle.Regular);
            }
            // Each of sub-rows b) and c) prints its amount 0.1 below the first text line of that
            // sub-row.
            T = T + (float)0.3;
            drCol.AddTextObjekt(F, Brushes.Black, "b) zur privaten", mdblPosLinks + (float)3.9, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Krankenversicherung", mdblPosLinks + (float)3.9, T + (float)0.3, "L");
            if (mcurAgZuschussPKv != 0)
            {
                Fart = new Font("Arial", 10);
                F = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(F, Brushes.Black, mcurAgZuschussPKv.ToString("0.00"), mdblPosBetrag, T + (float)0.1, "R");
                Fart = new Font("Arial", 7);
                F = new Font(Fart, FontStyle.Regular);
            }
            T = T + (float)0.6;
            drCol.AddTextObjekt(F, Brushes.Black, "c) zur gesetzlichen", mdblPosLinks + (float)3.9, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Pflegeversicherung", mdblPosLinks + (float)3.9, T + (float)0.3, "L");
            if (mcurAgZuschussPv != 0)
            {
                Fart = new Font("Arial", 10);
                F = new Font(Fart, FontStyle.Regular);
                drCol.AddTextObjekt(F, Brushes.Black, mcurAgZuschussPv.ToString("0.00"), mdblPosBetrag, T + (float)0.1, "R");
                Fart = new Font("Arial", 7);
                F = new Font(Fart, FontStyle.Regular);
            }
            // After c), T sits 0.3 past that sub-row's first line, and the next DruckenEinzelzeile
            // adds its own 0.4 before drawing the separator.
            T = T + (float)0.3;

            DruckenEinzelzeile(ref T, "25.", "Arbeitnehmerbeiträge zur gesetzlichen",
                "Krankenversicherung", "", mcurKvAn);
            DruckenEinzelzeile(ref T, "26.", "Arbeitnehmerbeiträge zur sozialen", "Pflegeversicherung", "", mcurPvAn);
            DruckenEinzelzeile(ref T, "27.", "Arbeitnehmerbeiträge zur ", "Arbeitslosenversicherung", "", mcurAvAn);
            // Field 28 wording depends on the year: before 2013 one text, in 2013 another, from
            // 2014 to 2025 a third, and after 2025 it is "unbesetzt" with no amount.
            if (mintJahr > 2012)
            {
                if (mintJahr == 2013)
                {
                    DruckenEinzelzeile(ref T, "28.", "Beiträge zur privaten Kranken- und Pflege", "-Pflichtversicherung (ggf.Mindestvorsorgepauschale)", "", mcurPkvKvPv);
                }
                else if (mintJahr <= 2025)
                {
                    DruckenEinzelzeile(ref T, "28.", "Beiträge zur privaten Kranken- und Pflege", "-Pflichtversicherung oder Mindestvorsorgepauschale", "", mcurPkvKvPv);
                }
                else
                {
                    DruckenEinzelzeile(ref T, "28.", "unbesetzt", "", "", 0);
                }
            }
            else
            {
                DruckenEinzelzeile(ref T, "28.", "Beiträge zur privaten Kranken-", "versicherung und Pflege-Pflichtversicherung", "", mcurPkvKvPv);
            }
            DruckenEinzelzeile(ref T, "29.", "Bemessungsgrundlage für den", "Versorgungsfreibetrag zu 8.", "", mcurBemgrLageVB);

            T = T + (float)0.35;
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);

            // Field 30 follows the same offsets as DruckenEinzelzeile (+0.1 before the labels,
            // −0.05 for the value, +0.28 for the second line), but its value is text, not an
            // amount.
            T = T + (float)0.1;
            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);
            drCol.AddTextObjekt(F, Brushes.Black, "30.", mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, "Maßgebendes Kalenderjahr des", mdblPosLinks + (float)0.5, T, "L");
            Fart = new Font("Arial", 10);
            F = new Font(Fart, FontStyle.Regular);
            T = T - (float)0.05;
            // Characters 4 through 7 of mstrVbErsterBezug are shown as the year value. An empty
            // string prints nothing.
            if (mstrVbErsterBezug != "")
            {
                drCol.AddTextObjekt(F, Brushes.Black, ClsFunktionen.Mid(mstrVbErsterBezug, 4, 4), mdblPosBetrag, T, "R");
            }
            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);
            T = T + (float)0.28;
            drCol.AddTextObjekt(F, Brushes.Black, "Versorgungsbeginns zu 8. und/oder 9.", mdblPosLinks + (float)0.5, T, "L");

            // Fields 31, 33 and 34 are always printed with amount 0, so they show only their
            // labels.
            DruckenEinzelzeile(ref T, "31.", "zu 8. bei unterjähriger Zahlung: Erster und letzter,",
                "Monat für den Versorgungsbezüge gezahlt werden", "", 0);
            DruckenEinzelzeile(ref T, "32.", "Sterbegeld, Kapitalauszahlungen/Abfindungen und,",
                "Nachzahlungen von Versorgungsbezügen - in 3.",
                 "und 8. enthalten", mcurVSterbe);
            // From 2024 on, field 33 reads "unbesetzt".
            if (mintJahr > 2023)
            {
                DruckenEinzelzeile(ref T, "33.", "unbesetzt", "", "", 0);
            }
            else
            {
                DruckenEinzelzeile(ref T, "33.", "Ausgezahltes Kindergeld", "", "", 0);
            }

            DruckenEinzelzeile(ref T, "34.", "Freibetrag DBA Türkei", "", "", 0);
            // Both amounts positive puts the chamber amount in 35 and the other in 36. If only one
            // is positive, it takes number 35 with its own wording. If neither is positive, no row
            // is added.
            if (mcurArbAngKammer > 0 && mcurAnWiBau > 0)
            {
                DruckenEinzelzeile(ref T, "35.", "Beiträge zur Arbeitskammer/Arbeitnehmerkammer", " ", "", mcurArbAngKammer);
                DruckenEinzelzeile(ref T, "36.", "Arbeitnehmeranteil zur Winterbeschäftigungsumlage", " ", "", mcurAnWiBau);
            }
            else
            {
                if (mcurArbAngKammer > 0)
                {
                    DruckenEinzelzeile(ref T, "35.", "Beiträge zur Arbeitskammer/Arbeitnehmerkammer", " ", "", mcurArbAngKammer);
                }
                else
                {
                    if (mcurAnWiBau > 0)
                    {
                        DruckenEinzelzeile(ref T, "35.", "Arbeitnehmeranteil zur Winterbeschäftigungsumlage", " ", "", mcurAnWiBau);
                    }
                }
            }
            // The outer frame and the vertical line at 2.8 from the right (the amount column) span
            // from the box top to the final T. Because of that they must be drawn after every
            // field has advanced T.
            T = T + (float)0.3;
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, dblUntererRandGesetzt, mdblPosRechts, dblUntererRandGesetzt);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, dblUntererRandGesetzt, mdblPosLinks - 0.2f, T);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosRechts, dblUntererRandGesetzt, mdblPosRechts, T);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosRechts - (float)2.8, dblUntererRandGesetzt, mdblPosRechts - (float)2.8, T);

            // einmal kleine Zeile

            drCol.AddRectangleObjektB(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T,
                mdblPosRechts, T + (float)0.8);

            // The tax office row sits in a 0.8-high rectangle below the frame: a 6-point caption,
            // then the name on the left and the number in the amount column.
            Fart = new Font("Arial", 6);
            F = new Font(Fart, FontStyle.Regular);
            T = T + (float)0.05;
            drCol.AddTextObjekt(F, Brushes.Black, "Finanzamt, an das die Lohnsteuer abgeführt wurde (Name und dessen vierstellige Nr.)",
                mdblPosLinks, T, "L");
            T = T + (float)0.35;
            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, mstrFiAmt, mdblPosLinks + (float)0.5, T, "L");

            F = new Font(Fart, FontStyle.Bold);

            Fart = new Font("Arial", 9);
            F = new Font(Fart, FontStyle.Regular);
            // The number is passed through Val and Str_mit_nullen with width 4 before printing.
            drCol.AddTextObjekt(F, Brushes.Black, ClsFunktionen.Str_mit_nullen(ClsFunktionen.Val(mstrFiAmtNr), 4),
                mdblPosBetrag, T, "R");
            F = new Font(Fart, FontStyle.Regular);

            Fart = new Font("Arial", 8);
            F = new Font(Fart, FontStyle.Regular);
            // The second sheet repeats the title in single-line form, the intro sentence and the
            // address, then prints the deferred values from T 9.0. It ends with the employer
            // block, which here also shows the tax number when one is set.
            if (blnDruckeFS2)
            {
                drCol.PageCollectionAddAndNewArrayList();

                Fart = new Font("Arial", 12);
                F = new Font(Fart, FontStyle.Regular);
                // The second sheet's title starts at 1.0 and not at 0.5. "2. Seite" follows one
                // full unit below the intro sentence.
                T = 1;
                if (mblnAusELSTER)
                {
                    F = new Font(Fart, FontStyle.Bold);
                    drCol.AddTextObjekt(F, Brushes.Black, "Ausdruck der elektronischen Lohnsteuerbescheinigung für " + mintJahr.ToString("0"), dblLinksSpalte1, T, "L");
                    F = new Font(Fart, FontStyle.Regular);
                }
                else
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "Lohnsteuerbescheinigung für das Kalenderjahr " + mintJahr.ToString("0"), dblLinksSpalte1, T, "L");
                }
                T = T + (float)0.5;
                Fart = new Font("Arial", 8);
                F = new Font(Fart, FontStyle.Regular);
                if (mblnAusELSTER)
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "Nachstehende Daten wurden maschinell an die Finanzverwaltung übertragen", dblLinksSpalte1, T, "L");
                }
                else
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "Nachstehende Daten müssen noch maschinell an die Finanzverwaltung übertragen werden", dblLinksSpalte1, T, "L");
                }
                T++;
                drCol.AddTextObjekt(F, Brushes.Black, "2. Seite", dblLinksSpalte1, T, "L");


                // The address is placed at the same fixed 5.5 as on the first sheet.
                T = (float)5.5;
                F = new Font(Fart, FontStyle.Italic);
                // Anschrift des Arbeitnehers




                Fart = new Font("Arial", 8);
                F = new Font(Fart, FontStyle.Regular);

                drCol.AddTextObjekt(F, Brushes.Black, mstrAnrede, dblLinksSpalte1, T, "L");
                T = T + (float)0.4;
                drCol.AddTextObjekt(F, Brushes.Black, mstrName, dblLinksSpalte1, T, "L");
                T = T + (float)0.4;
                drCol.AddTextObjekt(F, Brushes.Black, mstrStrasse, dblLinksSpalte1, T, "L");
                T = T + (float)0.8;
                drCol.AddTextObjekt(F, Brushes.Black, mstrOrt, dblLinksSpalte1, T, "L");

                F = new Font(Fart, FontStyle.Regular);
                T = (float)9.0;
                SchreibeWertName(ref T);

                // A fixed 3.0 gap separates the additional values from the employer block,
                // whatever height SchreibeWertName used.
                T = T + 3;
                F = new Font(Fart, FontStyle.Bold);
                drCol.AddTextObjekt(F, Brushes.Black, "Arbeitgeber:", dblLinksSpalte1, T, "L");
                // An empty tax number leaves the right-hand side of the "Arbeitgeber:" row blank.
                if (mstrAgStNr != "")
                {
                    drCol.AddTextObjekt(F, Brushes.Black, "Steuer-Nr:" + mstrAgStNr, dblLinksSpalte2, T, "R");
                }
                F = new Font(Fart, FontStyle.Regular);

                T = T + (float)0.4;
                drCol.AddTextObjekt(F, Brushes.Black, mstrAgName, dblLinksSpalte1, T, "L");
                T = T + (float)0.4;
                drCol.AddTextObjekt(F, Brushes.Black, mstrAgStrasse, dblLinksSpalte1, T, "L");
                T = T + (float)0.4;
                drCol.AddTextObjekt(F, Brushes.Black, mstrAgOrt + ",den " + ClsFunktionen.Date(), dblLinksSpalte1, T, "L");
            }
        }

        /// <summary>
        /// Draws one numbered row of the form box: a separator line, the number and up to four
        /// label lines at 7 points, and the amount at 10 points when it is non-zero. It advances
        /// the caller's T and leaves F and Fart at 7-point regular.
        /// </summary>
        private void DruckenEinzelzeile(ref float T, string strZeile, string strText1, string strtext2, string strText3, decimal curBetrag, string strText4 = "")
        {
            float dblBreite = 0;
            float dblSpalte = 0;
            float dblVerschiebung = 0;
            // Years before 2006 use slightly wider spacing (0.1 and 0.3 instead of 0.08 and 0.28).
            // The separator gap of 0.4 is the same in both cases.
            if (mintJahr < 2006)
            {
                dblBreite = (float)0.4;
                dblSpalte = (float)0.1;
                dblVerschiebung = (float)0.3;
            }
            else
            {
                dblBreite = (float)0.4;
                dblSpalte = (float)0.08;
                dblVerschiebung = (float)0.28;
            }

            // Anfangstrennung ziehen
            T = T + dblBreite;
            // The separator is drawn first, at the new T, so each row closes off the row above it.
            // The last row of a section is closed by the caller's own line.
            drCol.AddLineObjekt(Brushes.Black, 0.2F, mdblPosLinks - 0.2f, T, mdblPosRechts, T);

            // einmal kleine Zeile
            T = T + dblSpalte;

            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);

            drCol.AddTextObjekt(F, Brushes.Black, strZeile, mdblPosLinks, T, "L");
            drCol.AddTextObjekt(F, Brushes.Black, strText1, mdblPosLinks + (float)0.5, T, "L");

            Fart = new Font("Arial", 10);
            F = new Font(Fart, FontStyle.Regular);
            // The amount is set 0.05 higher than the label, and T keeps that offset. A one-line
            // row from T 10.0 ends at 10.43 (10.0 + 0.4 + 0.08 − 0.05).
            T = T - (float)0.05;
            if (curBetrag != 0)
            {
                drCol.AddTextObjekt(F, Brushes.Black, curBetrag.ToString("0.00"), mdblPosBetrag, T, "R");
            }

            Fart = new Font("Arial", 7);
            F = new Font(Fart, FontStyle.Regular);
            // Each non-empty extra line adds 0.28. Empty strings add no height, so a row's height
            // follows from how many texts were passed.
            if (strtext2 != "")
            {
                T = T + dblVerschiebung;
                drCol.AddTextObjekt(F, Brushes.Black, strtext2, mdblPosLinks + (float)0.5, T, "L");
            }
            if (strText3 != "")
            {
                T = T + dblVerschiebung;
                drCol.AddTextObjekt(F, Brushes.Black, strText3, mdblPosLinks + (float)0.5, T, "L");
            }
            if (strText4 != "")
            {
                T = T + dblVerschiebung;
                drCol.AddTextObjekt(F, Brushes.Black, strText4, mdblPosLinks + (float)0.5, T, "L");
            }


            // Rows with a second line give back 0.1. A two-line row from T 10.0 ends at 10.61
            // (10.43 + 0.28 − 0.1), and a three-line row at 10.89.
            if (strtext2 != "")
            {
                T = T - (float)0.1;
            }
        }

        /// <summary>
        /// Draws a frame from 0.4 above T down to T plus 0.4 per history entry, prints one "value"
        /// / "from - to" row per entry, and leaves T at the frame's bottom. It uses whatever F the
        /// caller has set.
        /// </summary>
        private void DruckenHistorie(ref float T, float dblPosText, float dblPosTextWert, string strValue)
        {
            float dblBereichBedarf = 0;
            int intAnzHistorie = 0;
            string[] valsplit;
            string strDatAb = "";
            string strDatBis = "";
            string strWert = "";
            string strDatNeuAb = "";
            string strAenderung = "";
            string strMerkmale = "";

            strDatAb = "";
            strDatBis = "";
            strWert = "";
            strMerkmale = "";

            // Split always returns at least one element. An empty string therefore gives one empty
            // entry and a one-row frame.
            valsplit = strValue.Split(';');
            intAnzHistorie = valsplit.Length;

            // With three entries the frame spans from T − 0.4 to T + 1.2, and after the loop T has
            // advanced by exactly 1.2.
            dblBereichBedarf = intAnzHistorie * (float)0.4;


            // waagerechte Linie oben ohne Historie
            drCol.AddLineObjekt(Brushes.Black, 0.2F, dblPosText - 0.1f, T - (float)0.4,
                 dblPosTextWert + (float)0.1, T - (float)0.4);
            // Senkrechte Linke
            drCol.AddLineObjekt(Brushes.Black, 0.2F, dblPosText - 0.1f, T - (float)0.4,
                dblPosText - 0.1f, T + dblBereichBedarf);
            // Senkrechte Rechte
            drCol.AddLineObjekt(Brushes.Black, 0.2F, dblPosTextWert + (float)0.1, T - (float)0.4,
                 dblPosTextWert + (float)0.1, T + dblBereichBedarf);
            // waagerechte Linie unten
            drCol.AddLineObjekt(Brushes.Black, 0.2F, dblPosText - 0.1f, T + dblBereichBedarf,
                 dblPosTextWert + (float)0.1, T + dblBereichBedarf);


            if (intAnzHistorie == 0)
            {
                // keine Historie - nur Einzeil Drucken
                clsElstamFunc.ModExtrDatenAusHistorie(valsplit[0], ref strDatAb,
                    ref strWert, ref strMerkmale);

                strDatAb = ClsFunktionen.Left(strDatAb, 2, true) + "." + ClsFunktionen.Mid(strDatAb, 3, 2);
                strDatBis = ClsFunktionen.Mid(mstrEndeDatum, 9, 2) + "." + ClsFunktionen.Mid(mstrEndeDatum, 6, 2);

                if (strMerkmale != "")
                {
                    drCol.AddTextObjekt(F, Brushes.Black, strWert + " [" + strMerkmale + "]", dblPosText + (float)1,
                        T, "L");
                }
                else
                {
                    drCol.AddTextObjekt(F, Brushes.Black, strWert, dblPosText + (float)1,
                        T, "L");
                }

                drCol.AddTextObjekt(F, Brushes.Black, strDatAb + " - " + strDatBis,
                    dblPosTextWert, T, "R");

                T = T + (float)0.4;
                return;
            }

            // Wenn Historiezeilen Druckbar

            for (int a = 0; a < intAnzHistorie; a++)
            {

                // Splittung in die Einzel Historienzeilen
                strDatAb = "";
                strDatBis = "";
                strWert = "";


                // Each entry yields a start, a value and features. The features are overwritten on
                // every call but are not printed in this loop.
                clsElstamFunc.ModExtrDatenAusHistorie(valsplit[a], ref strDatAb, ref strWert, ref strMerkmale);

                // The start is printed as its first two characters, a dot, then characters 3 and
                // 4, so "0103" becomes "01.03".
                strDatAb = ClsFunktionen.Left(strDatAb, 2, true) + "." + ClsFunktionen.Mid(strDatAb, 3, 2);

                // The end of every entry except the last is derived from the next entry's start.
                // That start's characters 3–4 and 1–2 are placed after the year with slashes, so
                // "0103" in 2020 builds "2020/03/01". That string goes to ModNextDatum with −1,
                // and characters 9–10 and 6–7 of the result are printed.
                if (a < intAnzHistorie - 1)
                {
                    clsElstamFunc.ModExtrDatenAusHistorie(valsplit[a + 1], ref strDatNeuAb, ref strAenderung,
                        ref strMerkmale);
                    strDatBis = mintJahr.ToString("0") + "/" + ClsFunktionen.Mid(strDatNeuAb, 3, 2) + "/" +
                        ClsFunktionen.Mid(strDatNeuAb, 1, 2);
                    strDatBis = ClsFunktionen.ModNextDatum(strDatBis, -1);
                    strDatNeuAb = ClsFunktionen.Mid(strDatBis, 9, 2) + "." + ClsFunktionen.Mid(strDatBis, 6, 2);
                }
                else
                {
                    // The last entry, or the only one, runs to mstrEndeDatum, read at the same
                    // character positions as the string built above.
                    strDatBis = mstrEndeDatum;
                    strDatNeuAb = ClsFunktionen.Mid(strDatBis, 9, 2) + "." + ClsFunktionen.Mid(strDatBis, 6, 2);
                }

                // Rows are 0.4 apart, which matches the frame height computed before the loop.
                drCol.AddTextObjekt(F, Brushes.Black, strWert, dblPosText + (float)1,
                    T, "L");
                drCol.AddTextObjekt(F, Brushes.Black, strDatAb + " - " + strDatNeuAb,
                    dblPosTextWert, T, "R");

                T = T + (float)0.4;
            }
        }
        /// <summary>
        /// Returns the height SchreibeWertName would use, from the same increments: 0.8 for the
        /// heading, 0.4 per value, and 0.4 plus 0.4 per 45-character step of each text segment. Two
        /// values and one 100-character segment give 0.8 + 0.8 + 0.4 + 1.2 = 3.2.
        /// </summary>
        private float ErgTextPlatzBedarf()
        {
            string[] strSplit;
            string[] strSplitName;
            string strValue = "";
            int intI = 0;
            float dblReturnValue = 0;
            dblReturnValue = dblReturnValue + (float)0.8;
            if (mstrFreierWert != "")
            {
                // Only the number of value segments matters here. The composed string is built but
                // not measured.
                strSplit = mstrFreierWert.Split('#');
                strSplitName = mstrFreierWertName.Split('#');
                for (int a = 0; a < strSplit.Length; a++)
                {
                    strValue = strSplitName[a] + " " + strSplit[a];

                    dblReturnValue = dblReturnValue + (float)0.4;
                }
            }
            if (mstrFreierText != "")
            {
                dblReturnValue = dblReturnValue + (float)0.4;
                strSplit = mstrFreierText.Split('#');
                for (int a = 0; a < strSplit.Length; a++)
                {
                    // A segment that is blank after Trim adds nothing. Otherwise the steps are
                    // counted over the untrimmed length, in 45-character strides starting at
                    // position 1.
                    strValue = strSplit[a].Trim();
                    if (strValue != "")
                    {
                        intI = 1;
                        // For a 90-character segment, intI goes 1 and then 46 before passing the
                        // length at 91, so it adds 0.8.
                        while (intI <= strSplit[a].Length)
                        {
                            strValue = ClsFunktionen.Mid(strSplit[a], intI, 45);
                            dblReturnValue = dblReturnValue + (float)0.4;
                            intI = intI + 45;
                        }
                    }
                }
            }
            return dblReturnValue;
        }
    }

}
