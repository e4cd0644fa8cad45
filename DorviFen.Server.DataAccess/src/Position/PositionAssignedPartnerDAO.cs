/*
 * Manages AFKDPARTNER rows, addressed by a position id together with a client id. Writes and
 * single-row reads use dedicated stored procedures that take that pair. Listing by position and
 * counting by position or client go through the generic paging procedures over the whole table
 * with every column selected, passing nulls where other DAOs pass a user name and 301.
 */
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Position.Interface;

namespace DorviFen.Server.DataAccess.Position
{
    public class PositionAssignedPartnerDAO : DAOBase, IPositionAssignedPartnerDAO
    {
        private static readonly string Tables = "AFKDPARTNER";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
        private string m_connectionString;

        public PositionAssignedPartnerDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #region IPositionAssignedPartnerDAO Members

        public void Create(object[] positionAssignedPartner)
        {
            // ExecuteScalar is called but its result is dropped, so Create returns nothing, unlike
            // the Create methods of the other DAOs here.
            DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspPositionAssignedPartnersInsert", positionAssignedPartner);
        }

        public void Update(object[] entity)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionAssignedPartnersUpdate", entity);
        }

        public void Delete(int positionId, int clientId)
        {
            // Passes positionId and then clientId, the same pair in the same order that GetById
            // takes.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionAssignedPartnersDelete", positionId, clientId);
        }

        public IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize)
        {
            // NR holds the position id here, so positionId 12 yields "NR = 12"; with a single
            // table no qualifier is needed.
            string whereClause = "NR = " + positionId;
            const int userIDFilter = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, userIDFilter);
        }

        public object CountGetAll(int positionId)
        {
            string whereClause = "NR = " + positionId;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }
        
        public IDataReader GetById(int positionId, int clientId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspPositionAssignedPartnersGetById", positionId, clientId);
        }

        public object CountGetByClient(int clientId)
        {
            // Counts across all positions by filtering on KDNR, the column compared with clientId.
            string whereClause = "KDNR = " + clientId;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        #endregion
    }
}
