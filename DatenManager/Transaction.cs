/*
 * Runs a transaction on the shared global connections OpenDataBase.gConnSQL or OpenDataBase.gConn,
 * chosen by GlobalParam.SqlServer on every call, so that flag must stay the same from
 * BeginTransaction to commit or rollback. BeginTransaction enlists the class's own command, which
 * ExecuteSqlTransaction then reuses.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DatenManager;

public class Transaction
{
	private SqlTransaction transactionSQL;

	private OleDbTransaction transactionOleDb;

	private SqlCommand commandSQL = OpenDataBase.gConnSQL.CreateCommand();

	private OleDbCommand commandOleDb = OpenDataBase.gConn.CreateCommand();

	/// <summary>
	/// The global connection must already be open; an exception here propagates to the caller.
	/// </summary>
	public void BeginTransaction()
	{
		if (GlobalParam.SqlServer)
		{
			transactionSQL = OpenDataBase.gConnSQL.BeginTransaction("");
			commandSQL.Connection = OpenDataBase.gConnSQL;
			commandSQL.Transaction = transactionSQL;
		}
		else
		{
			transactionOleDb = OpenDataBase.gConn.BeginTransaction();
			commandOleDb.Connection = OpenDataBase.gConn;
			commandOleDb.Transaction = transactionOleDb;
		}
	}

	public void CommitTransaktion()
	{
		if (GlobalParam.SqlServer)
		{
			transactionSQL.Commit();
		}
		else
		{
			transactionOleDb.Commit();
		}
	}

	public void RollBackTransaktion()
	{
		if (GlobalParam.SqlServer)
		{
			transactionSQL.Rollback();
		}
		else
		{
			transactionOleDb.Rollback();
		}
	}

	/// <summary>
	/// Errors are shown to the user in a message box and reported as false; the transaction is left
	/// open, so the caller decides whether to roll back.
	/// </summary>
	public bool ExecuteSqlTransaction(string sqlCommand)
	{
		bool result;
		if (GlobalParam.SqlServer)
		{
			try
			{
				commandSQL.CommandText = sqlCommand;
				commandSQL.ExecuteNonQuery();
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				result = false;
				return result;
			}
		}
		try
		{
			commandOleDb.CommandText = sqlCommand;
			commandOleDb.ExecuteNonQuery();
			result = true;
			return result;
		}
		catch (Exception ex2)
		{
			MessageBox.Show(ex2.Message);
			result = false;
			return result;
		}
	}
}
