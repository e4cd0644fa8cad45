using System;
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;

namespace DorviFen.Server.DataAccess.Client
{
    /// <summary>
    /// Class BusinessOpportunityProfitDAO.
    /// </summary>
    public class BusinessOpportunityProfitDAO : DAOBase, IBusinessOpportunityProfitDAO
    {
        #region Private Variables

        /// <summary>
        /// This is a single table with all columns. PrimaryKey is qualified with the table name and
        /// passed to the paging procedure as its key column.
        /// </summary>
        private static readonly string Tables = "[dbo].[KD_OPPROFIT]";
        private static readonly string Fields = "*";
        private static readonly string Group = String.Empty;
        private static readonly string PrimaryKey = "KD_OPPROFIT.PR_ID";

        private string m_connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessOpportunityProfitDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public BusinessOpportunityProfitDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Search

        /// <summary>
        /// Search Business Opportunity Profits According to Where Clause
        /// </summary>
        /// <param name="whereClause">Where Search Clause</param>
        /// <param name="sortColumn">Column sort</param>
        /// <param name="pageNumber">Page Number</param>
        /// <param name="pageSize">Page Size</param>
        /// <returns></returns>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            int productionMode = 0;

            // whereClause and sortColumn reach the shared paging procedure unchanged, and
            // productionMode is always 0 here.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Get Search Count Business Opportunity Profits
        /// </summary>
        /// <param name="whereClause">Where Clause</param>
        /// <returns></returns>
        public object CountSearch(string whereClause)
        {
            // The count uses the same Tables, Fields and where text as Search so it matches the
            // paged results. It needs no sort or paging.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        #endregion
    }
}
