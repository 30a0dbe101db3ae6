/*
 * Reads and writes a key-value text file without any cache. Every GetSetting reads the whole file
 * again, and every Write reads it, changes one line and rewrites the whole file. Both find their
 * line the same way: SucheAbschnitt returns the first header whose name matches, and
 * SucheSchluessel scans only from that header up to the next one for the first matching key.
 * FensterGetSetting and FensterSaveSetting build on these calls to keep a form's position and size
 * in a section named after the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace OwnFunctions
{
    /// <summary>
    /// Liest und schreibt Lohn.ini (IniPath, von Start gesetzt) in verwaltetem Code: [Abschnitt] und
    /// Schlüssel=Wert, Namen ohne Rücksicht auf Groß-/Kleinschreibung, Zeilen mit ";" sind Kommentare.
    /// </summary>
    public static class IniFiles
    {
        /// <summary>
        /// GetSetting returns its default while this is empty. Write needs a real path, because
        /// writing to an empty path throws.
        /// </summary>
        public static string IniPath { get; set; } = "";

        /// <summary>
        /// Wert des Schlüssels, oder strDefault wenn Datei, Abschnitt oder Schlüssel fehlen.
        /// </summary>
        public static string GetSetting(string strSection, string strKey, string strDefault)
        {
            if (string.IsNullOrEmpty(IniPath) || !File.Exists(IniPath)) return strDefault;
            // Reads the whole file as UTF-8 on every call.
            string[] arrZeilen = File.ReadAllLines(IniPath, Encoding.UTF8);
            int intZeile = SucheSchluessel(arrZeilen, strSection, strKey);
            if (intZeile < 0) return strDefault;
            // The value starts after the first "=", so it may contain further "=". For example
            // "Pfad = C:\a=b " gives "C:\a=b".
            string strWert = arrZeilen[intZeile].Substring(arrZeilen[intZeile].IndexOf('=') + 1).Trim();
            // Removes exactly one pair of surrounding quotes: "\"abc\"" becomes abc. A lone quote
            // character (length 1) stays as it is.
            if (strWert.Length >= 2 && strWert.StartsWith("\"") && strWert.EndsWith("\""))
            {
                strWert = strWert.Substring(1, strWert.Length - 2);
            }
            return strWert;
        }

        /// <summary>
        /// Schreibt Schlüssel=Wert; Abschnitt und Schlüssel werden angelegt, wenn sie fehlen.
        /// </summary>
        public static void Write(string strSection, string strKey, string strValue)
        {
            // A missing file starts as an empty list, so Write creates the file.
            List<string> lstZeilen = new List<string>();
            if (File.Exists(IniPath))
            {
                lstZeilen.AddRange(File.ReadAllLines(IniPath, Encoding.UTF8));
            }
            // Written without quotes or escaping, and using strKey exactly as the caller passed
            // it.
            string strNeu = strKey + "=" + strValue;
            int intZeile = SucheSchluessel(lstZeilen.ToArray(), strSection, strKey);
            if (intZeile >= 0)
            {
                // The whole old line is replaced, including its original spelling and spacing of
                // the key.
                lstZeilen[intZeile] = strNeu;
            }
            else
            {
                int intAbschnitt = SucheAbschnitt(lstZeilen.ToArray(), strSection);
                if (intAbschnitt < 0)
                {
                    // A missing section is added at the end of the file, together with its first
                    // key.
                    lstZeilen.Add("[" + strSection + "]");
                    lstZeilen.Add(strNeu);
                }
                else
                {
                    // hinter die letzte Zeile des Abschnitts, die keine Leerzeile ist
                    int intEnde = intAbschnitt + 1;
                    // Moves to the next section header, or to the end of the file.
                    while (intEnde < lstZeilen.Count && !IstAbschnitt(lstZeilen[intEnde]))
                    {
                        intEnde++;
                    }
                    // Steps back over blank lines. Example: "[A]"(0), "x=1"(1), ""(2), "[B]"(3).
                    // The scan stops at 3 and steps back to 2, so the new key goes between "x=1"
                    // and the blank line that separates it from [B].
                    while (intEnde > intAbschnitt + 1 && lstZeilen[intEnde - 1].Trim() == "")
                    {
                        intEnde--;
                    }
                    lstZeilen.Insert(intEnde, strNeu);
                }
            }
            // UTF-8 without a byte-order mark.
            File.WriteAllLines(IniPath, lstZeilen, new UTF8Encoding(false));
        }

        /// <summary>
        /// Stellt Lage und Größe des Fensters aus [Fenster_Name] wieder her, nur die gespeicherten Werte.
        /// </summary>
        public static void FensterGetSetting(Form frm)
        {
            // The section is named after frm.Name, so forms with the same Name share one entry.
            string strSection = "Fenster_" + frm.Name;
            int intWert;
            // Each value is applied only if it exists and parses as an integer. Missing values
            // keep the form's current value. Nothing checks the values against the screen.
            if (int.TryParse(GetSetting(strSection, "Left", ""), out intWert)) frm.Left = intWert;
            if (int.TryParse(GetSetting(strSection, "Top", ""), out intWert)) frm.Top = intWert;
            if (int.TryParse(GetSetting(strSection, "Width", ""), out intWert)) frm.Width = intWert;
            if (int.TryParse(GetSetting(strSection, "Height", ""), out intWert)) frm.Height = intWert;
        }

        /// <summary>
        /// Speichert Lage und Größe des Fensters (bei minimiertem/maximiertem Fenster die normale).
        /// </summary>
        public static void FensterSaveSetting(Form frm)
        {
            string strSection = "Fenster_" + frm.Name;
            // When the form is minimized or maximized, the normal bounds are saved instead of the
            // current ones.
            System.Drawing.Rectangle rect = frm.WindowState == FormWindowState.Normal ? frm.Bounds : frm.RestoreBounds;
            // Four separate Writes, each of which reads and rewrites the whole file.
            Write(strSection, "Left", rect.Left.ToString());
            Write(strSection, "Top", rect.Top.ToString());
            Write(strSection, "Width", rect.Width.ToString());
            Write(strSection, "Height", rect.Height.ToString());
        }

        private static bool IstAbschnitt(string strZeile)
        {
            string strTrim = strZeile.Trim();
            return strTrim.StartsWith("[") && strTrim.EndsWith("]");
        }

        private static int SucheAbschnitt(string[] arrZeilen, string strSection)
        {
            for (int i = 0; i < arrZeilen.Length; i++)
            {
                string strTrim = arrZeilen[i].Trim();
                // Name comparison ignores case and surrounding spaces, so "[ Fenster_Main ]"
                // matches "fenster_main". IstAbschnitt guarantees both brackets exist, so
                // Substring always stays in range.
                if (IstAbschnitt(strTrim) &&
                    string.Equals(strTrim.Substring(1, strTrim.Length - 2).Trim(), strSection, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int SucheSchluessel(string[] arrZeilen, string strSection, string strKey)
        {
            int intAbschnitt = SucheAbschnitt(arrZeilen, strSection);
            if (intAbschnitt < 0) return -1;
            // Stops at the next header, so keys in a later section with the same name are never
            // found.
            for (int i = intAbschnitt + 1; i < arrZeilen.Length && !IstAbschnitt(arrZeilen[i]); i++)
            {
                string strTrim = arrZeilen[i].Trim();
                int intGleich = strTrim.IndexOf('=');
                // intGleich > 0 rejects lines that start with "=". Lines starting with ";" are
                // skipped even if they contain "=". The first matching key wins.
                if (intGleich > 0 && !strTrim.StartsWith(";") &&
                    string.Equals(strTrim.Substring(0, intGleich).Trim(), strKey, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
