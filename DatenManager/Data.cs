/*
 * Runs SQL against either SQL Server through SqlClient or an OLE DB source, choosing the provider
 * on every call from GlobalParam.gblnSQLServer and using connections and commands held by
 * OpenDataBase. Scalar helpers convert the first value of a result to a typed value and fall back
 * to 0, false or an empty string when anything throws, while other methods show the exception in a
 * message box. GetDataTable fills a fresh DataSet through a new adapter kept in da or daSQL.
 * UpdateDaTable and UpdateDa build their insert, update and delete commands from that same stored
 * adapter, so the table being saved should be the one loaded last. Schema methods list tables and
 * read column metadata to find tables containing a given column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace DatenManager
{
    public class Data
    {
        /// <summary>
        /// Only GetDataSet assigns this field; other methods declare a local or parameter named dt
        /// that hides it.
        /// </summary>
        public DataTable dt = new DataTable();
        /// <summary>
        /// Replaced by every OLE DB load in GetDataTable and SetDataTable. UpdateDaTable and
        /// UpdateDa use whichever adapter was stored last, so loading another query in between
        /// changes the SELECT that their command builder works from.
        /// </summary>
        public OleDbDataAdapter da = new OleDbDataAdapter();
        /// <summary>
        /// SQL Server counterpart of da, replaced by GetDataTable and read by UpdateDaTable and
        /// UpdateDa in the same way.
        /// </summary>
        public SqlDataAdapter daSQL = new SqlDataAdapter();
        /// <summary>
        /// Replaced by a new DataSet on each GetDataTable and SetDataTable call, so tables added
        /// earlier through AddTableToDs are dropped by the next load.
        /// </summary>
        public DataSet ds = new DataSet();
        private readonly OleDbCommand command = new OleDbCommand();
        /// <summary>
        /// Holds the last exception caught by the update methods; it is not cleared on success, so
        /// it can still hold an old error after a later call succeeds.
        /// </summary>
        public Exception MyException;

        static void Main()
        {
         
        }

        /// <summary>
        /// A DataTable can belong to only one DataSet, so Add throws if the table already sits in
        /// another DataSet or if ds already has a table of the same name.
        /// </summary>
        public void AddTableToDs(DataTable dt)
        {
            ds.Tables.Add(dt);
        }

        /// <summary>
        /// Setting this lets a caller choose the adapter that UpdateDaTable and UpdateDa later use
        /// for the OLE DB path.
        /// </summary>
        public OleDbDataAdapter DataAdapterOleDb
        {
            get { return da; }
            set { da = value; }
        }

        /// <summary>
        /// Setting this lets a caller choose the adapter that UpdateDaTable and UpdateDa later use
        /// for the SQL Server path.
        /// </summary>
        public SqlDataAdapter DataAdapterSql
        {
            get { return daSQL; }
            set { daSQL = value; }
        }


        public bool GetDataSet(string SQL)
        {
            dt = new DataTable();
            return true;
        }

        /// <summary>
        /// Runs a statement that returns no rows and reports success as true; on any exception it
        /// shows the full exception text and returns false. With transActionActivate the command
        /// comes from OpenDataBase instead of a new command on the shared connection.
        /// </summary>
        public bool SQL_Command(string SQL, bool transActionActivate = false)
        {
            bool returnvalue = false;

            try
            {
                if (GlobalParam.gblnSQLServer == false)
                {
                    OleDbCommand command;
                    if (transActionActivate)
                        command = OpenDataBase.OpenOleDbCmdCommand(SQL);
                    else
                        command = new OleDbCommand(SQL, OpenDataBase.gConn);
                    command.ExecuteNonQuery();
                    // The affected-row count is ignored, so an UPDATE that matches no rows still
                    // returns true.
                    return true;
                }
                else
                {
                    SqlCommand command;
                    if (transActionActivate)
                        command = OpenDataBase.OpenSqlCmdCommand(SQL);
                    else
                        command = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                returnvalue = false;
            }

            return returnvalue;
        }

        /// <summary>
        /// Returns the first column of the first row as a long. No rows gives null, which Convert
        /// turns into 0, and a DBNull value throws InvalidCastException, which the catch also turns
        /// into 0. A real 0 therefore looks the same as a failure.
        /// </summary>
        public long SQL_ExecuteScalarLongValue(string SQL, bool transActionActivate = false)
        {
            long retVal;
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommand command;
                    if (transActionActivate)
                        command = OpenDataBase.OpenSqlCmdCommand(SQL);
                    else
                        command = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    // Convert.ToInt64 rounds fractional values to even, so 2.5 becomes 2 and 3.5
                    // becomes 4.
                    retVal = Convert.ToInt64(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            else
            {
                try
                {
                    OleDbCommand command;
                    if (transActionActivate)
                        command = OpenDataBase.OpenOleDbCmdCommand(SQL);
                    else
                        command = new OleDbCommand(SQL, OpenDataBase.gConn);
                    retVal = Convert.ToInt64(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same path as SQL_ExecuteScalarLongValue but narrowed to int. A value outside the int
        /// range, such as 3000000000, throws OverflowException and comes back as 0.
        /// </summary>
        public int SQL_ExecuteScalarIntValue(string SQL, bool transActionActivate = false)
        {
            int retVal;
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommand command;
                    if (transActionActivate)
                        command = OpenDataBase.OpenSqlCmdCommand(SQL);
                    else
                        command = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    retVal = Convert.ToInt32(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            else
            {
                try
                {
                    OleDbCommand command;
                    if (transActionActivate)
                        command = OpenDataBase.OpenOleDbCmdCommand(SQL);
                    else
                        command = new OleDbCommand(SQL, OpenDataBase.gConn);
                    retVal = Convert.ToInt32(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Has no transaction option, so it always builds a new command on the shared connection.
        /// Null, DBNull and conversion failures all give 0.
        /// </summary>
        public decimal SQL_ExecuteScalarDecValue(string SQL)
        {
            decimal retVal;
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommand command = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    retVal = Convert.ToDecimal(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            else
            {
                try
                {
                    OleDbCommand command = new OleDbCommand(SQL, OpenDataBase.gConn);
                    retVal = Convert.ToDecimal(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the first column of the first row as text. The loop returns on the first
        /// successful Read, so later rows are never read. No rows gives "", and a DBNull value also
        /// gives "" through ToString.
        /// </summary>
        public string SQL_ExecuteGetStringValue(string SQL, bool transActionActivate = false)
        {
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    // On this branch transActionActivate is not consulted, and failures return ""
                    // without a message, unlike the OLE DB branch.
                    SqlCommand cmd = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    // The using block disposes the reader even when the return inside the loop
                    // leaves it. SqlClient allows only one open reader per connection unless MARS
                    // is enabled, so a reader left open would block the next command.
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    while (dr.Read())
                    {
                        return dr[0].ToString();
                    }
                    return "";
                }
                catch
                {
                    return "";
                }
            }
            else
            {
                try
                {
                    if (transActionActivate)
                    {
                        using (OleDbDataReader dr = OpenDataBase.OpenOleDbCmdCommand(SQL).ExecuteReader())
                        while (dr.Read())
                        {
                            return dr[0].ToString();
                        }
                        return "";
                    }
                    else
                    {
                        OleDbCommand cmd = new OleDbCommand(SQL, OpenDataBase.gConn);
                        using (OleDbDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                        {
                            return dr[0].ToString();
                        }
                        return "";
                    }
                
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                    return "";
                }
            }
        }

        /// <summary>
        /// Convert.ToBoolean maps numbers to true when they are non-zero and parses the strings
        /// "True" and "False". Null gives false, and any other string throws, which is also
        /// reported as false.
        /// </summary>
        public bool SQL_ExecuteScalarBoolValue(string SQL, bool transActionActivate = false)
        {
            bool retVal;
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    // This branch ignores transActionActivate and always uses the shared
                    // connection.
                    SqlCommand command = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    retVal = Convert.ToBoolean(command.ExecuteScalar());
                }
                catch
                {
                    retVal = false;
                }
            }
            else
            {
                try
                {
                    OleDbCommand command;
                    if (transActionActivate)
                        command = OpenDataBase.OpenOleDbCmdCommand(SQL);
                    else
                        command = new OleDbCommand(SQL, OpenDataBase.gConn);
                    retVal = Convert.ToBoolean(command.ExecuteScalar());
                }
                catch
                {
                    retVal = false;
                }
            }
            return retVal;
        }

        public double SQL_ExecuteScalar_Summe(string SQL)
        {
            double retVal;
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommand command = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    retVal = Convert.ToDouble(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            else
            {
                try
                {
                    OleDbCommand command = new OleDbCommand(SQL, OpenDataBase.gConn);
                    retVal = Convert.ToDouble(command.ExecuteScalar());
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Expects a query that returns a count in its first column. Failures show the exception
        /// and return 0; the OLE DB branch shows it under the caption "Fehler bei Update".
        /// </summary>
        public int RecordCount(string SQL_Count)
        {
            int retVal;
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommand command = new SqlCommand(SQL_Count, OpenDataBase.gConnSQL);
                    retVal = Convert.ToInt32(command.ExecuteScalar());
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                    retVal = 0;
                }
            }
            else
            {
                try
                {
                    OleDbCommand command = new OleDbCommand(SQL_Count, OpenDataBase.gConn);
                    retVal = Convert.ToInt32(command.ExecuteScalar());
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "Fehler bei Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    retVal = 0;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Turns each row into a string array holding its first arrayDimension columns; DBNull
        /// values become "". Unlike most methods here, errors are wrapped and rethrown rather than
        /// shown. An arrayDimension larger than the column count makes dr[i] throw, and 0 yields
        /// one empty array per row.
        /// </summary>
        public List<string[]> DataExecuteReader(string SQL, int arrayDimension)
        {
            List<string[]> returnvalue = new List<string[]>();
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    SqlDataReader dr = myCommand.ExecuteReader();
                    while (dr.Read())   //Tabellendurchlauf
                    {
                        string[] Reader = new string[arrayDimension];
                        for (var i = 0; i < arrayDimension; i++)
                        {
                            Reader[i] = dr[i].ToString();
                        }
                        returnvalue.Add(Reader);
                    }
                    // Closing releases the connection for the next command on it.
                    dr.Close();
                }
                catch (Exception ex)
                {
                    throw new Exception("Fehler bei DataReader", ex);
                }
                return returnvalue;
            }
            else
            {
                try
                {
                    OleDbCommand myCommand = new OleDbCommand(SQL, OpenDataBase.gConn);
                    OleDbDataReader dr = myCommand.ExecuteReader();

                    while (dr.Read())   //Tabellendurchlauf
                    {
                        string[] Reader = new string[arrayDimension];

                        for (int i = 0; i < arrayDimension; i++)
                        {
                            Reader[i] = dr[i].ToString();
                        }
                        returnvalue.Add(Reader);
                    }
                    dr.Close();
                }
                catch (Exception ex)
                {
                    throw new Exception("Fehler bei DataReader", ex);
                }

                return returnvalue;
            }
        }

        /// <summary>
        /// Lists table names from column index 2 of the schema table, which is TABLE_NAME in both
        /// the SqlClient and OLE DB Tables collections. The OLE DB branch restricts the listing to
        /// type "TABLE". The SQL Server branch passes no restriction, so its list also includes
        /// views.
        /// </summary>
        public List<string> GetAllTables()
        {
            List<string> ret = new List<string>();
            DataTable dt = new DataTable();
            if (GlobalParam.gblnSQLServer)
            {
                dt = OpenDataBase.gConnSQL.GetSchema("Tables");
                int count = dt.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    string tablename = dt.Rows[i][2].ToString();
                    // The returned schema is discarded, but the query still runs for each table
                    // without a try block, so the first failing schema query ends the whole
                    // listing with an exception.
                    TabellenSchema("SELECT * FROM " + tablename);
                    ret.Add(tablename);
                }
                return ret;
            }
            else
            {
                // Restrictions are catalog, schema, table name and table type; null leaves a
                // position unfiltered.
                dt = OpenDataBase.gConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                int count = dt.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    string tablename = dt.Rows[i][2].ToString();
                    TabellenSchema("SELECT * FROM " + tablename);
                    ret.Add(tablename);
                }
                return ret;
            }
        }

        /// <summary>
        /// CommandBehavior.SchemaOnly returns column metadata without reading any rows.
        /// GetSchemaTable yields one row per result column, with a ColumnName field among others.
        /// For example, SELECT * over a table with three columns gives three rows.
        /// </summary>
        public DataTable TabellenSchema(string SQL)
        {
            if (GlobalParam.gblnSQLServer)
            {
                //Schema
                SqlCommand command = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                SqlDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly);
                DataTable tabSchema = reader.GetSchemaTable();
                reader.Close();
                return tabSchema;
            }
            else
            {
                OleDbCommand command = new OleDbCommand(SQL, OpenDataBase.gConn);
                OleDbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly);
                DataTable tabSchema = reader.GetSchemaTable();
                reader.Close();
                return tabSchema;
            }
        }

        /// <summary>
        /// Expects a schema table from TabellenSchema, because it reads the ColumnName field; a
        /// table without that column makes the indexer throw. Both sides are lowercased, so
        /// "KundenID" matches "kundenid".
        /// </summary>
        public bool FieldInDataTable(DataTable dt, string fieldName)
        {
            foreach (DataRow row in dt.Rows)
            {
                if (row["ColumnName"].ToString().ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the same table list as GetAllTables and keeps only the tables whose column schema
        /// contains fieldName.
        /// </summary>
        public List<string> GetAlleTabellen(string fieldName) //Alle Tabellen, die ein Feld mit dem übergebenen Namen enthalten.
        {
            List<string> ret = new List<string>();
            DataTable dt = new DataTable();
            if (GlobalParam.gblnSQLServer)
            {
                dt = OpenDataBase.gConnSQL.GetSchema("Tables");
                int count = dt.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    string tablename = dt.Rows[i][2].ToString();
                    DataTable dtx = TabellenSchema("SELECT * FROM " + tablename);
                    if (FieldInDataTable(dtx, fieldName))
                    {
                        ret.Add(tablename);
                    }
                }
                return ret;
            }
            else
            {
                dt = OpenDataBase.gConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                int count = dt.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    string tablename = dt.Rows[i][2].ToString();
                    DataTable dtx = TabellenSchema("SELECT * FROM " + tablename);
                    if (FieldInDataTable(dtx, fieldName))
                    {
                        ret.Add(tablename);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns the first table of a freshly filled DataSet, or an empty DataTable after showing
        /// the error message. The new adapter is stored in daSQL or da so that a later
        /// UpdateDaTable can write the changes back. For connString, only whether it is empty
        /// matters: any non-empty value selects OpenDataBase.tmpConnSQL or tmpConn.
        /// </summary>
        public DataTable GetDataTable(string SQL, bool transActionActivate = false, string connString = "")
        {
            if (GlobalParam.gblnSQLServer)
            {
                ds = new DataSet();
                try
                {
                    SqlCommand command; SqlDataReader DataReader;
                    if (transActionActivate)
                    {
                        // OpenDataBase prepares CmdSQL together with a reader. That reader is
                        // closed before Fill, because Fill runs its own reader on the same
                        // connection.
                        OpenDataBase.OpenSQLCmd(SQL);
                        command = OpenDataBase.CmdSQL;
                        DataReader = OpenDataBase.CmdSqlDataReader;
                        OpenDataBase.SqlDataReaderClose();
                        daSQL = new SqlDataAdapter(command);
                        daSQL.Fill(ds);
                        // A statement that produces no result set leaves ds without tables, so
                        // this index throws and the catch returns an empty table.
                        return ds.Tables[0];
                    }
                    else
                    {
                        if (connString == "")
                            command = new SqlCommand(SQL, OpenDataBase.gConnSQL); 
                        else
                            command = new SqlCommand(SQL, OpenDataBase.tmpConnSQL);

                        daSQL = new SqlDataAdapter(command);

                        daSQL.Fill(ds);
                        return ds.Tables[0];
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    return new DataTable();
                }
            }
            else
            {
                try
                {
                    ds = new DataSet();
                    OleDbCommand command = new OleDbCommand();
                    if (transActionActivate)
                    {
                        // Same order as the SQL Server branch: the reader opened by OpenDataBase
                        // is closed before the adapter reuses its command.
                        OpenDataBase.OpenOleDbCmd(SQL);
                        command = OpenDataBase.CmdOleDb;
                        OleDbDataReader DataReader = OpenDataBase.CmdOleDbDataReader;
						OpenDataBase.OleDbDataReaderClose();
						da = new OleDbDataAdapter(command);
                        da.Fill(ds);
                        return ds.Tables[0];
                    }
                    // Reached only when transActionActivate is false, because the transaction
                    // branch has already returned.
                    if (connString == "")
                        command = new OleDbCommand(SQL, OpenDataBase.gConn);
                    else
                        command = new OleDbCommand(SQL, OpenDataBase.tmpConn);

                    da = new OleDbDataAdapter(command);

                    da.Fill(ds);
                    return ds.Tables[0];
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    return new DataTable();
                }
            }
        }

        /// <summary>
        /// Always takes the OLE DB path, whatever GlobalParam.gblnSQLServer says, and always uses
        /// OpenDataBase.CmdOleDb as the SELECT, whatever that command last held. It fills both tbl
        /// and a new ds, so the query runs twice. When tbl has a primary key, Fill refreshes
        /// matching rows; without one, the fetched rows are appended as duplicates of any rows it
        /// already holds.
        /// </summary>
        public bool SetDataTable(DataTable tbl, bool transActionActivate = false)
        {
            try
            {
                ds = new DataSet();
                OleDbCommand command;
                if (transActionActivate)
                {
                    // With transActionActivate the pending reader on CmdOleDb must be closed
                    // first, or Fill cannot run on the connection.
                    command = OpenDataBase.CmdOleDb;
                    OleDbDataReader DataReader = OpenDataBase.CmdOleDbDataReader;
					OpenDataBase.OleDbDataReaderClose();

					da = new OleDbDataAdapter(command);
                    da.Fill(tbl);
                    da.Fill(ds);
                    return true;
                }
                else
                {
                    command = OpenDataBase.CmdOleDb;
                    da = new OleDbDataAdapter(command);
                    da.SelectCommand = command;
                    da.Fill(tbl);
                    da.Fill(ds);
                    return true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds the MAX query by joining the strings as they are. WhereBed is appended verbatim,
        /// so it must be empty or begin with WHERE. For example, Kunden, ID and "WHERE Aktiv=1"
        /// give "SELECT Max(ID) FROM Kunden WHERE Aktiv=1". On an empty table MAX returns NULL, and
        /// the result is 0.
        /// </summary>
        public int GetMaxIntId(string Tabelle, string Bezeichner, string WhereBed, bool transActionActivate = false)
        {
            string SQL = "SELECT Max(" + Bezeichner + ") FROM " + Tabelle + " " + WhereBed;
            int ret = 0;
            if (GlobalParam.gblnSQLServer)
            {
                // These branches have no try block, so SQL errors propagate to the caller.
                if (transActionActivate)
                    ret = ToIntOrZero(OpenDataBase.OpenSqlCmdCommand(SQL).ExecuteScalar());
                else
                {
                    ret = ToIntOrZero(new SqlCommand(SQL, OpenDataBase.gConnSQL).ExecuteScalar());
                }
                
            }
            else
            {
                if (transActionActivate)
                    ret = ToIntOrZero(OpenDataBase.OpenOleDbCmdCommand(SQL).ExecuteScalar());
                else
                {
                    OleDbCommand myCommand = new OleDbCommand(SQL, OpenDataBase.gConn);
                    try
                    {
                        // Here DBNull makes Convert throw, the empty catch swallows it, and ret
                        // keeps its initial 0, which matches what ToIntOrZero gives on the other
                        // branches.
                        ret = Convert.ToInt32(myCommand.ExecuteScalar());
                    }
                    catch
                    { }
                }                
            }
            return ret;
        }

        /// <summary>
        /// Maps DBNull to 0, and Convert.ToInt32 maps null to 0 as well, so both "no rows" and
        /// "NULL result" give 0; 41 stays 41.
        /// </summary>
        internal static int ToIntOrZero(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// Saves the added, changed and deleted rows of dt through the stored adapter and returns
        /// true on success. On failure it records the exception in MyException, shows it unless
        /// withoutMessage is set, and returns false.
        /// </summary>
        public bool UpdateDaTable(DataTable dt, bool withoutMessage = false)
        {
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    // The builder is never read again, but constructing it attaches it to the
                    // adapter, which then generates INSERT, UPDATE and DELETE from the
                    // SelectCommand. UPDATE and DELETE require that SELECT to return a primary key
                    // or unique column.
                    SqlCommandBuilder objComBuilder = new SqlCommandBuilder(daSQL);
                    daSQL.Update(dt);
                    return true;
                }
                catch (Exception e)
                {
                    MyException = e;
                    
                    if (withoutMessage == false)
                       MessageBox.Show(e.ToString(), "Fehler bei Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                try
                {
                    OleDbCommandBuilder objComBuilder = new OleDbCommandBuilder(da);
                    da.Update(dt);
                    return true;
                }
                catch (Exception e)
                {
                    MyException = e;
					if (withoutMessage == false)
						MessageBox.Show(e.ToString(), "Fehler bei Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
                }
            }
        }
        /// <summary>
        /// The parameters hide the fields of the same names, so the caller's adapters are used and
        /// the stored ones stay untouched. Only the adapter that matches the provider flag is read,
        /// so the other one may be null.
        /// </summary>
        public bool UpdateDaTableWithAdapter(DataTable dt, OleDbDataAdapter da, SqlDataAdapter daSQL, bool withoutMessage = false)
        {
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommandBuilder objComBuilder = new SqlCommandBuilder(daSQL);
                    daSQL.Update(dt);
                    return true;
                }
                catch (Exception e)
                {
                    MyException = e;
                    if (withoutMessage == false)
                        MessageBox.Show(e.ToString(), "Fehler bei Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                try
                {
                    OleDbCommandBuilder objComBuilder = new OleDbCommandBuilder(da);
                    da.Update(dt);
                    return true;
                }
                catch (Exception e)
                {
                    MyException = e;
                    if (withoutMessage == false)
                        MessageBox.Show(e.ToString(), "Fehler bei Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
        }
        /// <summary>
        /// Writes the changes held in ds. DbDataAdapter.Update(DataSet) targets the table named
        /// "Table", which is the name Fill gives to an unnamed result, so ds must come from
        /// GetDataTable or SetDataTable. Failures are always shown.
        /// </summary>
        public bool UpdateDa()
        {
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    SqlCommandBuilder objComBuilder = new SqlCommandBuilder(daSQL);
                    daSQL.Update(ds);
                    return true;
                }
                catch (Exception e)
                {
                    MyException = e;
                    MessageBox.Show(e.ToString(), "Fehler bei Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Runs Update(ds) once per table. After the first pass the saved rows are
                    // accepted, so later passes find no further changes; an empty ds skips the
                    // loop and returns true.
                    foreach (DataTable tblDaten in ds.Tables)
                    {
                        OleDbCommandBuilder myCommandBuilder = new OleDbCommandBuilder(da);
                        // OverwriteChanges makes the generated UPDATE and DELETE match rows by
                        // primary key only, so rows are written even if other columns changed in
                        // the database since they were loaded.
                        myCommandBuilder.ConflictOption = ConflictOption.OverwriteChanges;
                        da.Update(ds);
                    }
                    return true;
                }
                catch (Exception e)
                {
                    MyException = e;
                    MessageBox.Show(e.Message, "Fehler bei Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the position in dt.Rows of the first row that Select returns for the filter
        /// expression, or -1 when no row matches. For example, rows Müller, Meier, Schulz and "Name
        /// = 'Meier'" give 1. An invalid expression throws from Select and is not caught.
        /// </summary>
        public int FindInDataTable(DataTable dt, string searchExpression)
        {
            int index = -1;
            DataRow[] rows = dt.Select(searchExpression);
            if (rows != null)
                if (rows.Count() > 0)
                {
                    index = dt.Rows.IndexOf(rows[0]);
                }
            return index;
        }

    }

}
