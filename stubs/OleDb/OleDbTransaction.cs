// Stand-in for the Jet OLE DB provider: a transaction of the OleDbConnection stand-in, handed on to
// a deferred Mono.Data.Sqlite transaction.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection mcnn;
        internal readonly SqliteTransaction mtrnSqlite;

        internal OleDbTransaction(OleDbConnection cnn, SqliteTransaction trn)
        {
            mcnn = cnn;
            mtrnSqlite = trn;
        }

        public new OleDbConnection Connection => mcnn;

        protected override DbConnection DbConnection => mcnn;

        public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;

        public override void Commit()
        {
            mtrnSqlite.Commit();
        }

        public override void Rollback()
        {
            mtrnSqlite.Rollback();
        }
    }
}
