/*
 * Declares lightweight position operations: create, update, delete, lookup by id, and paged lists.
 * The lists cover all positions, one client, a filter string, newly assigned positions or critical
 * positions. Each paged list has a Count method taking the same filter arguments.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
    public interface IPositionBLL
    {
        int Create(PositionLDTO position);
        void Update(PositionLDTO position);
        void Delete(int positionId);
        List<PositionLDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        PositionLDTO GetById(int positionId);
        List<PositionLDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize);
        int CountGetByClient(int clientId);

        List<PositionLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);

        List<PositionLDTO> GetNewlyAssigned(int startTime, string user, string sortColumn, int pageNumber, int pageSize);
        int CountGetNewlyAssigned(int startTime, string user);

        /// <summary>
        /// startTime is nullable here, unlike in GetNewlyAssigned, so callers may pass null. Both
        /// methods also filter by a user name string.
        /// </summary>
        List<PositionLDTO> GetCritical(int? startTime, string user, string sortColumn, int pageNumber, int pageSize);
        int CountGetCritical(int? startTime, string user);
    }
}
