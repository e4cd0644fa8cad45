/*
 * Read-only access: a paged read by position offer with its count, and one record identified by a
 * position offer id and candidate id together.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface IPositionOfferCandidateDAO
	{
		IDataReader GetAll(int positionOfferId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionOfferId);
		IDataReader GetById(int positionOfferId, int candidateId);
	}
}
