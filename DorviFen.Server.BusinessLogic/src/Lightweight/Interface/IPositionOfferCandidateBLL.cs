/*
 * Declares lightweight operations linking candidates to a position offer. Each record is keyed by
 * an offer id and a candidate id together, so Create returns nothing. GetAll pages the candidates
 * of one offer.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
	public interface IPositionOfferCandidateBLL
    {
        void Create(PositionOfferCandidateLDTO positionOfferCandidate);
        void Update(PositionOfferCandidateLDTO positionOfferCandidate);
        void Delete(int positionOfferId, int candidateId);
		List<PositionOfferCandidateLDTO> GetAll(int positionOfferId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionOfferId);
        PositionOfferCandidateLDTO GetById(int positionOfferId, int candidateId);
    }
}
