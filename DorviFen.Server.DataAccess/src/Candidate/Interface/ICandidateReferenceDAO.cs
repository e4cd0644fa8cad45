/*
 * Create, update and delete for references, plus a paged read limited to one candidateId and a
 * count for that candidate.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateReferenceDAO
	{
		object Create(object[] reference);
		void Update(object[] reference);
		void Delete(int referenceId);

		IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int candidateId);
		IDataReader GetById(int referenceId);
	}
}
