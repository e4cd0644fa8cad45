using System.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.DataAccess.Lightweight
{
    /// <summary>
    /// Position offer candidate data access object.
    /// </summary>
    public class PositionOfferCandidateDAO : DAOBase, IPositionOfferCandidateDAO
    {
        /// <summary>
        /// Connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// Table names with aliases.
        /// </summary>
        private static readonly string Tables = "AFANGB_MA offCand INNER JOIN MA cand ON offCand.OFF_MANR = cand.NR";

        /// <summary>
        /// Fields name.
        /// </summary>
        private static readonly string Fields = "offCand.*, cand.TITEL, cand.ANREDE, cand.NACHNAME, cand.VORNAME";

        /// <summary>
        /// Group by fields.
        /// </summary>
        private static readonly string Group = string.Empty;

        /// <summary>
        /// Initializes a new instance of the PositionOfferCandidateDAO class.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        public PositionOfferCandidateDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Gets all position offer candidates from the database.
        /// </summary>
        /// <param name="positionOfferId">Position offer identifier.</param>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the position offer candidates.</returns>
        public IDataReader GetAll(int positionOfferId, string sortColumn, int pageNumber, int pageSize)
        {
            // Limits rows to links of one offer. Offer 12 gives "OFF_NO = 12".
            string searchWhere = "OFF_NO = " + positionOfferId;
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // A link row has no single key column, so the composite-key paging procedure is used.
            // The rows come from the offer link table joined with candidate names.
            return database.ExecuteReader("REST_uspUniversalPagingCompositePKGet", 
                Tables, sortColumn, pageNumber, pageSize, Fields, searchWhere, Group, null, null, searchPrivileges);
        }

        /// <summary>
        /// Gets all position offer candidates count from the database.
        /// </summary>
        /// <param name="positionId">Position offer identifier.</param>
        /// <returns>Total number of position offer candidates.</returns>
        public object CountGetAll(int positionId)
        {
            string searchWhere = "OFF_NO = " + positionId;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Uses the same join and filter as GetAll so the total matches the pages.
            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, searchWhere, Group, null, null);
        }

        /// <summary>
        /// Gets all position offer candidates from the database.
        /// </summary>
        /// <param name="positionOfferId">Position offer identifier.</param>
        /// <param name="candidateId">Candidate identifier.</param>
        /// <returns>Data reader containing the position offer candidate.</returns>
        public IDataReader GetById(int positionOfferId, int candidateId)
        {
            // Both parts of the composite key are fixed. Offer 12 and candidate 40 give "OFF_NO =
            // 12 AND OFF_MANR = 40".
            string searchWhere = "OFF_NO = " + positionOfferId + " AND OFF_MANR = " + candidateId;
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Page 1 with a page size of 1 returns at most one row. An empty reader means the link
            // does not exist.
            return database.ExecuteReader("REST_uspUniversalPagingCompositePKGet",
                Tables, "OFF_NO, OFF_MANR", 1, 1, Fields, searchWhere, Group, null, null, searchPrivileges);
        }
    }
}
