/*
 * Candidate-to-project assignments with create, update and delete, plus paged reads over all rows,
 * one project, one candidate or a where clause. Each paged read is paired with a count that takes
 * the same filter without paging, so totals and pages stay in step.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Contract.Interface
{
	public interface ICandidateAssignedToProjectDAO
	{
		object Create(object[] candidateAssignedToProject);
		void Update(object[] candidateAssignedToProject);
		void Delete(int candidateAssignedToProjectId);		

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int candidateAssignedToProjectId);
		/// <summary>
		/// Use CountGetByProject with the same projectId to get the number of rows across all
		/// pages.
		/// </summary>
		IDataReader GetByProject(int projectId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByProject(int projectId);
		IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCandidate(int candidateId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
