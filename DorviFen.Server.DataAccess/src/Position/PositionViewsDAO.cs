/*
 * Reads and writes rows of the [dbo].[AFViews] table on a connection built from the stored
 * connection string. Create, update, delete and single-row reads each call one stored procedure
 * with the caller's values. Paged lists instead pass the table, key, field list, a WHERE fragment,
 * grouping, the stored user and the Position module number to a shared paging procedure.
 */
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Position.Interface;

namespace DorviFen.Server.DataAccess.Position
{
    public class PositionViewsDAO : DAOBase, IPositionViewsDAO
    {
        private string m_connectionString;
        private string m_user;
        /// <summary>
        /// These four values describe the query to the shared paging procedures and are the same
        /// for every call.
        /// </summary>
        private static readonly string Tables = "[dbo].[AFViews]";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
        private static readonly string PrimaryKey = "AFViews.id";        

        public PositionViewsDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }

        /// <summary>
        /// The array's elements are handed on as the insert procedure's arguments, and the first
        /// column of its first row is returned.
        /// </summary>
        public object Create(object[] positionViews)
        {
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspPositionViewsInsert", positionViews);
        }

        public void Update(object[] entity)
        {
            DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionViewsUpdate", entity);
        }


        public void Delete(int entityId)
        {
            DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionViewsDelete", entityId);
        }
     

        public IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize)
        {
            // For positionId 15 this yields "AFViews.PositionId = 15".
            var where = "AFViews.PositionId = " + positionId;
            // Passed as 0 and not read after the call.
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                   "REST_uspUniversalPagingGet",
                   Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, where, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Position, total);
        }

        /// <summary>
        /// Uses the same filter as GetAll, so the count matches the rows that GetAll pages through.
        /// </summary>
        public object CountGetAll(int positionId)
        {
            var where = "AFViews.PositionId = " + positionId;
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    Tables, Fields, where, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Position);
        }

        public IDataReader GetById(int entityId)
        {
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspPositionViewsGetById", entityId);
        }

        public IDataReader GetByClient(int entityId, string sortColumn, int pageNumber, int pageSize)
        {
            // For entityId 7 this keeps views whose PositionId is an NR of an AF row with KDNR =
            // 7.
            var where = "AFViews.PositionId IN (SELECT NR FROM AF WHERE KDNR = " + entityId + ")";
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                   "REST_uspUniversalPagingGet",
                   Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, where, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Position, total);
        }

    }
}
