/*
 * Fetches one object through the native otto library and stores it on disk. StarteOtto passes the
 * static properties to OttoObjektHolen, copies the returned native buffer into a managed array,
 * writes it to DownloadPath\UnId.txt and then hands the buffer back to the library.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace LorleLor
{
    /// <summary>
    /// Wrapper der OTTO-Bibliothek ("otto" neben Lohn.exe): StarteOtto lädt das Objekt UnId aus dem
    /// ELSTER-Postfach in DownloadPath\&lt;UnId&gt;.txt. Schlägt der Abruf fehl, entsteht keine Datei
    /// (die Bibliothek schreibt den Grund in LogPath\otto.log).
    /// </summary>
    public static class csOtto
    {
        private const string OTTO_BIBLIOTHEK = "otto";

        /// <summary>
        /// On success, daten points to laenge bytes allocated by the library; OttoObjektFreigeben
        /// releases them.
        /// </summary>
        [DllImport(OTTO_BIBLIOTHEK)] private static extern int OttoObjektHolen(IntPtr logPfad, IntPtr zertPfad, IntPtr pin, IntPtr objektId,
            out IntPtr daten, out uint laenge);
        [DllImport(OTTO_BIBLIOTHEK)] private static extern void OttoObjektFreigeben(IntPtr daten);

        public static string LogPath { get; set; }
        public static string ZertPath { get; set; }
        public static string ZertPin { get; set; }
        public static string UnId { get; set; }
        public static string DownloadPath { get; set; }

        public static void StarteOtto()
        {
            IntPtr daten;
            uint laenge;
            // The four EricString values are needed only during the OttoObjektHolen call, so they
            // are disposed before the result is copied.
            using (EricString log = new EricString(LogPath))
            using (EricString zert = new EricString(ZertPath))
            using (EricString pin = new EricString(ZertPin))
            using (EricString id = new EricString(UnId))
            {
                // A nonzero result returns before anything is written or freed.
                if (OttoObjektHolen(log.Utf8, zert.Utf8, pin.Utf8, id.Utf8, out daten, out laenge) != 0)
                    return;
            }
            try
            {
                byte[] inhalt = new byte[laenge];
                Marshal.Copy(daten, inhalt, 0, (int)laenge);
                File.WriteAllBytes(DownloadPath + "\\" + UnId + ".txt", inhalt);
            }
            finally
            {
                // Runs even if the copy or the write throws, so the library buffer is always
                // returned.
                OttoObjektFreigeben(daten);
            }
        }
    }
}
