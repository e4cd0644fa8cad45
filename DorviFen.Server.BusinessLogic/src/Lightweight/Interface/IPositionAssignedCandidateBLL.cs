/*
 * Declares lightweight operations on candidates assigned to positions: create, update, delete,
 * lookup by id, a paged list per position and a paged search by filter string. Each paged query
 * has a Count method with the same filter.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
    public interface IPositionAssignedCandidateBLL
    {
        int Create(PositionAssignedCandidateLDTO positionAssignedCandidate);
        void Update(PositionAssignedCandidateLDTO positionAssignedCandidate);
        void Delete(int positionAssignedCandidateId);
        List<PositionAssignedCandidateLDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionId);

        List<PositionAssignedCandidateLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);

        PositionAssignedCandidateLDTO GetById(int positionAssignedCandidateId);

        /// <summary>
        /// Unlike Search, takes no paging arguments and returns MiniDTO&lt;int&gt; items; the
        /// caller names the fields and a separator string.
        /// </summary>
        List<MiniDTO<int>> MiniSearch(string whereClause, string fields, string separator, string sortField);
    }
}
