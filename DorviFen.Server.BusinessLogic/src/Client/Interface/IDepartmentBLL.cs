/*
 * Declares department operations: create returns an int, and update and delete work by department
 * id.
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
    public interface IDepartmentBLL
    {
        int     Create(DepartmentDTO department);
        void    Update(DepartmentDTO department);
        void    Delete(int departmentId);

        /// <summary>
        /// Here the sort parameter is named sortColumn, while Search names it sortField.
        /// </summary>
        List<DepartmentDTO> GetAll(string sortColumn, int pageNumber, int pageSize);
        int                 CountGetAll();
        DepartmentDTO       GetById(int departmentId);
        /// <summary>
        /// Departments can be listed per location. CountGetByLocation takes the same location id
        /// without sort or paging.
        /// </summary>
        List<DepartmentDTO> GetByLocation(int locationId, string sortColumn, int pageNumber, int pageSize);
        int                 CountGetByLocation(int locationId);
        List<DepartmentDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int                 CountSearch(string whereClause);
    }
}
