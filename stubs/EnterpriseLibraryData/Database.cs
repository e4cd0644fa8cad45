// Stand-in for Enterprise Library Data's Database (Microsoft.Practices.EnterpriseLibrary.Data),
// which is not served by NuGet. Only the members the data access layer calls, handing on to
// MySqlConnector against MariaDB.
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
	public abstract class Database
	{
		// Derived parameters (name and direction, ReturnValue included) per connection string and procedure.
		private static readonly ConcurrentDictionary<string, MySqlParameter[]> s_derivedParameters =
			new ConcurrentDictionary<string, MySqlParameter[]>();

		private readonly string m_connectionString;

		protected Database(string connectionString)
		{
			if (connectionString == null)
			{
				throw new ArgumentNullException("connectionString");
			}
			m_connectionString = connectionString;
		}

		/// <summary>
		/// A stored procedure command without parameters; the caller adds them by name.
		/// </summary>
		public DbCommand GetStoredProcCommand(string storedProcedureName)
		{
			return new MySqlCommand(storedProcedureName) { CommandType = CommandType.StoredProcedure };
		}

		/// <summary>
		/// A stored procedure command whose parameters are those the database declares, the values
		/// bound to them by position (a ReturnValue parameter takes no value).
		/// </summary>
		public DbCommand GetStoredProcCommand(string storedProcedureName, params object[] parameterValues)
		{
			MySqlCommand command = (MySqlCommand)GetStoredProcCommand(storedProcedureName);
			if (parameterValues == null)
			{
				parameterValues = new object[0];
			}

			MySqlParameter[] declared = GetDerivedParameters(storedProcedureName);
			int valueIndex = 0;
			foreach (MySqlParameter template in declared)
			{
				MySqlParameter parameter = new MySqlParameter();
				parameter.ParameterName = template.ParameterName;
				parameter.Direction = template.Direction;
				if (template.Direction != ParameterDirection.ReturnValue)
				{
					if (valueIndex >= parameterValues.Length)
					{
						throw new InvalidOperationException(string.Format(
							"The number of parameter values ({0}) does not match the parameters of stored procedure {1}.",
							parameterValues.Length, storedProcedureName));
					}
					parameter.Value = parameterValues[valueIndex++] ?? DBNull.Value;
				}
				command.Parameters.Add(parameter);
			}
			if (valueIndex != parameterValues.Length)
			{
				throw new InvalidOperationException(string.Format(
					"The number of parameter values ({0}) does not match the parameters of stored procedure {1}.",
					parameterValues.Length, storedProcedureName));
			}
			return command;
		}

		public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
		{
			AddParameter(command, name, dbType, ParameterDirection.Input, null, DataRowVersion.Default, value);
		}

		public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction,
			string sourceColumn, DataRowVersion sourceVersion, object value)
		{
			DbParameter parameter = command.CreateParameter();
			// The name is stored exactly as given, unlike Enterprise Library's SqlDatabase, which
			// puts '@' in front of a name that lacks it. GetParameterValue also looks the name up
			// unchanged, so a parameter must be added and read back under the same spelling.
			parameter.ParameterName = name;
			parameter.DbType = dbType;
			parameter.Direction = direction;
			parameter.SourceColumn = sourceColumn ?? string.Empty;
			parameter.SourceVersion = sourceVersion;
			parameter.Value = value ?? DBNull.Value;
			command.Parameters.Add(parameter);
		}

		public object GetParameterValue(DbCommand command, string name)
		{
			return command.Parameters[name].Value;
		}

		public int ExecuteNonQuery(DbCommand command)
		{
			MySqlCommand mySqlCommand = ToMySqlCommand(command);
			using (MySqlConnection connection = OpenConnection())
			{
				mySqlCommand.Connection = connection;
				try
				{
					return mySqlCommand.ExecuteNonQuery();
				}
				finally
				{
					mySqlCommand.Connection = null;
				}
			}
		}

		public object ExecuteScalar(DbCommand command)
		{
			MySqlCommand mySqlCommand = ToMySqlCommand(command);
			using (MySqlConnection connection = OpenConnection())
			{
				mySqlCommand.Connection = connection;
				try
				{
					return mySqlCommand.ExecuteScalar();
				}
				finally
				{
					mySqlCommand.Connection = null;
				}
			}
		}

		/// <summary>
		/// The reader owns its connection: closing the reader closes the connection.
		/// </summary>
		public IDataReader ExecuteReader(DbCommand command)
		{
			MySqlCommand mySqlCommand = ToMySqlCommand(command);
			MySqlConnection connection = OpenConnection();
			try
			{
				mySqlCommand.Connection = connection;
				return mySqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				connection.Dispose();
				throw;
			}
		}

		private MySqlConnection OpenConnection()
		{
			MySqlConnection connection = new MySqlConnection(m_connectionString);
			try
			{
				connection.Open();
			}
			catch
			{
				connection.Dispose();
				throw;
			}
			return connection;
		}

		/// <summary>
		/// A command built elsewhere (a System.Data.SqlClient.SqlCommand with @name parameters) runs
		/// as a MySqlCommand with the same text and parameters.
		/// </summary>
		private static MySqlCommand ToMySqlCommand(DbCommand command)
		{
			MySqlCommand mySqlCommand = command as MySqlCommand;
			if (mySqlCommand != null)
			{
				return mySqlCommand;
			}

			mySqlCommand = new MySqlCommand(command.CommandText);
			mySqlCommand.CommandType = command.CommandType;
			mySqlCommand.CommandTimeout = command.CommandTimeout;
			foreach (DbParameter source in command.Parameters)
			{
				MySqlParameter parameter = new MySqlParameter();
				parameter.ParameterName = source.ParameterName;
				parameter.Direction = source.Direction;
				parameter.Value = source.Value ?? DBNull.Value;
				mySqlCommand.Parameters.Add(parameter);
			}
			return mySqlCommand;
		}

		private MySqlParameter[] GetDerivedParameters(string storedProcedureName)
		{
			return s_derivedParameters.GetOrAdd(m_connectionString + "\n" + storedProcedureName, delegate
			{
				using (MySqlConnection connection = OpenConnection())
				using (MySqlCommand command = new MySqlCommand(storedProcedureName, connection))
				{
					command.CommandType = CommandType.StoredProcedure;
					MySqlCommandBuilder.DeriveParameters(command);
					MySqlParameter[] parameters = new MySqlParameter[command.Parameters.Count];
					command.Parameters.CopyTo(parameters, 0);
					return parameters;
				}
			});
		}
	}
}
