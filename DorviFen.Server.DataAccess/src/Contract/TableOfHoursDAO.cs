using System;
using System.Data;
using DorviFen.Common.DTO;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Contract.Interface;

namespace DorviFen.Server.DataAccess.Contract
{
    /// <summary>
    /// Data access for the PRSTD table. Every call connects through DatabaseCustomConnection with
    /// the connection string given to the constructor.
    /// </summary>
    public class TableOfHoursDAO : DAOBase, ITableOfHoursDAO
    {
        private static readonly string Tables = "PRSTD";

        private static readonly string Fields = "*";

        private static readonly string Group = string.Empty;

        private static readonly string PrimaryKey = "STDNR";

        private string m_connectionString;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableOfHoursDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public TableOfHoursDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Inserts the specified tableOfHours.
        /// </summary>
        /// <param name="tableOfHours">The TableOfHours.</param>
        public object Create(Object[] tableOfHours)
        {
            // The array is passed on unchanged as the insert procedure's argument list, so its
            // contents must fit that procedure. The result is whatever scalar the procedure
            // yields, returned untyped for the caller to convert.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspTableOfHoursInsert", tableOfHours);
        }

        /// <summary>
        /// Updates the specified tableOfHours.
        /// </summary>
        /// <param name="tableOfHours">The TableOfHours.</param>
        public void Update(Object[] tableOfHours)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspTableOfHoursUpdate", tableOfHours);
        }

        /// <summary>
        /// Deletes the specified tableOfHoursId.
        /// </summary>
        /// <param name="tableOfHoursId">The tableOfHours identifier.</param>
        public void Delete(Int32 tableOfHoursId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspTableOfHoursDelete", tableOfHoursId);
        }

        /// <summary>
        /// Lists the specified sort column.
        /// </summary>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetAll(string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            string whereClause = string.Empty;
            Int32 addIntValue = 0;
            // GetAll and CountGetAll must pass the same Tables, Fields, where clause, Group and
            // trailing null pair. Otherwise the total from the count will not match the rows that
            // can be paged through.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        public object CountGetAll()
        {
            string whereClause = string.Empty;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Gets the specified tableOfHoursId.
        /// </summary>
        /// <param name="tableOfHoursId">The tableOfHours identifier.</param>
        public IDataReader GetById(Int32 tableOfHoursId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspTableOfHoursGetById", tableOfHoursId);
        }
        /// <summary>
        /// Lists the specified contract identifier.
        /// </summary>
        /// <param name="contractId">The contract identifier.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetByContract(int contractId, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            // contractId is an int, so the clause holds only its digits; for example 42 gives
            // "PRVTNR = 42". CountGetByContract builds the same text and must stay in step with
            // it.
            string whereClause = string.Format("PRVTNR = {0}", contractId);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="contractId">The contract identifier.</param>
        public object CountGetByContract(int contractId)
        {
            string whereClause = string.Format("PRVTNR = {0}", contractId);
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

    }
}
