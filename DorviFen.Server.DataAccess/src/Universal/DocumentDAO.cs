using System.Data;

using DorviFen.Server.DataAccess.Universal.Interface;
using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Universal
{
    /// <summary>
    /// Document data access object.
    /// </summary>
    public class DocumentDAO : DAOBase, IDocumentDAO
    {
        /// <summary>
        /// Connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// Fields name.
        /// </summary>
        private static readonly string Fields = "*";

        /// <summary>
        /// Group by fields.
        /// </summary>
        private static readonly string Group = string.Empty;

        /// <summary>
        /// Primary key fields.
        /// </summary>
        private static readonly string PrimaryKey = "LNR";

        /// <summary>
        /// Initializes a new instance of the Document DAO class.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        public DocumentDAO(string connectionString)
        {
            // One instance serves several document tables. The table name comes with each call,
            // and every table is assumed to share LNR, NR and FDEL columns.
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Creates a new document in the database.
        /// </summary>
        /// <param name="document">Document field values.</param>
        public object Create(object[] document)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // The target table is not a separate argument here, so it must be carried inside the
            // document values.
            return database.ExecuteScalar("REST_uspDocumentsInsert", document);
        }

        /// <summary>
        /// Deletes a document from the database.
        /// </summary>
        /// <param name="tableName">Database table name.</param>
        /// <param name="documentId">Document id.</param>
        /// <param name="deletedBy">User identifier that is doing the deletion.</param>
        public void Delete(string tableName, int documentId, string deletedBy)
        {
            {
                SIPDatabase database = DatabaseCustomConnection(m_connectionString);

                // Arguments are positional: table name, document id, then the user doing the
                // deletion.
                database.ExecuteNonQuery("REST_uspDocumentsDelete", tableName, documentId, deletedBy);
            }
        }

        /// <summary>
        /// Gets a list of documents from the database.
        /// </summary>
        /// <param name="tableName">Database table name.</param>
        /// <param name="parentId">Parent id.</param>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the documents.</returns>
        public IDataReader GetDirList(string tableName, int parentId, string sortColumn, int pageNumber, int pageSize)
        {
            // Rows with FDEL null or 0 are listed, and any other value hides them. Parent 15 gives
            // "[NR] = 15 AND (FDEL IS NULL OR FDEL = 0)".
            string searchWhere = "[NR] = " + parentId + " AND (FDEL IS NULL OR FDEL = 0)";
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // tableName is sent to the paging procedure as its table argument, together with the
            // shared LNR key.
            return database.ExecuteReader("REST_uspUniversalPagingGet",
                tableName, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, searchWhere, Group, null, null, searchPrivileges);
        }

        /// <summary>
        /// Gets the count of documents in a list from the database.
        /// </summary>
        /// <param name="tableName">Database table name.</param>
        /// <param name="parentId">Parent id.</param>
        /// <returns>Total number of documents.</returns>
        public object CountGetDirList(string tableName, int parentId)
        {
            // Must stay identical to GetDirList's filter, or the count disagrees with the listed
            // pages.
            string searchWhere = "[NR] = " + parentId + " AND (FDEL IS NULL OR FDEL = 0)";
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                tableName, Fields, searchWhere, Group, null, null);
        }

        /// <summary>
        /// Gets a document information by id.
        /// </summary>
        /// <param name="tableName">Database table name.</param>
        /// <param name="documentId">document id.</param>
        /// <returns>Data reader that contain the document.</returns>
        public IDataReader GetById(string tableName, int documentId)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Lookup by LNR within the given table. The FDEL flag is not applied here.
            return database.ExecuteReader("REST_uspDocumentsGetById", tableName, documentId);
        }

        /// <summary>
        /// Gets a document information by name.
        /// </summary>
        /// <param name="tableName">Database table name.</param>
        /// <param name="parentId">Parent id.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Data reader that contain the document.</returns>
        public IDataReader GetByName(string tableName, int parentId, string fileName)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Lookup by file name under one parent. Any handling of duplicate names or FDEL is
            // left to the procedure.
            return database.ExecuteReader("REST_uspDocumentsGetByName", tableName, parentId, fileName);
        }

        /// <summary>
        /// Search document in the database.
        /// </summary>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the search records.</returns>
        public IDataReader Search(string tableName, string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // No FDEL condition is added. The caller's where clause alone decides whether flagged
            // rows appear.
            return database.ExecuteReader("REST_uspUniversalPagingGet",
                tableName, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, searchPrivileges);
        }

        /// <summary>
        /// Gets a count of all matching document.
        /// </summary>
        /// <param name="whereClause">Search where clause.</param>
        /// <returns>Total number of documents.</returns>
        public object CountSearch(string tableName, string whereClause)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // The caller must pass the same where clause given to Search for the count to match.
            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                tableName, Fields, whereClause, Group, null, null);
        }
    }
}
