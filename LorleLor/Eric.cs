/*
 * Calls the native ERiC library through P/Invoke. Each string argument is copied into an
 * EricString for the call, and each output comes back in an EricPuffer created against this
 * instance. The using blocks free both after the call, once the content has been read into the out
 * parameter. Most wrappers return the raw eric_fehlercode to the caller. The constructor turns a
 * failure into an Ausnahme through PruefeFehler, and Beende shuts the library down only if this
 * instance started it.
 */
using System;
using System.Runtime.InteropServices;

namespace LorleLor
{
    /// <summary>
    /// Wrapper des ERiC-C-API (Bibliothek "ericapi" neben Lohn.exe). Zeichenketten gehen als
    /// UTF-8 (EricString) hinein und kommen über Rückgabepuffer (EricPuffer) zurück.
    /// </summary>
    public class Eric
    {
        /// <summary>
        /// The name is given without an extension, so the runtime adds the platform's library
        /// suffix when it loads it.
        /// </summary>
        private const string ERIC_BIBLIOTHEK = "ericapi";
        /// <summary>
        /// True only when this instance called EricInitialisiere successfully. Beende clears it
        /// before calling EricBeende, so a second call does nothing.
        /// </summary>
        private bool blnInitialisiert;

        #region Native Funktionen
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricInitialisiere(IntPtr pluginPfad, IntPtr logPfad);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricBeende();
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricGetHandleToCertificate(out uint hToken, out uint iInfoPinSupport, IntPtr pfad);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricCloseHandleToCertificate(uint hToken);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricHoleZertifikatEigenschaften(uint hToken, IntPtr pin, IntPtr puffer);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricGetPublicKey(eric_verschluesselungs_parameter parameter, IntPtr puffer);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricCreateTH(IntPtr xml, IntPtr verfahren, IntPtr datenart, IntPtr vorgang,
            IntPtr testmerker, IntPtr herstellerId, IntPtr datenLieferant, IntPtr versionClient, IntPtr publicKey, IntPtr puffer);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricCheckXML(IntPtr xml, IntPtr datenartVersion, IntPtr fehlertextPuffer);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricBearbeiteVorgang(IntPtr xml, IntPtr datenartVersion, uint flags,
            eric_druck_parameter druck, eric_verschluesselungs_parameter krypto, IntPtr transferHandle, IntPtr rueckgabePuffer, IntPtr serverantwortPuffer);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricHoleFehlerText(int code, IntPtr puffer);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricCreateKey(IntPtr pin, IntPtr pfad, eric_zertifikat_parameter zertifikat);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricDekodiereDaten(uint hToken, IntPtr pin, IntPtr base64, IntPtr puffer);
        [DllImport(ERIC_BIBLIOTHEK)] private static extern eric_fehlercode EricRegistriereLogCallback(CallbackHandler.EricLogCallback callback, IntPtr benutzerdaten);
        /// <summary>
        /// EntryPoint keeps the native buffer function names while the C# externs are renamed with
        /// a Nativ prefix. Without it they would clash with the public wrappers of the same name
        /// and signature.
        /// </summary>
        [DllImport(ERIC_BIBLIOTHEK, EntryPoint = "EricRueckgabepufferErzeugen")] private static extern IntPtr NativRueckgabepufferErzeugen();
        [DllImport(ERIC_BIBLIOTHEK, EntryPoint = "EricRueckgabepufferInhalt")] private static extern IntPtr NativRueckgabepufferInhalt(IntPtr puffer);
        [DllImport(ERIC_BIBLIOTHEK, EntryPoint = "EricRueckgabepufferLaenge")] private static extern uint NativRueckgabepufferLaenge(IntPtr puffer);
        [DllImport(ERIC_BIBLIOTHEK, EntryPoint = "EricRueckgabepufferFreigeben")] private static extern eric_fehlercode NativRueckgabepufferFreigeben(IntPtr puffer);
        #endregion

        /// <summary>
        /// Initialisiert ERiC mit dem Plugin- und dem Log-Verzeichnis, wenn blnInitialisiere gesetzt ist.
        /// </summary>
        public Eric(string strHomeDir, string strLogDir, bool blnInitialisiere)
        {
            // With blnInitialisiere false the object can still make calls, but it never
            // initializes the library or shuts it down.
            if (blnInitialisiere)
            {
                using (EricString home = new EricString(strHomeDir))
                using (EricString log = new EricString(strLogDir))
                {
                    // If initialization fails, PruefeFehler throws before blnInitialisiert is set,
                    // so Beende will not call EricBeende for this instance.
                    PruefeFehler(EricInitialisiere(home.Utf8, log.Utf8), "EricInitialisiere");
                }
                blnInitialisiert = true;
            }
        }

        /// <summary>
        /// True bei ERIC_OK, sonst Ausnahme mit Funktionsname und Fehlertext.
        /// </summary>
        public static bool PruefeFehler(eric_fehlercode rc, string strFunktion)
        {
            if (rc == eric_fehlercode.ERIC_OK)
                return true;
            // The message joins the function name with the text that EricDef returns for the code,
            // passed as a decimal string, for example "EricInitialisiere: " followed by that text.
            throw new Ausnahme(strFunktion + ": " + EricDef.GetEricFehlerCode(((int)rc).ToString()));
        }

        public void Beende()
        {
            if (blnInitialisiert)
            {
                blnInitialisiert = false;
                EricBeende();
            }
        }

        #region Rückgabepuffer
        public IntPtr RueckgabepufferErzeugen()
        {
            return NativRueckgabepufferErzeugen();
        }

        public int RueckgabepufferLaenge(IntPtr handle)
        {
            // The native length is an unsigned int and is cast to int for the caller.
            return (int)NativRueckgabepufferLaenge(handle);
        }

        public IntPtr RueckgabepufferInhalt(IntPtr handle)
        {
            return NativRueckgabepufferInhalt(handle);
        }

        public eric_fehlercode RueckgabepufferFreigeben(IntPtr handle)
        {
            return NativRueckgabepufferFreigeben(handle);
        }
        #endregion

        #region Zertifikat
        public eric_fehlercode GetHandleToCertificate(out uint hToken, out uint iInfoPinSupport, string strPfad)
        {
            using (EricString pfad = new EricString(strPfad))
            {
                return EricGetHandleToCertificate(out hToken, out iInfoPinSupport, pfad.Utf8);
            }
        }

        public eric_fehlercode CloseHandleToCertificate(uint hToken)
        {
            return EricCloseHandleToCertificate(hToken);
        }

        public eric_fehlercode HoleZertifikatEigenschaften(uint hToken, string strPin, out string strXml)
        {
            using (EricString pin = new EricString(strPin))
            using (EricPuffer puffer = new EricPuffer(this))
            {
                // The buffer content is read before the buffer is disposed, and it is returned
                // even when rc reports an error, so the caller also gets any text written on
                // failure.
                eric_fehlercode rc = EricHoleZertifikatEigenschaften(hToken, pin.Utf8, puffer.Handle);
                strXml = puffer.Inhalt;
                return rc;
            }
        }

        public eric_fehlercode GetPublicKey(eric_verschluesselungs_parameter cryptoParameter, out string strPublicKey)
        {
            using (EricPuffer puffer = new EricPuffer(this))
            {
                eric_fehlercode rc = EricGetPublicKey(cryptoParameter, puffer.Handle);
                strPublicKey = puffer.Inhalt;
                return rc;
            }
        }

        public eric_fehlercode CreateKey(string strPin, string strPfad, eric_zertifikat_parameter zertParameter)
        {
            using (EricString pin = new EricString(strPin))
            using (EricString pfad = new EricString(strPfad))
            {
                return EricCreateKey(pin.Utf8, pfad.Utf8, zertParameter);
            }
        }

        public eric_fehlercode DekodiereDaten(uint hToken, string strPin, string strXml, out string strDekodiert)
        {
            using (EricString pin = new EricString(strPin))
            using (EricString xml = new EricString(strXml))
            using (EricPuffer puffer = new EricPuffer(this))
            {
                eric_fehlercode rc = EricDekodiereDaten(hToken, pin.Utf8, xml.Utf8, puffer.Handle);
                strDekodiert = puffer.Inhalt;
                return rc;
            }
        }
        #endregion

        #region Vorgang
        public eric_fehlercode CreateTH(string strXml, string strVerfahren, string strDatenart, string strVorgang, string strTestmerker,
            string strHerstellerId, string strDatenLieferant, string strVersionClient, string strPublicKey, out string strRueckgabeXml)
        {
            using (EricString xml = new EricString(strXml))
            using (EricString verfahren = new EricString(strVerfahren))
            using (EricString datenart = new EricString(strDatenart))
            using (EricString vorgang = new EricString(strVorgang))
            using (EricString testmerker = new EricString(strTestmerker))
            using (EricString herstellerId = new EricString(strHerstellerId))
            using (EricString datenLieferant = new EricString(strDatenLieferant))
            using (EricString versionClient = new EricString(strVersionClient))
            using (EricString publicKey = new EricString(strPublicKey))
            using (EricPuffer puffer = new EricPuffer(this))
            {
                // The ten arguments are passed in the order of the native declaration, with the
                // buffer handle last.
                eric_fehlercode rc = EricCreateTH(xml.Utf8, verfahren.Utf8, datenart.Utf8, vorgang.Utf8, testmerker.Utf8, herstellerId.Utf8,
                    datenLieferant.Utf8, versionClient.Utf8, publicKey.Utf8, puffer.Handle);
                strRueckgabeXml = puffer.Inhalt;
                return rc;
            }
        }

        public eric_fehlercode CheckEricXml(string strXml, string strDatenartVersion, ref string strFehlertext)
        {
            using (EricString xml = new EricString(strXml))
            using (EricString datenartVersion = new EricString(strDatenartVersion))
            using (EricPuffer puffer = new EricPuffer(this))
            {
                eric_fehlercode rc = EricCheckXML(xml.Utf8, datenartVersion.Utf8, puffer.Handle);
                strFehlertext = puffer.Inhalt;
                return rc;
            }
        }

        /// <summary>
        /// Validiert, druckt und/oder sendet; der Transferhandle wird nur mit blnSetzeTransferHandle übergeben.
        /// </summary>
        public eric_fehlercode BearbeiteVorgang(string strXml, string strDatenartVersion, uint uFlags, eric_druck_parameter druckParameter,
            eric_verschluesselungs_parameter cryptoParameter, ref uint transferHandle, out string strRueckgabeXml, out string strServerAntwortXml,
            bool blnSetzeTransferHandle)
        {
            // Stays IntPtr.Zero when no transfer handle is requested, so ERiC receives a null
            // pointer for it.
            IntPtr handle = IntPtr.Zero;
            using (EricString xml = new EricString(strXml))
            using (EricString datenartVersion = new EricString(strDatenartVersion))
            using (EricPuffer rueckgabe = new EricPuffer(this))
            using (EricPuffer serverAntwort = new EricPuffer(this))
            {
                try
                {
                    if (blnSetzeTransferHandle)
                    {
                        // Allocates four bytes of unmanaged memory and writes the caller's current
                        // handle value into them. ERiC can then read the value and change it in
                        // place.
                        handle = Marshal.AllocHGlobal(sizeof(uint));
                        Marshal.WriteInt32(handle, (int)transferHandle);
                    }
                    eric_fehlercode rc = EricBearbeiteVorgang(xml.Utf8, datenartVersion.Utf8, uFlags, druckParameter, cryptoParameter, handle,
                        rueckgabe.Handle, serverAntwort.Handle);
                    if (blnSetzeTransferHandle)
                        transferHandle = (uint)Marshal.ReadInt32(handle);
                    strRueckgabeXml = rueckgabe.Inhalt;
                    strServerAntwortXml = serverAntwort.Inhalt;
                    return rc;
                }
                finally
                {
                    // The finally block frees the unmanaged handle even if the native call or
                    // reading a buffer throws.
                    if (handle != IntPtr.Zero)
                        Marshal.FreeHGlobal(handle);
                }
            }
        }

        public string HoleFehlerText(eric_fehlercode rc)
        {
            using (EricPuffer puffer = new EricPuffer(this))
            {
                // The buffer content is returned whatever code EricHoleFehlerText itself returns.
                EricHoleFehlerText((int)rc, puffer.Handle);
                return puffer.Inhalt;
            }
        }
        #endregion

        internal eric_fehlercode RegistriereLogCallback(CallbackHandler.EricLogCallback callback)
        {
            // No user data is passed. CallbackHandler.Dispose calls this with a null callback to
            // unregister the logger.
            return EricRegistriereLogCallback(callback, IntPtr.Zero);
        }
    }
}
