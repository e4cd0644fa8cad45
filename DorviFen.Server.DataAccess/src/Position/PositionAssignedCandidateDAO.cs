/*
 * Creates, updates, deletes and reads AFMA rows. Single-row writes and lookups use dedicated
 * stored procedures, while lists and counts go through generic paging procedures. The paging calls
 * left-join MA, filter by position, candidate or a caller-built where clause, and pass the user
 * name from the constructor along with 301. Fields exposes AFMA.NR a second time as POSITION_NR,
 * and the search methods translate that name back before the clause reaches SQL.
 */
#region namespaces

using System;
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Position.Interface;

#endregion

namespace DorviFen.Server.DataAccess.Position
{
    public class PositionAssignedCandidateDAO : DAOBase, IPositionAssignedCandidateDAO
    {
        private static readonly string Tables = "[dbo].[AFMA] LEFT OUTER JOIN [dbo].[MA] ON [AFMA].[MANR] = [MA].[NR]";
        /// <summary>
        /// The alias POSITION_NR exists only in the select list, and SQL does not accept
        /// select-list aliases inside WHERE, which is why Search and CountSearch rewrite it.
        /// </summary>
        private static readonly string Fields = "AFMA.*,AFMA.NR AS POSITION_NR";
        private static readonly string Group = string.Empty;
        /// <summary>
        /// Passed as the paging key to REST_uspUniversalPagingGet; the count calls do not take it.
        /// </summary>
        private static readonly string PrimaryKey = "AFMA.LNR";

        #region private fields
        private string m_connectionString;
        private string m_user;
        #endregion

        public PositionAssignedCandidateDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }

        #region IPositionAssignedCandidateDAO Members

        public object Create(object[] positionAssignedCandidate)
        {
            // The array supplies the insert procedure's parameter values in order, and whatever
            // scalar the procedure returns is passed back unchanged.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspPositionAssignedCandidatesInsert", positionAssignedCandidate);
        }

        public void Update(object[] entity)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionAssignedCandidatesUpdate", entity);
        }

        public void Delete(int positionAssignedCandidateId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionAssignedCandidatesDelete", positionAssignedCandidateId);
        }
        public IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize)
        {
            string whereClause = "AFMA.NR = " + positionId;
            const int userIDFilter = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 301, userIDFilter);
        }

        public object CountGetAll(int positionId)
        {
            string whereClause = "AFMA.NR = " + positionId;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 301);
        }
        public IDataReader GetById(int positionAssignedCandidateId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspPositionAssignedCandidatesGetById", positionAssignedCandidateId);
        }

        public object CountGetByCandidate(int candidateId)
        {
            // Counts AFMA rows for one candidate across all positions; candidateId 7 gives "MANR =
            // 7", counted over the same Tables and Fields as the other counts.
            string whereClause = "MANR = " + candidateId;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 301);
        }

        #endregion

        #region search
        // special methods for AFMA only

        /// <summary>
        /// Read the Positions according to search criterias
        /// </summary>
        /// <param name="whereClause">Where clause to use</param>
        /// <param name="sortColumn">Column to sort on</param>
        /// <param name="pageNumber">Current Page number</param>
        /// <param name="pageSize">Items per page</param>
        /// <example>
        /// <code>
        ///		string whereClause = "ANREDE=3";
        ///		whereClause += " AND PLZ LIKE '76%'";
        /// </code>
        /// </example>
        /// <returns>IDataReader object with all posAssigCandidates</returns>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            const int userIDFilter = 0;
            // Every occurrence is replaced case-sensitively, so "POSITION_NR = 5" becomes "AFMA.NR
            // = 5" while "position_nr" stays as is. A null whereClause throws here, before any
            // database call.
            whereClause = whereClause.Replace("POSITION_NR", "AFMA.NR");
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 301, userIDFilter);
        }

        public object CountSearch(string whereClause)
        {
            // Applies the same rewrite as Search, so the count matches the rows Search pages
            // through.
            whereClause = whereClause.Replace("POSITION_NR", "AFMA.NR");
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 301);
        }


        #endregion    
    }
}
