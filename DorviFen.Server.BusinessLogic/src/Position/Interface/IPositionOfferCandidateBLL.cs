/*
 * Declares offer-candidate operations on PositionOfferCandidateDTO, keyed by offer id and
 * candidate id together, so Create returns nothing. It adds CountGetByCandidate, a count by
 * candidate id alone with no matching list method.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Server.BusinessLogic.Position.Interface
{
    public interface IPositionOfferCandidateBLL
    {
        void Create(PositionOfferCandidateDTO positionOfferCandidate);
        void Update(PositionOfferCandidateDTO positionOfferCandidate);
        void Delete(int positionOfferId, int candidateId);
        List<PositionOfferCandidateDTO> GetAll(int positionOfferId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionOfferId);
        PositionOfferCandidateDTO GetById(int positionOfferId, int candidateId);
        int CountGetByCandidate(int candidateId);
    }
}
