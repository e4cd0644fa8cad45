using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorviFen.Common.DTO;
using DorviFen.Server.DataAccess.Lightweight.Interface;
using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Lightweight
{
    /// <summary>
    /// Reads applications from AP, with candidate name and contact columns from MA. All list
    /// queries go through REST_uspUniversalPagingCompositePKGet, which takes no primary-key
    /// argument. Every call passes m_user and 1 in the same slots, and the count calls must pass
    /// the same pair so totals match the pages.
    /// </summary>
    public class ApplicationDAO : DAOBase, IApplicationDAO
    {
        /// <summary>
        /// The LEFT OUTER JOIN keeps applications whose APMANO matches no MA row; their MA columns
        /// are then null.
        /// </summary>
        private static readonly string Tables = "[dbo].[AP] "
                                                    + "LEFT OUTER JOIN [dbo].[MA] "
                                                        + "ON AP.APMANO = MA.NR";
        
        private static readonly string Fields = "AP.*, MA.TITEL, MA.ANREDE, MA.NACHNAME, MA.VORNAME"
                                                    + ", MA.TELPRIV, MA.TELARB, MA.TELEFAX, MA.TELMOBIL, MA.TELPROJEKT, MA.EMAIL, MA.EMAIL2, MA.EMAIL3";

        private static readonly string Group = string.Empty;

        private string m_connectionString;
        private string m_user;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="user">The user.</param>
        public ApplicationDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }


        /// <summary>
        /// Resolves the AFAP link to a list of application ids, so the main query can filter the
        /// AP/MA join without also joining AFAP. The lookup runs on every call, once for a page and
        /// once again for its count.
        /// </summary>
        private string CreateGetByPositionWhereClause(int positionId)
        {
            int addIntValue = 0;
            string fields = "AP.APNO";
            string tables = "AP INNER JOIN AFAP ON AP.APNO = AFAP.APNO";
            string where = string.Format("AFAP.AFNO = {0}", positionId);

            // "APNO" fills the sort slot. Page 1 with int.MaxValue as page size returns every
            // linked id at once.
            IDataReader reader = DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", tables, "APNO", 1, int.MaxValue, fields, where, Group, null, null, addIntValue);
            List<int> applications = ReadSimpleTypeList<int>(reader, "APNO");
            // Distinct keeps each id once even if AFAP links the same application to the position
            // more than once.
            applications = applications.Distinct().ToList();

            // The id list is qualified with AP. so it binds to the AP table in the joined query.
            // For ids 3, 5 the clause is "AP.APNO IN (3, 5)". With no ids, the unfinished text is
            // dropped in favour of "1 <> 1", which matches no row.
            StringBuilder builder = new StringBuilder("AP.APNO IN (");
            for (int i = 0; i < applications.Count; i++)
            {
                builder.Append(applications[i]);

                if (i < applications.Count - 1)
                {
                    builder.Append(", ");
                }
                else
                {
                    builder.Append(")");
                }
            }

            return applications.Count > 0 ? builder.ToString() : "1 <> 1";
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
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 1, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        public object CountGetAll()
        {
            string whereClause = string.Empty;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 1);
        }

        /// <summary>
        /// Gets the specified applicationId.
        /// </summary>
        /// <param name="applicationId">The applicationId.</param>
        public IDataReader GetById(int applicationId)
        {
            string whereClause = string.Format("AP.APNO = {0}", applicationId);
            Int32 addIntValue = 0;
            // Page 1 with a page size of 1 returns at most one row, sorted on APNO.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, "APNO", 1, 1, Fields, whereClause, Group, m_user, 1, addIntValue);
        }
        
        /// <summary>
        /// Searches the specified where clause.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader Search(string whereClause, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            Int32 addIntValue = 0;
            // whereClause is passed on as given and must be valid against the joined AP and MA
            // tables. CountSearch has to receive the same text for its total to match.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 1, addIntValue);
        }
        
        /// <summary>
        /// Counts the search.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        public object CountSearch(string whereClause)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 1);
        }

        /// <summary>
        /// Lists the specified candidate id.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetByCandidate(int candidateId, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            string whereClause = string.Format("APMANO = {0}", candidateId);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 1, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        public object CountGetByCandidate(int candidateId)
        {
            string whereClause = string.Format("APMANO = {0}", candidateId);
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 1);
        }

        /// <summary>
        /// Lists the specified position id.
        /// </summary>
        /// <param name="positionId">The position identifier.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetByPosition(int positionId, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            string whereClause = CreateGetByPositionWhereClause(positionId);
            
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 1, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        public object CountGetByPosition(int positionId)
        {
            string whereClause = CreateGetByPositionWhereClause(positionId);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 1);
        }
    }
}
