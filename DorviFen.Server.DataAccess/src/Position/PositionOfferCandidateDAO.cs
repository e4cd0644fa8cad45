using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Position.Interface;

namespace DorviFen.Server.DataAccess.Position
{
    /// <summary>
    /// Implementation for DAO PositionOfferCandidate.
    /// </summary>
    public class PositionOfferCandidateDAO : DAOBase, IPositionOfferCandidateDAO
    {
        #region Private Members

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// The tables.
        /// </summary>
        private static readonly string Tables = "AFANGB_MA";

        /// <summary>
        /// The fields.
        /// </summary>
        private static readonly string Fields = "*";

        /// <summary>
        /// The group.
        /// </summary>
        private static readonly string Group = string.Empty;
        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionOfferCandidateDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public PositionOfferCandidateDAO(string connectionString)
        {
            // The connection string is kept as given and used for every call.
            m_connectionString = connectionString;
        }

        #endregion

        #region IPositionOfferCandidateDAO Members

        /// <summary>
        /// Creates the specified position offer candidate.
        /// </summary>
        /// <param name="positionOfferCandidate">The position offer candidate.</param>
        public void Create(object[] positionOfferCandidate)
        {
            // The scalar result is dropped, because the interface declares Create as void for this
            // entity.
            DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspPositionOfferCandidatesInsert", positionOfferCandidate);
        }

        /// <summary>
        /// Updates the specified position offer candidate.
        /// </summary>
        /// <param name="entity">The position offer candidate.</param>
        public void Update(object[] entity)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionOfferCandidatesUpdate", entity);
        }

        /// <summary>
        /// Deletes the position offer candidate for the specified ids.
        /// </summary>
        /// <param name="positionOfferId">The position offer id, where the candidate is assigned.</param>
        /// <param name="candidateId">The candidate id.</param>
        public void Delete(int positionOfferId, int candidateId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspPositionOfferCandidatesDelete");
            // The offer id comes first and the candidate id second; the procedure binds them by
            // position.
            object[] paramObject = new object[] { positionOfferId, candidateId };

            database.ExecuteNonQuery(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets position offer candidates for the specified id.
        /// </summary>
        /// <param name="positionOfferId">The position offer id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The position offer candidates.</returns>
        public IDataReader GetAll(int positionOfferId, string sortColumn, int pageNumber, int pageSize)
        {
            // Example: positionOfferId 42 gives "OFF_NO = 42".
            string whereCondition = string.Format("OFF_NO = {0}", positionOfferId);
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCompositePKGet");

            // The composite-key procedure takes no primary-key value, so sortColumn follows Tables
            // directly. This is ten values against the eleven used by REST_uspUniversalPagingGet.
            object[] paramObject = new object[] { Tables, sortColumn, pageNumber, pageSize, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the count of position offer candidates for the specified id.
        /// </summary>
        /// <param name="positionId">The position offer id.</param>
        /// <returns>The count.</returns>
        public object CountGetAll(int positionId)
        {
            // positionId is the offer id here and is matched against OFF_NO, as in GetAll. The
            // count goes through REST_uspUniversalPagingCountGet, although GetAll pages through
            // the composite-key procedure.
            string whereCondition = string.Format("OFF_NO = {0}", positionId);
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCountGet");

            // Tables, Fields and Group are the same values GetAll uses, so the count matches the
            // paged rows for the same filter.
            object[] paramObject = new object[] { Tables, Fields, whereCondition, Group, (object)null, (object)null };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the position offer candidate.
        /// </summary>
        /// <param name="positionOfferId">The position offer id.</param>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>
        /// The position offer candidate.
        /// </returns>
        public IDataReader GetById(int positionOfferId, int candidateId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspPositionOfferCandidatesGetById");
            object[] paramObject = new object[] { positionOfferId, candidateId };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the count of position offer candidates for the specified candidate id.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The count.</returns>
        public object CountGetByCandidate(int candidateId)
        {
            // This filter is on OFF_MANR rather than OFF_NO, so it counts the rows of one
            // candidate across all offers.
            string whereCondition = string.Format("OFF_MANR = {0}", candidateId);
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCountGet");

            object[] paramObject = new object[] { Tables, Fields, whereCondition, Group, (object)null, (object)null };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }
        #endregion
    }
}
