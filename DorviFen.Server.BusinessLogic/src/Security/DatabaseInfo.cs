using System;
using System.Configuration;
using System.Data.Common;

namespace DorviFen.Server.BusinessLogic.Security
{
	/// <summary>
	/// Holds the database a user works in. Only the database name travels with the user context
	/// (it is serialized into the token); server, port and credentials come from the appSettings
	/// when the connection string is asked for.
	/// </summary>
	[Serializable()]
	public class DatabaseInfo
	{
		#region Fields

		/// <summary>
		/// Holds the database name.
		/// </summary>
		private string m_database;

		#endregion

		/// <summary>
		/// The DatabaseInfo constructor.
		/// </summary>
		/// <param name="database">Database name</param>
		public DatabaseInfo(string database)
		{
			m_database = database;
		}

		/// <summary>
		/// Gets the database name.
		/// </summary>
		public string Database
		{
			get
			{
				return m_database;
			}
		}

		/// <summary>
		/// Gets the connection string of the database (appSettings DatabaseServer, DatabasePort,
		/// DatabaseUser and DatabasePassword; backslashes in values are not escaped).
		/// </summary>
		public override string ToString()
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder["Server"] = GetSetting("DatabaseServer", "127.0.0.1");
			builder["Port"] = GetSetting("DatabasePort", "3306");
			builder["Database"] = m_database;
			builder["User ID"] = GetSetting("DatabaseUser", "dorvifen");
			builder["Password"] = GetSetting("DatabasePassword", "dorvifen");
			// The server runs with NO_BACKSLASH_ESCAPES, as SQL Server treats backslashes: values are sent unescaped.
			builder["NoBackslashEscapes"] = "true";
			return builder.ConnectionString;
		}

		/// <summary>
		/// Reads an appSetting, or gives the default when it is not set.
		/// </summary>
		private static string GetSetting(string key, string defaultValue)
		{
			string value = ConfigurationManager.AppSettings[key];
			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}
	}
}
