/*
 * Declares resume operations: Create returns nothing, so no new id comes back.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;

using DorviFen.Common.DTO.Candidate;

namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidateResumeBLL
    {
        void      Create(CandidateResumeDTO resume);
        void      Update(CandidateResumeDTO resume);
        void      Delete(int resumeId);

        CandidateResumeDTO       GetById(int resumeId);
        /// <summary>
        /// Resumes are found only through a where clause. CountSearch takes the same clause without
        /// sort and paging.
        /// </summary>
        List<CandidateResumeDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int                     CountSearch(string whereClause);
    }

}
