/*
 * Reads query results into DataTables and writes edited rows back, using either OleDb or SqlClient
 * depending on GlobalParam.gblnSQLServer. A read stores its adapter in a field (da or daSQL) and
 * often its tables in ds, and the update methods later write through that same adapter, so a save
 * must follow the matching read on the same instance. In multi-table mode each read also appends
 * its adapter, command and table at the same index of parallel lists, and saves look them up by
 * table name. Most methods catch errors, show them in a message box and return false, 0 or an
 * empty table rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace DatenManager
{
    /// <summary>
    /// All read and save state lives in instance fields, so a read and the save that belongs to it
    /// must go through the same object.
    /// </summary>
    public class DataTranscation
    {
        /// <summary>
        /// OleDb command of the last read in GetDataTableDS or the plain branch of
        /// GetDataMultitpleTable; SetCommandText writes into whatever command this currently holds.
        /// </summary>
        public OleDbCommand cmd = new OleDbCommand();
        public DataTable dt;
        /// <summary>
        /// Adapter of the most recent OleDb read; UpdateDaTable, UpdateDa, UpdateDa2 and InsertDa
        /// without a table name all write through it, so it must belong to the rows being saved.
        /// </summary>
        public OleDbDataAdapter da;
        /// <summary>
        /// SqlClient counterpart of da; every SQL Server save except UpdateMultipleDa goes through
        /// it.
        /// </summary>
        public SqlDataAdapter daSQL;
        /// <summary>
        /// GetDataTableDS keeps adding named tables to this set across calls, whereas GetDataTable
        /// and GetDataMultitpleTable replace it with a new set on each call.
        /// </summary>
        public DataSet ds;
        /// <summary>
        /// lDt is shared by both back ends; entry j pairs with entry j of lDa and lDbc on OleDb or
        /// of lDaSQL and lDbcSQL on SQL Server, which holds while gblnSQLServer does not change
        /// during the object's life.
        /// </summary>
        private List<OleDbDataAdapter> lDa = new List<OleDbDataAdapter>();
        private List<OleDbCommand> lDbc = new List<OleDbCommand>();
        private List<DataTable> lDt = new List<DataTable>();
        private List<SqlDataAdapter> lDaSQL = new List<SqlDataAdapter>();
        private List<SqlCommand> lDbcSQL = new List<SqlCommand>();
        /// <summary>
        /// Only read and written through GetOleDbDataReader here.
        /// </summary>
        public OleDbDataReader CmdOleDbDataReader = null;
        /// <summary>
        /// Supplies the connections and current transaction for SQL_Command, RecordCount,
        /// GetDataTable and the transaction branch of GetDataMultitpleTable; it must be set before
        /// those are called.
        /// </summary>
        private OpenTmpDataBase otmpDb;
        readonly OleDbCommand command = new OleDbCommand();

        /// <summary>
        /// Last exception caught by an update method, left in place for the caller to inspect,
        /// which matters when UpdateDaTable runs with withoutMessage set and shows nothing.
        /// </summary>
        public Exception MyException;

        public OpenTmpDataBase TmpDataBase
        {
            get => otmpDb;
            set => otmpDb = value;
        }
        public OleDbDataReader GetOleDbDataReader
        {
            get => CmdOleDbDataReader;
            set => CmdOleDbDataReader = value;
        }

        public DataSet GetDataset
        {
            get => ds;
            set => ds = value;
        }
        /// <summary>
        /// Returns da in both branches, so it is null until an OleDb read has run.
        /// </summary>
        public OleDbDataAdapter GetAdapter
        {
            get
            {
                if (da != null) return da;
                return da;
            }
            set => da = value;
        }

        public OleDbCommand GetOledbCommand
        {
            get
            {
                if (da != null) return cmd;
                return cmd;
            }
            set => cmd = value;
        }


        /// <summary>
        /// Write-only; the next read in GetDataTableDS or GetDataMultitpleTable may replace cmd,
        /// and the text set here goes with the old command.
        /// </summary>
        public string SetCommandText
        {
            set => cmd.CommandText = value;
        }

        /// <summary>
        /// Unlike TmpDataBase, this setter reports a null value with a message box, but it still
        /// stores the null.
        /// </summary>
        public OpenTmpDataBase SetTmpDatabase
        {
            set
            {
                otmpDb = value;
                if (otmpDb == null)
                {
                    MessageBox.Show("Fehler");
                }
            }
        }
        /// <summary>
        /// Runs a statement without a result set inside otmpDb's current transaction. An UPDATE
        /// that matches no rows returns 0 and counts as success; a statement for which the provider
        /// reports -1, as is usual for statements other than INSERT, UPDATE and DELETE, falls
        /// through to the false result although no exception occurred.
        /// </summary>
        public bool SQL_Command(string SQL)
        {
            var blnResult = false;
            try
            {
                if (GlobalParam.gblnSQLServer == false)
                {
                    var cmd = new OleDbCommand(SQL, otmpDb.tmpConn, otmpDb.GetOleDbTransaction());
                    if (cmd.ExecuteNonQuery() >= 0)
                    {
                        return true;
                    }
                }
                else
                {
                    var cmdSQL = new SqlCommand(SQL, otmpDb.tmpConnSQL, otmpDb.GetSqlTransaction());
                    if (cmdSQL.ExecuteNonQuery() >= 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                blnResult = false;
            }

            return blnResult;
        }

        /// <summary>
        /// Expects a scalar query such as SELECT COUNT(*) and converts the first column of the
        /// first row. An empty result gives null, which Convert.ToInt32 turns into 0; a DBNull
        /// value throws InvalidCastException, which is caught, shown, and also yields 0.
        /// </summary>
        public int RecordCount(string SQL_Count)
        {
            int Anz;

            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    Anz = Convert.ToInt32(new SqlCommand(SQL_Count, otmpDb.tmpConnSQL).ExecuteScalar());
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message);
                    Anz = 0;
                }
            }
            else
            {
                try
                {
                    Anz = Convert.ToInt32(new OleDbCommand(SQL_Count, otmpDb.tmpConn).ExecuteScalar());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), @"Fehler bei Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Anz = 0;
                }
            }

            return Anz;
        }

        /// <summary>
        /// Returns the word after the first " from ", taken from the original string so its case is
        /// kept. For "SELECT * FROM Kunden WHERE x=1" InStr returns 9, the loop starts at index 14
        /// and collects "Kunden". With no " from " surrounded by spaces, for example when a line
        /// break comes before FROM, the result is empty.
        /// </summary>
        private string GetTableName(string SQL)
        {
            var strSQL = SQL.ToLower();
            var strResult = "";

            var iIndex = InStr(strSQL, " from ");
            if (iIndex > 0)
            {
                // InStr is 1-based, so iIndex - 1 is where " from " starts, and adding its six
                // characters gives iIndex + 5 as the first character after it.
                for (var i = iIndex + 5; i < strSQL.Length; i++)
                {
                    if (SQL[i] == ' ')
                        break;

                    strResult += SQL[i].ToString();
                }
            }

            return strResult;
        }

        /// <summary>
        /// Works like a 1-based substring search: it returns the match position plus one, or 0 when
        /// nothing is found or either string is null or empty. startPos is a 0-based index passed
        /// to IndexOf; InStr("abc", "c") returns 3, and a negative startPos makes IndexOf throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static int InStr(string strSearchIn, string strSearchValue,
            int startPos = 0, bool caseSensitive = true)
        {

            if (string.IsNullOrEmpty(strSearchIn) || string.IsNullOrEmpty(strSearchValue))
            {
                return 0;
            }

            if (caseSensitive == false)
            {
                strSearchIn = strSearchIn.ToLower();
                strSearchValue = strSearchValue.ToLower();
            }



            if (string.IsNullOrEmpty(strSearchIn))
            {
                return 0;
            }

            //start position is out of total string length
            if (startPos > strSearchIn.Length)
            {

                return 0;
            }

            // A startPos equal to the length passes the check above, and IndexOf then returns -1
            // for a non-empty value, so the result is 0.
            var pos = strSearchIn.IndexOf(strSearchValue, startPos);

            if (pos >= 0)
            {
                return pos + 1;
            }

            return 0;
        }
        /// <summary>
        /// Fills a table in the shared ds named by GetTableName and returns that table, so results
        /// of several queries can sit side by side in ds for UpdateDa2 to save one by name.
        /// </summary>
        public DataTable GetDataTableDS(string SQL)
        {
            var TableName = GetTableName(SQL);
            DataTable result;


            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    if (ds == null)
                    {
                        ds = new DataSet();
                    }

                    #region Sql-Server

                    SqlCommand msSQLCmd;
                    msSQLCmd = new SqlCommand(SQL, otmpDb.tmpConnSQL, otmpDb.GetSqlTransaction());
                    daSQL = new SqlDataAdapter(msSQLCmd);
                    var dtSQL = new DataTable();
                    // Each query fills its own table of ds, as in the OleDb branch below; a table read
                    // again is refilled, not appended to.
                    if (ds.Tables.Contains(TableName)) ds.Tables[TableName].Clear();
                    daSQL.Fill(ds, TableName);
                    result = ds.Tables[TableName];

                    #endregion
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    result = new DataTable();
                }
            }
            else
            {
                try
                {
                    // Only reports a null otmpDb; this branch then reads through OpenDataBase
                    // instead and never touches otmpDb.
                    if (otmpDb == null)
                    {
                        MessageBox.Show(@"Fehler");
                    }
                    if (ds == null)
                    {
                        ds = new DataSet();
                    }
                    // The command comes from OpenDataBase, and its reader is closed before Fill
                    // because the adapter needs the connection without an open reader.
                    OpenDataBase.OpenOleDbCmd(SQL);
                    cmd = OpenDataBase.CmdOleDb;
                    var dataReader = OpenDataBase.CmdOleDbDataReader;
                    OpenDataBase.OleDbDataReaderClose();
                    da = new OleDbDataAdapter(cmd);
                    var table = new DataTable();
                    table.TableName = TableName;
                    if (ds.Tables.Contains(TableName)) ds.Tables[TableName].Clear();
                    da.Fill(ds, TableName);

                    result = ds.Tables[TableName];

                }
                catch (Exception e)

                {
                    MessageBox.Show(e.Message);
                    result = new DataTable();
                }
            }

            return result;
        }
        /// <summary>
        /// Reads into a new ds on each call and returns its first table, leaving da or daSQL set to
        /// this query so UpdateDaTable can save the returned table. A statement with no result set
        /// leaves ds without tables, and Tables[0] throws into the handler, which returns an empty
        /// table.
        /// </summary>
        public DataTable GetDataTable(string SQL)
        {
            DataTable result;

            if (GlobalParam.gblnSQLServer)
            {
                try
                {

                    #region Sql-Server

                    ds = new DataSet();

                    var msSQLCmd = new SqlCommand(SQL, otmpDb.tmpConnSQL, otmpDb.GetSqlTransaction());
                    daSQL = new SqlDataAdapter(msSQLCmd);
                    var dtSQL = new DataTable();
                    daSQL.Fill(ds);
                    result = ds.Tables[0];

                    #endregion
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    result = new DataTable();
                }
            }
            else
            {
                try
                {
                    // If otmpDb is null, the message appears and the next line then throws; the
                    // handler shows a second message and returns an empty table.
                    if (otmpDb == null)
                    {
                        MessageBox.Show(@"Fehler");
                    }
                    ds = new DataSet();
                    var oleDbcmd = new OleDbCommand(SQL, otmpDb.tmpConn, otmpDb.GetOleDbTransaction());
                    da = new OleDbDataAdapter(oleDbcmd);
                    var dtOleDb = new DataTable();
                    da.Fill(ds);
                    result = ds.Tables[0];

                }
                catch (Exception e)

                {
                    MessageBox.Show(e.Message);
                    result = new DataTable();
                }
            }

            return result;
        }

        /// <summary>
        /// With transActionActivate, it reads in the current transaction, prepares insert, update
        /// and delete commands, records adapter, command and table in the lists under strTableName,
        /// and returns a table that is not part of ds, which UpdateMultipleDa can save later.
        /// Without it, it does a plain read on OpenDataBase's global connection into a new ds.
        /// </summary>
        public DataTable GetDataMultitpleTable(string SQL, bool transActionActivate = false, string strTableName = "")
        {
            if (strTableName == "")
            {
                strTableName = GetTableName(SQL);
            }



            if (GlobalParam.gblnSQLServer)
            {

                #region Sql-Server

                ds = new DataSet();

                try
                {
                    SqlCommand msSQLCmd;
                    if (transActionActivate)
                    {
                        // As in GetDataTableDS, the command comes from OpenDataBase and its reader
                        // is closed before the adapter fills.
                        OpenDataBase.OpenSQLCmd(SQL);
                        msSQLCmd = OpenDataBase.CmdSQL;
                        var dataReader = OpenDataBase.CmdSqlDataReader;
                        OpenDataBase.SqlDataReaderClose();

                        if (lDaSQL == null)
                        {
                            lDa.Clear();
                            lDbc.Clear();
                            lDt.Clear();
                        }

                        daSQL = new SqlDataAdapter(msSQLCmd);
                        // The command builder needs a SELECT from one table that returns a primary
                        // key or unique column; otherwise the Get...Command calls throw
                        // InvalidOperationException, and the handler returns an empty table
                        // without adding list entries.
                        var scb = new SqlCommandBuilder(daSQL);
                        daSQL.UpdateCommand = scb.GetUpdateCommand();
                        daSQL.InsertCommand = scb.GetInsertCommand();
                        daSQL.DeleteCommand = scb.GetDeleteCommand();

                        var tabNew = new DataTable();
                        tabNew.TableName = strTableName;
                        daSQL.Fill(tabNew);
                        // The entries are added only after Fill has succeeded, so a failed read
                        // leaves the parallel lists aligned.
                        lDaSQL.Add(daSQL);
                        lDbcSQL.Add(msSQLCmd);
                        lDt.Add(tabNew);


                        var tb = tabNew;
                        return tb;
                    }


                    msSQLCmd = new SqlCommand(SQL, OpenDataBase.gConnSQL);
                    daSQL = new SqlDataAdapter(msSQLCmd);
                    var dtSQL = new DataTable();
                    daSQL.Fill(ds);
                    return ds.Tables[0];
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    var dtErr = new DataTable();
                    return dtErr;
                }
                #endregion

            }

            try
            {
                if (transActionActivate)
                {
                    if (lDa == null)
                    {
                        lDa.Clear();
                        lDbc.Clear();
                        lDt.Clear();
                    }

                    da = null;
                    var oleDbCmd = new OleDbCommand(SQL, otmpDb.tmpConn, otmpDb.GetOleDbTransaction());
                    da = new OleDbDataAdapter(oleDbCmd);
                    var scb = new OleDbCommandBuilder(da);
                    da.UpdateCommand = scb.GetUpdateCommand();
                    da.InsertCommand = scb.GetInsertCommand();
                    da.DeleteCommand = scb.GetDeleteCommand();

                    var tabNew = new DataTable();
                    tabNew.TableName = strTableName;
                    da.Fill(tabNew);
                    // A table name registered twice gives two entries, and the name lookups in
                    // UpdateMultipleDa and InsertDa always reach the earlier one.
                    lDa.Add(da);
                    lDbc.Add(oleDbCmd);
                    lDt.Add(tabNew);

                    return tabNew;
                }

                // This branch runs on OpenDataBase.gConn without any transaction, unlike the
                // branch above.
                ds = new DataSet();
                cmd = new OleDbCommand(SQL, OpenDataBase.gConn);
                da = new OleDbDataAdapter(cmd);
                var dt = new DataTable();
                da.Fill(ds);
                return ds.Tables[0];
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                var dt = new DataTable();
                return dt;
            }
        }

        /// <summary>
        /// WhereBed is appended as it is and must carry its own WHERE keyword or be empty;
        /// ("Kunden", "Id", "WHERE Aktiv=1") gives "SELECT Max(Id) FROM Kunden WHERE Aktiv=1". The
        /// query runs on the global connections outside any transaction, and exceptions are not
        /// caught here.
        /// </summary>
        public int GetMaxIntId(string Tabelle, string Bezeichner, string WhereBed)
        {
            var strSql = "SELECT Max(" + Bezeichner + ") FROM " + Tabelle + " " + WhereBed;
            var intMaxId = 0;

            if (GlobalParam.gblnSQLServer)
            {
                // Data.ToIntOrZero turns the scalar, which may be DBNull when no rows match, into
                // the int result.
                intMaxId = Data.ToIntOrZero(new SqlCommand(strSql, OpenDataBase.gConnSQL).ExecuteScalar());
            }
            else
            {
                intMaxId = Data.ToIntOrZero(new OleDbCommand(strSql, OpenDataBase.gConn).ExecuteScalar());
            }

            return intMaxId;
        }

        /// <summary>
        /// Writes the changes in dt through the adapter of the last read; only changed rows produce
        /// commands. With withoutMessage the box is skipped, but the exception is still kept in
        /// MyException and false is returned.
        /// </summary>
        public bool UpdateDaTable(DataTable dt, bool withoutMessage = false)
        {

            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    // Creating the builder attaches it to daSQL, which then generates insert,
                    // update and delete commands for rows that have none.
                    var scb = new SqlCommandBuilder(daSQL);
                    daSQL.Update(dt);
                    return true;
                    #region Sql-Server
                }
                catch (Exception eSql)
                {
                    MyException = eSql;
                    if (withoutMessage == false)
                    {
                        MessageBox.Show(eSql.ToString(), @"Fehler bei Update", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }

                    return false;
                }
                #endregion
            }

            try
            {
                // The update command is set explicitly, while insert and delete commands come from
                // the builder attached to da.
                var scb = new OleDbCommandBuilder(da);
                da.UpdateCommand = scb.GetUpdateCommand();
                da.Update(dt);
                return true;
            }
            catch (Exception eNormal)
            {
                MyException = eNormal;
                var strMessage = eNormal.ToString();
                var strFehler = eNormal.Message;
                if (withoutMessage == false)
                {
                    MessageBox.Show(eNormal.ToString(), @"Fehler bei Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }

                return false;
            }
        }

        /// <summary>
        /// Update(ds) writes the table mapped to the default name "Table", which is the name
        /// Fill(ds) gives in GetDataTable; tables that GetDataTableDS filled under other names are
        /// not matched by it.
        /// </summary>
        public bool UpdateDa()
        {

            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    var scb = new SqlCommandBuilder(daSQL);

                    daSQL.Update(ds);
                    return true;
                    #region Sql-Server
                }
                catch (Exception eSql)
                {
                    MyException = eSql;
                    MessageBox.Show(eSql.ToString(), @"Fehler bei Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }
                #endregion
            }

            try
            {
                // Each pass calls the same da.Update(ds); after the first pass the written rows
                // are accepted, so later passes find no changes.
                foreach (DataTable t in ds.Tables)
                {
                    var dm = (DataTable)t;
                    var scb = new OleDbCommandBuilder(da);
                    da.Update(ds);
                }

                return true;
            }
            catch (Exception eNormal)
            {
                MyException = eNormal;
                var strMessage = eNormal.ToString();
                MessageBox.Show(eNormal.Message, @"Fehler bei Update", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// With a name, it finds that table in ds by exact, case-sensitive match and writes it
        /// directly, which works for tables filled by GetDataTableDS. An unknown name writes
        /// nothing and still returns true, and an empty name saves ds through Update(ds).
        /// </summary>
        public bool UpdateDa2(string tableName = "")
        {

            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    var scb = new SqlCommandBuilder(daSQL);

                    daSQL.Update(ds);
                    return true;
                    #region Sql-Server
                }
                catch (Exception eSql)
                {
                    MyException = eSql;
                    MessageBox.Show(eSql.ToString(), @"Fehler bei Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }
                #endregion
            }

            try
            {
                var i = ds.Tables.Count;

                if (tableName != "")
                {
                    for (var j = 0; j < ds.Tables.Count; j++)
                    {
                        if (ds.Tables[j].TableName == tableName)
                        {
                            var scb = new OleDbCommandBuilder(da);
                            da.UpdateCommand = scb.GetUpdateCommand();
                            var dt = ds.Tables[j];
                            da.Update(dt);
                            break;
                        }
                    }
                }
                else
                {
                    da.Update(ds);
                }

                return true;
            }
            catch (Exception eNormal)
            {
                MyException = eNormal;
                var strMessage = eNormal.ToString();
                MessageBox.Show(eNormal.Message, @"Fehler bei Update", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Saves one table registered by the transaction branch of GetDataMultitpleTable, matching
        /// names without regard to case and using the adapter stored at the same index. An empty
        /// name shows a message and returns true in both branches.
        /// </summary>
        public bool UpdateMultipleDa(string tableName = "")
        {
            var blnFound = false;


            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    if (tableName != "")
                    {
                        for (var j = 0; j < lDt.Count; j++)
                        {
                            if (lDt[j].TableName.ToLower() == tableName.ToLower())
                            {
                                var cmd = lDbcSQL[j];
                                var comText = cmd.CommandText;

                                lDaSQL[j].Update(lDt[j]);
                                blnFound = true;

                                break;
                            }
                        }

                        // On SQL Server an unknown name returns false; the OleDb branch below
                        // shows the same message but still returns true.
                        if (blnFound == false)
                        {
                            MessageBox.Show(@"Tablenane: " + tableName + @" nicht gefunden", @"Fehler bei Update",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show(@"Fehler bei Update - Tablename nicht vorgegeben", @"Fehler bei Update",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }
                    return true;
                    #region Sql-Server
                }
                catch (Exception eSql)
                {
                    MyException = eSql;
                    MessageBox.Show(eSql.ToString(), @"Fehler bei Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }
                #endregion
            }


            try
            {
                if (tableName != "")
                {
                    for (var j = 0; j < lDt.Count; j++)
                    {
                        if (lDt[j].TableName.ToLower() == tableName.ToLower())
                        {
                            lDa[j].Update(lDt[j]);
                            blnFound = true;
                            break;
                        }
                    }
                    if (blnFound == false)
                    {
                        MessageBox.Show(@"Tablenane: " + tableName + @" nicht gefunden", @"Fehler bei Update",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(@"Fehler bei Update - Tablename nicht vorgegeben", @"Fehler bei Update",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                return true;
            }
            catch (Exception eNormal)
            {
                MyException = eNormal;
                var strMessage = eNormal.ToString();
                MessageBox.Show(eNormal.Message, @"Fehler bei Update", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// On OleDb it saves the registered table whose name matches exactly, writes nothing and
        /// returns true if none matches, and saves ds through da when no name is given; the SQL
        /// Server branch ignores tableName and saves ds through daSQL.
        /// </summary>
        public bool InsertDa(string tableName = "")
        {

            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    var scb = new SqlCommandBuilder(daSQL);

                    daSQL.Update(ds);
                    return true;
                    #region Sql-Server
                }
                catch (Exception eSql)
                {
                    MyException = eSql;
                    MessageBox.Show(eSql.ToString(), @"Fehler bei Update", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }
                #endregion
            }

            try
            {
                var i = ds.Tables.Count;

                if (tableName != "")
                {
                    for (var j = 0; j < lDt.Count; j++)
                    {
                        if (lDt[j].TableName == tableName)
                        {
                            var comText = lDbc[j].CommandText;
                            lDa[j].Update(lDt[j]);
                            break;
                        }
                    }
                }
                else
                {
                    da.Update(ds);
                }

                return true;
            }
            catch (Exception eNormal)
            {
                MyException = eNormal;
                var strMessage = eNormal.ToString();
                MessageBox.Show(eNormal.Message, @"Fehler bei Update", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return false;
            }

        }

        /// <summary>
        /// Uses DataTable.Select filter syntax, such as "Id = 5", and returns the Rows index of the
        /// first row Select yields, or -1 when nothing matches; an invalid expression throws to the
        /// caller.
        /// </summary>
        public int FindInDataTable(DataTable dt, string searchExpression)
        {
            var foundPos = -1;
            var dtrow = dt.Select(searchExpression);
            if (dtrow != null && dtrow.Count() > 0)
            {
                foundPos = dt.Rows.IndexOf(dtrow[0]);
            }
            return foundPos;
        }
        /// <summary>
        /// SqlConnection.GetSchema("Tables") lists views along with base tables, while the OleDb
        /// restriction to type TABLE leaves out views and system tables, so the two back ends may
        /// count differently.
        /// </summary>
        public int AnzTabellenInSchema()
        {
            var dt = new DataTable();

            if (GlobalParam.gblnSQLServer)
            {
                var schemaTable = OpenDataBase.gConnSQL.GetSchema("Tables");
                return schemaTable.Rows.Count;
            }
            else
            {
                DataTable schemaTable = OpenDataBase.gConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                    new object[] { null, null, null, "TABLE" });
                return schemaTable.Rows.Count;
            }
        }
    }
}
