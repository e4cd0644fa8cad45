/*
 * Declares operations on candidates assigned to positions using PositionAssignedCandidateDTO
 * rather than the LDTO type. It shares its name with an interface in another namespace, so code
 * importing both must qualify it. It has no MiniSearch, adds a count by candidate, and its paged
 * lists by position and filter each have a Count method.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Server.BusinessLogic.Position.Interface
{
    public interface IPositionAssignedCandidateBLL
    {
        int Create(PositionAssignedCandidateDTO positionAssignedCandidate);
        void Update(PositionAssignedCandidateDTO positionAssignedCandidate);
        void Delete(int positionAssignedCandidateId);
        List<PositionAssignedCandidateDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionId);
        PositionAssignedCandidateDTO GetById(int positionAssignedCandidateId);
        int CountGetByCandidate(int candidateId);
        List<PositionAssignedCandidateDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);
    }
}
