/*
 * Read-only access: paged reads by position or by where clause, each with a count that takes the
 * same filter, and a lookup by id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface IPositionAssignedCandidateDAO
	{
		IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
		IDataReader GetById(int id);
	}
}
