/*
 * Offer-candidate records are identified by a position offer id and candidate id together. Create
 * returns no value, a paged read by offer has its count, and a separate count by candidate is
 * declared.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Position.Interface
{
	public interface IPositionOfferCandidateDAO
	{
		void Create(object[] positionOfferCandidate);
		void Update(object[] positionOfferCandidate);
		void Delete(int positionOfferId, int candidateId);

		IDataReader GetAll(int positionOfferId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionOfferId);
		IDataReader GetById(int positionOfferId, int candidateId);
		object CountGetByCandidate(int candidateId);
	}
}
