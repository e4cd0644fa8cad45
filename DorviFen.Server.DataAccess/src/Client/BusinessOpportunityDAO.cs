/*
 * Reads business opportunities from KD_OP through the shared paging stored procedures, either by a
 * caller-built filter or by a client system group, a start date range and a list of editors. For
 * the group lookup, a private helper first runs an unpaged query over the joined client and group
 * tables to collect matching opportunity IDs. It then turns them into an IN filter on KD_OP alone.
 * The paged read and its count build that filter the same way, so a page and its total agree as
 * long as the data does not change between the two calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorviFen.Common.DTO.Extensions;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;

namespace DorviFen.Server.DataAccess.Client
{
    /// <summary>
    /// Class BusinessOpportunityDAO.
    /// </summary>
    public class BusinessOpportunityDAO : DAOBase, IBusinessOpportunityDAO
    {
        #region Private Variables

        /// <summary>
        /// Shared by every paging call here; the key is table-qualified and Group is empty, so no
        /// grouping is requested.
        /// </summary>
        private static readonly string Tables = "[dbo].[KD_OP]";
        private static readonly string Fields = "*";
        private static readonly string Group = String.Empty;
        private static readonly string PrimaryKey = "KD_OP.OP_ID";

        private string m_connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessOpportunityDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public BusinessOpportunityDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null passes through as null, and LIKE wildcards are left untouched.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns a WHERE fragment over KD_OP only, so the outer paged query needs no joins; each
        /// call queries the database, so the paged read and its count each run it once.
        /// </summary>
        private string CreateGetByClientSystemGroupWhere(string systemGroup, DateTime from, DateTime to, List<string> users)
        {
            int productionMode = 0;

            String innerTables = "[dbo].[KD_OP] INNER JOIN [dbo].[KD] ON [KD_OP].OP_KDNR = [KD].[NR] INNER JOIN [dbo].[KDGRPLINK] ON [KD].[NR] = [KDGRPLINK].[NR] INNER JOIN [dbo].[KDGRUPPEN] ON [KDGRPLINK].[LNR] = [KDGRUPPEN].[LNR]";

            // Users are joined with ',' between the quotes the format already supplies, so
            // ["a","b"] yields IN ('a','b') and an empty list yields IN (''); a null list makes
            // Select throw.
            String whereClause = String.Format("[BEZ] LIKE '{0}' AND [KDGRUPPEN].[BEARBEITER] IN ('{1}') AND [KD_OP].[OP_STARTDATE] >= '{2}' AND [KD_OP].[OP_STARTDATE] <= '{3}'",
                EscapeSqlLiteral(systemGroup), String.Join("','", users.Select(user => EscapeSqlLiteral(user))), from.ToSqlFormat(), to.ToSqlFormat());
   
            String distinctField = "DISTINCT KD_OP.OP_ID";
            // Page 1 with size int.MaxValue fetches every matching ID in a single page.
            IDataReader inner = DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", innerTables, "OP_ID", 1, int.MaxValue,
                distinctField, whereClause, Group, null, null, productionMode);
            List<int> ids = ReadSimpleTypeList<int>(inner, "OP_ID");
            // DISTINCT already applies in SQL; deduplicating again keeps the IN list free of
            // repeats.
            ids = ids.Distinct().ToList();

            // For IDs 7 and 3 the loop yields KD_OP.OP_ID IN (7, 3); the closing parenthesis is
            // written only after the last ID.
            var idBuilder = new StringBuilder("KD_OP.OP_ID IN (");
            for (int i = 0; i < ids.Count; i++)
            {
                idBuilder.Append(ids[i]);
                
                if (i < ids.Count - 1)
                {
                    idBuilder.Append(", ");
                }
                else
                {
                    idBuilder.Append(")");
                }
            }

            // With no IDs the builder would hold an unclosed IN (, so an always-false condition is
            // returned instead and the outer query finds no rows.
            return ids.Count > 0 ? idBuilder.ToString() : "1 <> 1";
        }

        #endregion

        #region Search

        /// <summary>
        /// Search Business Opportunities According to Where Clause
        /// </summary>
        /// <param name="whereClause">Where Search Clause</param>
        /// <param name="sortColumn">Column sort</param>
        /// <param name="pageNumber">Page Number</param>
        /// <param name="pageSize">Page Size</param>
        /// <returns></returns>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            int productionMode = 0;

            // whereClause is passed on unchanged, so its text and quoting are the caller's
            // responsibility.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Get Search Count Business Opportunities
        /// </summary>
        /// <param name="whereClause">Where Clause</param>
        /// <returns></returns>
        public object CountSearch(string whereClause)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Gets the by client system group.
        /// </summary>
        /// <param name="systemGroup">The system group.</param>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <param name="users">The users.</param>
        /// <returns></returns>
        public IDataReader GetByClientSystemGroup(string systemGroup, DateTime from, DateTime to, List<string> users, string sortColumn, int pageNumber, int pageSize)
        {
            int productionMode = 0;

            var whereClause = CreateGetByClientSystemGroupWhere(systemGroup, from, to, users);

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Counts the get by client system group.
        /// </summary>
        /// <param name="systemGroup">The system group.</param>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <param name="users">The users.</param>
        /// <returns></returns>
        public object CountGetByClientSystemGroup(string systemGroup, DateTime from, DateTime to, List<string> users)
        {
            var whereClause = CreateGetByClientSystemGroupWhere(systemGroup, from, to, users);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        #endregion
    }
}
