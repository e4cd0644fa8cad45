/*
 * Read-only position offer queries: paged reads by position or by client, each paired with a
 * count, and a lookup by id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface IPositionOfferDAO
	{
		IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionId);
		IDataReader GetById(int id);
		IDataReader GetByClient(int clientId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByClient(int clientId);
	}
}
