/*
 * Declares the candidate filter operations: CRUD by filter id, and a paged list over all filters
 * with an argument-free count.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;

using DorviFen.Common.DTO.Candidate;

namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidateFilterBLL
    {
        int       Create(CandidateFilterDTO filter);
        void      Update(CandidateFilterDTO filter);
        void      Delete(int filterId);

        List<CandidateFilterDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int                    CountGetAll();
        CandidateFilterDTO       GetById(int filterId);
        /// <summary>
        /// Returns a single filter for a position id, not a list.
        /// </summary>
        CandidateFilterDTO       GetByPosition(int positionId);
    }
}
