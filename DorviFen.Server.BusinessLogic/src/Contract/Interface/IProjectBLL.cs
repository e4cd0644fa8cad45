/*
 * Declares project operations: create returns an int, and update, delete and GetById address a
 * single project by id.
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
    public interface IProjectBLL
    {
        int       Create(ProjectDTO project);
        void      Update(ProjectDTO project);
        void      Delete(int projectId);

        List<ProjectDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int                              CountGetAll();
        /// <summary>
        /// Projects can be listed for one candidate with paging. Here the sort parameter is named
        /// sortColumn, and CountGetByCandidate takes only the candidate id.
        /// </summary>
        List<ProjectDTO> GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize);
        int                              CountGetByCandidate(int candidateId);
        ProjectDTO      GetById(int projectId);
    }
}
