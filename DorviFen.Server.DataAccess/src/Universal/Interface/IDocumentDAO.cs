/*
 * Declares the data-access contract for documents. It has create and delete but no update, and
 * single-row lookups by id or by file name under a parent. Its paged directory listing and search
 * are each paired with a count.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// CRUD and common operations for the Universal document Management (CRUDOC) DAO interface.
    /// </summary>
    public interface IDocumentDAO
    {
        object Create(object[] document);

        /// <summary>
        /// Unlike the contact and reminder deletes, this one also takes a deletedBy value.
        /// </summary>
        void Delete(string tableName, int documentId, string deletedBy);

        IDataReader GetDirList(string tableName, int parentId, string sortColumn, int pageNumber, int pageSize);

        object CountGetDirList(string tableName, int parentId);

        IDataReader GetById(string tableName, int documentId);

        IDataReader GetByName(string tableName, int parentId, string fileName);

        IDataReader Search(string tableName, string whereClause, string sortColumn, int pageNumber, int pageSize);

        object CountSearch(string tableName, string whereClause);
    }
}
