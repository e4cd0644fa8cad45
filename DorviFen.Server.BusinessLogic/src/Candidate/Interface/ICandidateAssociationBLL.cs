/*
 * Declares the candidate association operations that CandidateAssociationBLL implements. Entries
 * are listed and counted per candidate, while GetById, Update and Delete address one entry by its
 * own id.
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
    public interface ICandidateAssociationBLL
    {
        int    Create(CandidateAssociationDTO association);
        void   Update(CandidateAssociationDTO association);
        void   Delete(int associationId);

        /// <summary>
        /// sortField is a DTO property name, which the implementation maps to a column before
        /// querying.
        /// </summary>
        List<CandidateAssociationDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize);
        int                          CountGetAll(int candidateId);
        CandidateAssociationDTO       GetById(int associationId);
    }
}
