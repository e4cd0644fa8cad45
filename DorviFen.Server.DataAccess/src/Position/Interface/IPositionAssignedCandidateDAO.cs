/*
 * Create, update and delete for assigned candidates, plus paged reads by position or by where
 * clause with matching counts. A count by candidate is also declared, but there is no paged read
 * by candidate.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Position.Interface
{
	public interface IPositionAssignedCandidateDAO
	{
		object Create(object[] positionAssignedCandidate);
		void Update(object[] positionAssignedCandidate);
		void Delete(int positionAssignedCandidateId);		

		IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionId);
		object CountGetByCandidate(int candidateId);
		IDataReader GetById(int id);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
