/*
 * Builds a 13-digit order number from a tax number whose office, district and case parts are
 * separated by spaces or slashes, using a state code 1–16, and validates it. OrdnungsNummerOk is
 * the public entry: it stores the result of BildeOrdNungsNr in the static ONR, checks that every
 * character is a digit and that the length is 13, and for state 7 returns a second layout.
 * BildeOrdnungsAngaben splits and pads the same three parts into separate ref strings instead. A
 * further group of private routines works only on static fields: TABONRFill loads a weight table,
 * L1, L2 and L21 copy a row of it into ZZ, and B01, B011, S1, S2 and S3 sum weighted values from
 * aONR and compare a computed check digit, reporting through Fehler. All state is static, so every
 * call reads and writes the same fields.
 */
using System;
using static OwnFunctions.ClsFunktionen;

namespace OwnFunctions
{

    public static class CsElsterOrdnungsNr
    {


        /// <summary>
        /// Error code shared by the checksum routines: 0 means none, L1 and L2 set 1 when they
        /// reach a TABONR row with 0 in column 1, S21 and S3 set 2, and S2 sets 3 when the computed
        /// digit differs from aONR[13]. B01, S2 and B011 (before S3) test it for 0.
        /// </summary>
        private static int Fehler = 0;
        /// <summary>
        /// Order number from BildeOrdNungsNr, set by OrdnungsNummerOk; ONRFolgendInAuflistung and
        /// L21 read substrings of it by 1-based position.
        /// </summary>
        private static string ONR = "";
        /// <summary>
        /// Indices 0–13: S1 combines aONR[Index] with the weight ZZ[Index], S2 compares aONR[13]
        /// with the computed digit ZPZ, and S3 tests entries 5 to 8.
        /// </summary>
        private static readonly int[] aONR = new int[14];
        /// <summary>
        /// TABONRFill fills rows 1–16 and columns 1–14. Column 1 is the key that L1 and L2 compare
        /// with ZL1, and ZZ_Einlesen copies columns 1–14 of one row into ZZ.
        /// </summary>
        private static readonly int[,] TABONR = new int[17, 15];

        // Parameter
        private static int Index = 0;
        /// <summary>
        /// TABONR row under inspection. When L1 breaks on a match it leaves ZINDEX on that row, and
        /// L2 continues scanning from there without resetting it.
        /// </summary>
        private static int ZINDEX = 0;
        private static int ZL1 = 0;
        private static int ZL2 = 0;
        private static int ZL3 = 0;
        private static int ZL4 = 0;
        /// <summary>
        /// Row copied from TABONR, indices 1–14. S1 uses ZZ[Index] as the weight of position Index,
        /// ZZ[13] selects the summing and check-digit method in S1 and S2, and ZZ[14] selects the
        /// modulus-11 variant in S21.
        /// </summary>
        private static readonly int[] ZZ = new int[15];

        /// <summary>
        /// SUM1 is the value S1 computes for one position; SUM11 and SUM12 are its tens and ones
        /// digits from Sum1_Untersummen.
        /// </summary>
        private static decimal SUM1 = 0;
        private static decimal SUM11 = 0;
        private static decimal SUM12 = 0;
        
        /// <summary>
        /// SUM2 is the per-position value in the ZZ[13] == 2 branch of S1; SUM21 to SUM24 are its
        /// four decimal digits from Sum2_Untersummen.
        /// </summary>
        private static decimal SUM2 = 0;
        private static decimal SUM21 = 0;
        private static decimal SUM22 = 0;
        private static decimal SUM23 = 0;
        private static decimal SUM24 = 0;
        /// <summary>
        /// Running total over all positions, read by S2. ZEHNER, QUOTIENT and REST are intermediate
        /// values of S2 and S21, and ZPZ is the resulting check digit.
        /// </summary>
        private static decimal SUM = 0;
        private static decimal ZEHNER = 0;
        private static decimal QUOTIENT = 0;
        private static decimal REST = 0;
        private static int ZPZ = 0;

        /// <summary>
        /// Returns true when the number built from strOrdNr for state intLand has exactly 13
        /// characters, all digits. strONR receives the built number before any check, so the caller
        /// also sees it on failure, and fehler is written only on failure. Example: state 1 with
        /// "12/345/67890" gives "2812034567890", which passes. A state code outside 1–16 makes
        /// BildeOrdNungsNr return "", which passes the digit loop and fails the length check.
        /// </summary>
        public static bool OrdnungsNummerOk(string strOrdNr, int intLand, ref string strONR, ref string fehler)
        {
            int j;
            // Vorbedingungen
            ONR = "";
            // strOrdNr = Steuernummer aus Landesdateien
            // Code Nummer des Bundeslandes (Firmadress-Tabelle)

            // Vorbedingungen
            if (intLand == 0)
            {
                // Bundeslandzuordnung fehlt
                fehler = "Fehlende Bundeslandzuordnung in allgemeine Firmenadressdaten";
                // A state code of 0 stops here, before anything is built. ONR has just been
                // cleared to "" and strONR is left untouched.
                return false;
            }

            // Bilden der Ordnungsnummer
            // 4 Bloecke Finanzamt - Bezirk - Untersuchung - Nummer
            // <bundesland> <fa> 0 <bezirk> <untersuchung><nummer>
            ONR = BildeOrdNungsNr(strOrdNr, intLand);
            // --- wenn Nieders. StNr = 25/253/456/45671 ----
            strONR = ONR;
            // Walks every character by 1-based position; an InStr result of 0 is taken to mean the
            // character is not a decimal digit. The part loops stop only at a space or a slash, so
            // a letter or hyphen inside a part, as in "12a/345/67890", reaches ONR and fails here.
            for (j = 1; j <= ONR.Length; j++)
            {
                // Alle Stellen pruefen
                if (ClsFunktionen.InStr("0123456789", ClsFunktionen.Mid(ONR, j, 1)) == 0)
                {
                    fehler = "Unzulässiges Kennzeichen in Ordnungsnummer: " + ONR;
                    return false;
                }
            }
            // The digit check runs first, so a string that is both too short and holds a letter
            // reports the letter. Padding only widens short parts, so a three-character office in
            // a state that pads to two gives 14 characters, and a one-character case part gives
            // fewer than 13; both fail here.
            if (ONR.Length != 13)
            {
                fehler = "Falsche Länge bei Ordnungsnummer: " + ONR;
                return false;
            }
            // Ausgabe für Elster: zusätzlicher Block 4-stellig für die Dienststelle
            if (intLand == 7) strONR = BildeOrdNungsNr(strOrdNr, intLand, false);
            return true;
        }

        /// <summary>
        /// Handles position Index only when ZZ[1] is 3, 4 or 5, or when it is 9 and
        /// ONRFolgendInAuflistung is true, and then continues with B011. Nothing happens once
        /// Fehler is set.
        /// </summary>
        private static void B01()
        {
            if (Fehler == 0)
            {
                if (ZZ[1] == 3 || ZZ[1] == 4 || ZZ[1] == 5)
                {
                    S1();
                }

                else if (ZZ[1] == 9)
                {
                    if (ONRFolgendInAuflistung())
                    {
                        S1();
                    }
                }

                B011();
            }
        }

        /// <summary>
        /// Advances Index by one and sums each position up to 12 through S1, so each call covers
        /// positions Index+1 to 12. Position 13 is left for the comparison in S2, and S3 runs only
        /// when S2 left Fehler at 0.
        /// </summary>
        private static void B011()
        {
            Index += 1;
            while (Index < 13)
            {
                S1();
                Index += 1;
            }

            S2();
            if (Fehler == 0) S3();
        }

        /// <summary>
        /// Scans TABONR rows 1–16 for the first row whose column 1 equals ZL1; reaching a row with
        /// 0 in column 1 first sets Fehler to 1. For ZL1 of 3, 4 or 5 the matched row is loaded
        /// into ZZ. For 9 the row after it is loaded when ONRFolgendInAuflistung is true. Any other
        /// match breaks with ZINDEX on that row for L2. Example: ZL1 4 matches row 10, the first
        /// row keyed 4. TABONRFill must have run first; otherwise row 1 has key 0 and Fehler
        /// becomes 1 at once.
        /// </summary>
        private static void L1()
        {
            for (ZINDEX = 1; ZINDEX <= 16; ZINDEX++)
            {
                if (TABONR[ZINDEX, 1] == 0)
                {
                    Fehler = 1;
                    return;
                }
                if (ZL1 == TABONR[ZINDEX, 1])
                {
                    if (ZL1 == 3 || ZL1 == 4 || ZL1 == 5)
                    {
                        ZZ_Einlesen(ZINDEX);
                        return;
                    }
                    if (ZL1 == 9)
                    {
                        if (ONRFolgendInAuflistung())
                        {
                            ZZ_Einlesen(ZINDEX + 1);
                            return;
                        }
                        ZZ_Einlesen(ZINDEX);
                        return;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Acts only for ZL1 other than 3, 4, 5 and 9, scanning on from the ZINDEX where L1
        /// stopped. A row matches when its column 1 equals both ZL1 and ZL2. When both are 1, ZL3
        /// and ZL4 choose between the matched row and the next one: ZL3 3 with ZL4 0 keeps the row,
        /// any other ZL3 3 and ZL3 1 with ZL4 8 take the next, and everything else goes to L21.
        /// Example: L1 leaves ZINDEX at 4 (key 1), and ZL3 1 with ZL4 8 loads row 5.
        /// </summary>
        private static void L2()
        {
            if (!(ZL1 == 3 || ZL1 == 4 || ZL1 == 5))
            {
                if (ZL1 == 9) return;

                for (; ZINDEX <= 16; ZINDEX++)
                {
                    if (TABONR[ZINDEX, 1] == 0)
                    {
                        Fehler = 1;
                        break;
                    }
                    else if (ZL1 == TABONR[ZINDEX, 1] && ZL2 == TABONR[ZINDEX, 1])
                    {
                        if (ZL1 == 1 && ZL2 == 1)
                        {
                            if (ZL3 == 3)
                            {
                                if (ZL3 == 3 && ZL4 == 0)
                                {
                                    ZZ_Einlesen(ZINDEX);
                                    return;
                                }
                                ZZ_Einlesen(ZINDEX + 1);
                                return;
                            }
                            else if (ZL3 == 1 && ZL4 == 8)
                            {
                                ZZ_Einlesen(ZINDEX + 1);
                                return;
                            }
                            L21();
                            break;
                        }
                        ZZ_Einlesen(ZINDEX);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the row after ZINDEX only when the two characters at ONR positions 3–4 are below
        /// 27 and the three at positions 6–8 lie strictly between 200 and 694; every other case
        /// loads ZINDEX. Example: for ONR "2812034567890" these are "12" and "345", so row ZINDEX +
        /// 1 is loaded.
        /// </summary>
        private static void L21()
        {
            if (Val(Mid(ONR, 3, 2)) < 27)
            {
                if (Val(Mid(ONR, 6, 3)) > 200)
                {
                    if (Val(Mid(ONR, 6, 3)) < 694)
                    {
                        ZZ_Einlesen(ZINDEX + 1);
                        return;
                    }
                    ZZ_Einlesen(ZINDEX);
                    return;
                }
                ZZ_Einlesen(ZINDEX);
                return;
            }
            ZZ_Einlesen(ZINDEX);
        }

        /// <summary>
        /// Adds the contribution of position Index to SUM, skipping positions whose weight
        /// ZZ[Index] is 0. When ZZ[13] is 2, SUM1 is value plus weight reduced modulo 10 by the
        /// floor step (7 + 5 = 12 gives 2), and SUM2 is folded into a single digit. Otherwise SUM1
        /// is value times weight; when ZZ[13] is 1 it is split into tens and ones by
        /// Sum1_Untersummen, and in all other cases it is added to SUM directly.
        /// </summary>
        private static void S1()
        {
            if (ZZ[Index] != 0)
            {
                if (ZZ[13] == 2)
                {
                    SUM1 = aONR[Index] + ZZ[Index];
                    SUM1 -= Math.Floor(SUM1 / 10) * 10;
                    SUM2 = SUM1 * (2 ^ ZZ[Index]);
                    // Folding repeats because a single digit sum can still have two digits, e.g.
                    // 99 gives 9 + 9 = 18, which gives 1 + 8 = 9.
                    while (SUM2 > 9)
                    {
                        Sum2_Untersummen();
                        SUM2 = SUM21 + SUM22 + SUM23 + SUM24;
                    }
                    SUM += SUM2;
                }
                else
                {
                    SUM1 = aONR[Index] * ZZ[Index];
                    if (ZZ[13] == 1)
                    {
                        Sum1_Untersummen();
                        SUM = SUM11 + SUM12;
                    }
                    else SUM += SUM1;
                }
            }
        }

        /// <summary>
        /// Computes the check digit ZPZ from SUM and sets Fehler to 3 when it differs from
        /// aONR[13]. When reached from B011, Index is 13, so the guard tests ZZ[13]. When ZZ[13] is
        /// 3, S21 finishes a modulus-11 remainder. Otherwise ZPZ is the distance to the next
        /// multiple of 10: SUM 47 gives ZEHNER 50 and ZPZ 3, and SUM 40 gives 50 − 40 = 10, which
        /// becomes 0.
        /// </summary>
        private static void S2()
        {
            if (ZZ[Index] != 0)
            {
                if (ZZ[13] == 3)
                {
                    // Integer division of SUM's text parsed as int, e.g. SUM 47 gives QUOTIENT 4
                    // and REST 47 − 44 = 3.
                    QUOTIENT = int.Parse(SUM.ToString()) / 11;
                    REST = SUM - QUOTIENT * 11;
                    S21();
                }
                else
                {
                    ZEHNER = SUM + 10;
                    ZEHNER = Math.Floor(ZEHNER / 10) * 10;
                    ZPZ = int.Parse((ZEHNER - SUM).ToString());
                    if (ZPZ == 10)
                    {
                        ZPZ = 0;
                    }
                }

                // The Fehler == 0 test keeps an error 2 from S21 instead of overwriting it with 3.
                if (Fehler == 0 && aONR[13] != ZPZ)
                {
                    Fehler = 3;
                }
            }
        }

        /// <summary>
        /// Turns REST into ZPZ. When ZZ[14] is 2 the remainder itself is the digit, and a remainder
        /// of 10 sets Fehler to 2. Otherwise ZPZ is 11 − REST (REST 3 gives 8). When ZZ[14] is 1, a
        /// remainder of 0 gives 0 instead of 11, and a remainder of 1, which would give 10, sets
        /// Fehler to 2.
        /// </summary>
        private static void S21()
        {
            if (ZZ[14] == 2)
            {
                if (REST == 10)
                {
                    Fehler = 2;
                    return;
                }

                ZPZ = int.Parse(REST.ToString());
            }
            else
            {
                ZPZ = 11 - int.Parse(REST.ToString());
                if (ZZ[14] == 1)
                {
                    if (REST == 0)
                    {
                        ZPZ = int.Parse(REST.ToString());
                    }
                    else if (REST == 1)
                    {
                        Fehler = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Sets Fehler to 2 when ZL1 is 5 and aONR entries 5 to 8 are all 0. B011 calls it only
        /// when S2 left Fehler at 0.
        /// </summary>
        private static void S3()
        {
            if (aONR[8] == 0 && aONR[7] == 0 && aONR[6] == 0 && ZL1 == 5 && aONR[5] == 0)
            {
                Fehler = 2;
            }
        }

        /// <summary>
        /// Sets the checksum fields back to their starting values, so a new check does not inherit
        /// sums, indices or an error code from an earlier one. TABONR and ONR are not touched.
        /// </summary>
        private static void FelderLoeschen()
        {
            int j;

            // alle Felder initialisieren
            // Vorbedingungen
            Fehler = 0;
            Index = 0;
            ZINDEX = 0;
            ZL1 = 0;
            ZL2 = 0;
            ZL3 = 0;
            ZL4 = 0;
            SUM1 = 0;
            SUM11 = 0;
            SUM12 = 0;
            SUM2 = 0;
            SUM2 = 1;
            SUM22 = 0;
            SUM23 = 0;
            SUM24 = 0;
            SUM = 0;
            ZEHNER = 0;
            QUOTIENT = 0;
            REST = 0;
            ZPZ = 0;
            // Covers every element: ZZ has 15 entries (0–14) and aONR has 14 (0–13).
            for (j = 0; j <= 14; j++)
            {
                ZZ[j] = 0;
            }
            for (j = 0; j <= 13; j++)
            {
                aONR[j] = 0;
            }
        }
        /// <summary>
        /// Maps state codes 1–16 to the prefix placed in front of the order number; any other code
        /// gives "". BildeOrdNungsNr keeps only the first character for states 9 and 12–16 and does
        /// not call this method for state 7.
        /// </summary>
        private static string LandesKzErgaenzung(int intLand)
        {
            // Ergänzung der Landkennziffer
            // int Land: Kennziffer

            switch (intLand)

            {
                case 1:
                    return "28"; // Baden-Wuertenberg

                case 2:
                    return "9";  // Bayern

                case 3:
                    return "24"; // Brandenburg

                case 4:
                    return "22"; // Bremen

                case 5:
                    return "26"; // Hamburg

                case 6:
                    return "23"; // Hessen

                case 7:
                    return "5";  // Niedersachsen

                case 8:
                    return "27"; // Mecklenburg-Vorpommern

                case 9:
                    return "10"; // Nordrhein-Westfalen

                case 10:
                    return "21"; // Rheinland-Pfalz

                case 11:
                    return "11"; // Saarland

                case 12:
                    return "30"; // Sachsen

                case 13:
                    return "40"; // Sachsen-Anhalt

                case 14:
                    return "31"; // Schleswig-Holstein

                case 15:
                    return "32"; // Thueringen

                case 16:
                    return "41"; // Berlin

                default:
                    return "";
            }
        }

        /// <summary>
        /// Reads the three characters at ONR positions 2–4 through Val and returns true only for
        /// the listed values. B01 and L1 use it to choose between two weight rows when ZZ[1] or ZL1
        /// is 9. Example: for ONR "2812034567890", positions 2–4 are "812", which is not listed, so
        /// the result is false.
        /// </summary>
        private static bool ONRFolgendInAuflistung()
        {

            int intONRZahl;

            intONRZahl = Val(Mid(ONR, 2, 3));
            switch (intONRZahl)
            {
                // für BW mit Besonderheiten 2.Block
                // Siehe ordnungsnummmer.pdf

                case 102:
                    return true;

                case 103:
                    return true;

                case 106:
                    return true;

                case 107:
                    return true;

                case 108:
                    return true;

                case 109:
                    return true;

                case 110:
                    return true;

                case 112:
                    return true;

                case 113:
                    return true;

                case 114:
                    return true;

                case 115:
                    return true;

                case 117:
                    return true;

                case 121:
                    return true;

                case 125:
                    return true;

                case 126:
                    return true;

                case 127:
                    return true;

                case 131:
                    return true;

                case 134:
                    return true;

                case 138:
                    return true;

                case 139:
                    return true;

                case 141:
                    return true;

                case 151:
                    return true;

                case 154:
                    return true;

                case 156:
                    return true;

                case 161:
                    return true;

                case 162:
                    return true;

                case 171: 
                    return true;

                case 204:
                    return true;

                case 205:
                    return true;

                case 207:
                    return true;

                case 211:
                    return true;

                case 218:
                    return true;

                case 221:
                    return true;

                case 222:
                    return true;

                case 230:
                    return true;

                case 235:
                    return true;

                case 238:
                    return true;

                case 240:
                    return true;

                case 241:
                    return true;

                case 259:
                    return true;

                default:
                    return false;
            }
        }



        /// <summary>
        /// Writes rows 1–16, columns 1–14 of TABONR with fixed values, so repeated calls give the
        /// same table. It must run before L1 or L2, which read column 1 as the row key.
        /// </summary>
        private static void TABONRFill()
        {
            // Rows sharing a key sit next to each other (rows 2–3 are keyed 9 and rows 4–5 are
            // keyed 1), so ZINDEX + 1 in L1, L2 and L21 lands on a row with the same key.
            TABONR[1, 1] = 2;
            TABONR[1, 2] = 8;
            TABONR[1, 3] = 9;
            TABONR[1, 4] = 8;
            TABONR[1, 5] = 0;
            TABONR[1, 6] = 7;
            TABONR[1, 7] = 6;
            TABONR[1, 8] = 5;
            TABONR[1, 9] = 4;
            TABONR[1, 10] = 3;
            TABONR[1, 11] = 2;
            TABONR[1, 12] = 1;
            TABONR[1, 13] = 2;
            TABONR[1, 14] = 0;
            TABONR[2, 1] = 9;
            TABONR[2, 2] = 0;
            TABONR[2, 3] = 0;
            TABONR[2, 4] = 0;
            TABONR[2, 5] = 0;
            TABONR[2, 6] = 7;
            TABONR[2, 7] = 6;
            TABONR[2, 8] = 5;
            TABONR[2, 9] = 4;
            TABONR[2, 10] = 3;
            TABONR[2, 11] = 2;
            TABONR[2, 12] = 1;
            TABONR[2, 13] = 2;
            TABONR[2, 14] = 0;
            TABONR[3, 1] = 9;
            TABONR[3, 2] = 5;
            TABONR[3, 3] = 4;
            TABONR[3, 4] = 3;
            TABONR[3, 5] = 0;
            TABONR[3, 6] = 2;
            TABONR[3, 7] = 7;
            TABONR[3, 8] = 6;
            TABONR[3, 9] = 5;
            TABONR[3, 10] = 4;
            TABONR[3, 11] = 3;
            TABONR[3, 12] = 2;
            TABONR[3, 13] = 3;
            TABONR[3, 14] = 1;
            TABONR[4, 1] = 1;
            TABONR[4, 2] = 1;
            TABONR[4, 3] = 0;
            TABONR[4, 4] = 0;
            TABONR[4, 5] = 0;
            TABONR[4, 6] = 7;
            TABONR[4, 7] = 6;
            TABONR[4, 8] = 5;
            TABONR[4, 9] = 8;
            TABONR[4, 10] = 4;
            TABONR[4, 11] = 3;
            TABONR[4, 12] = 2;
            TABONR[4, 13] = 3;
            TABONR[4, 14] = 1;
            TABONR[5, 1] = 1;
            TABONR[5, 2] = 1;
            TABONR[5, 3] = 2;
            TABONR[5, 4] = 9;
            TABONR[5, 5] = 0;
            TABONR[5, 6] = 8;
            TABONR[5, 7] = 7;
            TABONR[5, 8] = 6;
            TABONR[5, 9] = 5;
            TABONR[5, 10] = 4;
            TABONR[5, 11] = 3;
            TABONR[5, 12] = 2;
            TABONR[5, 13] = 3;
            TABONR[5, 14] = 1;
            TABONR[6, 1] = 3;
            TABONR[6, 2] = 5;
            TABONR[6, 3] = 4;
            TABONR[6, 4] = 3;
            TABONR[6, 5] = 0;
            TABONR[6, 6] = 2;
            TABONR[6, 7] = 7;
            TABONR[6, 8] = 6;
            TABONR[6, 9] = 5;
            TABONR[6, 10] = 4;
            TABONR[6, 11] = 3;
            TABONR[6, 12] = 2;
            TABONR[6, 13] = 3;
            TABONR[6, 14] = 1;
            TABONR[7, 1] = 2;
            TABONR[7, 2] = 4;
            TABONR[7, 3] = 4;
            TABONR[7, 4] = 3;
            TABONR[7, 5] = 0;
            TABONR[7, 6] = 2;
            TABONR[7, 7] = 7;
            TABONR[7, 8] = 6;
            TABONR[7, 9] = 5;
            TABONR[7, 10] = 4;
            TABONR[7, 11] = 3;
            TABONR[7, 12] = 2;
            TABONR[7, 13] = 3;
            TABONR[7, 14] = 1;
            TABONR[8, 1] = 2;
            TABONR[8, 2] = 2;
            TABONR[8, 3] = 4;
            TABONR[8, 4] = 3;
            TABONR[8, 5] = 0;
            TABONR[8, 6] = 2;
            TABONR[8, 7] = 7;
            TABONR[8, 8] = 6;
            TABONR[8, 9] = 5;
            TABONR[8, 10] = 4;
            TABONR[8, 11] = 3;
            TABONR[8, 12] = 2;
            TABONR[8, 13] = 3;
            TABONR[8, 14] = 1;
            TABONR[9, 1] = 2;
            TABONR[9, 2] = 6;
            TABONR[9, 3] = 9;
            TABONR[9, 4] = 8;
            TABONR[9, 5] = 0;
            TABONR[9, 6] = 7;
            TABONR[9, 7] = 6;
            TABONR[9, 8] = 5;
            TABONR[9, 9] = 4;
            TABONR[9, 10] = 3;
            TABONR[9, 11] = 2;
            TABONR[9, 12] = 1;
            TABONR[9, 13] = 2;
            TABONR[9, 14] = 0;
            TABONR[10, 1] = 4;
            TABONR[10, 2] = 5;
            TABONR[10, 3] = 4;
            TABONR[10, 4] = 3;
            TABONR[10, 5] = 0;
            TABONR[10, 6] = 2;
            TABONR[10, 7] = 7;
            TABONR[10, 8] = 6;
            TABONR[10, 9] = 5;
            TABONR[10, 10] = 4;
            TABONR[10, 11] = 3;
            TABONR[10, 12] = 2;
            TABONR[10, 13] = 3;
            TABONR[10, 14] = 1;
            TABONR[11, 1] = 2;
            TABONR[11, 2] = 3;
            TABONR[11, 3] = 2;
            TABONR[11, 4] = 9;
            TABONR[11, 5] = 0;
            TABONR[11, 6] = 8;
            TABONR[11, 7] = 7;
            TABONR[11, 8] = 6;
            TABONR[11, 9] = 5;
            TABONR[11, 10] = 4;
            TABONR[11, 11] = 3;
            TABONR[11, 12] = 2;
            TABONR[11, 13] = 3;
            TABONR[11, 14] = 1;
            TABONR[12, 1] = 5;
            TABONR[12, 2] = 3;
            TABONR[12, 3] = 2;
            TABONR[12, 4] = 1;
            TABONR[12, 5] = 7;
            TABONR[12, 6] = 6;
            TABONR[12, 7] = 5;
            TABONR[12, 8] = 4;
            TABONR[12, 9] = 0;
            TABONR[12, 10] = 3;
            TABONR[12, 11] = 2;
            TABONR[12, 12] = 1;
            TABONR[12, 13] = 3;
            TABONR[12, 14] = 2;
            TABONR[13, 1] = 2;
            TABONR[13, 2] = 7;
            TABONR[13, 3] = 1;
            TABONR[13, 4] = 2;
            TABONR[13, 5] = 0;
            TABONR[13, 6] = 1;
            TABONR[13, 7] = 2;
            TABONR[13, 8] = 1;
            TABONR[13, 9] = 2;
            TABONR[13, 10] = 1;
            TABONR[13, 11] = 2;
            TABONR[13, 12] = 1;
            TABONR[13, 13] = 1;
            TABONR[13, 14] = 0;
            TABONR[14, 1] = 1;
            TABONR[14, 2] = 0;
            TABONR[14, 3] = 4;
            TABONR[14, 4] = 3;
            TABONR[14, 5] = 0;
            TABONR[14, 6] = 2;
            TABONR[14, 7] = 7;
            TABONR[14, 8] = 6;
            TABONR[14, 9] = 5;
            TABONR[14, 10] = 4;
            TABONR[14, 11] = 3;
            TABONR[14, 12] = 2;
            TABONR[14, 13] = 3;
            TABONR[14, 14] = 1;
            TABONR[15, 1] = 2;
            TABONR[15, 2] = 1;
            TABONR[15, 3] = 9;
            TABONR[15, 4] = 8;
            TABONR[15, 5] = 0;
            TABONR[15, 6] = 7;
            TABONR[15, 7] = 6;
            TABONR[15, 8] = 5;
            TABONR[15, 9] = 4;
            TABONR[15, 10] = 3;
            TABONR[15, 11] = 2;
            TABONR[15, 12] = 1;
            TABONR[15, 13] = 2;
            TABONR[15, 14] = 0;
            // Key 0 in row 16 is the stop marker that L1 and L2 test, so a scan that finds no
            // match ends with Fehler 1.
            TABONR[16, 1] = 0;
            TABONR[16, 2] = 0;
            TABONR[16, 3] = 0;
            TABONR[16, 4] = 0;
            TABONR[16, 5] = 0;
            TABONR[16, 6] = 0;
            TABONR[16, 7] = 0;
            TABONR[16, 8] = 0;
            TABONR[16, 9] = 0;
            TABONR[16, 10] = 0;
            TABONR[16, 11] = 0;
            TABONR[16, 12] = 0;
            TABONR[16, 13] = 0;
            TABONR[16, 14] = 0;
        }

        /// <summary>
        /// Copies columns 1–14 of row intZZ into ZZ[1..14]; ZZ[0] keeps its value. Callers pass
        /// ZINDEX or ZINDEX + 1.
        /// </summary>
        private static void ZZ_Einlesen(int intZZ)
        {
            int i;
            for (i = 1; i <= 14; i++)
            {
                ZZ[i] = TABONR[intZZ, i];
            }
        }

        /// <summary>
        /// Formats SUM1 with at least four digits and takes the last two as tens (SUM11) and ones
        /// (SUM12), e.g. 14 gives "0014", so 1 and 4; higher digits are dropped.
        /// </summary>
        private static void Sum1_Untersummen()
        {
            // untere 3 Zahlen
            string s = SUM1.ToString("0000");
            SUM12 = Val(Mid(s, 4, 1));
            SUM11 = Val(Mid(s, 3, 1));
        }

        /// <summary>
        /// Uses the same formatting on SUM2 and keeps all four digits so S1 can add them, e.g. 16
        /// gives 0, 0, 1 and 6.
        /// </summary>
        private static void Sum2_Untersummen()
        {
            // untere 3 Zahlen
            string s = SUM2.ToString("0000");
            SUM24 = Val(Mid(s, 4, 1));
            SUM23 = Val(Mid(s, 3, 1));
            SUM22 = Val(Mid(s, 2, 1));
            SUM21 = Val(Mid(s, 1, 1));
        }

        /// <summary>
        /// Bildet aus String strOrdnNr eine verkürzte Ordnungsnummer
        /// strOrdnesNr: Finanzamt/Bezirk/Untersuchung/Nummer
        /// Da die führenden 0 bei Finanzamt und Bezirk abgeschnitten werden, müssen sie neu ergänzt werden
        /// int intLand: Kennziffer des Bundeslandes
        /// bool blnTaboNr dient zur Differenzierung bei Niedersachsen
        /// bool blnTaboNr == true ; UStIDNr; bool==false: ONr; 
        /// bei Niedersachsen StNr muss bei ELSTER die komplette Steuernummer verwendet werden
        /// </summary>
        /// <param name="strStNr"></param>
        /// <param name="intLand"></param>
        /// <param name="blnTaboNr"></param>
        private static string BildeOrdNungsNr(string strStNr, int intLand , bool blnTaboNr = true)
        {
            // The three parts are read left to right with the 1-based cursor j. Each loop copies
            // characters until a space, a slash or the end of the string, and the j++ after it
            // steps over the separator. A fourth part, as in a four-block number, is never read,
            // and parts the string lacks stay empty.
            string strFinamt = "";
            string strBezirk = "";
            string strUntersuchung = "";
            // Berliner Sonderbehandlung: Untersuchung ist ganz hinten angehängt und wird deshalb später von FinanzamtBezirk abgetrennt
            // Der Schrägstrich wird für Niedersachsen verwendet
            int j = 1;

            // For state 11, a string shorter than 11 characters has no office part. The office
            // becomes "00" and j stays at 1, so the district is read from the start. Example:
            // "040/12345" gives "11" + "00" + "0" + "040" + "12345" = "1100004012345".
            if (intLand != 11)
            {
                while (j <= strStNr.Length && ClsFunktionen.Mid(strStNr, j, 1) != ClsFunktionen.Chr(32) && ClsFunktionen.Mid(strStNr, j, 1) != ClsFunktionen.Chr(47))
                {
                    strFinamt = strFinamt + ClsFunktionen.Mid(strStNr, j, 1);
                    // Finanzamtsnummer enthaelt die ersten Zeichen des StNr-Strings
                    // Trennzeichen ist Leerschritt odern Schrägstrich (47)
                    j++;
                }
                j++;
            }
            else if (strStNr.Length >= 11)
            {
                while (j <= strStNr.Length && ClsFunktionen.Mid(strStNr, j, 1) != ClsFunktionen.Chr(32) && ClsFunktionen.Mid(strStNr, j, 1) != ClsFunktionen.Chr(47))
                {
                    strFinamt = strFinamt + ClsFunktionen.Mid(strStNr, j, 1);
                    // Finanzamtsnummer enthaelt die ersten Zeichen des StNr-Strings
                    // Trennzeichen ist Leerschritt odern Schrägstrich (47)
                    j++;
                }
                j++;
            }
            else
            {
                // Wenn StNr Bremen ist, dann liegt StNr bereits in ONr-Format vor
                // Hat BBES die Länge 11, dann sind die Bezirksnummer und BBES schon zusammengeheftet.
                // Sie müssen wieder getrennt werden (XL-5999).
                strFinamt = "00";
            }

            // Vor der StNr/UstidNr kann zusätzlich eine 0 stehen, diese löschen
            // inValidateUstIdNr() ist prinzipaiell unnötig. Zur Sicherung der Funktion wird die 0 auch
            // hier an allen Stellen gelöscht.
            if (intLand == 5) if (strFinamt.Length == 3) if (Left(strFinamt,1) == "0") strFinamt = Mid(strFinamt, 2,2);

            // The district starts right after the office separator. For state 5, the step above
            // has already cut a three-character office that starts with 0 to two characters, e.g.
            // "046" gives "46".
            while (j <= strStNr.Length && Mid(strStNr, j, 1) != Chr(32) && Mid(strStNr, j, 1) != Chr(47))
            {
                strBezirk += Mid(strStNr, j, 1);
                // Bezirk beginnt an der aufbauend hoeheren Position
                j++;
            }
            // If the string ended within the district, j now passes its length and the case loop
            // reads nothing.
            j++;

            while (j <= strStNr.Length && Mid(strStNr, j, 1) != Chr(32) && Mid(strStNr, j, 1) != Chr(47))
            {
                strUntersuchung += Mid(strStNr, j, 1);
                // Untersuchungsnummer beginnt an der nächsthöheren position, Trenner ist Leerstelle oder Schrägstrich
                j++;
            }

            // Mit den geparsten Variablen wird jetzt die Steuernummer neu zusammengebaut
            switch (intLand)
            {
                //vorher noch nach ONrFix bzw. StNrFix und 2. Parameter verändert. Jetzt let es nur hier nach
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                case 10:
                    // States 1, 3–6, 8 and 10 pad the office to two, the district to three and the
                    // case to five characters. Padding only widens short parts; longer parts stay
                    // as they are, and a case part of 0 or 1 characters is not padded at all.
                    if (strFinamt.Length == 1) strFinamt = "0" + strFinamt;
                    if (strBezirk.Length == 1) strBezirk = "00" + strBezirk;                 // Bezirk auf 3-stellig bringen 
                    else if (strBezirk.Length == 2) strBezirk = "0" + strBezirk;      // Bezirk auf 3-stellig bringen
                    if (strUntersuchung.Length == 2) strUntersuchung = "000" + strUntersuchung;   // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 3) strUntersuchung = "00" + strUntersuchung; // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 4) strUntersuchung = "0" + strUntersuchung;  // Untersuchung auf 5-stellig bringen
                    break;
                case 2: // Bayern
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    // The office becomes 3 digits ("00x" or "0xx"), the district 3 and the case 5.
                    if (strFinamt.Length == 1) strFinamt = "00" + strFinamt;                   // Finanzamterweiterung auf 3-stellig
                    else if (strFinamt.Length == 2) strFinamt = "0" + strFinamt;
                    if (strBezirk.Length == 1) strBezirk = "00" + strBezirk;                 // Bezirk auf 3-stellig bringen
                    else if (strBezirk.Length == 2) strBezirk = "0" + strBezirk;      // Bezirk auf 3-stellig bringen
                    if (strUntersuchung.Length == 2) strUntersuchung = "000" + strUntersuchung;   // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 3) strUntersuchung = "00" + strUntersuchung; // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 4) strUntersuchung = "0" + strUntersuchung;  // Untersuchung auf 5-stellig bringen
                    break;
                case 11: // Saarland
                    // In state 11, the district is padded to three digits and the case to five.
                    if (strBezirk.Length == 1) strBezirk = "00" + strBezirk;                 // Bezirk auf 3-stellig bringen
                    else if (strBezirk.Length == 2) strBezirk = "0" + strBezirk;      // Bezirk auf 3-stellig bringen
                    if (strUntersuchung.Length == 2) strUntersuchung = "000" + strUntersuchung;   // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 3) strUntersuchung = "00" + strUntersuchung; // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 4) strUntersuchung = "0" + strUntersuchung;  // Untersuchung auf 5-stellig bringen
                    break;
                case 7: // Niedersachsen
                    // State 7 pads the office to three, the district to four and the case to four
                    // characters, e.g. "25/253/4567" gives "025", "0253" and "4567".
                    if (strFinamt.Length == 1) strFinamt = "00" + strFinamt;
                    else if (strFinamt.Length == 2) strFinamt = "0" + strFinamt;

                    if (strBezirk.Length == 1) strBezirk = "000" + strBezirk;
                    else if (strBezirk.Length == 2) strBezirk = "00" + strBezirk;
                    else if (strBezirk.Length == 3) strBezirk = "0" + strBezirk;

                    if (strUntersuchung.Length == 2) strUntersuchung = "00" + strUntersuchung;
                    else if (strUntersuchung.Length == 3) strUntersuchung = "0" + strUntersuchung;
                    break;
                case 9: // Nordrhein-Westfalen
                    // State 9 uses the office width of the state 2 group.
                    if (strFinamt.Length == 1) strFinamt = "00" + strFinamt;
                    else if (strFinamt.Length == 2) strFinamt = "0" + strFinamt;
                    if (strBezirk.Length == 1) strBezirk = "00" + strBezirk;            // Bezirk auf 3-stellig bringen
                    else if (strBezirk.Length == 2) strBezirk = "0" + strBezirk; // Bezirk auf 3-stellig bringen
                    if (strUntersuchung.Length == 2) strUntersuchung = "000" + strUntersuchung; // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 3) strUntersuchung = "00" + strUntersuchung; // Untersuchung auf 5-stellig bringen
                    else if (strUntersuchung.Length == 4) strUntersuchung = "0" + strUntersuchung;  // Untersuchung auf 5-stellig bringen
                    break;
            }

            switch (intLand)

            {
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                case 10:
                case 11:
                    // A two-character prefix + office 2 + "0" + district 3 + case 5 gives 13
                    // characters, e.g. state 1 with "12/345/67890" gives "28" + "12" + "0" + "345"
                    // + "67890" = "2812034567890".
                    return (LandesKzErgaenzung(intLand) + strFinamt + "0" + strBezirk + strUntersuchung); // ZZ + 11stellige StNr

                case 2:
                    // The prefix "9" is one character and the office is three, so 1 + 3 + 1 + 3 +
                    // 5 = 13, e.g. "123/456/78901" gives "9123045678901".
                    return (LandesKzErgaenzung(intLand) + strFinamt + "0" + strBezirk + strUntersuchung); // ZZ + 11stellige StNr

                    // Bayern gleich behandeln; mit niedersächsichem Trennzeichen geht die Ordnungsnummer fix auf 12

                case 9:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    // Z. B. StNr 010123456784
                    // 01 (Bundeslandnr) 0123 (Finanzamt) 456 (Bezirk) 7784 (Untersuchungsnr)
                    // Wenn's am Schluss nur 12 Stellen sind, dann wird der Check durchgeführt für 010123456789
                    return LandesKzErgaenzung(intLand).Substring(0, 1) + strFinamt + "0" + strBezirk + strUntersuchung;
                //ZZ + 12stellige StNr;
                case 7:
                    // With "25/253/4567", true puts the extra 0 between district and case, giving
                    // "5025025304567", and false puts it before the district, giving
                    // "5025002534567". Both have 13 characters.
                    if (blnTaboNr)
                        return (Chr(53) + strFinamt + strBezirk + "0" + strUntersuchung); // Chr(53) = 5
                    else
                        return (Chr(53) + strFinamt + "0" + strBezirk + strUntersuchung); // Chr(53) = 5

                // Clever: Man definierts einfach um.
                // In ELSTER werden höchstens 13 Stellen zurückgegeben. Man braucht bei Niedersachsen ein Trennzeichen (vierte Stelle)
                // für das AAA-Verfahren.
                // Da also beim AAA-Verfahren nur 12 Stellen für Niedersachsen vorhanden sind, wird dort eine 0 angehängt, so dass
                // man 13 Stellen vorhanden hat, die man parsen kann. Jetzt werden diese Stellen vertauscht und ergeben dann den
                // String, der im AAA-Verfahren verabeitet werden kann. Atemberaubend!
                // Man kann ja fast alles aufrufen, nur kann man nicht alle Aufrufe über Tabellenwert sichern.

                default:
                    // Unlisted state codes give "", which OrdnungsNummerOk rejects with the length
                    // message.
                    return ("");
            }
        }


        /// <summary>
        /// Splits strSteuerNr into office, district and case at spaces or slashes and appends each
        /// part to the matching ref string, so each result is just the part only when the caller
        /// passes empty strings. The parts are then padded by state, e.g. state 9 with
        /// "5/123/45678" gives "005", "123" and "45678". Unlike BildeOrdNungsNr, this method has no
        /// state-11 short form and does not drop the state-5 leading zero, and states 2 and 12–16
        /// pad a one-character office only to two characters.
        /// </summary>
        public static void BildeOrdnungsAngaben(ref string strFiNummer, ref string strBezNummer, ref string strUntschNr, int intLand, string strSteuerNr)
        {
            int j;

            j = 1;

            // Finanzamt
            while (j <= strSteuerNr.Length && Mid(strSteuerNr, j, 1) != Chr(32) && Mid(strSteuerNr, j, 1) != Chr(47))
            {
                strFiNummer = strFiNummer + Mid(strSteuerNr, j, 1);
                // Finanzamtsnummer enthaelt die ersten Zeichen des StNr-Strings
                // Trennzeichen ist Leerschritt odern Schraeg (47)
                j++;
            }

            j++;

            // Bezirk
            while (j <= strSteuerNr.Length && Mid(strSteuerNr, j, 1) != Chr(32) && Mid(strSteuerNr, j, 1) != Chr(47))
            {
                strBezNummer = strBezNummer + Mid(strSteuerNr, j, 1);
                j++;
            }

            j++;

            // Untersuchung
            while (j <= strSteuerNr.Length && Mid(strSteuerNr, j, 1) != Chr(32) && Mid(strSteuerNr, j, 1) != Chr(47))
            {
                strUntschNr = strUntschNr + Mid(strSteuerNr, j, 1);
                j++;
            }

            switch (intLand)
            {
                // Unlisted state codes keep the parts exactly as read.
                default:
                    break;


                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                case 10:
                    if (strFiNummer.Length == 1) strFiNummer = "0" + strFiNummer;

                    //BEZIRK
                    if (strBezNummer.Length == 1) strBezNummer = "00" + strBezNummer;                 // Bezirk auf 3-stellig bringen 
                    else if (strBezNummer.Length == 2) strBezNummer = "0" + strBezNummer;      // Bezirk auf 3-stellig bringen

                    //UNTERSUCHUNG
                    if (strUntschNr.Length == 2) strUntschNr = "000" + strUntschNr;                 // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 3) strUntschNr = "00" + strUntschNr;      // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 4) strUntschNr = "0" + strUntschNr;  // Untersuchung auf 5-stellig bringen

                    break;


                case 2: // Bayern
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    if (strFiNummer.Length == 1) strFiNummer = "0" + strFiNummer;

                    //BEZIRK
                    if (strBezNummer.Length == 1) strBezNummer = "00" + strBezNummer;                 // Bezirk auf 3-stellig bringen
                    else if (strBezNummer.Length == 2) strBezNummer = "0" + strBezNummer;      // Bezirk auf 3-stellig bringen

                    //UNTERSUCHUNG
                    if (strUntschNr.Length == 2) strUntschNr = "000" + strUntschNr;                 // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 3) strUntschNr = "00" + strUntschNr;      // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 4) strUntschNr = "0" + strUntschNr;  // Untersuchung auf 5-stellig bringen

                    break;

                // The office is left as read for state 11.
                case 11: // Saarland

                    //BEZIRK
                    if (strBezNummer.Length == 1) strBezNummer = "00" + strBezNummer;                 // Bezirk auf 3-stellig bringen
                    else if (strBezNummer.Length == 2) strBezNummer = "0" + strBezNummer;      // Bezirk auf 3-stellig bringen

                    //UNTERSUCHUNG
                    if (strUntschNr.Length == 2) strUntschNr = "000" + strUntschNr;                 // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 3) strUntschNr = "00" + strUntschNr;      // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 4) strUntschNr = "0" + strUntschNr;  // Untersuchung auf 5-stellig bringen
                    break;


                case 7: // Niedersachsen
                    // State 7 uses the same widths as BildeOrdNungsNr: office three, district
                    // four, case four.
                    if (strFiNummer.Length == 1) strFiNummer = "00" + strFiNummer;
                    else if (strFiNummer.Length == 2) strFiNummer = "0" + strFiNummer;

                    if (strBezNummer.Length == 1)
                    {
                        strBezNummer = "000" + strBezNummer;
                    }
                    else if (strBezNummer.Length == 2) strBezNummer = "00" + strBezNummer;
                    else if (strBezNummer.Length == 3) strBezNummer = "0" + strBezNummer;

                    if (strUntschNr.Length == 2) strUntschNr = "00" + strUntschNr;
                    else if (strUntschNr.Length == 3) strUntschNr = "0" + strUntschNr;

                    break;

                case 9: // Nordrhein-Westfalen
                    if (strFiNummer.Length == 1) strFiNummer = "00" + strFiNummer;
                    else if (strFiNummer.Length == 2) strFiNummer = "0" + strFiNummer;

                    //BEZIRK
                    if (strBezNummer.Length == 1) strBezNummer = "00" + strBezNummer;                 // Bezirk auf 3-stellig bringen
                    else if (strBezNummer.Length == 2) strBezNummer = "0" + strBezNummer;      // Bezirk auf 3-stellig bringen

                    //UNTERSUCHUNG
                    if (strUntschNr.Length == 2) strUntschNr = "000" + strUntschNr;                 // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 3) strUntschNr = "00" + strUntschNr;      // Untersuchung auf 5-stellig bringen
                    else if (strUntschNr.Length == 4) strUntschNr = "0" + strUntschNr;  // Untersuchung auf 5-stellig bringen

                    break;
            }
            return;
        }
    }

}
