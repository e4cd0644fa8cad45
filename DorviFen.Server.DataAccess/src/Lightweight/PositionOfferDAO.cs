using System;
using System.Data;
using System.Linq;
using DorviFen.Common.DTO;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.DataAccess.Lightweight
{
    /// <summary>
    /// Reads position offers from AFANGB, with client columns from KD. Every call passes m_user and
    /// 302 in the same slots. Each count method must keep the where clause of its list method so
    /// totals match the pages.
    /// </summary>
    public class PositionOfferDAO : DAOBase, IPositionOfferDAO
    {
        /// <summary>
        /// All joins are LEFT OUTER, so an offer whose OFF_KDNR or OFF_AFNR matches no row is still
        /// returned, with null joined columns. KD_COMPANIES is reached through KD.CO_ID, so its
        /// columns are also null when the KD row is missing. No column of AF or KD_COMPANIES is
        /// listed in Fields.
        /// </summary>
        private static readonly string Tables = "[dbo].[AFANGB] "
                                                    + "LEFT OUTER JOIN [dbo].[KD] "
                                                        + "ON [AFANGB].[OFF_KDNR] = [KD].[NR] "
                                                    + "LEFT OUTER JOIN dbo.KD_COMPANIES "
                                                        + "ON KD.CO_ID = KD_COMPANIES.CO_ID "
                                                    + "LEFT OUTER JOIN [dbo].[AF] "
                                                        + "ON [AFANGB].[OFF_AFNR] = [AF].[NR]";
        
        private static readonly string Fields = "AFANGB.*"
                                                    + ", KD.KONZERN, KD.FIRMA, KD.ABTEILUNG, KD.NACHNAME, KD.VORNAME, KD.ANREDE, KD.TITEL, KD.FUNKTION, KD.GROUP_ID, KD.CO_ID, KD.LOC_ID, KD.DEP_ID";

        private static readonly string Group = string.Empty;

        private string m_connectionString;
        private string m_user;

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionOfferDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="user">The user.</param>
        public PositionOfferDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }

        /// <summary>
        /// Lists the specified position id.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetAll(Int32 positionId, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            // positionId is an int, so the clause holds digits only; for example 15 gives
            // "OFF_AFNR = 15".
            string whereClause = string.Concat("OFF_AFNR = ", positionId);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 302, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        public object CountGetAll(int positionId)
        {
            string whereClause = string.Concat("OFF_AFNR = ", positionId);
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 302);
        }

        /// <summary>
        /// Gets the by id.
        /// </summary>
        /// <param name="entityId">The entity id.</param>
        public IDataReader GetById(int entityId)
        {
            // The column is qualified with AFANGB. and the call asks for page 1 of size 1, so at
            // most one offer is returned, sorted on OFF_NO.
            string whereClause = string.Concat("AFANGB.OFF_NO = ", entityId);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, "OFF_NO", 1, 1, Fields, whereClause, Group, m_user, 302, addIntValue);
        }

        /// <summary>
        /// Lists the specified entity id.
        /// </summary>
        /// <param name="entityId">The entity id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetByClient(int entityId, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            string whereClause = string.Concat("OFF_KDNR = ", entityId);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 302, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="entityId">The entity id.</param>
        public object CountGetByClient(int entityId)
        {
            string whereClause = string.Concat("OFF_KDNR = ", entityId);
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 302);
        }
    }
}
