using System;
using System.Runtime.InteropServices;

namespace LorleLor
{
    /// <summary>
    /// Druckparameter für EricBearbeiteVorgang (Layout wie im C-API, Version 4).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class eric_druck_parameter
    {
        public uint version;
        public uint vorschau;
        public uint duplexDruck;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pdfName;
        public IntPtr fussText;
        public IntPtr pdfCallback;
        public IntPtr pdfCallbackBenutzerdaten;
    }

    /// <summary>
    /// Verschlüsselungsparameter (Version 3): Zertifikat-Handle und PIN als UTF-8-Zeiger.
    /// Eine Klasse, damit null als Nullzeiger übergeben werden kann.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class eric_verschluesselungs_parameter
    {
        public uint version;
        public uint zertfikatHandle;
        public IntPtr pin;
    }

    /// <summary>
    /// Angaben für EricCreateKey (Version 1), alle Texte als UTF-8-Zeiger.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class eric_zertifikat_parameter
    {
        public uint version;
        public IntPtr name;
        public IntPtr land;
        public IntPtr ort;
        public IntPtr adresse;
        public IntPtr email;
        public IntPtr organisation;
        public IntPtr abteilung;
        public IntPtr beschreibung;
    }
}
