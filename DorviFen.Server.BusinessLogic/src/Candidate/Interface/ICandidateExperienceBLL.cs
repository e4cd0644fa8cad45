/*
 * Declares work experience operations for a candidate: create returns an int, and update and
 * delete take the entry itself or its id.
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
    public interface ICandidateExperienceBLL
    {
        int    Create(CandidateExperienceDTO experience);
        void   Update(CandidateExperienceDTO experience);
        void   Delete(int experienceId);

        /// <summary>
        /// The paged list is filtered by candidate id. Its count takes that id alone, and GetById
        /// reads one experience entry by its own id.
        /// </summary>
        List<CandidateExperienceDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize);
        int                        CountGetAll(int candidateId);
        CandidateExperienceDTO       GetById(int experienceId);
    }
}
