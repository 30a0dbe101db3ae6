// Stand-in for the Jet OLE DB provider: the data adapter and the command builder. Fill and Update
// are System.Data.Common's; the builder derives INSERT, UPDATE and DELETE from the key that the
// SQLite schema reports for the SELECT.
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        /// <summary>
        /// Internal here, and the only update event this stub has. The real OleDbDataAdapter
        /// exposes public RowUpdating and RowUpdated events.
        /// </summary>
        internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public new OleDbCommand SelectCommand
        {
            get => (OleDbCommand)base.SelectCommand;
            set => base.SelectCommand = value;
        }

        public new OleDbCommand InsertCommand
        {
            get => (OleDbCommand)base.InsertCommand;
            set => base.InsertCommand = value;
        }

        public new OleDbCommand UpdateCommand
        {
            get => (OleDbCommand)base.UpdateCommand;
            set => base.UpdateCommand = value;
        }

        public new OleDbCommand DeleteCommand
        {
            get => (OleDbCommand)base.DeleteCommand;
            set => base.DeleteCommand = value;
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }
    }

    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        public new OleDbCommand GetInsertCommand() => (OleDbCommand)base.GetInsertCommand();

        public new OleDbCommand GetUpdateCommand() => (OleDbCommand)base.GetUpdateCommand();

        public new OleDbCommand GetDeleteCommand() => (OleDbCommand)base.GetDeleteCommand();

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            parameter.DbType = (DbType)row[SchemaTableColumn.ProviderType];
        }

        protected override string GetParameterName(int parameterOrdinal) => "@p" + parameterOrdinal;

        protected override string GetParameterName(string parameterName) => "@" + parameterName;

        protected override string GetParameterPlaceholder(int parameterOrdinal) => "@p" + parameterOrdinal;

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == DataAdapter)
            {
                ((OleDbDataAdapter)adapter).RowUpdating -= OnRowUpdating;
            }
            else
            {
                ((OleDbDataAdapter)adapter).RowUpdating += OnRowUpdating;
            }
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
