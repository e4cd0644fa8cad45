/*
 * Reads AFKDPARTNER rows joined to KD rows on KDNR, so each result holds the AFKDPARTNER columns
 * plus the contact columns of the linked KD row. Because the join is an inner join, AFKDPARTNER
 * rows without a matching KD row never appear. Every read filters on AFKDPARTNER.NR, and uses the
 * composite-key paging procedure or the count procedure with m_user and the constant 3.
 */
using System;
using System.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.DataAccess.Lightweight
{
    public class PositionAssignedPartnerDAO : DAOBase, IPositionAssignedPartnerDAO
    {
        private static readonly string Tables = "AFKDPARTNER INNER JOIN KD ON AFKDPARTNER.KDNR = KD.NR";
        /// <summary>
        /// AFKDPARTNER.BEARBEITER is renamed AFKDPARTNER_BEARBEITER because KD.BEARBEITER is also
        /// selected. Without the alias, the result would have two columns with the same name.
        /// </summary>
        private static readonly string Fields = "AFKDPARTNER.NR, AFKDPARTNER.KDNR, AFKDPARTNER.REMARKS, AFKDPARTNER.RATE, AFKDPARTNER.AKTION, AFKDPARTNER.BEARBEITER as AFKDPARTNER_BEARBEITER, KD.FIRMA, KD.FUNKTION, KD.CO_ID, KD.NACHNAME, KD.VORNAME, KD.ANREDE, KD.TITEL, KD.TELEFON, KD.TELMOBIL, KD.TELSONST, KD.EMAIL, KD.EMAIL2, KD.EMAIL3, KD.RST, KD.BEARBEITER";
        private static readonly string Group = string.Empty;
        private string m_connectionString;
        private string m_user;

        public PositionAssignedPartnerDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }

        public IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize)
        {
            // The int is concatenated into the filter. Example: 5 gives "AFKDPARTNER.NR = 5".
            string whereClause = "AFKDPARTNER.NR = " + positionId;

            int modifiedCount = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
                new object[] { 
				                Tables,				                
				                sortColumn,
				                pageNumber,
				                pageSize,
				                Fields, 
				                whereClause,
				                Group,
				                m_user,
                                3,
				                modifiedCount
				                });
        }

        public object CountGetAll(int positionId)
        {
            // Same filter as GetAll, so the count matches its pages.
            string whereClause = "AFKDPARTNER.NR = " + positionId;

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                new object[] { 
				                Tables, 
				                Fields, 
				                whereClause,
				                Group,
				                m_user,
                                3
				                });
        }

        public IDataReader GetById(int positionId, int clientId)
        {
            // Both key columns are matched. Example: position 5 and client 9 give "AFKDPARTNER.NR
            // = 5 AND AFKDPARTNER.KDNR = 9".
            string whereClause = String.Format("AFKDPARTNER.NR = {0} AND AFKDPARTNER.KDNR = {1}", positionId, clientId);

            int modifiedCount = 0;

            // Asks for page 1 with page size 1, with "NR, KDNR" in the sort slot.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
                new object[] { 
				                Tables,                                
                                "NR, KDNR",
                                1,
                                1,
				                Fields, 
				                whereClause,
				                Group,
				                m_user,
                                3,
				                modifiedCount
				                });
        }
    }
}
