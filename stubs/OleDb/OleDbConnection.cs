// Stand-in for the Jet OLE DB provider (System.Data.OleDb with Microsoft.Jet.OLEDB.4.0), which Mono
// does not implement and Linux does not have. The Data Source of the connection string is opened
// as an SQLite file through Mono.Data.Sqlite; all other Jet keywords are ignored.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string mstrConnectionString = "";
        private string mstrDataSource = "";
        private SqliteConnection mcnnSqlite;

        public OleDbConnection()
        {
        }

        internal SqliteConnection SqliteConnection
        {
            get
            {
                if (mcnnSqlite == null)
                {
                    throw new InvalidOperationException("Die Verbindung ist nicht geöffnet.");
                }
                return mcnnSqlite;
            }
        }

        public override string ConnectionString
        {
            get => mstrConnectionString;
            set
            {
                // Jet refuses a new connection string while the connection is open.
                if (mcnnSqlite != null)
                {
                    throw new InvalidOperationException("Der ConnectionString kann bei geöffneter Verbindung nicht geändert werden.");
                }
                mstrConnectionString = value ?? "";
                DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
                csb.ConnectionString = mstrConnectionString;
                mstrDataSource = csb.TryGetValue("Data Source", out object objDataSource) ? objDataSource.ToString() : "";
            }
        }

        /// <summary>
        /// The Data Source exactly as given in the connection string.
        /// </summary>
        public override string DataSource => mstrDataSource;

        public override string Database => "";

        public override string ServerVersion => SqliteConnection.ServerVersion;

        public override ConnectionState State => mcnnSqlite == null ? ConnectionState.Closed : mcnnSqlite.State;

        /// <summary>
        /// Opens the database file; like Jet it fails when the file does not exist. WAL lets a writer
        /// commit while other connections to the same file read.
        /// </summary>
        public override void Open()
        {
            if (mcnnSqlite != null)
            {
                throw new InvalidOperationException("Die Verbindung ist bereits geöffnet.");
            }
            if (mstrDataSource == "")
            {
                throw new InvalidOperationException("Keine Data Source in der Verbindungszeichenfolge.");
            }
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
            csb["Data Source"] = mstrDataSource.Replace('\\', '/');
            csb["FailIfMissing"] = "True";
            csb["Journal Mode"] = "Wal";
            SqliteConnection cnn = new SqliteConnection(csb.ConnectionString);
            try
            {
                cnn.Open();
            }
            catch
            {
                cnn.Dispose();
                throw;
            }
            mcnnSqlite = cnn;
        }

        public override void Close()
        {
            if (mcnnSqlite != null)
            {
                mcnnSqlite.Dispose();
                mcnnSqlite = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// Deferred transaction: it takes the write lock only at the first write, so several
        /// connections to one file can each hold a transaction.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction(this, SqliteConnection.BeginTransaction(IsolationLevel.ReadCommitted));
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        /// <summary>
        /// Lists the user tables; the table name is in column 2 (TABLE_NAME), as with Jet.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable dt = new DataTable("Tables");
            OleDbCommand cmd = new OleDbCommand("SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE" +
                " FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name", this);
            new OleDbDataAdapter(cmd).Fill(dt);
            return dt;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }
}
