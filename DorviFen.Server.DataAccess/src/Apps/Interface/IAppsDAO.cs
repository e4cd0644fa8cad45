/*
 * A single lookup that returns a data reader for the record matching a string identificator.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Apps.Interface
{
	public interface IAppsDAO
	{
		IDataReader GetByIdentificator(string identificator);
	}
}
