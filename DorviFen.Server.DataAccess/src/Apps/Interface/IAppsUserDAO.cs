/*
 * A single lookup that returns a data reader for the record identified by an app id and a user
 * string together.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Apps.Interface
{
	public interface IAppsUserDAO
	{
		IDataReader GetByIdAndUser(int appId, string user);
	}
}
