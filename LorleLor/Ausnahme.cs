using System;

namespace LorleLor
{
    /// <summary>
    /// Fehler einer ERiC-Funktion (Eric.PruefeFehler); EricErstell.Eric() fängt sie ab.
    /// </summary>
    public class Ausnahme : Exception
    {
        public Ausnahme(string strMeldung) : base(strMeldung)
        {
        }
    }
}
