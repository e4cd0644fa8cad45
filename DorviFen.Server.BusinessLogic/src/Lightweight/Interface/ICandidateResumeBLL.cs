/*
 * Declares read-only access to candidate resumes: a lookup by candidate id, and a paged search by
 * filter string with its matching count.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
    public interface ICandidateResumeBLL 
    {
        CandidateResumeLDTO GetById(int candidateId);

        List<CandidateResumeLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);
    }
}
