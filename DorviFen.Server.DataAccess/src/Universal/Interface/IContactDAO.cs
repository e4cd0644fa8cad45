/*
 * Declares the data-access contract for contact records. Create and update take the record as an
 * untyped object array, and reads return an IDataReader. Each paged query has a matching Count
 * method that takes the same module, table and filter arguments, but no sort column or paging.
 */
using System;
using System.Data;
using DorviFen.Common.DTO;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// CRUD and common operations for the Universal Contact Management (CRUNITrm) DAO interface.
    /// </summary>
    public interface IContactDAO
    {
        object Create(object[] contact);

        void Update(object[] contact);

        void Delete(string tableName, int contactId);

        IDataReader GetAll(DorviFenModule module, string tableName, int parentId, string sortColumn, int pageNumber, int pageSize);

        object CountGetAll(DorviFenModule module, string tableName, int parentId);

        IDataReader GetByDate(DorviFenModule module, string tableName, int parentId, DateTime fromDate, DateTime toDate, string sortColumn, int pageNumber, int pageSize);

        object CountGetByDate(DorviFenModule module, string tableName, int parentId, DateTime fromDate, DateTime toDate);

        IDataReader GetById(DorviFenModule module, string tableName, int contactId);

        /// <summary>
        /// The where clause is passed as a raw string. Pass the same clause to CountSearch so its
        /// total matches the rows this method pages through.
        /// </summary>
        IDataReader Search(DorviFenModule module, string tableName, string whereClause, string sortColumn, int pageNumber, int pageSize);

        object CountSearch(DorviFenModule module, string tableName, string whereClause);
    }
}
