/*
 * Holds a second, separately opened database connection: Jet/OLE DB for an Access file, or SQL
 * Server, with its own transaction, command, reader and adapter state. Callers first open a
 * connection (OpenConnectionForTransaction, OpenOledbConnection or OpenSQLConnection), optionally
 * call BeginTransaction and bind a command to it, run queries or statements, then commit or roll
 * back and close. The provider is chosen on each call from accesMdb together with
 * GlobalParam.gblnSQLServer or GlobalParam.SqlServer, so these must not change between opening,
 * transacting and closing.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace DatenManager;

public class OpenTmpDataBase
{
	private bool accesMdb;

	public string tmpConnectionString;

	public OleDbConnection tmpConn = new OleDbConnection();

	public SqlConnection tmpConnSQL = new SqlConnection();

	/// <summary>
	/// Both command fields start out bound to the global connections in OpenDataBase, so those must
	/// already exist when this class is constructed; SQLCmdSetDataBase and
	/// OpenTransactionOleDbCommand later rebind them to this object's own connections.
	/// </summary>
	public SqlCommand commandSQL = OpenDataBase.gConnSQL.CreateCommand();

	private OleDbCommand commandOleDb = OpenDataBase.gConn.CreateCommand();

	public SqlTransaction transactionSQL;

	public OleDbTransaction transactionOleDb;

	public DataTable dt;

	public OleDbDataAdapter da;

	public SqlDataAdapter daSQL;

	public DataSet ds;

	private OleDbDataReader oleDbDR;

	public bool AccessMdb
	{
		set
		{
			accesMdb = value;
		}
	}

	public SqlTransaction GetSqlTransaction()
	{
		return transactionSQL;
	}

	public OleDbTransaction GetOleDbTransaction()
	{
		return transactionOleDb;
	}

	public OleDbCommand CmdOleDb
	{
		get
		{
			return commandOleDb;
		}
		set
		{
			commandOleDb = value;
		}
	}

	public OleDbDataReader CmdOleDbDataReader
	{
		get
		{
			return oleDbDR;
		}
		set
		{
			oleDbDR = value;
		}
	}

	public void OleDbDataReaderClose()
	{
		oleDbDR.Close();
	}

	public string ConnectionString()
	{
		return tmpConnectionString;
	}

	/// <summary>
	/// Replaces commandOleDb with a command on tmpConn that is enlisted in transactionOleDb; call
	/// it after BeginTransaction, because OLE DB refuses to run a command without the pending
	/// transaction on a connection that has one.
	/// </summary>
	public bool OpenTransactionOleDbCommand()
	{
		try
		{
			commandOleDb = tmpConn.CreateCommand();
			commandOleDb.Connection = tmpConn;
			commandOleDb.Transaction = transactionOleDb;
			return true;
		}
		catch (Exception ex)
		{
			string text = ex.Message;
			return false;
		}
	}

	/// <summary>
	/// accesMdb takes priority: with it set, an OLE DB transaction is started even when SQL Server
	/// is active. Any failure, such as the chosen connection not being open, is swallowed and
	/// reported as false.
	/// </summary>
	public bool BeginTransaction()
	{
		try
		{
			if (accesMdb)
			{
				transactionOleDb = tmpConn.BeginTransaction();
			}
			else if (GlobalParam.gblnSQLServer)
			{
				transactionSQL = tmpConnSQL.BeginTransaction();
			}
			else
			{
				transactionOleDb = tmpConn.BeginTransaction();
			}
			return true;
		}
		catch (Exception ex)
		{
			string text = ex.Message;
			return false;
		}
	}

	/// <summary>
	/// The branch depends on accesMdb and GlobalParam.SqlServer rather than gblnSQLServer, so it
	/// must agree with the provider chosen in BeginTransaction.
	/// </summary>
	public void CommitTransaktion()
	{
		if (GlobalParam.SqlServer && !accesMdb)
		{
			transactionSQL.Commit();
			return;
		}
		try
		{
			transactionOleDb.Commit();
		}
		catch (Exception ex)
		{
			ex.ToString();
			throw;
		}
	}

	public void RollBackTransaktion()
	{
		if (GlobalParam.SqlServer && !accesMdb)
		{
			transactionSQL.Rollback();
			return;
		}
		try
		{
			transactionOleDb.Rollback();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Passing nothing (or an empty string) falls back to GlobalParam.connectionString. An open
	/// connection is closed first because ConnectionString cannot be changed while open. Returns
	/// true only when Open succeeds; an empty string or any exception gives false. The provider
	/// follows gblnSQLServer alone, not accesMdb.
	/// </summary>
	public bool OpenConnectionForTransaction(string connString = "")
	{
		if (connString == "")
		{
			connString = GlobalParam.connectionString;
		}
		if (!string.IsNullOrEmpty(connString))
		{
			if (GlobalParam.gblnSQLServer)
			{
				try
				{
					if (tmpConnSQL.State == ConnectionState.Open)
					{
						tmpConnSQL.Close();
					}
					tmpConnSQL.ConnectionString = connString;
					if (tmpConnSQL.State != ConnectionState.Open)
					{
						tmpConnSQL.Open();
						return true;
					}
					return false;
				}
				catch
				{
					return false;
				}
			}
			try
			{
				if (tmpConn.State == ConnectionState.Open)
				{
					tmpConn.Close();
				}
				tmpConn.ConnectionString = connString;
				if (tmpConn.State != ConnectionState.Open)
				{
					tmpConn.Open();
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				ex.ToString();
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false both when the connection is already open and when Open throws.
	/// </summary>
	public bool OpenSQLConnection(string connectionString)
	{
		tmpConnSQL.ConnectionString = connectionString;
		try
		{
			if (tmpConnSQL.State != ConnectionState.Open)
			{
				tmpConnSQL.Open();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	public string GetConnStringFromPath(string strDbPathname)
	{
		return "Provider=Microsoft.Jet.OLEDB.4.0;User ID=Admin;Data Source=" + strDbPathname + ";Mode=Share Deny None;Extended Properties= '';Jet OLEDB:System database='';Jet OLEDB:Registry Path='';Jet OLEDB:Database Password='';Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password='';Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False;";
	}

	public bool OpenOledbConnection(string strDbPathname)
	{
		string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;User ID=Admin;Data Source=" + strDbPathname + ";Mode=Share Deny None;Extended Properties= '';Jet OLEDB:System database='';Jet OLEDB:Registry Path='';Jet OLEDB:Database Password='';Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password='';Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False;";
		// Passes the Jet string to SqlConnection when SQL Server is active and accesMdb is false;
		// the SqlConnection rejects it, and the open fails.
		if (GlobalParam.gblnSQLServer && !accesMdb)
		{
			try
			{
				tmpConnSQL.ConnectionString = connectionString;
				if (tmpConnSQL.State != ConnectionState.Open)
				{
					tmpConnSQL.Open();
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}
		tmpConn.ConnectionString = connectionString;
		try
		{
			if (tmpConn.State != ConnectionState.Open)
			{
				tmpConn.Open();
				return true;
			}
			return false;
		}
		catch (Exception ex)
		{
			ex.ToString();
			return false;
		}
	}

	/// <summary>
	/// For Jet this is the database file path; for SQL Server it is the server name.
	/// </summary>
	public string DataBasePfad()
	{
		if (GlobalParam.SqlServer && !accesMdb)
		{
			return tmpConnSQL.DataSource.ToString();
		}
		return tmpConn.DataSource.ToString();
	}

	/// <summary>
	/// Picks the connection by gblnSQLServer only, so with accesMdb set under SQL Server the OLE DB
	/// connection is left open; CloseSqlConnection handles the SQL side regardless.
	/// </summary>
	public void CloseConnection()
	{
		if (GlobalParam.gblnSQLServer)
		{
			if (tmpConnSQL.State == ConnectionState.Open)
			{
				tmpConnSQL.Close();
			}
			tmpConnSQL.Dispose();
		}
		else
		{
			if (tmpConn.State == ConnectionState.Open)
			{
				tmpConn.Close();
			}
			tmpConn.Dispose();
		}
	}

	public void CloseSqlConnection()
	{
		if (tmpConnSQL.State == ConnectionState.Open)
		{
			tmpConnSQL.Close();
		}
		tmpConnSQL.Dispose();
	}

	/// <summary>
	/// Builds a fresh DataSet and adapter on each call and keeps them in ds and da/daSQL so callers
	/// can reach them afterwards; returns only the first result table. A statement with no result
	/// set leaves ds without tables, and the index then throws.
	/// </summary>
	public DataTable GetDataTableAus(string SQL)
	{
		if (GlobalParam.gblnSQLServer && !accesMdb)
		{
			ds = new DataSet();
			SqlCommand selectCommand = new SqlCommand(SQL, tmpConnSQL);
			daSQL = new SqlDataAdapter
			{
				SelectCommand = selectCommand
			};
			new DataTable();
			daSQL.Fill(ds);
			return ds.Tables[0];
		}
		ds = new DataSet();
		OleDbCommand selectCommand2 = new OleDbCommand(SQL, tmpConn);
		da = new OleDbDataAdapter
		{
			SelectCommand = selectCommand2
		};
		new DataTable();
		da.Fill(ds);
		return ds.Tables[0];
	}

	/// <summary>
	/// The reader is opened only while oleDbDR is null; callers must close it with
	/// OleDbDataReaderClose and set CmdOleDbDataReader to null before the next query, otherwise
	/// only CommandText changes and the old reader is kept.
	/// </summary>
	public void OpenOleDbCmd(string SQL)
	{
		commandOleDb.CommandText = SQL;
		if (oleDbDR == null)
		{
			oleDbDR = commandOleDb.ExecuteReader();
		}
	}

	/// <summary>
	/// Runs the statement with a 600-second timeout and closes the reader at once, so it serves
	/// only for the statement's side effects.
	/// </summary>
	public void OpenSQLCmd(string SQL)
	{
		SqlCommand sqlCommand = tmpConnSQL.CreateCommand();
		sqlCommand.CommandText = SQL;
		sqlCommand.CommandTimeout = 600;
		SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
		sqlCommand.Dispose();
		sqlDataReader.Close();
	}

	public void SQLCmdSetDataBase()
	{
		commandSQL = tmpConnSQL.CreateCommand();
	}

	/// <summary>
	/// Runs on whatever commandOleDb is bound to: the global connection initially, or tmpConn
	/// inside the transaction after OpenTransactionOleDbCommand. Errors give false.
	/// </summary>
	public bool OpenOleDbCmdExecutNonquery(string SQL)
	{
		try
		{
			commandOleDb.CommandText = SQL;
			commandOleDb.ExecuteNonQuery();
			return true;
		}
		catch (Exception ex)
		{
			string text = ex.Message;
			return false;
		}
	}

	/// <summary>
	/// Reopens tmpConn with the saved connection string switched from shared to exclusive mode;
	/// success means no other user holds the Access file. If the text is not found the string is
	/// used unchanged.
	/// </summary>
	public bool ExklusivZugriffAufAccessDatenbankPruefen(string sDatenbankdatei)
	{
		string connectionString = tmpConnectionString.Replace("Mode=Share Deny None;", "Mode=Share Exclusive;");
		tmpConn.Close();
		tmpConn.ConnectionString = connectionString;
		try
		{
			tmpConn.Open();
			return true;
		}
		catch
		{
			tmpConn.Close();
			return false;
		}
	}
}
