/*
 * Gives read-only, paged access to AFMA rows for a position, each joined with contact columns from
 * MA and details from AF. All calls go through generic paging procedures with the same Tables,
 * Fields and Group, plus the user name from the constructor and 301. GetAll, CountGetAll and
 * GetById build their own filter, while Search and CountSearch take a caller-built where clause
 * unchanged.
 */
#region namespaces

using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Lightweight.Interface;

#endregion

namespace DorviFen.Server.DataAccess.Lightweight
{
    public class PositionAssignedCandidateDAO : DAOBase, IPositionAssignedCandidateDAO
    {
        /// <summary>
        /// The inner join drops AFMA rows without a matching MA row; the left join keeps rows
        /// without an AF match and leaves their AF columns null.
        /// </summary>
        private static readonly string Tables = "[dbo].[AFMA] INNER JOIN [dbo].[MA] ON AFMA.MANR = MA.NR LEFT OUTER JOIN [dbo].[AF] ON AFMA.NR = AF.NR";
        private static readonly string Fields = "AFMA.*, MA.TITEL, MA.ANREDE, MA.NACHNAME, MA.VORNAME, MA.TELPRIV, MA.TELARB, MA.TELEFAX, MA.TELMOBIL, MA.TELPROJEKT, MA.EMAIL, MA.EMAIL2, MA.EMAIL3, AF.EINGANG_D, AF.AF_ENDDATE, AF.STATUS, AF.BEARBEITER, AF.KDNR";
        private static readonly string Group = string.Empty;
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
        public IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize)
        {
            string whereClause = "AFMA.NR = " + positionId;
            const int userIDFilter = 0;
            // This composite-key paging procedure takes no primary-key argument, unlike
            // REST_uspUniversalPagingGet used by the other DAOs here.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 301, userIDFilter);
        }

        public object CountGetAll(int positionId)
        {
            string whereClause = "AFMA.NR = " + positionId;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 301);
        }

        /// <summary>
        /// whereClause reaches the procedure as given, so its column names must resolve against the
        /// three joined tables and be qualified with AFMA., MA. or AF. wherever a name is
        /// ambiguous.
        /// </summary>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            const int userIDFilter = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 301, userIDFilter);
        }

        public object CountSearch(string whereClause)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 301);
        }
        public IDataReader GetById(int positionAssignedCandidateId)
        {
            string whereClause = "AFMA.LNR = " + positionAssignedCandidateId;
            const int userIDFilter = 0;
            // Filters on AFMA.LNR and asks for page 1 with a page size of 1, sorted on NR.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, "NR", 1, 1, Fields, whereClause, Group, m_user, 301, userIDFilter);
        }
        #endregion
    }
}
