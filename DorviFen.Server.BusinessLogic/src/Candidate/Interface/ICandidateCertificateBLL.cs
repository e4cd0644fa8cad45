/*
 * Declares certificate operations for candidates: create returns an int, and update and delete
 * work by certificate id.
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
    public interface ICandidateCertificateBLL
    {
        int    Create(CandidateCertificateDTO candidateCertificate);
        void   Update(CandidateCertificateDTO candidateCertificate);
        void   Delete(int candidateCertificateId);

        /// <summary>
        /// Certificates are listed per candidate with sort and paging. CountGetAll takes only the
        /// candidate id, and GetById addresses a single certificate by its own id.
        /// </summary>
        List<CandidateCertificateDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize);
        int                          CountGetAll(int candidateId);
        CandidateCertificateDTO       GetById(int candidateCertificateId);
    }
}
