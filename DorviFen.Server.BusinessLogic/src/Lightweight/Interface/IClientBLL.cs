/*
 * Declares lightweight client operations: create, update, delete, lookup by id, and two paged
 * queries over all clients or a filter string. Each query is paired with a Count method taking the
 * same filter.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
    public interface IClientBLL
    {
        int Create(ClientLDTO client);
        void Update(ClientLDTO client);
        void Delete(int clientId);
        List<ClientLDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        ClientLDTO GetById(int clientId);

        List<ClientLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);
    }
}
