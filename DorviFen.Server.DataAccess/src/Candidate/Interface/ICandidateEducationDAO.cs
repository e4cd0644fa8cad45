/*
 * Create, update and delete for education entries, plus a paged read limited to one candidateId
 * and a count for that candidate.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateEducationDAO
	{
		object Create(object[] education);
		void Update(object[] education);
		void Delete(int educationId);

		IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int candidateId);
		IDataReader GetById(int educationId);
	}
}
