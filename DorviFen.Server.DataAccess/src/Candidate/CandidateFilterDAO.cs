using System.Data;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    /// <summary>
    /// Paged reads go through the generic paging procedures using the table, field list and key
    /// below, while writes and single reads use dedicated procedures.
    /// </summary>
    public class CandidateFilterDAO : DAOBase, ICandidateFilterDAO
    {
        string m_connectionString;
        private readonly string Tables = "dbo.MAFILTER";
        private readonly string Fields = "MAFILTER.*";
        private static readonly string Group = string.Empty;
        /// <summary>
        /// Qualified with the table name, matching the qualified sort column built by
        /// AddPrefixToSortColumn.
        /// </summary>
        private readonly string PrimaryKey = "MAFILTER.LNR";

        /// <summary>
        /// Initializes a new instance of the CandidateFilterDAO class.
        /// </summary>
        /// <param name="connectionString">The string used to open a connecion.</param>
        public CandidateFilterDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Qualifies the caller's column with the table name, so "NAME" becomes "MAFILTER.NAME". A
        /// null or empty input still yields "MAFILTER.".
        /// </summary>
        string AddPrefixToSortColumn(string sortColumn)
        {
            return "MAFILTER." + sortColumn;
        }

        #region Create methods.

        /// <summary>
        /// Inserts a new candidate filter record.
        /// </summary>
        /// <param name="filter">An object array that contains the candidate filter to insert.</param>
        public object Create(object[] filter)
        {
            // Returns the first scalar the insert procedure selects. The caller converts it and
            // must allow for null.
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteScalar("REST_uspCandidatesFilterInsert", filter);
        }
        #endregion


        #region Update methods.

        /// <summary>
        /// Updates an existing candidate filter record.
        /// </summary>
        /// <param name="filter">An object array that contains the candidate filter to update.</param>
        public void Update(object[] filter)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            sqlDatabase.ExecuteNonQuery("REST_uspCandidatesFilterUpdate", filter);
        }
        #endregion


        #region Delete methods.

        /// <summary>
        /// Deletes a candidate filter record.
        /// </summary>
        /// <param name="candidateFilterId">The id of the candidate filter to delete.</param>
        public void Delete(int candidateFilterId)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            sqlDatabase.ExecuteNonQuery("REST_uspCandidatesFilterDelete", candidateFilterId);
        }
        #endregion


        #region Read methods.

        /// <summary>
        /// Gets candidate filter records.
        /// </summary>
        /// <param name="sortColumn">The column to sort by.</param>
        /// <param name="pageNumber">The recordset page number.</param>
        /// <param name="pageSize">The size of the recordset.</param>
        /// <returns>A list of candidate filter records.</returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string whereClause = string.Empty;
            // This is boxed into the argument array, so the local stays 0 whatever the procedure
            // reports.
            int returnCount = 0;

            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // CountGetAll passes the same table, fields, where clause and group so its count
            // agrees with these pages.
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, AddPrefixToSortColumn(sortColumn), pageNumber, pageSize, Fields, whereClause, Group, null, null, returnCount);
        }


        /// <summary>
        /// Gets count of candidate filter records.
        /// </summary>
        /// <returns>Count of candidate filter records.</returns>
        public object CountGetAll()
        {
            string whereClause = string.Empty;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Gets a candidate filter record based on the candidate filter id.
        /// </summary>
        /// <param name="filterId">The candidate filter id.</param>
        /// <returns>A candidate filter record.</returns>
        public IDataReader GetById(int filterId)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspCandidatesFilterGetById", filterId);
        }

        public IDataReader GetByPosition(int positionId)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // Filtering by position happens inside the procedure, and no paging applies.
            return sqlDatabase.ExecuteReader("REST_uspCandidatesFilterGetByPosition", positionId);
        }
        #endregion
    }
}
