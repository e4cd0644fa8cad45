/*
 * Declares reference operations for candidates: create returns an int, while update, delete and
 * GetById work on a single reference.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;


namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidateReferenceBLL
    {
        int    Create(CandidateReferenceDTO reference);
        void   Update(CandidateReferenceDTO reference);
        void   Delete(int referenceId);

        /// <summary>
        /// References are listed per candidate. The count takes that candidate id without sort or
        /// paging, so callers can work out how many pages exist.
        /// </summary>
        List<CandidateReferenceDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize);
        int                      CountGetAll(int candidateId);
        CandidateReferenceDTO       GetById(int referenceId);
    }
}
