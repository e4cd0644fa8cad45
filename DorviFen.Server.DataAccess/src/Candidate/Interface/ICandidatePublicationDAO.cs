/*
 * Create, update and delete for publications, plus a paged read limited to one candidateId and a
 * count for that candidate.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidatePublicationDAO
	{
		object Create(object[] publication);
		void Update(object[] publication);
		void Delete(int publicationId);

		IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int candidateId);
		IDataReader GetById(int publicationId);
	}
}
