/*
 * Timesheet documents with create, update and delete, plus paged reads that each have a count over
 * the same filter: all documents, one project, candidate and month, or one candidate-to-project
 * assignment.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Contract.Interface
{
	public interface ITimesheetDocumentOnlyDAO
	{
		object Create(object[] timesheetDocumentOnly);
		void Update(object[] timesheetDocumentOnly);
		void Delete(int timesheetDocumentOnlyId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		/// <summary>
		/// Selects by project, candidate and one month, given as separate year and month integers;
		/// the count below must get the same four values for its total to match.
		/// </summary>
		IDataReader GetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month, string sortColumn,
			int pageNumber, int pageSize);
		object CountGetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month);
		IDataReader GetById(int timesheetDocumentOnlyId);
		IDataReader GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId);
	}
}
