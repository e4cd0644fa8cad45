using System;
using System.Data;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;

namespace DorviFen.Server.DataAccess.Client
{
    /// <summary>
    /// Data Access Object for Location.
    /// </summary>
    public class LocationDAO : DAOBase, ILocationDAO
    {
        /// <summary>
        /// Unlike CandidateFilterDAO, the sort column is passed through without a table prefix.
        /// </summary>
        string m_connectionString;
        private static readonly string Tables = "KD_LOC";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
        private static readonly string PrimaryKey = "LOC_ID";

        /// <summary>
        /// Initializes a new instance of the LocationDAO class.
        /// </summary>
        /// <param name="connectionString">The string used to open a connecion.</param>
        public LocationDAO(string connectionString)
		{
            m_connectionString = connectionString;
		}

        #region Create methods.

        /// <summary>
        /// Inserts a new location record.
        /// </summary>
        /// <param name="department">An object array that contains the location to insert.</param>
        public object Create(object[] department)
        {
            // Values bind by position to REST_uspLocationsInsert, so the array order must match
            // its parameters. The return is that procedure's first scalar and may be null.
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteScalar("REST_uspLocationsInsert", department);
        }
        #endregion


        #region Update methods.
         
        /// <summary>
        /// Updates an existing location record.
        /// </summary>
        /// <param name="department">An object array that contains the location to update.</param>
        public void Update(object[] department)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            sqlDatabase.ExecuteNonQuery("REST_uspLocationsUpdate", department);
        }
        #endregion


        #region Delete methods.

        /// <summary>
        /// Deletes a location record.
        /// </summary>
        /// <param name="departmentId">The id of the location to delete.</param>
        public void Delete(int departmentId)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            sqlDatabase.ExecuteNonQuery("REST_uspLocationsDelete", departmentId);
        }
        #endregion


        #region Read methods.
        
        /// <summary>
        /// Gets location records.
        /// </summary>
        /// <param name="sortColumn">The column to sort by.</param>
        /// <param name="pageNumber">The recordset page number.</param>
        /// <param name="pageSize">The size of the recordset.</param>
        /// <returns>A list of location records.</returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string whereClause = string.Empty;
            int returnCount = 0;

            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // Page number and size are passed unchecked; their valid range is decided by the
            // paging procedure.
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, returnCount);
        }

        /// <summary>
        /// Gets number of all location records.
        /// </summary>
        /// <returns>Gets number of all location records.</returns>
        public object CountGetAll()
        {
            string whereClause = string.Empty;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Gets a location record based on the location id
        /// </summary>
        /// <param name="clientId">The location id.</param>
        /// <returns>A location database record.</returns>
        public IDataReader GetById(int clientId)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspLocationsGetById", clientId);
        }

        public IDataReader GetByCompany(int companyId, string sortColumn, int pageNumber, int pageSize)
        {
            // Yields "CO_ID = 42" for companyId 42. CountGetByCompany builds the identical clause
            // so the count agrees with the pages.
            string whereClause = string.Format("CO_ID = {0}", companyId);
            int returnCount = 0;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, returnCount);
        }

        public object CountGetByCompany(int companyId)
        {
            // Must stay identical to the clause in GetByCompany.
            string whereClause = string.Format("CO_ID = {0}", companyId);
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }


        /// <summary>
        /// Searches the location records.
        /// </summary>
        /// <param name="whereClause">The where clause to limit records.</param>
        /// <param name="sortColumn">The column to sort by.</param>
        /// <param name="pageNumber">The recordset page number.</param>
        /// <param name="pageSize">The size of the recordset.</param>
        /// <returns>A list of location records.</returns>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            // The where clause is sent as written and must be a predicate over KD_LOC columns. An
            // empty string is passed the same way GetAll passes it.
            int returnCount = 0;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, returnCount);
        }

        /// <summary>
        /// Gets number of matching location records.
        /// </summary>
        /// <returns>Number of matching location records.</returns>
        public object CountSearch(string whereClause)
        {
            // Callers pass the same clause they gave Search so the count matches the paged rows.
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }
        #endregion
    }
}
