namespace Layer
{
    /// <summary>
    /// Benutzerverwaltung: Rechte der Benutzer je Menuepunkt aus der Tabelle LoAdminUser.
    /// </summary>
    public class BenutzerVerw
    {
        /// <summary>
        /// Liefert das gespeicherte Recht des Benutzers für den Menuepunkt (15 = volles Recht);
        /// 0, wenn für Benutzer und Menuepunkt nichts hinterlegt ist.
        /// </summary>
        public int ModAdminRecht(int lngZertifikat, int intMandNr, string strMenuePunkt, string strProduktName)
        {
            int intRecht = 0;
            DataSimple clsUser = new DataSimple();

            clsUser.Open("SELECT BenutzerNr, MenuePunkt, Recht FROM LoAdminUser", "", false, false, "");
            clsUser.DataViewFilter("BenutzerNr = " + lngZertifikat + " AND MenuePunkt = '" + strMenuePunkt.Replace("'", "''") + "'");
            if (clsUser.DataRecordCount() > 0)
            {
                intRecht = clsUser.GetDataFieldIntValue("Recht", 0);
            }
            clsUser.Dispose();
            return intRecht;
        }
    }
}
