/*
 * Looks up one page's text by its key in an OleDb database file that sits beside the executable,
 * and keeps that text for later reading. OpenHandbuch opens the connection, queries by key and
 * stores the result for the HandbuchInhalt property. The connection stays open until CloseHandbuch
 * is called, so callers pair the two calls.
 */
using System;
using System.Windows.Forms;
using DatenManager;

namespace Layer
{
    public class CsHandbuch
    {
        OpenTmpDataBase tmpDM = new OpenTmpDataBase() { AccessMdb = true };
        System.Data.DataTable dt;
        System.Data.DataView dv;

        //Felder
        private string handbuchInhalt;
        public string HandbuchInhalt
        {
            get
            {
                return handbuchInhalt;
            }
        }

        /////****************************************************************///
        /////	Eine Handbuchseite wird anhand ihrer UnID in der Tabelle TInhalt gesucht
        /////	und der Inhalt als Text gespeichert.
        /////****************************************************************///
        public bool OpenHandbuch(string strMdb, string mstrUNID)
        {
            string strConnect = Application.StartupPath + "\\" + strMdb;

            try
            {
                if (tmpDM.OpenOledbConnection(strConnect))
                {
                    mstrUNID = mstrUNID.Replace(" ", "");
                    // Spaces are stripped and each single quote is doubled so the key fits inside
                    // a SQL string literal; for example A 1'B becomes 'A1''B'.
                    string strSql = "SELECT InInhalt FROM TInhalt WHERE InUnId = '" + mstrUNID.Replace("'", "''") + "'";
                    dt = tmpDM.GetDataTableAus(strSql);
                    dv = new System.Data.DataView(dt);
                    if (dv.Count > 0)
                    {
                        handbuchInhalt = dv[0][0].ToString();
                    }
                    // Returns true even when no row matches; HandbuchInhalt then keeps its earlier
                    // value, which is null before any hit.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether opening or querying, is shown to the user and reported as
                // false.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /////****************************************************************///
        /////	Die Verbindung zur Datenbank wird geschlossen.
        /////****************************************************************///
        public void CloseHandbuch()
        {
            tmpDM.CloseConnection();
        }
    }
}
