/*
 * Declares publication operations for candidates: create returns an int, and update and delete
 * address one publication.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Common.DTO.Candidate;


namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidatePublicationBLL
    {
        int    Create(CandidatePublicationDTO publication);
        void   Update(CandidatePublicationDTO publication);
        void   Delete(int publicationId);

        /// <summary>
        /// Lists one candidate's publications with sort and paging. CountGetAll takes only the
        /// candidate id.
        /// </summary>
        List<CandidatePublicationDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize);
        int                          CountGetAll(int candidateId);
        CandidatePublicationDTO       GetById(int publicationId);
    }
}
