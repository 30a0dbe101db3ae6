/*
 * Keeps rows of LoMandanten and a current MandNr in static fields shared across the program.
 * OpenMandanten loads the list behind the BindingSource, inserts a default entry if the table is
 * empty, and takes the current number from the first row. BdMandanten, DtMandanten and
 * AktuelleMandNr only return this state, so they reflect the list only after OpenMandanten has
 * run.
 */
using System.Windows.Forms;
using DatenManager;
using System.Data;

namespace Layer
{
    public static class csMandanten
    {
        static Data dm = new Data();
        static DataTable dt = new DataTable();
        static string[] marPdfEingang = new string[1000];
        static BindingSource bd = new BindingSource();
        static int mandNr = 0;

        public static BindingSource BdMandanten()
        {
            return bd;
        }

        public static string GetPdfOrdner(int intMandnr)
        {
            // intMandnr indexes a 1000-slot array directly, so only 0 to 999 are valid; any other
            // number throws IndexOutOfRangeException.
            return marPdfEingang[intMandnr];
        }

        public static DataTable DtMandanten()
        {
            return dt;
        }

        public static int AktuelleMandNr()
        {
            return mandNr;
        }

        /// <summary>
        /// Returns the MandNr of the first row whose Start flag is set; otherwise the first
        /// non-zero MandNr, or 0 when there are no rows. For example, rows 101 (Start false) and
        /// 102 (Start true) give 102; if neither is flagged, the result is 101.
        /// </summary>
        public static int GetGlobalMandNr()
        {
            int intReturn = 0;
            DataSimple DataSimple = new DataSimple();
            DataSimple.Open("SELECT MandNr,Start FROM LoMandanten ORDER By MandNr", "", false, false, "");
            for (int i = 0; i < DataSimple.DataRecordCount(); i++)
            {
                if (intReturn == 0)
                {
                    intReturn = DataSimple.GetDataFieldIntValue("MandNr", i);
                }
                if (DataSimple.GetDataFieldBoolValue("Start", i))
                {
                    return DataSimple.GetDataFieldIntValue("MandNr", i); // der ist global als Start definiert
                }
            }
            return intReturn; // es ist keiner Global, den ersten nehmen
        }


        public static void OpenMandanten(int anzahl)
        {
            string strSql, strConcat;
            // The display column joins number and name, for example 101 - Name eingeben. SQL
            // Server needs Convert and the other dialect needs cStr to turn the number into text.
            if(DatenManager.GlobalParam.SqlServer)
            {
                strConcat = "(Convert(Varchar,MandNr) + ' - ' + MandName)";
            }
            else
            {
                strConcat = "(cStr(MandNr) + ' - ' + MandName)";
            }

            strSql = "SELECT TOP " + anzahl + " MandNr,MandName," + strConcat + " as cbListField FROM LoMandanten ORDER By MandNr";
            dt = dm.GetDataTable(strSql, false, "");
            if (dt.Rows.Count == 0)
            {
                dt = null; // die Tabelle leeren
                dt = dm.GetDataTable("SELECT TOP " + anzahl + " Sperre, MandNr,MandName,Start,SKR FROM LoMandanten ORDER By MandNr", false, "");

                // With no rows, a second query loads the editable columns so that a default row
                // with MandNr 101 can be added and written back through dm.UpdateDa. The display
                // query then runs again.
                DataRow EingangDtrNew = dt.NewRow();
                EingangDtrNew["Sperre"] = false;
                EingangDtrNew["MandNr"] = 101; // globaleMandantennr, demnach Multimandantenfähig gelöst.
                EingangDtrNew["MandName"] = "Name eingeben";
                EingangDtrNew["Start"] = false;
                EingangDtrNew["SKR"] = 0;
                dt.Rows.Add(EingangDtrNew);
                dm.UpdateDa();

                dt = null; // die Tabelle leeren
                dt = dm.GetDataTable(strSql, false, "");
            }
            bd.DataSource = dt;

            // Aktuelle Mandantennummer setzen
            mandNr = int.Parse(dt.Rows[0]["MandNr"].ToString());

        }
    }
}
