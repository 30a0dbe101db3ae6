using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LorleLor
{
    /// <summary>
    /// Registriert für einen Vorgang den Log-Callback von ERiC und gibt ihn mit Dispose wieder frei;
    /// die Zeilen gehen an Trace. Der Delegate wird gehalten, solange ERiC ihn aufrufen kann.
    /// </summary>
    public class CallbackHandler : IDisposable
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void EricLogCallback(IntPtr zeile, IntPtr benutzerdaten);

        private Eric eric;
        private EricLogCallback logCallback;

        public CallbackHandler(Eric eric)
        {
            this.eric = eric;
            logCallback = SchreibeLog;
            Eric.PruefeFehler(eric.RegistriereLogCallback(logCallback), "EricRegistriereLogCallback");
        }

        private static void SchreibeLog(IntPtr zeile, IntPtr benutzerdaten)
        {
            int laenge = 0;
            while (Marshal.ReadByte(zeile, laenge) != 0)
                laenge++;
            byte[] utf8 = new byte[laenge];
            Marshal.Copy(zeile, utf8, 0, laenge);
            Trace.WriteLine("ERiC: " + System.Text.Encoding.UTF8.GetString(utf8));
        }

        public void Dispose()
        {
            if (logCallback != null)
            {
                eric.RegistriereLogCallback(null);
                logCallback = null;
            }
        }
    }
}
