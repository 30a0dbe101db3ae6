/*
 * Static helpers for Windows Forms text boxes that filter keystrokes, complete partial entries
 * when a box is left, and check date and time text. The PropertySet methods subscribe shared
 * handlers to a box's Enter, Leave, KeyPress, KeyDown, KeyUp, Validating and MouseDown events. The
 * handlers cast sender to TextBox and pass it to the Check and Komplettieren methods, which return
 * true to accept a key or return a rebuilt string. A KeyPress handler drops a key by setting
 * e.Handled, and the Upper handler also rewrites e.KeyChar. Every box wired here shares the static
 * fields tbBackColor, mintVorKomma and mintNachKomma, so changing one affects all of them.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VSEnums = System.Windows.Forms.VisualStyles;

namespace OwnFunctions
{
    public static class TextBoxValidation
    {
        /// <summary>
        /// Background for editable boxes while they have focus. Because it is static, one value
        /// applies to every box, and a change made through SetTbBackColor only shows on a box's
        /// next Enter.
        /// </summary>
        public static Color tbBackColor = SystemColors.Window;
        /// <summary>
        /// setzt die Hintergrundfarbe für Textboxen
        /// </summary>
        /// <param name="bc"></param>
        public static void SetTbBackColor(Color bc)
        {
            tbBackColor = bc;
        }

        /// <summary>
        /// prüft Eingabe auf Ziffern
        /// </summary>
        /// <returns>false: falsches Zeichen
        ///          true : ok</returns>
        public static bool CheckNumberEingabe(KeyPressEventArgs e)
        {
            // Backspace (char 8) is itself a control character, so other control keys such as
            // Enter and Tab pass as well. Char.IsDigit also accepts Unicode decimal digits outside
            // 0-9.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && e.KeyChar != (char)8)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// prüft ob dieser Character in der Liste von unzulässigen ist
        /// </summary>
        /// <param name="e"></param>
        /// <param name="maske"></param>
        /// <returns></returns>
        public static bool CheckMaskedEingabe(KeyPressEventArgs e, string maske)
        {
            char taste = e.KeyChar;
            // maske lists forbidden characters. A key found anywhere in it is rejected, and an
            // empty maske lets every key through.
            if (maske.IndexOf(taste) >= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// prüft Eingabe auf Zulässigkeit mit oder ohne Ziffern
        /// </summary>
        /// <returns>false: falsches Zeichen
        ///          true : ok</returns>
        public static bool CheckUpperEingabe(KeyPressEventArgs e, bool blnNumberAllowed)
        {
            // With numbers allowed, letters, digits, control keys and '-' pass; without, only
            // letters and control keys pass. Accepted letters are replaced in e.KeyChar by their
            // upper-case form in the current culture, so the box receives the changed character.
            if (blnNumberAllowed)
            {
                if (!Char.IsLetterOrDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != '-')
                {
                    return false;
                }
                else
                {
                    // '-' has no upper-case form, so passing it through ToUpper leaves it
                    // unchanged.
                    if (Char.IsLetter(e.KeyChar) || e.KeyChar == '-')
                    {
                        e.KeyChar = Char.Parse(e.KeyChar.ToString().ToUpper());
                    }
                    return true;
                }
            }
            else
            {
                if (!Char.IsLetter(e.KeyChar) && !Char.IsControl(e.KeyChar) && e.KeyChar != (char)8)
                {
                    return false;
                }
                else
                {
                    if (Char.IsLetter(e.KeyChar))
                    {
                        e.KeyChar = Char.Parse(e.KeyChar.ToString().ToUpper());
                    }

                    return true;
                }
            }


        }


        /// <summary>
        /// wenn + gedrückt wird ein Tag mehr im Datum, mit - einen Tag weniger
        /// </summary>
        /// <param name="tb">das Textfeld</param>
        /// <param name="add">Add = true, Subtract = false</param>
        public static void AddOrSubtractFromDatum(TextBox tb, bool add)
        {
            // The shift is +1 for add and -1 for subtract. Only a complete 10-character text is
            // changed, so a partly typed date stays as it is.
            int modDay = 1;
            if (!add)
            {
                modDay = -1;
            }

            if (tb.Text.Length == 10)
            {
                // The text goes through ClsFunktionen.DTOS, is shifted by modDay with
                // ModNextDatum, and the result of CTOD replaces the whole text.
                tb.Text = ClsFunktionen.CTOD(ClsFunktionen.ModNextDatum(ClsFunktionen.DTOS(tb.Text), modDay));
            }
        }

        /// <summary>
        /// checkt Eingabe für die Maske ##.##.####
        /// </summary>
        public static bool CheckDatumsEingabe(TextBox tb, KeyPressEventArgs e)
        {
            string selected = "";

            // When the whole text is selected, the next key replaces it, so the check treats the
            // box as empty and a first digit passes.
            if (tb.Text.Length == tb.SelectionLength)
            {
                selected = "";
            }
            else
            {
                selected = tb.Text;
            }
            // After two or five characters (the DD and DD.MM positions of ##.##.####), only '.' or
            // backspace may follow. Every other position accepts only digits and control keys, so
            // a '.' there is refused. Example: after "12", the key '3' is rejected and '.' is
            // accepted.
            if (selected.Length == 2 || selected.Length == 5)
            {
                if (e.KeyChar == '.' || e.KeyChar == (char)8)
                {

                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && e.KeyChar != (char)8)
                {
                    return false;
                }
            }


            return true;
        }


        /// <summary>
        /// prüft das Datumsfeld, ob Valides YYYYMMDD (keine sonstige Prüfungen)
        /// </summary>
        /// <param name="datumsWert"></param>
        /// <returns>false: ungültig oder das Ergebnis nicht gefüllt</returns>
        public static bool CheckDatumAufOk(string datumsWert)
        {
            bool blnretval = false;

            // An empty or null text counts as valid, so the field may be left blank.
            if (String.IsNullOrEmpty(datumsWert))
            {
                return true;
            }
            else
            {
                // A text containing '/' is first converted with ClsFunktionen.CTOD, before the
                // length and position checks.
                if (ClsFunktionen.InStr(datumsWert, "/") > 0)
                {
                    datumsWert = ClsFunktionen.CTOD(datumsWert);
                }
                // The layout read here is DD.MM.YYYY: day from index 0, month from index 3, year
                // from index 6. The separator characters themselves are not checked. A text of any
                // other length returns false without a message.
                if (datumsWert.Length == 10)
                {
                    int tag, monat, jahr;
                    // Example: a text with day 30 and month 02 parses cleanly, but IsDateLegal
                    // refuses it. The message is shown and false is returned, and
                    // TbDatum_Validating then clears the box.
                    if (Int32.TryParse(datumsWert.Substring(0, 2), out tag)
                        && Int32.TryParse(datumsWert.Substring(3, 2), out monat)
                        && Int32.TryParse(datumsWert.Substring(6, 4), out jahr)
                        && IsDateLegal(jahr, monat, tag))
                    {
                        blnretval = true;
                    }
                    else
                    {
                        // The message appears during validation; the reset it announces is done by
                        // the caller, TbDatum_Validating.
                        MessageBox.Show(datumsWert + " ist kein gültiges Datum - es wird zurückgesetzt");
                        blnretval = false;
                    }
                }
                else
                { blnretval = false; }
            }

            return blnretval;
        }

        /// <summary>
        /// prüft den Zeitwert auf Zeitkorrekt oder nicht
        /// </summary>
        /// <param name="zeitWert">der Zeitwert im String</param>
        /// <returns>korrekt/false: nein</returns>
        public static bool CheckZeitAufOk(string zeitWert)
        {
            bool blnretval = false;

            // The result is exactly that of ClsFunktionen.TimeKorrekt for the given text.
            if (ClsFunktionen.TimeKorrekt(zeitWert))
            {
                blnretval = true;
            }
            else
            {
                return false;
            }

            return blnretval;
        }

        /// <summary>
        /// The DateTime constructor throws for a month outside 1-12, a day past the end of the
        /// month, or a year outside 1-9999. Any exception becomes false.
        /// </summary>
        private static bool IsDateLegal(int Year, int Month, int Day)
        {
            try
            {
                DateTime temp = new DateTime(Year, Month, Day);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// bei der Eingabe wird der Keyup-Event abgefangen und sobald 2 Zeichen
        /// im Datum eingegeben werden, wird der Punkt als Trenner gesetzt, Monat
        /// und Jahr wird bei Buchstabe "a" auf aktuelles Datum gesetzt.
        /// </summary>
        public static void DatumKomplettieren(TextBox tb, KeyEventArgs e)
        {
            // Runs on KeyUp, after the typed character is already in the text. Backspace is
            // skipped so that deleting a dot does not immediately add it back.
            if (e.KeyCode != Keys.Back)
            {
                // Fires when the day is complete (length 2), or when the month is complete with
                // the caret at the end (length 5 and SelectionStart 5).
                if (tb.Text.Length == 2 || (tb.SelectionStart == 5 && tb.Text.Length == 5))
                {
                    tb.Text = tb.Text + ".";

                    DateTime datum = DateTime.Today;
                    int Monat = datum.Month;
                    int Jahr = datum.Year;

                    // testText holds the text up to and including the new dot; its length is where
                    // the selected suggestion starts.
                    string testText = tb.Text;

                    if (tb.Text.Length == 3)
                    {
                        // After the day, "12" becomes "12." and then "12.MM.YYYY" with the current
                        // month and year. The appended part is selected, so typing overwrites it
                        // while leaving the box keeps it.
                        tb.Text = tb.Text + String.Format("{0:00}", Monat) + "." + String.Format("{0:0000}", Jahr);
                        tb.SelectionStart = testText.Length;
                        tb.SelectionLength = tb.Text.Length - testText.Length;
                    }
                    else if (tb.Text.Length == 6)
                    {
                        // After the month, "12.03" becomes "12.03." and only the current
                        // four-digit year is appended and selected.
                        tb.Text = tb.Text + String.Format("{0:0000}", Jahr);
                        tb.SelectionStart = testText.Length;
                        tb.SelectionLength = tb.Text.Length - testText.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Check der Eingabe bei Tbx auf Zahl mit Komma
        /// </summary>
        public static bool CheckZahlEingabe(TextBox tb, KeyPressEventArgs e, int vorKomma, int decimalAllowed)
        {
            int selStart = tb.SelectionStart;
            string selected = "";

            // A fully selected text counts as empty, because the next key replaces it.
            if (tb.Text.Length == tb.SelectionLength)
            {
                selected = "";
            }
            else
            {
                selected = tb.Text;
            }

            // Backspace is always accepted. Any other key is accepted only if one of the rules
            // below adds e to lstE; keys that match no rule, such as letters, '.' or other control
            // keys, are rejected.
            if (e.KeyChar != (char)8)
            {
                List<KeyPressEventArgs> lstE = new List<KeyPressEventArgs>();
                int iDecimal = -1;

                // A minus is allowed once and only at the front: the text has no '-' yet, and it
                // is empty, fully selected, or the caret is at position 0.
                if (e.KeyChar == '-' && selected.IndexOf('-') == -1)
                {
                    if (selected.Length == 0 || selStart == 0)
                        lstE.Add(e);
                }

                iDecimal = selected.IndexOf(',');
                // One comma is allowed, and only after at least one character, so ",5" cannot be
                // typed but "-," can.
                if (e.KeyChar == ',' && iDecimal == -1 && selected.Length >= 1)
                {
                    lstE.Add(e);
                }

                // Digit limits depend on the text length, not on the caret. Without a comma, the
                // text may grow to vorKomma characters, and a leading '-' counts toward that. With
                // a comma, digits pass while the length minus the comma index is at most
                // decimalAllowed. Example with decimalAllowed 2: "5,2" gives 3 - 1 = 2, so "5,23"
                // can be reached; then 4 - 1 = 3, and further digits are refused even before the
                // comma.
                if (Char.IsDigit(e.KeyChar)) //number="5"
                {
                    if (selStart < vorKomma)
                    {
                        if (iDecimal == -1)
                        {
                            if (selected.Length < vorKomma)
                            {
                                lstE.Add(e);
                            }
                        }
                        else
                        {
                            if (selected.Length - iDecimal <= decimalAllowed)
                            {
                                lstE.Add(e);
                            }
                        }
                    }
                    else
                    {
                        if (iDecimal == -1)
                        {
                            if (selected.Length < vorKomma)
                            {
                                lstE.Add(e);
                            }
                        }
                        else
                        {
                            if (selected.Length - iDecimal <= decimalAllowed)
                            {
                                lstE.Add(e);
                            }
                        }
                    }
                }

                // The key is accepted exactly when this same args object was added by one of the
                // rules above.
                foreach (KeyPressEventArgs eleE in lstE)
                {
                    if (e == eleE)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Check der Eingabe bei Tbx auf Zeit
        /// </summary>
        public static bool CheckZeitEingabe(TextBox tb, KeyPressEventArgs e)
        {
            int selStart = tb.SelectionStart;
            int txtLength = tb.Text.Length;
            string selected = "";

            // A fully selected text counts as empty, as in CheckZahlEingabe.
            if (txtLength == tb.SelectionLength)
            {
                selected = "";
            }
            else
            {
                selected = tb.Text;
            }

            if (e.KeyChar != (char)8)
            {
                List<KeyPressEventArgs> lstE = new List<KeyPressEventArgs>();
                int iDP = -1;

                iDP = selected.IndexOf(':');
                // A colon is accepted only as the third character: the text is exactly two
                // characters long, has no colon yet, and is not fully selected. Example: "09"
                // followed by ':' gives "09:".
                if (e.KeyChar == ':' && iDP == -1 && txtLength == 2 && iDP == -1 && selected.Length >= 1)
                {
                    lstE.Add(e);
                }

                // Digits pass with no limit on count or position. Their values are checked only
                // later, by TbZeit_Validating through CheckZeitAufOk and by ZeitKomplettieren on
                // Leave.
                if (Char.IsDigit(e.KeyChar)) //number="5"
                {
                    lstE.Add(e);
                }

                foreach (KeyPressEventArgs eleE in lstE)
                {
                    if (e == eleE)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        public static bool IsNumeric(object Expression)
        {
            double x;
            // Uses NumberStyles.Any with the invariant culture, so "1,234.5" and " -3 " count as
            // numeric. Convert.ToString turns a null object into an empty string, which does not
            // parse, so null returns false.
            return double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out x);
        }

        public static void SetSelectionValue(TextBox tb, int startPos, int selLength)
        {
            // The SelectAll call selects the whole text regardless of startPos and selLength, and
            // Select() gives the box focus.
            tb.SelectionStart = startPos;
            tb.SelectionLength = selLength;
            tb.SelectAll();
            tb.Select();
        }

        /// <summary>
        /// Abgleich der Key-Eingabe bei Keypress
        /// Due to the way Keypress event works, you will need to use
        /// KeyChar in order to read the text that is sent.To read a
        /// "Down", "Up" and "Press"(= Down + Up)event you will have
        /// to use KeyDown / KeyUp and KeyPress(e.KeyChar)
        /// </summary>
        /// <param name="e"></param>
        /// <param name="erlaubt">Liste Zeichen die in der Eingabe erlaubt sind</param>
        /// <returns>true: Eingabe in Ordnung.
        /// false: Eingabe so nicht ok</returns>
        public static bool CheckKeyInString(KeyPressEventArgs e, string erlaubt)
        {
            // Only characters listed in erlaubt pass, plus backspace, which passes even if not
            // listed. An empty erlaubt allows backspace alone.
            if (e.KeyChar == (char)8)
                return true;
            if (erlaubt.IndexOf(e.KeyChar) >= 0)
                return true;
            return false;
        }

        public static void TextboxEnterValueSet(TextBox tb)
        {
            // Read-only boxes turn light grey while focused; editable ones take the shared
            // tbBackColor.
            if (!tb.ReadOnly)
            {
                tb.BackColor = tbBackColor;

            }
            else
            {
                tb.BackColor = Color.LightGray;
            }
            // Each Enter builds a new bold Font from the current one; TextboxLeaveValueSet builds
            // the regular one back.
            tb.Font = new Font(tb.Font, FontStyle.Bold);
            // Non-empty text is fully selected so that the first key typed replaces it.
            if (!String.IsNullOrEmpty(tb.Text))
            {
                SetSelectionValue(tb, 0, tb.TextLength);
            }
        }

        public static void TextboxLeaveValueSet(TextBox tb)
        {
            // On Leave, every box gets SystemColors.Control, whatever its ReadOnly state or
            // tbBackColor.
            tb.BackColor = SystemColors.Control;
            tb.Font = new Font(tb.Font, FontStyle.Regular);
        }

        public static string ZahlKomplettieren(string textVar, int vorKomma, int decimalAllowed)
        {
            decimal decValue = 0;

            // An empty or null text is returned as it is, so a blank field is not turned into a
            // formatted zero.
            if (String.IsNullOrEmpty(textVar))
            {
                return textVar;
            }

            else if (decimalAllowed > 0)
            {
                // Without a comma, ',' and decimalAllowed zeros are appended first, so "5" with
                // decimalAllowed 2 becomes "5,00" before parsing.
                int iDecimal = textVar.IndexOf(',');
                if (iDecimal == -1)
                {
                    textVar = textVar + ",";
                    for (int i = 1; i <= decimalAllowed; i++)
                    {
                        textVar = textVar + "0";
                    }
                }
                else
                {
                    // If there is a comma, the tail returned by ClsFunktionen.Mid from iDecimal +
                    // 1 is measured. Zeros are appended until its length reaches decimalAllowed +
                    // 1.
                    int lenNachKomma = ClsFunktionen.Mid(textVar, iDecimal + 1).Length;
                    if (lenNachKomma == decimalAllowed + 1)
                    {
                        decValue = decimal.Parse(textVar);
                        // decimal.Parse and ToString use the current culture. The fixed format
                        // "#,##0.00" adds group separators and always gives two decimals, whatever
                        // decimalAllowed is; vorKomma is not used in this method. Example: under a
                        // culture with ',' as decimal and '.' as group separator, "1234,5" comes
                        // out as "1.234,50".
                        return decValue.ToString("#,##0.00");
                    }
                    else
                    {
                        for (int i = 1; i <= decimalAllowed + 1 - lenNachKomma; i++)
                        {
                            textVar = textVar + "0";
                        }
                    }
                }

                // decimal.Parse throws on text that is not a number in the current culture, and
                // the exception reaches the Leave handler that called this method.
                decValue = decimal.Parse(textVar);
                return decValue.ToString("#,##0.00");
            }
            else
            {
                // With no decimals allowed, a failed TryParse leaves decValue at 0, so unreadable
                // text becomes zero formatted with two decimals.
                decimal.TryParse(textVar, out decValue);
                return decValue.ToString("#,##0.00");
            }
        }

        public static string ZeitKomplettieren(string textVar)
        {
            // Empty or null text becomes "00:00".
            if (String.IsNullOrEmpty(textVar))
            {
                return "00:00";
            }

            int lenOrg = textVar.Length;
            int iDP = textVar.IndexOf(':');
            // Without a colon, lengths 1 to 4 are split into hour and minutes with
            // ClsFunktionen.Mid; longer text is left as typed. Example: "7" becomes "07:00".
            if (iDP == -1)
            {
                //evtl Stunde eingegeben (einstellig/zweistellig)
                switch (lenOrg)
                {
                    case 4:
                        textVar = ClsFunktionen.Mid(textVar, 1, 2) + ":" + ClsFunktionen.Mid(textVar, 3, 2);
                        break;
                    case 3:
                        // With three characters, a leading "0" is taken as part of a two-digit
                        // hour; otherwise the first digit is a one-digit hour followed by two
                        // minute digits.
                        if (ClsFunktionen.Mid(textVar, 1, 1) == "0")
                        {
                            textVar = ClsFunktionen.Mid(textVar, 1, 2) + ":" + ClsFunktionen.Mid(textVar, 3, 1) + "0";
                        }
                        else
                        {
                            textVar = "0" + ClsFunktionen.Mid(textVar, 1, 1) + ":" + ClsFunktionen.Mid(textVar, 2, 2);
                        }
                        break;
                    case 2:
                        textVar = ClsFunktionen.Mid(textVar, 1, 2) + ":00";
                        break;
                    case 1:
                        textVar = "0" + textVar + ":00";
                        break;
                    default:
                        break;
                }

            }
            else if (lenOrg == 5)
            {
                // A five-character text that contains a colon is returned unchanged; its hour and
                // minute values are not checked here.
                return textVar;
            }
            else
            {
                // For other lengths with the colon at index 1 or 2, a "0" is prepended, e.g.
                // "7:30" becomes "07:30". A colon at any other index leaves the text unchanged.
                if (iDP == 1)
                {
                    textVar = "0" + textVar;
                }
                else if (iDP == 2)
                {
                    textVar = "0" + textVar;
                }
            }

            return textVar;
        }

        public static void TextBox_MouseClick(object sender, MouseEventArgs e)
        {
        }

        public static void TextBox_Enter(object sender, EventArgs e)
        {
            // Like the other handlers, this casts sender to TextBox, so it must only be attached
            // to TextBox events.
            TextboxEnterValueSet((TextBox)sender);
        }

        public static void TextBox_Leave(object sender, EventArgs e)
        {
            TextboxLeaveValueSet((TextBox)sender);
        }

        public static void TbDatum_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            // Keys.Add and Keys.Subtract are the numeric keypad plus and minus keys. The '+' or
            // '-' character that KeyPress receives afterwards is not a digit, so
            // CheckDatumsEingabe rejects it and only the one-day shift remains.
            if (e.KeyCode == Keys.Add)
            {
                AddOrSubtractFromDatum(tb, true);
            }
            else if (e.KeyCode == Keys.Subtract)
            {
                AddOrSubtractFromDatum(tb, false);
            }
        }

        public static void TbDatum_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Setting Handled drops the character before it reaches the text.
            if (!TextBoxValidation.CheckDatumsEingabe(tb, e))
            {
                e.Handled = true;
            }
        }

        public static void TbDatum_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            DatumKomplettieren(tb, e);
        }

        public static void TbDatum_MouseClick(object sender, MouseEventArgs e)
        {
            var tbBox = (TextBox)sender;
            // A click that leaves text selected collapses the selection to a caret at the end of
            // the text.
            if (tbBox.SelectedText != "")
            {
                tbBox.Select(tbBox.Text.Length, 0);
                tbBox.Select(tbBox.Text.Length, 0);
            }
        }
        public static void TbZeit_MouseClick(object sender, MouseEventArgs e)
        {
            var tbBox = (TextBox)sender;
            if (tbBox.SelectedText != "")
            {
                tbBox.Select(tbBox.Text.Length, 0);
                tbBox.Select(tbBox.Text.Length, 0);
            }
        }
        public static void TbDatum_Leave(object sender, EventArgs e)
        {
            TextBoxValidation.TextboxLeaveValueSet((TextBox)sender);
        }

        public static void TbDatum_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Cancel keeps focus in the box. Clearing the text means the next attempt to leave
            // meets an empty text, which CheckDatumAufOk accepts.
            if (!TextBoxValidation.CheckDatumAufOk(tb.Text))
            {
                e.Cancel = true;
                tb.Text = "";
            }
        }

        public static void TbZeit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Same handling as TbDatum_Validating, but the check is done by CheckZeitAufOk.
            if (!TextBoxValidation.CheckZeitAufOk(tb.Text))
            {
                e.Cancel = true;
                tb.Text = "";
            }
        }

        public static void TextBoxNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!TextBoxValidation.CheckNumberEingabe(e))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// KeyPress Event bei TextBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void TextBoxUpper_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Letters, digits and '-' are allowed here; letters arrive already uppercased by
            // CheckUpperEingabe.
            if (TextBoxValidation.CheckUpperEingabe(e, true))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shared digit limits for the Zahl handlers, defaulting to 12 and 2.
        /// PropertySetTextZahlFelder overwrites them for all boxes, so a box without a Tag uses the
        /// values from the most recent call.
        /// </summary>
        public static int mintVorKomma = 12;
        public static int mintNachKomma = 2;

        public static void VorNachKommaAusTag(System.Windows.Forms.TextBox tb)
        {
            int iSep = 0;
            // Only a Tag whose text contains a comma changes the limits. The parts before and
            // after the comma pass through ClsFunktionen.Mid and Val. With no Tag, or no comma,
            // the shared values stay.
            if (tb.Tag != null)
            {
                string strTag = tb.Tag.ToString();

                iSep = ClsFunktionen.InStr(strTag, ",");
                if (iSep > 0)
                {
                    mintVorKomma = ClsFunktionen.Val(ClsFunktionen.Mid(strTag, 1, iSep - 1));
                    mintNachKomma = ClsFunktionen.Val(ClsFunktionen.Mid(strTag, iSep + 1, 0));
                }
            }
        }
        public static void TextBox_ZahlLeave(object sender, EventArgs e)
        {
            #region anhand der Tags TAG 18,2 (vor Komma 18 nach Komma 2
            //die in den Tags gespeicherten Werte zwischenspeichern
            //z.B.: Wenn Anzeigefeld im Formular andere Zahlenformatierung verwendet wird

            int iVorKommaOld = TextBoxValidation.mintVorKomma;
            int iNachKommaOld = TextBoxValidation.mintNachKomma;

            System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;

            // This overwrites the shared limits for this one call. The saved values are written
            // back after formatting, so one box's Tag does not leak into other boxes.
            VorNachKommaAusTag(tb);


            #endregion
            TextBoxValidation.TextboxLeaveValueSet(tb);
            // Applies the Leave styling first, then replaces the text with its formatted form.
            tb.Text = TextBoxValidation.ZahlKomplettieren(tb.Text, TextBoxValidation.mintVorKomma, TextBoxValidation.mintNachKomma);

            //aus Zwischenspeicher zurück nach Property
            TextBoxValidation.mintVorKomma = iVorKommaOld;
            TextBoxValidation.mintNachKomma = iNachKommaOld;
        }

        public static void TextBox_ZeitLeave(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            TextBoxValidation.TextboxLeaveValueSet(tb);
            // Applies the Leave styling, then rewrites the text to HH:MM form where
            // ZeitKomplettieren can.
            tb.Text = ZeitKomplettieren(tb.Text);
        }

        public static void TextBox_KeyZahlPress(object sender, KeyPressEventArgs e)
        {
            //die in den Tags gespeicherten Werte zwischenspeichern
            //z.B.: Wenn Anzeigefeld im Formular andere Zahlenformatierung verwendet wird
            int iVorKommaOld = TextBoxValidation.mintVorKomma;
            int iNachKommaOld = TextBoxValidation.mintNachKomma;

            System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;

            VorNachKommaAusTag(tb);

            // The limits passed here come from this box's Tag if it has one, otherwise from the
            // shared defaults.
            if (!TextBoxValidation.CheckZahlEingabe(tb, e, TextBoxValidation.mintVorKomma, TextBoxValidation.mintNachKomma))
            {
                e.Handled = true;
            }

            //aus Zwischenspeicher zurück nach Property
            TextBoxValidation.mintVorKomma = iVorKommaOld;
            TextBoxValidation.mintNachKomma = iNachKommaOld;
        }

        public static void TextBox_KeyZeitPress(object sender, KeyPressEventArgs e)
        {
            if (!TextBoxValidation.CheckZeitEingabe((TextBox)sender, e))
            {
                e.Handled = true;
            }
        }

        #region Propertys
        public static void PropertySetAllgFelder(TextBox tb)
        {
            // Handlers are added with +=, so wiring the same box twice runs each handler twice.
            tb.Enter += TextBox_Enter;
            tb.Leave += TextBox_Leave;
            tb.MouseDown += Textbox_MouseDown;
        }
        public static void PropertySetAllgFelderUpper(TextBox tb)
        {
            tb.Enter += TextBox_Enter;
            tb.Leave += TextBox_Leave;
            tb.KeyPress += TextBoxUpper_KeyPress;
            tb.MouseDown += Textbox_MouseDown;
        }
        /// <summary>
        /// With ohneLeave true, no Leave handler is attached, so the box keeps its bold Enter
        /// styling after losing focus.
        /// </summary>
        public static void PropertySetTextNumberFelder(TextBox tb, bool ohneLeave = false)
        {
            tb.Enter += TextBox_Enter;
            if (!ohneLeave)
                tb.Leave += TextBox_Leave;
            tb.KeyPress += TextBoxNumber_KeyPress;
            tb.MouseDown += Textbox_MouseDown;
        }
        /// <summary>
        /// Date boxes: KeyPress filters characters, KeyDown shifts the date with keypad +/-, KeyUp
        /// adds dots and date suggestions, and Validating checks the text when focus leaves.
        /// </summary>
        public static void PropertySetDatumsFelder(TextBox tb, bool ohneLeave = false)
        {
            tb.Enter += TextBox_Enter;
            tb.Validating += TbDatum_Validating;
            if (!ohneLeave)
                tb.Leave += TbDatum_Leave;
            tb.KeyPress += TbDatum_KeyPress;
            tb.KeyDown += TbDatum_KeyDown;
            tb.KeyUp += TbDatum_KeyUp;
            tb.MouseDown += Textbox_MouseDown;
        }
        /// <summary>
        /// Writes the shared limits used by all Zahl boxes, not only tb.
        /// </summary>
        public static void PropertySetTextZahlFelder(TextBox tb, int vorKomma = 12, int nachKomma = 2, bool ohneLeave = false)
        {
            mintVorKomma = vorKomma;
            mintNachKomma = nachKomma;
            tb.Enter += TextBox_Enter;
            if (!ohneLeave)
                tb.Leave += TextBox_ZahlLeave;
            tb.KeyPress += TextBox_KeyZahlPress;
            tb.MouseDown += Textbox_MouseDown;
        }
        /// <summary>
        /// Here ohneLeave leaves out the MouseDown handler, while the Leave completion is always
        /// attached.
        /// </summary>
        public static void PropertySetTextZeitFelder(TextBox tb, bool ohneLeave = false)
        {
            tb.Enter += TextBox_Enter;
            tb.Validating += TbZeit_Validating;
            tb.Leave += TextBox_ZeitLeave;
            tb.KeyPress += TextBox_KeyZeitPress;
            if (!ohneLeave)
                tb.MouseDown += Textbox_MouseDown;
        }
        #endregion

        /// <summary>
        /// Selects from the caret to the end of the text, or selects all when the caret is at or
        /// past the end. Example: text "12345" with the caret at 2 selects "345".
        /// </summary>
        private static void Textbox_MouseDown(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            var selStart = tb.SelectionStart;
            tb.SelectionStart = selStart;
            if (selStart >= tb.TextLength)
            {
                tb.SelectAll();
            }
            else
            {
                tb.SelectionLength = tb.TextLength - selStart;
            }
        }


    }


}
