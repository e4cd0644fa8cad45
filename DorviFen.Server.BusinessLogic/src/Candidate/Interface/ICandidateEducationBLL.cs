/*
 * Declares the education entry operations: create returns an int, while update, delete and lookup
 * work on one entry's id.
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


namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidateEducationBLL
    {
        int    Create(CandidateEducationDTO education);
        void   Update(CandidateEducationDTO education);
        void   Delete(int educationId);

        /// <summary>
        /// Listing is scoped to one candidate and paged. CountGetAll takes the same candidate id
        /// without the sort and paging arguments.
        /// </summary>
        List<CandidateEducationDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize);
        int                        CountGetAll(int candidateId);
        CandidateEducationDTO       GetById(int educationId);
    }
}
