/*
 * Keeps one process-wide database session that runs either on SQL Server through SqlClient or on
 * an Access database through OleDb, and the GlobalParam flag chooses which. OpenConnection opens
 * the shared connection for the chosen provider. The shared commands then run SQL on it, and
 * readers stay in static fields until they are closed. Every begin method sets one static flag,
 * and commit or rollback clears it. All state is static, so every caller shares the same
 * connection, command, reader and transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;

namespace DatenManager
{
    public static class GlobalParam
    {
        /// <summary>
        /// Every provider branch in OpenDataBase reads this flag at call time. Set it before
        /// OpenConnection, because commit, rollback and CloseConnection act only on the connection
        /// it selects.
        /// </summary>
        public static bool gblnSQLServer = false;
        public static string connectionString = "";
        public static string ConnectionString
        {
            get => connectionString;
            set => connectionString = value;
        }
        public static bool SqlServer
        {
            set => gblnSQLServer = value;
            get => gblnSQLServer;
        }

        /// <summary>
        /// Returns the integer a boolean column holds for true on the active provider. It is 1 for
        /// a SQL Server bit and -1 for Access, which stores Yes as -1. It suits SQL text built as
        /// strings, e.g. "WHERE Aktiv = " + BoolTrue().
        /// </summary>
        public static int BoolTrue()
        {
            if (gblnSQLServer)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// False is 0 on both providers, so no flag check is needed.
        /// </summary>
        public static int BoolFalse()
        {
            return 0;
        }
    }

    public static class OpenDataBase
    {
        public static OleDbConnection gConn = new OleDbConnection();
        public static OleDbConnection tmpConn = new OleDbConnection();
        public static SqlConnection gConnSQL = new SqlConnection();
        public static SqlConnection tmpConnSQL = new SqlConnection();
        /// <summary>
        /// Commands are created from the connections during type initialization. Each stays bound
        /// to its connection object until a transaction method or OpenConnection replaces it.
        /// </summary>
        public static SqlCommand commandSQL = gConnSQL.CreateCommand();
        /// <summary>
        /// OpenConnection sets this string; ConnectionString() returns it, and the exclusive-access
        /// check rewrites its Mode setting.
        /// </summary>
        static string gConnectionString;
        public static OleDbCommand commandOleDb = gConn.CreateCommand();
        public static SqlTransaction transactionSQL;
        public static OleDbTransaction transactionOleDb;
        /// <summary>
        /// True while a transaction is open on either provider. BeginTransaction and BeginTrans
        /// return early while it is set, and commit and rollback clear it.
        /// </summary>
        private static bool mblnBeginTransaktion = false;
        public static bool TransaktionHasStarted()
        {
            return mblnBeginTransaktion;
        }
        public static OleDbCommand CmdOleDb => commandOleDb;

        public static SqlCommand CmdSQL => commandSQL;

        public static OleDbTransaction TransactionOleDb => transactionOleDb;

        public static SqlTransaction TransactionSQL => transactionSQL;

        /// <summary>
        /// Runs the SQL on the shared command and keeps the reader in oleDbDR, read through
        /// CmdOleDbDataReader. The next call overwrites the field, so close the reader first with
        /// OleDbDataReaderClose.
        /// </summary>
        public static void OpenOleDbCmd(string SQL)
        {
            commandOleDb.CommandText = SQL;
            oleDbDR = commandOleDb.ExecuteReader();
        }
        public static void OpenSQLCmd(string SQL)
        {
            commandSQL.CommandText = SQL;
            sqlDR = commandSQL.ExecuteReader();
        }

        /// <summary>
        /// Any exception becomes false instead of being thrown, so the caller learns only success
        /// or failure, not the message.
        /// </summary>
        public static bool OpenOleDbCmdExecutNonquery(string SQL)
        {
            try
            {
                commandOleDb.CommandText = SQL;
                commandOleDb.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                var strE = e.Message;
                return false;
            }
        }
        public static bool OpenSQLCmdExecutNonquery(string SQL)
        {
            try
            {
                commandSQL.CommandText = SQL;
                commandSQL.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                var strE = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Sets the text and returns the shared command itself, so the caller can add parameters or
        /// execute it. Parameters added earlier stay on it until the command is replaced.
        /// </summary>
        public static OleDbCommand OpenOleDbCmdCommand(string SQL)
        {
            try
            {
                commandOleDb.CommandText = SQL;
                return commandOleDb;
            }
            catch (Exception e)
            {
                var strE = e.Message;
                return commandOleDb;
            }
        }

        public static SqlCommand OpenSqlCmdCommand(string SQL)
        {
            try
            {
                commandSQL.CommandText = SQL;
                return commandSQL;
            }
            catch (Exception e)
            {
                var strE = e.Message;
                return commandSQL;
            }
        }
        /// <summary>
        /// Set only by OpenOleDbCmd and OpenSQLCmd. They are null before the first call, so the
        /// close methods throw NullReferenceException if called first.
        /// </summary>
        static OleDbDataReader oleDbDR;
        static SqlDataReader sqlDR;
        public static OleDbDataReader CmdOleDbDataReader => oleDbDR;

        public static SqlDataReader CmdSqlDataReader => sqlDR;

        public static void OleDbDataReaderClose()
        {
            oleDbDR.Close();
        }
        public static void SqlDataReaderClose()
        {
            sqlDR.Close();
        }

        /// <summary>
        /// Starts an OleDb transaction and swaps in a new command bound to it, so later
        /// OpenOleDbCmd and ExecutNonquery calls run inside it. Command references handed out
        /// earlier keep the old object. Errors appear in a message box and return false.
        /// </summary>
        public static bool OpenTransactionOleDbCommand()
        {
            try
            {
                transactionOleDb = gConn.BeginTransaction();
                commandOleDb = gConn.CreateCommand();

                commandOleDb.Connection = gConn;
                commandOleDb.Transaction = transactionOleDb;
                mblnBeginTransaktion = true;
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        public static bool OpenTransactionSqlCommand()
        {
            try
            {
                // A transaction still open is committed first. CommitTransaktion chooses the
                // provider from GlobalParam.SqlServer, not from this method.
                if (mblnBeginTransaktion)
                {
                    CommitTransaktion();
                }

                transactionSQL = gConnSQL.BeginTransaction();
                commandSQL = gConnSQL.CreateCommand();
                commandSQL.Connection = gConnSQL;
                commandSQL.Transaction = TransactionSQL;
                mblnBeginTransaktion = true;
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }


        /// <summary>
        /// Unlike OpenTransactionSqlCommand, the SQL branch keeps the existing command object and
        /// attaches the transaction to it. The OleDb branch only starts the transaction on gConn.
        /// </summary>
        public static void BeginTransaction()
        {
            if (mblnBeginTransaktion == true)
                return;

            if (GlobalParam.SqlServer)
            {
                transactionSQL = gConnSQL.BeginTransaction("");
                commandSQL.Connection = gConnSQL;
                commandSQL.Transaction = transactionSQL;
            }
            else
            {
                transactionOleDb = gConn.BeginTransaction();
            }
            mblnBeginTransaktion = true;
        }

        /// <summary>
        /// Needs a transaction field set by an earlier begin on the same provider; otherwise the
        /// call throws NullReferenceException. Clearing the flag lets the next begin start a new
        /// transaction.
        /// </summary>
        public static void CommitTransaktion()
        {
            if (GlobalParam.SqlServer)
            {
                transactionSQL.Commit();
            }
            else
            {
                transactionOleDb.Commit();
            }
            mblnBeginTransaktion = false;
        }

        public static void RollBackTransaktion()
        {
            if (GlobalParam.SqlServer)
            {
                transactionSQL.Rollback();
            }
            else
            {
                transactionOleDb.Rollback();
            }
            mblnBeginTransaktion = false;
        }

        /// <summary>
        /// Returns the string last passed to OpenConnection, or null if it was never called.
        /// </summary>
        public static string ConnectionString()
        {
            return gConnectionString;
        }

        /// <summary>
        /// Works like BeginTransaction but binds commandOleDb too, so either provider's shared
        /// command runs inside the transaction.
        /// </summary>
        public static void BeginTrans()
        {
            if (mblnBeginTransaktion == true)
            {
                return;
            }
            if (GlobalParam.SqlServer)
            {
                transactionSQL = gConnSQL.BeginTransaction();
                commandSQL.Connection = gConnSQL;
                commandSQL.Transaction = transactionSQL;
                mblnBeginTransaktion = true;
                return;
            }
            transactionOleDb = gConn.BeginTransaction();
            commandOleDb.Connection = gConn;
            commandOleDb.Transaction = transactionOleDb;
            mblnBeginTransaktion = true;
        }

        /// <summary>
        /// Stores the string even when the connection is already open. False means either "already
        /// open" (the connection stays unchanged) or a failed open. SQL Server failures are silent;
        /// OleDb failures show a message box.
        /// </summary>
        public static bool OpenConnection(string connectionString)
        {
            gConnectionString = connectionString;
            //Wenn es sich um einen SQL Server handelt
            if (GlobalParam.gblnSQLServer)
            {
                try
                {
                    if (gConnSQL.State == ConnectionState.Open) return false;
                    else
                    {
                        gConnSQL.ConnectionString = connectionString;
                        gConnSQL.Open();
                        return true;
                    };

                }
                catch
                {
                    return false;
                }
            }
            //Access-Datenbank
            else
            {
                // CloseConnection nulls gConn, so a fresh connection and a command bound to it are
                // created here before reopening.
                if (gConn == null)
                {
                    gConn = new OleDbConnection();
                    commandOleDb = gConn.CreateCommand();
                }
                // This is assigned before the state check. On an already open OleDbConnection the
                // assignment throws InvalidOperationException, which the catch turns into a
                // message and false.
                gConn.ConnectionString = connectionString;
                try
                {
                    if (gConn.State == ConnectionState.Open) return false;
                    else
                    {
                        gConn.Open();
                        return true;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    return false;
                }
            }
        }
        /// <summary>
        /// Opens a second connection for the same provider without touching gConn, gConnSQL or the
        /// shared commands. It returns false when the connection is already open or cannot be
        /// opened.
        /// </summary>
        public static bool OpenTmpConnection(string connectionString)
        {
            if (GlobalParam.gblnSQLServer)
            {
                tmpConnSQL.ConnectionString = connectionString;
                try
                {
                    if (tmpConnSQL.State == ConnectionState.Open) return false;
                    else
                    {
                        tmpConnSQL.Open();
                        return true;
                    };

                }
                catch
                {
                    return false;
                }
            }
            else
            {
                if (tmpConn == null)
                {
                    tmpConn = new OleDbConnection();
                }
                tmpConn.ConnectionString = connectionString;
                try
                {
                    if (tmpConnSQL.State == ConnectionState.Open) return false;
                    else
                    {
                        tmpConn.Open();
                        return true;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    return false;
                }
            }
        }
        /// <summary>
        /// Gives the server name for SQL Server, and for Access the database file path that OleDb
        /// reports as DataSource.
        /// </summary>
        public static string DataBasePfad()
        {
            if (GlobalParam.SqlServer)
            {
                return gConnSQL.DataSource.ToString();
            }
            return gConn.DataSource.ToString();
        }

        /// <summary>
        /// The SQL Server connection is only closed and can be reopened later. The OleDb connection
        /// is disposed and nulled. The collect, wait, collect sequence runs pending finalizers and
        /// then reclaims what they released.
        /// </summary>
        public static void CloseConnection()
        {
            if (GlobalParam.gblnSQLServer)
            {
                if (gConnSQL.State == ConnectionState.Open)
                {
                    gConnSQL.Close();
                    return;
                }
            }
            else
            {
                if (gConn == null)
                {
                    return;
                }
                if (gConn.State == System.Data.ConnectionState.Open)
                {
                    gConn.Close();
                    gConn.Dispose();
                    gConn = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Reopens gConn with Share Exclusive in place of Share Deny None. It changes the mode only
        /// if the stored string contains that exact text. On success it returns true with gConn
        /// left open in that mode. On failure it shows the message and returns false with gConn
        /// closed.
        /// </summary>
        public static bool ExklusivZugriffAufAccessDatenbankPruefen(string sDatenbankdatei)
        {
            var tmpString = gConnectionString.Replace("Mode=Share Deny None;", "Mode=Share Exclusive;");
            //existiert eine Verbindung, dann schließen
            if (gConn != null)
                gConn.Close();
            else gConn = new OleDbConnection();

            gConn.ConnectionString = tmpString;
            try
            {
                gConn.Open();
                return true;
            }
            catch (Exception eNew)
            {
                MessageBox.Show(eNew.Message);
                gConn.Close();
                return false;
            }
        }
    }
}
