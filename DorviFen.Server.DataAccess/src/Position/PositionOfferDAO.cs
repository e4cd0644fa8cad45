using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Common.DTO.Enums;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Position.Interface;

namespace DorviFen.Server.DataAccess.Position
{
    /// <summary>
    /// Implementation for DAO PositionOffer.
    /// </summary>
    public class PositionOfferDAO : DAOBase, IPositionOfferDAO
    {
        #region Private Members

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// The user name.
        /// </summary>
        private string m_user;

        /// <summary>
        /// The tables.
        /// </summary>
        private static readonly string Tables = "[dbo].[AFANGB] LEFT OUTER JOIN [dbo].[AF] ON [AFANGB].[OFF_AFNR] = [AF].[NR]";

        /// <summary>
        /// The fields.
        /// </summary>
        private static readonly string Fields = "*";

        /// <summary>
        /// The group.
        /// </summary>
        private static readonly string Group = string.Empty;

        /// <summary>
        /// The primary key.
        /// </summary>
        private static readonly string PrimaryKey = "AFANGB.OFF_NO";
        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionOfferDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="user">The user.</param>
        public PositionOfferDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            // m_user is sent with every paged read and count, together with
            // DorviFenModule.Anfragen, in the two slots the other DAOs leave null.
            m_user = user;
        }

        #endregion

        #region IPositionOfferDAO Members

        /// <summary>
        /// Creates the specified position offer.
        /// </summary>
        /// <param name="positionOffer">The position offer.</param>
        /// <returns></returns>
        public object Create(object[] positionOffer)
        {
            // The values bind by position to the insert procedure; the first column of the first
            // row is returned as the created id.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspPositionOffersInsert", positionOffer);
        }

        /// <summary>
        /// Updates the specified position offer.
        /// </summary>
        /// <param name="entity">The position offer.</param>
        public void Update(object[] entity)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionOffersUpdate", entity);
        }

        /// <summary>
        /// Deletes the position offer for the specified id.
        /// </summary>
        /// <param name="entityId">The offer id.</param>
        public void Delete(int entityId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspPositionOffersDelete");
            object[] paramObject = new object[] { entityId };

            database.ExecuteNonQuery(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets all position offers related to the specified positionid.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The position offers.</returns>
        public IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize)
        {
            // The column is qualified with AFANGB because Tables joins AFANGB and AF. Example:
            // positionId 5 gives "AFANGB.OFF_AFNR = 5".
            string whereCondition = "AFANGB.OFF_AFNR = " + positionId;
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            // The order is user, then module, then query 0. The enum is cast to int so the
            // procedure receives its numeric value.
            object[] paramObject = new object[] { Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereCondition, Group, m_user, (int)DorviFenModule.Anfragen, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the count of all position offers related to the specified position id.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        /// <returns>The count.</returns>
        public object CountGetAll(int positionId)
        {
            // The filter text must stay identical to the one in GetAll so the count and the pages
            // cover the same rows.
            string whereCondition = "AFANGB.OFF_AFNR = " + positionId;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCountGet");

            // The user and module match those in GetAll; change both together or counts and pages
            // can disagree.
            object[] paramObject = new object[] { Tables, Fields, whereCondition, Group, m_user, (int)DorviFenModule.Anfragen };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the position offer for the specified id.
        /// </summary>
        /// <param name="entityId">The offer id.</param>
        /// <returns>
        /// The position offer.
        /// </returns>
        public IDataReader GetById(int entityId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspPositionOffersGetById");
            object[] paramObject = new object[] { entityId };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets position offers for the specified client id.
        /// </summary>
        /// <param name="entityId">The client id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The position offers.</returns>
        public IDataReader GetByClient(int entityId, string sortColumn, int pageNumber, int pageSize)
        {
            // This filters on OFF_KDNR, the client id, with the same qualified form as the filter
            // in GetAll.
            string whereCondition = "AFANGB.OFF_KDNR = " + entityId;
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            object[] paramObject = new object[] { Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereCondition, Group, m_user, (int)DorviFenModule.Anfragen, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the count of position offers for the specified client id.
        /// </summary>
        /// <param name="entityId">The client id.</param>
        /// <returns>The count.</returns>
        public object CountGetByClient(int entityId)
        {
            // The filter must stay identical to the one in GetByClient so the count matches its
            // pages.
            string whereCondition = "AFANGB.OFF_KDNR = " + entityId;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCountGet");

            object[] paramObject = new object[] { Tables, Fields, whereCondition, Group, m_user, (int)DorviFenModule.Anfragen };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }
        #endregion
    }
}
