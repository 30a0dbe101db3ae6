/*
 * Opens and closes the global database connection through the static OpenDataBase, and records the
 * connection string and SQL Server flag in GlobalParam. It also reads and writes a lock flag in
 * the first row of the TVersion table. DatenbankAbschliessen sets the flag with a user and a
 * reason. DatenbankIstAbgeschlossen checks it and offers to lift it.
 */
using DatenManager;
using System;
using System.Data;
using System.Windows.Forms;

namespace Layer
{
    public class Open
    {
        private string openConnectionFehler = "";

        public string OpenConnectionFehler
        {
            get { return openConnectionFehler; }
            set { openConnectionFehler = value; }
        }

        public void SQL_Server(bool sql)
        {
            // Sets a global flag; DataSimple.Open copies it each time it loads data.
            GlobalParam.SqlServer = sql;
        }

        /// <summary>
        /// Öffnet die Datei
        /// </summary>
        public bool OpenDatei(string connectionString)
        {
            // The connection string goes into GlobalParam only after the connection opens, so a
            // failed attempt leaves the earlier value and sets the error text instead.
            if (OpenDataBase.OpenConnection(connectionString))
            {
                GlobalParam.ConnectionString = connectionString;
                return true;
            }

            openConnectionFehler = "Öffnen der Verbindung nicht erfolgreich";
            return false;
        }

        public void CloseConnection()
        {
            OpenDataBase.CloseConnection();
        }

        public string GetDataBasePfad()
        {
            return OpenDataBase.DataBasePfad();
        }

        /// <summary>
        /// Gibt true zurück wenn die Datenbank geschlossen ist
        /// </summary>
        public bool DatenbankIstAbgeschlossen(string userName, ref bool opened)
        {
            // Returns true only when the flag is set and the user declines to lift it. Lifting
            // clears the flag, writes userName into OpenUser, sets opened true and returns false.
            // An empty table or an unset flag returns false with opened false.
            Data dm = new Data();

            DataTable dt = new DataTable();
            dt = dm.GetDataTable("SELECT * FROM TVersion", false, "");
            if (dt.Rows.Count > 0)
            {
                // Convert.ToBoolean on a string accepts only "True" or "False", so a numeric flag
                // stored as "-1" throws FormatException here.
                if (Convert.ToBoolean(dt.Rows[0]["Abgeschlossen"].ToString()) == true)
                {
                    if (MessageBox.Show("Die Datei ist abgeschlossen:\r\n\r\nGrund: " + dt.Rows[0]["AbschlGrund"] +
                        "\r\nvon Anwender: " + dt.Rows[0]["AbschlUser"] + "\r\n\r\nIn der Datenbank sollten bis zum" +
                        " Entsperrren keine Bearbeitungen vorgenommen werden!\r\nSoll die Datenbank nun wieder" +
                        " freigebeen werden?", "Datenbanksperre", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        dt.Rows[0]["Abgeschlossen"] = false;
                        dt.Rows[0]["OpenUser"] = userName;
                        // The save goes through the same Data instance that loaded the table.
                        dm.UpdateDa();

                        dm = null;
                        dt.Dispose();
                        opened = true;
                        return false;
                    }

                    dm = null;
                    dt.Dispose();
                    opened = false;
                    return true;
                }

                dt.Dispose();
                dm = null;
                opened = false;
                return false;
            }

            dt.Dispose();
            dm = null;
            opened = false;
            return false;
        }

        /// <summary>
        /// zur unerlaubten Mehrfachnutzung der Datenbank
        /// </summary>
        public bool DatenbankAbschliessen(string userName, string grund)
        {
            // Returns false when TVersion has no row; otherwise it sets the flag, user and reason
            // on the first row and returns true without checking the result of UpdateDa.
            Data dm = new Data();

            DataTable dt = new DataTable();
            dt = dm.GetDataTable("SELECT * FROM TVersion", false, "");
            if (dt.Rows.Count > 0)
            {
                dt.Rows[0]["Abgeschlossen"] = true;
                dt.Rows[0]["AbschlUser"] = userName;
                dt.Rows[0]["AbschlGrund"] = grund;
                dm.UpdateDa();

                dm = null;
                dt.Dispose();
                return true;
            }

            return false;
        }
    }
}
