using System;
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    /// <summary>
    /// Class CandidatePublicationDAO.
    /// </summary>
    public class CandidatePublicationDAO : DAOBase, ICandidatePublicationDAO
    {
        #region Private Variables

        private string m_connectionString;
        /// <summary>
        /// These defaults join on PUBMANR, not NR. The constructor replaces Tables, Prefix, Fields
        /// and PrimaryKey together for the SCV_ tables, so the four must stay consistent.
        /// </summary>
        private readonly string Tables = "dbo.MAPUB INNER JOIN dbo.MA ON MAPUB.PUBMANR = MA.NR";
        private readonly string Prefix = String.Empty;
        private readonly string Fields = "MAPUB.*, MA.ERFDATUM, MA.AENDDATUM, MA.CREATOR, MA.LAST_EDITOR";
        /// <summary>
        /// Group is static because it is the same empty string in both modes.
        /// </summary>
        private static readonly string Group = String.Empty;
        private readonly string PrimaryKey = "MAPUB.PUBNO";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CandidatePublicationDAO" /> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public CandidatePublicationDAO(string connectionString, bool isSmartCV)
        {
            m_connectionString = connectionString;

            // Prefix also goes into the procedure names, the where text and the sort column, so
            // this flag switches every query of the instance to the SCV_ tables.
            if (isSmartCV)
            {
                Tables = "dbo.SCV_MAPUB INNER JOIN dbo.SCV_MA ON SCV_MAPUB.PUBMANR = SCV_MA.NR";
                Prefix = "SCV_";
                Fields = "SCV_MAPUB.*, SCV_MA.ERFDATUM, SCV_MA.AENDDATUM, SCV_MA.CREATOR, SCV_MA.LAST_EDITOR";
                PrimaryKey = "SCV_MAPUB.PUBNO";
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the prefix to sort column.
        /// </summary>
        /// <param name="sortColumn">The sort column.</param>
        /// <returns>System.String.</returns>
        private string AddPrefixToSortColumn(string sortColumn)
        {
            // Only these four names come from the joined MA table, and any other name is qualified
            // with MAPUB. The match is exact and case-sensitive, and a null sortColumn throws.
            // Example: with Prefix "SCV_", "AENDDATUM" becomes "SCV_MA.AENDDATUM".
            if (sortColumn.Equals("ERFDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("AENDDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("CREATOR", StringComparison.InvariantCulture) ||
                sortColumn.Equals("LAST_EDITOR", StringComparison.InvariantCulture))
            {
                return Prefix + "MA." + sortColumn;
            }

            return Prefix + "MAPUB." + sortColumn;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the specified candidate publication.
        /// </summary>
        /// <param name="publication">The candidate publication.</param>
        /// <returns>System.Object.</returns>
        public object Create(object[] publication)
        {
            // The procedure name is built from Prefix, for example
            // REST_uspSCV_CandidatesPublicationInsert in SmartCV mode. The array supplies its
            // parameter values in order.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_usp" + Prefix + "CandidatesPublicationInsert", publication);
        }

        /// <summary>
        /// Updates the specified candidate publication.
        /// </summary>
        /// <param name="publication">The candidate publication.</param>
        public void Update(object[] publication)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesPublicationUpdate", publication);
        }

        /// <summary>
        /// Deletes the specified candidate publication id.
        /// </summary>
        /// <param name="candidatePublicationId">The candidate publication id.</param>
        public void Delete(int candidatePublicationId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesPublicationDelete", candidatePublicationId);
        }

        /// <summary>
        /// Read all.
        /// </summary>
        /// <returns>Return all candidate publications</returns>
        public IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // The candidate is matched on PUBMANR. Because candidateId is an int, the text holds
            // only digits, for example "MAPUB.[PUBMANR] = 42".
            string whereClause = Prefix + "MAPUB.[PUBMANR] = " + candidateId;
            int productionMode = 0;

            // The sort column is qualified because two tables are joined and both are selected.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, AddPrefixToSortColumn(sortColumn), pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Get All Count.
        /// </summary>
        /// <returns>Return all candidate publications Count</returns>
        public object CountGetAll(int candidateId)
        {
            // This must be the same filter as in GetAll so the count agrees with the pages
            // returned.
            string whereClause = Prefix + "MAPUB.[PUBMANR] = " + candidateId;

            // The count takes the same Tables, Fields and filter, but no sort or paging arguments.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Read data by ID.
        /// </summary>
        /// <returns>Return data By ID</returns>
        public IDataReader GetById(int publicationId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_usp" + Prefix + "CandidatesPublicationGetById", publicationId);
        }

        #endregion
    }
}
