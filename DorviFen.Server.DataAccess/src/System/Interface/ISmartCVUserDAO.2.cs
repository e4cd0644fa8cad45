/*
 * Create, update and delete, a paged read with its count, and unpaged lookups by id, email,
 * candidate id or SmartCV candidate id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	public interface ISmartCVUserDAO
	{
		object Create(object[] smartCVUser);
		void Update(object[] smartCVUser);
		void Delete(int smartCVUserId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int smartCVUserId);
		IDataReader GetByEmail(string email);
		IDataReader GetByCandidate(int candidateId);
		IDataReader GetBySmartCVCandidate(int smartCVCandidateId);
	}
}
