/*
 * Wraps one DataTable (dt) and a DataView (dv) over it for forms code. Open or OpenMultipleTable
 * load dt either through the shared Data object dm or, when the transaction flag is set, through
 * dmTrans, which runs on the separate connection held by tmpDb. The typed getters read fields by
 * view position and fall back to "", 0 or false. The setters write a field and end the row edit at
 * once, and the Update family sends the changes through dm or dmTrans, chosen by the transAction
 * flag. Callers must call Open before reading, because dv starts with no table and Count 0. For a
 * separate transaction, Open with TransAction true and a connection string, or call
 * TmpDataBaseSet, then update, then call CommitTransaktion or RollBackTransaktion.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using DatenManager;
using OwnFunctions;

namespace Layer
{
    public class DataSimple
    {
        /// <summary>
        /// Starts as a view with no table, so every getter returns its default until Open,
        /// OpenMultipleTable, DataViewSetFromTable or SetDataView replaces it.
        /// </summary>
        private DataView dv = new DataView();
        /// <summary>
        /// Replaced on each Open, so the column-creating methods and the Update calls always act on
        /// the most recently loaded or assigned table.
        /// </summary>
        public DataTable dt = new DataTable();

        public OleDbDataAdapter da = new OleDbDataAdapter();
        public SqlDataAdapter daSQL = new SqlDataAdapter();
        readonly OleDbCommand command = new OleDbCommand();
        public DataSet ds = new DataSet();

        /// <summary>
        /// Gets dv as its DataSource only when Open is called with mitBindung true; an Open without
        /// it leaves bd on whatever view it had before.
        /// </summary>
        readonly BindingSource bd = new BindingSource();
        csDefaultValue csDefault = new csDefaultValue();
        /// <summary>
        /// Handles every read and write outside a separate transaction; it can be swapped through
        /// SetDmData or SetDatenManagerDm before Open.
        /// </summary>
        private Data dm = new Data();
        private bool sqlServer;
        /// <summary>
        /// Remembers whether bd was bound in the last Open, so SaveDataView knows whether bound
        /// controls have pending edits to flush.
        /// </summary>
        private bool mblnMitBindung;

        /// <summary>
        /// dmTrans and tmpDb form a pair: dmTrans runs its commands on tmpDb's connection, so
        /// transaction paths need both to be set.
        /// </summary>
        private DataTranscation dmTrans;
        private OpenTmpDataBase tmpDb;
        /// <summary>
        /// Selects dmTrans instead of dm in the Update and SQL helpers; it is set by Open,
        /// OpenMultipleTable and TmpDataBaseSet.
        /// </summary>
        private bool transAction;
        /// <summary>
        /// Guards BeginTansaction so that it does not start a second transaction on a connection
        /// where SetTmpDataBase already began one.
        /// </summary>
        private bool mblnTransactionBegin;

        public OpenTmpDataBase SetTmpDatabase
        {
            set { tmpDb = value; }
        }

        public DataTranscation SetTmpDataTranscation
        {
            set { dmTrans = value; }
        }

        public Data SetDmData
        {
            set { dm = value; }
        }

        public event EventHandler MoveComplete;

        protected virtual void OnMoveComplete(EventArgs e)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a null invocation.
            EventHandler handler = MoveComplete;
            handler?.Invoke(this, e);
        }

        public void SetDefaultValue(int pos, bool genUnId = false)
        {
            // pos is a view index, so defaults go to the row at that place in the current sort and
            // filter order.
            csDefault.SetDvDefault(dv, pos, genUnId);
        }

        /// <summary>
        /// pos counts in dv, so with a sort set, position 0 is the first row in sort order. An
        /// empty view returns "" without a message. A DBNull value gives "" through ToString. An
        /// unknown field or a position out of range shows a message box and returns "".
        /// </summary>
        public string GetDataFieldValue(string fieldName, int pos = 0)
        {
            string strString;
            if (dv.Count > 0)
            {
                try
                {
                    dv[pos][fieldName].ToString();
                    strString = dv[pos][fieldName].ToString();
                }
                catch
                {
                    MessageBox.Show("Fehler bei Rückgabe von: " + fieldName);
                    strString = "";
                }
            }
            else
            {
                return "";
            }

            return strString;
        }

        public void SetDatenManagerDm(Data value)
        {
            dm = value;
        }

        /// <summary>
        /// Reads the field's string form and parses it. An empty string or DBNull gives 0. A stored
        /// value such as 300 makes byte.Parse overflow, so the method shows a message and returns
        /// 0.
        /// </summary>
        public byte GetDataFieldByteValue(string fieldName, int pos)
        {
            byte bytByte;
            if (dv.Count > 0)
            {
                try
                {
                    string strString = dv[pos][fieldName].ToString();
                    if (!string.IsNullOrEmpty(strString))
                        bytByte = byte.Parse(strString);
                    else
                        bytByte = 0;
                }
                catch
                {
                    MessageBox.Show("Fehler bei Rückgabe von: " + fieldName);
                    bytByte = 0;
                }
            }
            else
            {
                return 0;
            }

            return bytByte;
        }

        /// <summary>
        /// Parsing goes through the string form, so a non-integral value such as 12.5 fails
        /// int.Parse and yields a message and 0 rather than a rounded value.
        /// </summary>
        public int GetDataFieldIntValue(string fieldName, int pos)
        {
            int intInt;
            if (dv.Count > 0)
            {
                try
                {
                    string strString = dv[pos][fieldName].ToString();
                    if (!string.IsNullOrEmpty(strString))
                        intInt = int.Parse(strString);
                    else
                        intInt = 0;
                }
                catch
                {
                    MessageBox.Show("Fehler bei Rückgabe von: " + fieldName);
                    intInt = 0;
                }
            }
            else
            {
                return 0;
            }

            return intInt;
        }

        /// <summary>
        /// ToString and decimal.Parse both use the current culture, so a stored 12.5 round-trips
        /// whatever the decimal separator is. On failure the message also carries the exception
        /// text.
        /// </summary>
        public decimal GetDataFieldDecValue(string fieldName, int pos)
        {
            decimal decDec;
            if (dv.Count > 0)
            {
                try
                {
                    string strString = dv[pos][fieldName].ToString();
                    if (!string.IsNullOrEmpty(strString))
                        decDec = decimal.Parse(strString);
                    else
                        decDec = 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Fehler bei Rückgabe von: " + fieldName + ClsFunktionen.VbCrLf(1) + ex);
                    decDec = 0;
                }
            }
            else
            {
                return 0;
            }

            return decDec;
        }

        public double GetDataFieldDoubleValue(string fieldName, int pos)
        {
            double dblDouble;
            if (dv.Count > 0)
            {
                try
                {
                    string strString = dv[pos][fieldName].ToString();

                    if (!string.IsNullOrEmpty(strString))
                        dblDouble = double.Parse(strString);
                    else
                        dblDouble = 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Fehler bei Rückgabe von: " + fieldName + ClsFunktionen.VbCrLf(1) + ex);
                    dblDouble = 0;
                }
            }
            else
            {
                return 0;
            }

            return dblDouble;
        }

        /// <summary>
        /// bool.Parse accepts only "True" or "False", ignoring case. A Boolean column passes, but a
        /// numeric column holding -1 or 0 gives "-1" or "0", which fail, so the method shows a
        /// message and returns false.
        /// </summary>
        public bool GetDataFieldBoolValue(string fieldName, int pos)
        {
            bool blnBool;
            if (dv.Count > 0)
            {
                try
                {
                    string strString = dv[pos][fieldName].ToString();
                    if (!string.IsNullOrEmpty(strString))
                        blnBool = bool.Parse(strString);
                    else
                        blnBool = false;
                }
                catch
                {
                    MessageBox.Show("Fehler bei Rückgabe von: " + fieldName);
                    blnBool = false;
                }
            }
            else
            {
                return false;
            }

            return blnBool;
        }

        public float GetDataFieldFloatValue(string fieldName, int pos)
        {
            float sngFloat;
            if (dv.Count > 0)
            {
                try
                {
                    string strString = dv[pos][fieldName].ToString();
                    if (!string.IsNullOrEmpty(strString))
                        sngFloat = float.Parse(strString);
                    else
                        sngFloat = 0;
                }
                catch
                {
                    MessageBox.Show("Fehler bei Rückgabe von: " + fieldName);
                    sngFloat = 0;
                }
            }
            else
            {
                return 0;
            }

            return sngFloat;
        }

        /// <summary>
        /// Returns the current maximum plus one; for a maximum of 41 it returns 42. With
        /// transaction true the lookup runs through dmTrans, which must already exist.
        /// </summary>
        public int GetMaxId(string tabName, string fieldName, bool transaction = false)
        {
            int intNewId = 0;

            if (transaction)
                intNewId = dmTrans.GetMaxIntId(tabName, fieldName, "") + 1;
            else
                intNewId = dm.GetMaxIntId(tabName, fieldName, "", false) + 1;

            return intNewId;
        }

        public void Move_Complete()
        {
            OnMoveComplete(EventArgs.Empty);
        }

        /// <summary>
        /// Leaves the building of the condition for this view to ClsFunktionen.FilterBedingung and
        /// returns its string unchanged.
        /// </summary>
        public string FilterModus(string columnName, string suchBegriff, int searchType)
        {
            return ClsFunktionen.FilterBedingung(dv, columnName, suchBegriff, searchType);
        }

        public void SetDmDataTable(DataTable tbl)
        {
            dm.SetDataTable(tbl, false);
        }

        public void SetTableName()
        {
        }

        /// <summary>
        /// In transaction mode a non-empty connString calls SetTmpDataBase, which closes any
        /// earlier separate connection and begins a new transaction. An empty connString reuses the
        /// current dmTrans, which must have been set before.
        /// </summary>
        public void Open(string sql, string sortField = "", bool TransAction = false, bool mitBindung = false, string connString = "")
        {
            sqlServer = DatenManager.GlobalParam.SqlServer;

            transAction = TransAction;
            if (!transAction)
            {
                dt = dm.GetDataTable(sql, false, connString);
            }
            else
            {
                if (connString != "")
                    SetTmpDataBase(connString);
                dt = dmTrans.GetDataTable(sql);
            }

            // Building a new view drops the previous sort and filter, and row positions held by
            // callers now refer to the new view.
            dv = new DataView(dt);
            if (!string.IsNullOrEmpty(sortField))
                dv.Sort = sortField;

            mblnMitBindung = mitBindung;

            if (mitBindung)
                bd.DataSource = dv;
        }

        /// <summary>
        /// Sql-Befehl darf nur mit zwei Tabellen gehen !!!!
        /// </summary>
        public void OpenMultipleTable(string sql, string sortField = "", bool TransAction = false, bool mitBindung = false, string strTableName = "")
        {
            // Neither path takes a connection string, and strTableName only reaches the
            // transaction path.
            sqlServer = DatenManager.GlobalParam.SqlServer;

            transAction = TransAction;
            if (!transAction)
            {
                dt = dm.GetDataTable(sql, false, "");
            }
            else
            {
                dt = dmTrans.GetDataMultitpleTable(sql, true, strTableName);
            }

            dv = new DataView(dt);
            if (!string.IsNullOrEmpty(sortField))
                dv.Sort = sortField;

            mblnMitBindung = mitBindung;

            if (mitBindung)
                bd.DataSource = dv;
        }

        #region Transaktion

        /// <summary>
        /// Tranktion mit der normalen Datenbank durchfüget werden soll
        /// </summary>
        public void TmpDataBaseSet()
        {
            // Opens a separate connection with the default connection string and begins a
            // transaction. Setting transAction then routes later Update calls through dmTrans,
            // even for data loaded by a non-transaction Open.
            SetTmpDataBase();
            transAction = true;
        }

        public DataTable GetTmpDatabaseDataTable(string sql)
        {
            // Reads through the transaction connection into a new table without touching dt or dv.
            return dmTrans.GetDataTable(sql);
        }

        #endregion

        public int DataViewColumnsCount()
        {
            // The catch returns 0 when the view has no table, as with the initial view or after
            // SetDataViewNull.
            try
            {
                return dv.Table.Columns.Count;
            }
            catch
            {
                return 0;
            }
        }

        public int DataTableColumnsCount()
        {
            try
            {
                return dt.Columns.Count;
            }
            catch
            {
                return 0;
            }
        }

        public string DataViewColumnsName(int i)
        {
            // Unlike the count methods, an invalid index is not caught and reaches the caller.
            return dv.Table.Columns[i].ColumnName;
        }

        /// <summary>
        /// Unlike GetDataFieldValue it does not check Count first, so an empty view shows the full
        /// exception text before returning "".
        /// </summary>
        public string DataViewFieldValue(string fieldBez, int pos)
        {
            try
            {
                return dv[pos][fieldBez].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "";
            }
        }

        public int DataViewRecCount()
        {
            try
            {
                return dv.Count;
            }
            catch
            {
                return 0;
            }
        }

        public bool DataColumnsCreated()
        {
            // Lets callers build columns only once on a table they fill by hand; it throws if dt
            // is null.
            return dt.Columns.Count != 0;
        }

        public void DataTableCreateStringField(string fieldName)
        {
            // Add with only a name creates a string column. Columns added to dt show in dv only
            // while dv is built over this same dt.
            dt.Columns.Add(fieldName);
        }

        public void DataTableCreateBoolField(string fieldName)
        {
            dt.Columns.Add(fieldName, typeof(bool));
        }

        public void DataTableCreateIntField(string fieldName)
        {
            dt.Columns.Add(fieldName, typeof(int));
        }

        public void DataTableCreateDecField(string fieldName)
        {
            dt.Columns.Add(fieldName, typeof(decimal));
        }

        public void DataViewSetFromTable()
        {
            dv = new DataView(dt);
        }

        /// <summary>
        /// tableOnly saves dt through dm even while a transaction is active. In transaction mode an
        /// empty tableName falls back to dt.TableName. A message is shown only on the tableOnly
        /// path.
        /// </summary>
        public bool UpdateMulitpleTable(bool tableOnly = false, string tableName = "")
        {
            if (tableOnly)
            {
                if (!dm.UpdateDaTable(dt, false))
                {
                    MessageBox.Show("Fehler beim Speichern des Datensatzes");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            if (transAction)
            {
                if (tableName == "")
                    tableName = dt.TableName;
                return dmTrans.UpdateMultipleDa(tableName);
            }
            return dm.UpdateDa();
        }

        /// <summary>
        /// Same routing as UpdateMulitpleTable, but the transaction path always uses dt.TableName
        /// with UpdateDa2.
        /// </summary>
        public bool Update(bool tableOnly = false)
        {
            if (tableOnly)
            {
                if (!dm.UpdateDaTable(dt, false))
                {
                    MessageBox.Show("Fehler beim Speichern des Datensatzes");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            if (transAction)
            {
                string strTableName = dt.TableName;
                return dmTrans.UpdateDa2(strTableName);
            }
            return dm.UpdateDa();
        }

        public bool UpdateTrans()
        {
            // Always uses dmTrans whatever transAction says, so a separate transaction must
            // already be set up.
            return dmTrans.UpdateDaTable(dt, false);
        }

        public bool UpdateRsTmp(bool tableOnly = false)
        {
            // Registers dt with dm's DataSet before the save, then follows the same three paths as
            // Update.
            dm.AddTableToDs(dt);
            if (tableOnly)
            {
                if (!dm.UpdateDaTable(dt, false))
                {
                    MessageBox.Show("Fehler beim Speichern des Datensatzes");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            if (transAction)
            {
                string strTableName = dt.TableName;
                return dmTrans.UpdateDa2(strTableName);
            }
            return dm.UpdateDa();
        }

        public bool UpdateInsert()
        {
            if (transAction)
            {
                string strTableName = dt.TableName;
                return dmTrans.UpdateMultipleDa(strTableName);
            }
            return dm.UpdateDa();
        }

        /// <summary>
        /// Both paths pass dt itself, and each shows a message when the save fails.
        /// </summary>
        public bool UpdateDa()
        {
            if (transAction)
            {

                if (dmTrans.UpdateDaTable(dt, false))
                {
                    return true;
                }
                else
                {
                    MessageBox.Show("Fehler beim Speichern des Datensatzes");
                    return false;
                }
            }

            if (dm.UpdateDaTable(dt, false))
            {
                return true;
            }
            else
            {
                MessageBox.Show("Fehler beim Speichern des Datensatzes");
                return false;
            }
        }

        public bool UpdateErfolgreich()
        {
            if (transAction)
            {
                return dmTrans.UpdateDa();
            }

            return dm.UpdateDa();
        }

        public bool DataViewDeleteAllRows()
        {
            try
            {
                // Runs backwards because each Delete takes the row out of the view and shifts
                // later positions. With 3 rows it deletes 2, 1, then 0. The rows are only marked,
                // so a later Update sends the deletions.
                for (int i = dv.Count - 1; i >= 0; i--)
                {
                    dv.Delete(i);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            return true;
        }

        public bool DataUpate()
        {
            if (transAction)
            {
                return dmTrans.UpdateDa();
            }

            return dm.UpdateDaTable(dt, false);
        }

        public void DataViewRemoveRow(int pos)
        {
            try
            {
                // Only marks the row in memory; nothing reaches the database until an Update call.
                dv.Delete(pos);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns the view position of the first matching row, or -1 for no match or an empty
        /// field name. isLike takes precedence over exact. Without either flag it matches the first
        /// value at or after the text in sort order. Quotes are doubled, so O'Neil becomes
        /// 'O''Neil'. The field name is inserted as given, so names with spaces need brackets from
        /// the caller.
        /// </summary>
        public int DataViewSearchRow(string strSearchField, string suchText, bool exact = false, bool isLike = false)
        {
            string expression;
            if (string.IsNullOrEmpty(strSearchField))
            {
                return -1;
            }
            string escapedText = (suchText ?? "").Replace("'", "''");
            if (isLike)
            {
                expression = string.Format(strSearchField + " LIKE '%" + escapedText + "%'");
            }
            else if (exact)
            {
                expression = string.Format(strSearchField + " = '" + escapedText + "'");
            }
            else
            {
                expression = string.Format("" + strSearchField + " >= '" + escapedText + "'");
            }

            int intI = -1;
            try
            {
                // dt.Select searches the whole table in the field's order and ignores dv's
                // RowFilter, so a row hidden by the filter gives -1 from Find.
                var row = dt.Select(expression, strSearchField);

                if(row != null && row.Length > 0)
                {
                    // Find needs dv.Sort to be exactly this one field; otherwise it throws, and
                    // the catch makes the method return 0.
                    intI = dv.Find(row[0][strSearchField]);

                }
            }
            catch (Exception ex)
            {
                string strInfo = ex.Message;
                intI = 0;
            }

            return intI;
        }

        public void DataViewSort(string sort)
        {
            try
            {
                dv.Sort = sort;
            }
            catch
            {
                MessageBox.Show("Fehler beim Sort von " + sort);
            }
        }

        public void CopyDataViewFieldValue(int pos, int col, DataView dvAuf, DataView dvVon)
        {
            // The same row position and column index are used in both views.
            dvAuf[pos][col] = dvVon[pos][col];
        }

        /// <summary>
        /// Copies by column index, so dv's table needs at least as many columns, in the same order.
        /// With genUnId true, a column named UNID in any letter case is skipped, so the target row
        /// keeps its own id.
        /// </summary>
        public void CopyDataViewRowFromDifferenRow(int c, int posRowVon, DataView dvVon, bool genUnId = false)
        {
            int intCol = dvVon.Table.Columns.Count;
            for (int i = 0; i < intCol; i++)
            {
                if (genUnId)
                {
                    dvVon.Table.Columns[i].ColumnName.ToUpper();
                    dv.Table.Columns[i].ColumnName.ToUpper();
                    if (dvVon.Table.Columns[i].ColumnName.ToUpper() != "UNID")
                    {
                        dv[c][i] = dvVon[posRowVon][i];
                    }
                }
                else
                {
                    dv[c][i] = dvVon[posRowVon][i];
                }
            }

        }

        public void CopyDataViewRowFromSameRow(int c, int posRowVon)
        {
            int intCol = dv.Table.Columns.Count;
            for (int i = 0; i < intCol; i++)
            {
                dv[c][i] = dv[posRowVon][i];
            }

        }

        public void CopyDataViewFieldValueDifferentRows(int posRowAuf, int posRowVon, int col, DataView dvAuf, DataView dvVon)
        {
            dvAuf[posRowAuf][col] = dvVon[posRowVon][col];
        }

        public void SetDataViewFieldObjectValue(int intColum, int pos, object value, bool blnEndEdit = true)
        {
            // Each setter ends the row edit at once, which commits the value to the DataRow in
            // memory and lets sort and filter move the row to a new position.
            dv[pos][intColum] = value;
            dv[pos].EndEdit();
        }

        public void SetDataViewFieldValue(string fieldBez, int pos, string value, bool blnEndEdit = true)
        {
            dv[pos][fieldBez] = value;
            dv[pos].EndEdit();
        }

        public void SetDataViewFieldIntValue(string fieldBez, int pos, int value, bool blnEndEdit = true)
        {
            dv[pos][fieldBez] = value;
            dv[pos].EndEdit();
        }

        public void SetDataViewFieldDecValue(string fieldBez, int pos, decimal value, bool blnEndEdit = true)
        {
            dv[pos][fieldBez] = value;
            dv[pos].EndEdit();
        }

        public void SetDataViewFieldDblValue(string fieldBez, int pos, double value, bool blnEndEdit = true)
        {
            dv[pos][fieldBez] = value;
            dv[pos].EndEdit();
        }

        public void SetDataViewFieldBoolValue(string fieldBez, int pos, bool value, bool blnEndEdit = true)
        {
            // Stores -1 for true and 0 for false instead of a Boolean value.
            if (value)
                dv[pos][fieldBez] = -1;
            else
                dv[pos][fieldBez] = 0;
            dv[pos].EndEdit();
        }

        public int DataViewFind(object obj, string sortOrder)
        {
            // Sorting first makes sortOrder the key that Find searches. Only one value is passed,
            // so sortOrder must name a single column. Both not found and an error return -1.
            DataViewSort(sortOrder);
            int intFind = -1;
            try
            {
                intFind = dv.Find(new object[] { obj });
                if (intFind >= 0)
                {
                    return intFind;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Datensatz nicht gefunden" + ex.ToString(), "DataViewFind", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            return intFind;
        }

        public string DataViewFirstValue(string fieldBez)
        {
            // Any failure, including an empty view, returns "" without a message.
            try
            {
                return dv[0][fieldBez].ToString();
            }
            catch
            {
                return "";
            }
        }

        public void Dispose()
        {
            // Disposes only dt; the view, binding source and transaction connection stay as they
            // are.
            dt.Dispose();
        }

        #region Sonstiges

        public DataTable DataTable()
        {
            return dt;
        }

        public void SetDataTableNull()
        {
            dt = null;
        }

        public void SetDataViewNull()
        {
            dv = null;
        }

        public void SetDataTable(DataTable dataTable)
        {
            // Does not rebuild dv; call DataViewSetFromTable so that the getters see the new
            // table.
            dt = dataTable;
        }

        public void SetDataView(DataView dataTable)
        {
            dv = dataTable;
        }

        public DataView DataView()
        {
            return dv;
        }
        #endregion Sonstiges

        public DataRowView DataViewGetRow(int c)
        {
            return dv[c];
        }

        public DataRow DataTableGetRow(int c)
        {
            return dt.Rows[c];
        }

        public DataRowView DataViewAddNewRow(ref int c)
        {
            if (dv != null)
            {
                // Clearing RowFilter first means the new row stays in the view after its edit
                // ends, whatever its values are. c is its position while the edit is open, and
                // once the edit ends the sort may move it.
                dv.RowFilter = "";
            }

            var addNew = dv.AddNew();
            c = dv.Count - 1;
            return addNew;
        }

        public DataRowView DataViewGetNewRow()
        {
            // Unlike DataViewAddNewRow, this keeps the current filter and does not report the new
            // row's position.
            return dv.AddNew();
        }

        public BindingSource BdSource()
        {
            return bd;
        }

        public int BindingPositionGet()
        {
            return bd.Position;
        }

        public void AddNewDv(ref int c)
        {
            dv.AddNew();
            c = dv.Count - 1;
        }

        public void DataViewEndEdit(int pos)
        {
            dv[pos].EndEdit();
        }

        public void DataViewFilter(string filter)
        {
            if (dv == null)
            {
                return;
            }

            // Clearing first means an invalid filter expression leaves the view unfiltered rather
            // than on the old filter; the error is shown in a message box.
            dv.RowFilter = "";
            try
            {
                if (filter != "")
                {
                    dv.RowFilter = filter;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Filter: " + ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void FilterDv(string filter)
        {
            // Same as DataViewFilter, but with no null check, so it throws if dv is null.
            dv.RowFilter = "";
            try
            {
                if (filter != "")
                {
                    dv.RowFilter = filter;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Filter: " + ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public int DataRecordCount()
        {
            try
            {
                return dv.Count;
            }
            catch
            {
                return 0;
            }
        }

        public int RecordCount(string sql)
        {
            return dm.RecordCount(sql);
        }

        public bool DataViewDelete(int pos, bool multipleTable = false, string tableName = "")
        {
            // Deletes the row and saves at once. With multipleTable it goes through
            // UpdateMulitpleTable, otherwise through Update.
            dv[pos].Delete();
            if (multipleTable)
            {
                return UpdateMulitpleTable(false, tableName);
            }

            return Update();
        }

        public bool DataViewDeleteAll()
        {
            // Runs backwards for the same reason as DataViewDeleteAllRows, but exceptions are not
            // caught, so the method only ever returns true.
            for (int i = dv.Count; i > 0; i--)
            {
                dv[i - 1].Delete();
            }

            return true;
        }


        public bool SQLExecute(string executeCommand)
        {
            // These helpers always run through dm, outside any separate transaction; SQL_Command
            // lets the caller choose.
            return dm.SQL_Command(executeCommand, false);
        }

        public string SQL_ExecuteGetStringValue(string SQL)
        {
            return dm.SQL_ExecuteGetStringValue(SQL, false);
        }

        public bool SQL_ExecuteScalarBoolValue(string SQL)
        {
            return dm.SQL_ExecuteScalarBoolValue(SQL, false);
        }

        public int SQL_ExecuteScalarIntValue(string SQL)
        {
            return dm.SQL_ExecuteScalarIntValue(SQL, false);
        }

        public decimal SQL_ExecuteScalarDecValue(string SQL)
        {
            return dm.SQL_ExecuteScalarDecValue(SQL);
        }

        public void TableSort(string FieldName, bool Desc)
        {
            if (Desc)
            {
                // For example, ("Name", true) gives the sort "Name DESC".
                dv.Sort = FieldName + " DESC";
            }
            else
            {
                dv.Sort = FieldName + " ASC";
            }
        }

        public bool UpdateDatenmanager()
        {
            if (transAction)
            {
                return dmTrans.UpdateDa();
            }

            return dm.UpdateDa();
        }

        /// <summary>
        /// A set on which no separate transaction was begun has nothing to commit. Any other
        /// exception from the commit reaches the caller, as with RollBackTransaktion.
        /// </summary>
        public void CommitTransaktion()
        {
            try
            {
                tmpDb.CommitTransaktion();
            }
            catch
            {
                if (tmpDb != null)
                    throw;
            }
        }

        public void RollBackTransaktion()
        {
            tmpDb.RollBackTransaktion();
        }

        public bool SaveDataView(int c)
        {
            // Ending the binding edit first writes pending control values into the row before the
            // lock flag is cleared and saved.
            if (mblnMitBindung)
            {
                bd.EndEdit();
            }

            SetDataViewFieldBoolValue("Sperre", c, false);

            DataViewEndEdit(c);

            return Update();
        }

        public bool SetSperrKzTrue(int c)
        {
            // Refuses when the "Sperre" lock flag is already set, so two edits cannot both take
            // the lock through this check. Reading the flag goes through bool.Parse.
            if (GetDataFieldBoolValue("Sperre", c))
            {
                MessageBox.Show("Datensatz ist bereits gesperrt");
                return false;
            }

            SetDataViewFieldBoolValue("Sperre", c, true);
            DataViewEndEdit(c);
            return Update();
        }

        public bool SetSperrKzFalse(int c)
        {
            SetDataViewFieldBoolValue("Sperre", c, false);
            DataViewEndEdit(c);
            // The result of Update is not checked; the method returns true either way.
            Update();
            return true;
        }

        #region getrennte Transaktion

        /// <summary>
        /// The connection is opened before BeginTransaction, and dmTrans gets tmpDb only after the
        /// transaction exists. Each call first closes the previous connection, which drops its
        /// uncommitted transaction, and then creates new tmpDb and dmTrans objects. Setting
        /// mblnTransactionBegin keeps BeginTansaction from starting a second transaction.
        /// </summary>
        private void SetTmpDataBase(string connString = "")
        {
            SetTmpDataBaseNull();
            tmpDb = new OpenTmpDataBase();
            dmTrans = new DataTranscation();
            tmpDb.OpenConnectionForTransaction(connString);
            tmpDb.BeginTransaction();
            mblnTransactionBegin = true;
            dmTrans.SetTmpDatabase = tmpDb;
        }

        public void BeginTansaction()
        {
            // When tmpDb is null, or BeginTransaction fails, the exception is swallowed and the
            // flag stays false.
            if (!mblnTransactionBegin)
            {
                try
                {
                    tmpDb.BeginTransaction();
                    mblnTransactionBegin = true;
                }
                catch
                {
                    // ignored
                }
            }
        }

        public void SetTmpDataBaseNull()
        {
            // dmTrans is cleared only when tmpDb exists, so a dmTrans set alone through
            // SetTmpDataTranscation survives this call.
            if (tmpDb != null)
            {
                tmpDb.CloseConnection();
                tmpDb = null;
                dmTrans = null;
            }
        }

        #endregion getrennte Transaktion

        public bool SQL_Command(string sql, bool transaction)
        {
            if (transaction)
            {
                return dmTrans.SQL_Command(sql);
            }
            else
            {
                return dm.SQL_Command(sql, false);
            }
        }
    }
}
