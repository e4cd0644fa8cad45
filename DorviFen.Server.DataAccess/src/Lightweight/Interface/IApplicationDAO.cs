/*
 * Read-only application queries with no create, update or delete. Reads go by all rows, id, where
 * clause, candidate or position, and each paged read has a count that takes the same filter.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface IApplicationDAO
	{
		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int applicationId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
		IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCandidate(int candidateId);
		/// <summary>
		/// Pair with CountGetByPosition using the same positionId to get the total across pages.
		/// </summary>
		IDataReader GetByPosition(int positionId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByPosition(int positionId);
	}
}
