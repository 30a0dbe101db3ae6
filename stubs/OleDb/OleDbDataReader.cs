// Stand-in for the Jet OLE DB provider: a reader over a result that Mono.Data.Sqlite has already
// read to the end, so callers that never close it keep no statement open on the file.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly string[] marName;
        private readonly Type[] marType;
        private readonly string[] marTypeName;
        private readonly List<object[]> mlstRows = new List<object[]>();
        private readonly DataTable mdtSchema;
        private readonly int mintRecordsAffected;
        private OleDbConnection mcnnClose;
        private int mintPos = -1;
        private bool mblnClosed;

        internal OleDbDataReader(SqliteDataReader rdr, CommandBehavior behavior, OleDbConnection cnn)
        {
            int intCount = rdr.FieldCount;
            marName = new string[intCount];
            marType = new Type[intCount];
            marTypeName = new string[intCount];
            for (int i = 0; i < intCount; i++)
            {
                marName[i] = rdr.GetName(i);
                marType[i] = rdr.GetFieldType(i);
                marTypeName[i] = rdr.GetDataTypeName(i);
            }
            if ((behavior & (CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo)) != 0)
            {
                mdtSchema = rdr.GetSchemaTable();
            }
            if ((behavior & CommandBehavior.SchemaOnly) == 0)
            {
                while (rdr.Read())
                {
                    object[] arValues = new object[intCount];
                    rdr.GetValues(arValues);
                    mlstRows.Add(arValues);
                }
            }
            mintRecordsAffected = rdr.RecordsAffected;
            if ((behavior & CommandBehavior.CloseConnection) != 0)
            {
                mcnnClose = cnn;
            }
        }

        /// <summary>
        /// Still works after Close, because the rows are buffered. The real OleDbDataReader throws
        /// when Read is called on a closed reader.
        /// </summary>
        public override bool Read()
        {
            if (mintPos < mlstRows.Count)
            {
                mintPos++;
            }
            return mintPos < mlstRows.Count;
        }

        /// <summary>
        /// Keeps only the first result set, so every later set is lost. The real reader can move on
        /// to further results.
        /// </summary>
        public override bool NextResult()
        {
            mintPos = mlstRows.Count;
            return false;
        }

        public override void Close()
        {
            mblnClosed = true;
            if (mcnnClose != null)
            {
                mcnnClose.Close();
                mcnnClose = null;
            }
        }

        /// <summary>
        /// Null unless the command ran with KeyInfo or SchemaOnly. The real reader returns a schema
        /// table in every case.
        /// </summary>
        public override DataTable GetSchemaTable() => mdtSchema;

        public override int FieldCount => marName.Length;

        public override bool HasRows => mlstRows.Count > 0;

        public override bool IsClosed => mblnClosed;

        public override int RecordsAffected => mintRecordsAffected;

        public override int Depth => 0;

        public override string GetName(int ordinal) => marName[ordinal];

        public override Type GetFieldType(int ordinal) => marType[ordinal];

        public override string GetDataTypeName(int ordinal) => marTypeName[ordinal];

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < marName.Length; i++)
            {
                if (string.Equals(marName[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }

        public override object GetValue(int ordinal)
        {
            if (mintPos < 0 || mintPos >= mlstRows.Count)
            {
                throw new InvalidOperationException("Keine Daten vorhanden.");
            }
            return mlstRows[mintPos][ordinal];
        }

        public override int GetValues(object[] values)
        {
            int intCount = Math.Min(values.Length, marName.Length);
            for (int i = 0; i < intCount; i++)
            {
                values[i] = GetValue(i);
            }
            return intCount;
        }

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool IsDBNull(int ordinal) => GetValue(ordinal) is DBNull;

        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override char GetChar(int ordinal) => Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override Guid GetGuid(int ordinal) => (Guid)GetValue(ordinal);

        public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);

        public override string GetString(int ordinal) => Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture);

        /// <summary>
        /// Throws, unlike the real reader, which copies bytes from the column into the buffer.
        /// </summary>
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws, unlike the real reader, which copies characters into the buffer.
        /// </summary>
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
    }
}
