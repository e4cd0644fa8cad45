/*
 * Declares timesheet operations, with paged listing overall and per timesheet document and a
 * matching count for each.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Common.DTO.Contract;

using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Contract.Interface
{
    public interface ITimesheetBLL
    {
        /// <summary>
        /// Create returns nothing, so no new key is handed back to the caller.
        /// </summary>
        void    Create(TimesheetDTO timesheet);
        void    Update(TimesheetDTO timesheet);
        /// <summary>
        /// A timesheet entry has no single id: it is addressed by a document id plus year, month
        /// and day, as in GetById.
        /// </summary>
        void    Delete(int timesheetDocumentOnlyId, int year, int month, int day);

        List<TimesheetDTO>   GetAll(string sortField, int pageNumber, int pageSize);
        int                  CountGetAll();
        TimesheetDTO         GetById(int timesheetDocumentOnlyId, int year, int month, int day);
        /// <summary>
        /// Lists the entries belonging to one timesheet document. The count takes that document id
        /// alone.
        /// </summary>
        List<TimesheetDTO>   GetByTimesheetDocumentOnly(int timesheetDocumentOnlyId, string sortField, int pageNumber, int pageSize);
        int                  CountGetByTimesheetDocumentOnly(int timesheetDocumentOnlyId);
    }
}
