/*
 * Declares reminder operations scoped by DorviFenModule. Create and update take a ReminderDTO,
 * while delete and lookup take a module and an id. Paged lists cover all reminders of a parent or
 * those between two dates, each with a Count method taking the same filter.
 */
using System;
using System.Collections.Generic;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Universal.Interface
{
    /// <summary>
    ///  Reminder Business Logic Layer
    /// </summary>
    public interface IReminderBLL
    {
        int Create(ReminderDTO reminder);
        void Update(ReminderDTO reminder);
        void Delete(DorviFenModule module, int reminderId);
        List<ReminderDTO> GetAll(DorviFenModule module, int parentId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(DorviFenModule module, int parentId);
        List<ReminderDTO> GetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate, string sortField, int pageNumber, int pageSize);
        int CountGetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate);
        ReminderDTO GetById(DorviFenModule module, int reminderId);
    }
}
