/*
 * Declares operations on candidates assigned to projects: CRUD by assignment id, paged listing
 * overall, by project and by candidate, and a where-clause search. Each list has a Count method
 * that takes the same filter without the sort and paging arguments.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Common.DTO.Contract;


namespace DorviFen.Server.BusinessLogic.Contract.Interface
{
    public interface ICandidateAssignedToProjectBLL
    {
        int    Create(CandidateAssignedToProjectDTO candidateAssignedToProject);
        void   Update(CandidateAssignedToProjectDTO candidateAssignedToProject);
        void   Delete(int candidateAssignedToProjectId);

        List<CandidateAssignedToProjectDTO>   GetAll(string sortField, int pageNumber, int pageSize);
        int                                CountGetAll();
        CandidateAssignedToProjectDTO          GetById(int candidateAssignedToProjectId);
        /// <summary>
        /// An assignment links a project and a candidate, so it can be listed from either side.
        /// </summary>
        List<CandidateAssignedToProjectDTO>   GetByProject(int projectId, string sortField, int pageNumber, int pageSize);
        int                                CountGetByProject(int projectId);
        /// <summary>
        /// Mirrors GetByProject from the candidate's side. CountGetByCandidate takes the candidate
        /// id alone.
        /// </summary>
        List<CandidateAssignedToProjectDTO>   GetByCandidate(int candidateId, string sortField, int pageNumber, int pageSize);
        int                                CountGetByCandidate(int candidateId);

        /// <summary>
        /// Search takes a where clause. CountSearch takes the same clause without sort or paging.
        /// </summary>
        List<CandidateAssignedToProjectDTO>   Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int                                CountSearch(string whereClause);
    }
}
