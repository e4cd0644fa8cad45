/*
 * Read-only client queries with no create, update or delete: all clients, one by id, or a
 * where-clause search, with counts for the paged reads.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface IClientDAO
	{
		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int clientId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
