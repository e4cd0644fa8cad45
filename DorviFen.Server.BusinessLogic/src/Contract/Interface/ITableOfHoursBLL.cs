/*
 * Declares the table of hours operations: create returns an int, while update, delete and GetById
 * each address one table by its id.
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
    public interface ITableOfHoursBLL
    {
        int   Create(TableOfHoursDTO tableOfHours);
        void  Update(TableOfHoursDTO tableOfHours);
        void  Delete(int tableOfHoursId);

        List<TableOfHoursDTO>   GetAll(string sortField, int pageNumber, int pageSize);
        int                     CountGetAll();
        TableOfHoursDTO         GetById(int tableOfHoursId);
        /// <summary>
        /// Tables of hours can be listed per contract with paging. CountGetByContract takes only
        /// the contract id.
        /// </summary>
        List<TableOfHoursDTO>   GetByContract(int contractId, string sortField, int pageNumber, int pageSize);
        int                     CountGetByContract(int contractId);
    }
}
