/*
 * Read-only resume queries: one lookup by id and a paged where-clause search with a count over the
 * same clause.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface ICandidateResumeDAO
	{
		IDataReader GetById(int candidateId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
