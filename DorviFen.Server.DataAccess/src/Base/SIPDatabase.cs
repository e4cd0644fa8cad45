using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DorviFen.Server.DataAccess.Base
{
	/// <summary>
	/// Wraps an Enterprise Library Database so that every stored-procedure call built from a name
	/// and values gets the shared DAOBase.QueryTimeout.
	/// </summary>
	public class SIPDatabase
	{
		private Database m_database;

		public SIPDatabase(Database database)
		{
			// Fail here at construction instead of with a null reference on the first query.
			if (database == null)
			{
				throw new ArgumentNullException("database");
			}
			m_database = database;
		}

		public Database Database 
		{
			get { return m_database; }
		}

		public virtual int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues)
		{
			// GetStoredProcCommand binds parameterValues to the procedure parameters by position.
			using (var dbCommand = Database.GetStoredProcCommand(storedProcedureName, parameterValues))
			{
				dbCommand.CommandTimeout = DAOBase.QueryTimeout;
				return Database.ExecuteNonQuery(dbCommand);
			}
		}

		/// <summary>
		/// Commands passed in already built do not get QueryTimeout applied, so the caller must set
		/// it.
		/// </summary>
		public virtual int ExecuteNonQuery(global::System.Data.Common.DbCommand command)
		{
			return Database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// Returns the first column of the first row in the result set returned by the database command execution.
		/// </summary>
		/// <param name="storedProcedureName">The stored procedure.</param>
		/// <param name="parameterValues">The parameter values.</param>
		/// <returns>The first column of the first row in the result set.</returns>
		public virtual object ExecuteScalar(string storedProcedureName, params object[] parameterValues)
		{
			using (var dbCommand = Database.GetStoredProcCommand(storedProcedureName, parameterValues))
			{
				dbCommand.CommandTimeout = DAOBase.QueryTimeout;
				return Database.ExecuteScalar(dbCommand);
			}
		}

		/// <summary>
		/// Executes the command and returns the first column of the first row in the result set returned by the query. Additional columns or rows are ignored.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <returns> The first column of the first row in the result set returned by the query. Extra columns or rows are ignored.</returns>
		public virtual object ExecuteScalar(global::System.Data.Common.DbCommand command)
		{
			return Database.ExecuteScalar(command);
		}

		/// <summary>
		/// Executes the database command and returns a data reader containing the result set created by the command execution.
		/// </summary>
		/// <param name="storedProcedureName">The stored procedure name.</param>
		/// <param name="parameterValues">The parameter values.</param>
		/// <returns>The result set of creating the command.</returns>
		public IDataReader ExecuteReader(string storedProcedureName, params object[] parameterValues)
		{
			// Disposing the command after ExecuteReader returns leaves the reader usable. The
			// caller must close the reader to free the connection.
			using (var command = Database.GetStoredProcCommand(storedProcedureName, parameterValues))
			{
				command.CommandTimeout = DAOBase.QueryTimeout;
				return Database.ExecuteReader(command);
			}
		}
	}
}
