// Stand-in for the Jet OLE DB provider: the parameters that OleDbCommandBuilder puts on the
// commands it generates, handed on to Mono.Data.Sqlite parameters at execution.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Has no OleDbType, Precision or Scale, which the real OleDbParameter has.
    /// </summary>
    public sealed class OleDbParameter : DbParameter
    {
        private DbType mDbType = DbType.Object;

        public override DbType DbType
        {
            get => mDbType;
            set => mDbType = value;
        }

        public override void ResetDbType()
        {
            mDbType = DbType.Object;
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; } = "";

        public override int Size { get; set; }

        public override string SourceColumn { get; set; } = "";

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value { get; set; }

        internal SqliteParameter ToSqliteParameter()
        {
            SqliteParameter par = new SqliteParameter(ParameterName, Value ?? DBNull.Value);
            if (mDbType != DbType.Object)
            {
                par.DbType = mDbType;
            }
            return par;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> mlstParameters = new List<OleDbParameter>();

        public override int Count => mlstParameters.Count;

        public override object SyncRoot => mlstParameters;

        public override int Add(object value)
        {
            mlstParameters.Add((OleDbParameter)value);
            return mlstParameters.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            mlstParameters.Clear();
        }

        public override bool Contains(object value) => mlstParameters.Contains((OleDbParameter)value);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)mlstParameters).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator() => mlstParameters.GetEnumerator();

        protected override DbParameter GetParameter(int index) => mlstParameters[index];

        /// <summary>
        /// An unknown name gives IndexOf -1, so the list throws ArgumentOutOfRangeException. The
        /// real collection throws IndexOutOfRangeException here.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName) => mlstParameters[IndexOf(parameterName)];

        public override int IndexOf(object value) => mlstParameters.IndexOf((OleDbParameter)value);

        /// <summary>
        /// Matches names case-sensitively. The real collection ignores case when it looks up a
        /// name.
        /// </summary>
        public override int IndexOf(string parameterName) => mlstParameters.FindIndex(p => p.ParameterName == parameterName);

        public override void Insert(int index, object value)
        {
            mlstParameters.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            mlstParameters.Remove((OleDbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            mlstParameters.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            mlstParameters.RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            mlstParameters[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            mlstParameters[IndexOf(parameterName)] = (OleDbParameter)value;
        }
    }
}
