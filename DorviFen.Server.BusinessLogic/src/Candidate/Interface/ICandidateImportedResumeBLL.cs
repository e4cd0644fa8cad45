/*
 * Declares imported resume operations: CRUD by id, a paged list with its count, and importing a
 * resume from a document, which returns an int.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;

using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidateImportedResumeBLL
    {
        int       Create(CandidateImportedResumeDTO candidateImportedResume);
        void      Update(CandidateImportedResumeDTO candidateImportedResume);
        void      Delete(int candidateImportedResumeId);

        /// <summary>
        /// The list is not scoped to a candidate, and CountGetAll takes no arguments.
        /// </summary>
        List<CandidateImportedResumeDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int                              CountGetAll();
        CandidateImportedResumeDTO       GetById(int candidateImportedResumeId);


        //Imports Resume from file (doc, rtf, txt, ini).
        int       ImportResume(DocumentDTO file);
    }
}
