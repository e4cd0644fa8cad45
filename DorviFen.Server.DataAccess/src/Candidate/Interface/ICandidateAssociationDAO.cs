/*
 * Create, update and delete for associations, plus a paged read limited to one candidateId and a
 * count over that same candidateId for paging.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateAssociationDAO
	{
		object Create(object[] association);
		void Update(object[] association);
		void Delete(int associationId);

		IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int candidateId);
		IDataReader GetById(int associationId);
	}
}
