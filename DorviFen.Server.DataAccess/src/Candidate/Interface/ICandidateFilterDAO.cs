/*
 * Filter records with create, update and delete, a paged read over all rows with its count, and an
 * unpaged lookup by position id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateFilterDAO
	{
		object Create(object[] filter);
		void Update(object[] filter);
		void Delete(int filterId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int filterId);
		IDataReader GetByPosition(int positionId);
	}
}
