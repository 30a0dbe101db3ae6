// Stand-in for the Jet OLE DB provider: a command whose Jet SQL is translated (JetSql) and run on
// the SQLite connection of the OleDbConnection stand-in through Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private string mstrCommandText = "";
        private OleDbConnection mcnn;
        private OleDbTransaction mtrn;
        private readonly OleDbParameterCollection mParameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            mstrCommandText = cmdText;
            mcnn = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
        {
            mstrCommandText = cmdText;
            mcnn = connection;
            mtrn = transaction;
        }

        public override string CommandText
        {
            get => mstrCommandText;
            set => mstrCommandText = value ?? "";
        }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get => mcnn;
            set => mcnn = value;
        }

        protected override DbConnection DbConnection
        {
            get => mcnn;
            set => mcnn = (OleDbConnection)value;
        }

        public new OleDbTransaction Transaction
        {
            get => mtrn;
            set => mtrn = value;
        }

        protected override DbTransaction DbTransaction
        {
            get => mtrn;
            set => mtrn = (OleDbTransaction)value;
        }

        public new OleDbParameterCollection Parameters => mParameters;

        protected override DbParameterCollection DbParameterCollection => mParameters;

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        /// <summary>
        /// A fresh SQLite command per run, so a shared OleDbCommand never has a reader of its own
        /// pending. Without a Transaction it runs inside the connection's pending transaction.
        /// </summary>
        private SqliteCommand CreateSqliteCommand()
        {
            if (mcnn == null)
            {
                throw new InvalidOperationException("Dem Befehl ist keine Verbindung zugeordnet.");
            }
            SqliteCommand cmd = new SqliteCommand(JetSql.Translate(mstrCommandText), mcnn.SqliteConnection);
            cmd.CommandTimeout = CommandTimeout;
            // A committed or rolled back transaction is ignored, as with the other ADO.NET providers.
            if (mtrn != null && mtrn.mtrnSqlite.Connection != null)
            {
                cmd.Transaction = mtrn.mtrnSqlite;
            }
            foreach (OleDbParameter par in mParameters)
            {
                cmd.Parameters.Add(par.ToSqliteParameter());
            }
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            {
                return cmd.ExecuteScalar();
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return (OleDbDataReader)ExecuteDbDataReader(behavior);
        }

        /// <summary>
        /// The result is read completely before this returns, so a reader the caller leaves open
        /// holds no statement and no lock on the file.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            using (SqliteDataReader rdr = cmd.ExecuteReader(behavior & ~CommandBehavior.CloseConnection))
            {
                return new OleDbDataReader(rdr, behavior, mcnn);
            }
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }
    }
}
