// Stand-in for Enterprise Library Data's DatabaseFactory (Microsoft.Practices.EnterpriseLibrary.Data),
// which is not served by NuGet: makes a database from a named connection string of the configuration.
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
	public static class DatabaseFactory
	{
		public static Database CreateDatabase(string name)
		{
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
			if (settings == null)
			{
				throw new ConfigurationErrorsException(string.Format("No connection string named '{0}' in the configuration.", name));
			}
			return new SqlDatabase(settings.ConnectionString);
		}
	}
}
