/*
 * Keyboard helpers for WinForms combo boxes: type-ahead search that collects typed characters in a
 * caller-owned string passed by ref, arrow and Delete keys that clear that string, and a check
 * that a from-account does not exceed a to-account. The caller must keep the same searchValue
 * variable between key events so that the characters add up.
 */
using System;
using System.Windows.Forms;
using DatenManager;

namespace OwnFunctions
{
    public static class CbComboBox
    {
        /// <summary>
        /// Delete, Up and Down clear the search and are marked handled; Up and Down move only
        /// within the item bounds, and any other key passes through unchanged.
        /// </summary>
        public static void CbKeyDown(ComboBox Cb, System.Windows.Forms.KeyEventArgs e, ref string searchValue)
        {
            // Beenden der Suche bei Delete Taste und zurücksetzen empty value
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                searchValue = "";
                if (e.KeyCode == Keys.Delete)
                {
                    // Index 0 is the reset position here and in CbKeyPress.
                    Cb.SelectedIndex = 0;
                }
                else
                {
                    if (e.KeyCode == Keys.Down)
                        if (Cb.SelectedIndex < Cb.Items.Count - 1)
                            Cb.SelectedIndex++;

                    if (e.KeyCode == Keys.Up)
                        if (Cb.SelectedIndex > 0)
                            Cb.SelectedIndex--;

                }
                e.Handled = true;
            }
        }



        /// <summary>
        /// Adds the typed character (digits only when numeric) to searchValue, then selects the
        /// first item that starts with it, or exactly matches it when exact is set; Enter is
        /// ignored.
        /// </summary>
        public static void CbKeyPress(ComboBox Cb, KeyPressEventArgs e, ref string searchValue, bool numeric, bool exact = false)
        {
            // Enter beendet die Eingabe

            if (e.KeyChar == '\r')
                return;

            // Selection still at 0 means the last search was reset or failed, so a new search
            // begins.
            if (Cb.SelectedIndex == 0)
                searchValue = "";

            Cb.SelectedIndex = 0;


            if (numeric)
            {
                if (char.IsDigit(e.KeyChar))
                    searchValue += e.KeyChar.ToString();
            }
            else
                searchValue += e.KeyChar.ToString();


            e.Handled = true;
            if (Cb.SelectedValue != null)
            {
                if (ClsFunktionen.InStr(Cb.SelectedValue.ToString(), searchValue) <= 0)
                {
                    if (!exact)
                        Cb.SelectedIndex = Cb.FindString(searchValue);
                    else
                        Cb.SelectedIndex = Cb.FindStringExact(searchValue);
                }
            }
            else
            {
                if (!exact)
                    Cb.SelectedIndex = Cb.FindString(searchValue);
                else
                    Cb.SelectedIndex = Cb.FindStringExact(searchValue);
            }


            // No match, e.g. typing "x" with no item starting with "x": beep, select index 0 and
            // start over.
            if (Cb.SelectedIndex < 0)
            {
                System.Console.Beep();
                Cb.SelectedIndex = 0;
                searchValue = "";
            }
        }


        /// <summary>
        /// Autosuche
        /// </summary>
        public static void CbKeyPressNew(ComboBox Cb, KeyPressEventArgs e, ref string searchValue, bool numeric, bool exact = false)
        {
            // Control characters such as Backspace are not handled here, so the default behaviour
            // applies.
            Cb.DroppedDown = true;

            if (char.IsControl(e.KeyChar))
            {
                return;
            }
            // With text "Ber", caret at 2 and "l" typed, new_string is "Bel"; an exact match is
            // tried first, then a prefix match.
            string new_string = Cb.Text.Substring(0, Cb.SelectionStart) + e.KeyChar;
            //Shows selected item based on the keyboard key
            int index = Cb.FindStringExact(new_string);
            if (index == -1)
            {
                index = Cb.FindString(new_string);
            }
            // Index can be -1, which clears the selection.
            Cb.SelectedIndex = index;
            Cb.SelectionStart = new_string.Length;
            // Selects the completed tail so the next keystroke replaces it.
            Cb.SelectionLength = Cb.Text.Length - Cb.SelectionStart;
            e.Handled = true;
        }

        /// <summary>
        /// Returns false and shows a message when the from-account number is greater than the
        /// to-account number; when suchwort is true, nothing is checked. int.Parse throws if a
        /// selected value is not an integer.
        /// </summary>
        public static bool ValidateKontoAuswahl(ComboBox CbVonKonto, ComboBox CbBisKonto, bool suchwort)
        {
            if (!suchwort)
            {
                int iVon = int.Parse(CbVonKonto.SelectedValue.ToString()),
                    iBis = int.Parse(CbBisKonto.SelectedValue.ToString());

                if (iVon > iBis)
                {
                    MessageBox.Show("Das Von-Konto darf nicht größer als das Bis-Konto sein!", "Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            return true;
        }
    }
}
