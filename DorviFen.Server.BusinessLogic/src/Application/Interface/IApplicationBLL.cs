/*
 * Declares the operations on application records: create (returning an int), update, delete by id,
 * paged listing, where-clause search and lookup by candidate. Each paged list method has a Count
 * method that takes the same filter but no sort or paging arguments.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Application.Interface;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Client;

namespace DorviFen.Server.BusinessLogic.Application.Interface
{
    public interface IApplicationBLL
    {
        int Create(ApplicationDTO application);
        void Update(ApplicationDTO application);
        void Delete(int applicationId);
        List<ApplicationDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        ApplicationDTO GetById(int applicationId);
        List<ApplicationDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);
        List<ApplicationDTO> GetByCandidate(int candidateId, string sortField, int pageNumber, int pageSize);
        int CountGetByCandidate(int candidateId);

        /// <summary>
        /// Position links are added and removed by the pair of application id and position id, not
        /// by an id of their own.
        /// </summary>
        void AddPositionAssignment(int applicationId, int positionId);
        void DeletePositionAssignment(int applicationId, int positionId);
    }
}
