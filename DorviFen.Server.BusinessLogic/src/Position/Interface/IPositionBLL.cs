/*
 * Declares position operations on PositionDTO: create, update, delete, lookup by id, and paged
 * lists over all positions, one client or a filter string, each with a Count method. It also
 * declares an unpaged MiniSearch, and two methods that take a position id and a client id to add
 * or delete a client contact.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Position.Interface
{
    public interface IPositionBLL
    {
        int Create(PositionDTO position);
        void Update(PositionDTO position);
        void Delete(int positionId);
        List<PositionDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        PositionDTO GetById(int positionId);
        List<PositionDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize);
        int CountGetByClient(int clientId);
        /// <summary>
        /// Takes a candidate id and a field list besides the filter, sort and paging arguments, and
        /// has no Count method.
        /// </summary>
        List<PositionDTO> SearchWithApplications(int candidateId, string Fields, string whereClause, string sortColumn, int pageNumber, int pageSize);
        List<PositionDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);
        List<MiniDTO<int>> MiniSearch(string whereClause, string fields, string separator, string sortField);
        void AddClientContact(int positionId, int clientId);
        void DeleteClientContact(int positionId, int clientId);
    }
}
