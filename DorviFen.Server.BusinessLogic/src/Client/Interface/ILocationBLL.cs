/*
 * Declares location operations: create returns an int, update and delete take the location or its
 * id, and GetById reads a single location.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;


namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    public interface ILocationBLL
    {
        int    Create(LocationDTO location);
        void   Update(LocationDTO location);
        void   Delete(int locationId);

        List<LocationDTO> GetAll(string sortColumn, int pageNumber, int pageSize);
        int              CountGetAll();
        LocationDTO       GetById(int locationId);
        /// <summary>
        /// Locations can be listed per company with paging. CountGetByCompany takes just the
        /// company id.
        /// </summary>
        List<LocationDTO> GetByCompany(int companyId, string sortColumn, int pageNumber, int pageSize);
        int              CountGetByCompany(int companyId);
        /// <summary>
        /// Search takes a where clause. CountSearch takes the same clause without sort or paging.
        /// </summary>
        List<LocationDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int              CountSearch(string whereClause);
    }
}
