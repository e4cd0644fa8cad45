// Stand-in for Enterprise Library Data's SqlDatabase (Microsoft.Practices.EnterpriseLibrary.Data.Sql),
// which is not served by NuGet. The connection string is a MariaDB one; the work is done by Database.
namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
	public class SqlDatabase : Database
	{
		public SqlDatabase(string connectionString)
			: base(connectionString)
		{
		}
	}
}
