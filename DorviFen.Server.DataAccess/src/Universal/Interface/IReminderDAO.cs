/*
 * Declares the data-access contract for reminder records, shaped like the contact contract but
 * without a module argument or search. Create and update take object arrays, and delete works by
 * table and id.
 */
using System;
using System.Data;

namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// CRUD and common operations for the Reminder Management (CRUWIrw) DAO interface.
    /// </summary>
    public interface IReminderDAO
    {
        object Create(object[] reminder);

        void Update(object[] reminder);

        void Delete(string tableName, int reminderId);

        /// <summary>
        /// Each paged read here has a count method taking the same filters without sorting or
        /// paging.
        /// </summary>
        IDataReader GetAll(string tableName, int parentId, string sortColumn, int pageNumber, int pageSize);

        object CountGetAll(string tableName, int parentId);

        IDataReader GetByDate(string tableName, int parentId, DateTime fromDate, DateTime toDate, string sortColumn, int pageNumber, int pageSize);

        object CountGetByDate(string tableName, int parentId, DateTime fromDate, DateTime toDate);

        IDataReader GetById(string tableName, int reminderId);
    }
}
