using System;
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    /// <summary>
    /// Class CandidateExperienceDAO.
    /// </summary>
    public class CandidateExperienceDAO : DAOBase, ICandidateExperienceDAO
    {
        #region Private Variables

        /// <summary>
        /// These defaults address the MAPROF and MA tables. The constructor replaces Tables,
        /// Prefix, Fields and PrimaryKey together for the SCV_ tables, so the four must stay
        /// consistent with each other.
        /// </summary>
        private readonly string Tables = "dbo.MAPROF INNER JOIN dbo.MA ON MAPROF.NR = MA.NR";
        private readonly string Prefix = String.Empty;
        private readonly string Fields = "MAPROF.*, MA.ERFDATUM, MA.AENDDATUM, MA.CREATOR, MA.LAST_EDITOR";
        /// <summary>
        /// Group is static because it is the same empty string in both modes.
        /// </summary>
        private static readonly string Group = String.Empty;
        private readonly string PrimaryKey = "MAPROF.LNR";

        private string m_connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CandidateExperienceDAO" /> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public CandidateExperienceDAO(string connectionString, bool isSmartCV)
        {
            m_connectionString = connectionString;

            // Prefix also goes into the stored procedure names, the where text and the sort
            // column, so this one flag switches every query of the instance to the SCV_ tables.
            if (isSmartCV)
            {
                Tables = "dbo.SCV_MAPROF INNER JOIN dbo.SCV_MA ON SCV_MAPROF.NR = SCV_MA.NR";
                Prefix = "SCV_";
                Fields = "SCV_MAPROF.*, SCV_MA.ERFDATUM, SCV_MA.AENDDATUM, SCV_MA.CREATOR, SCV_MA.LAST_EDITOR";
                PrimaryKey = "SCV_MAPROF.LNR";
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
            // Only these four names come from the joined MA table. Every other name is qualified
            // with MAPROF. The match is exact and case-sensitive, so "erfdatum" falls through to
            // MAPROF. A null sortColumn throws. Example: with Prefix "SCV_", "CREATOR" becomes
            // "SCV_MA.CREATOR".
            if (sortColumn.Equals("ERFDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("AENDDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("CREATOR", StringComparison.InvariantCulture) ||
                sortColumn.Equals("LAST_EDITOR", StringComparison.InvariantCulture))
            {
                return Prefix + "MA." + sortColumn;
            }

            return Prefix + "MAPROF." + sortColumn;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the specified candidate experience.
        /// </summary>
        /// <param name="experience">The candidate experience.</param>
        /// <returns>System.Object.</returns>
        public object Create(object[] experience)
        {
            // The procedure name is built from Prefix, for example
            // REST_uspSCV_CandidatesExperienceInsert in SmartCV mode. The array supplies the
            // procedure's parameter values in order.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_usp" + Prefix + "CandidatesExperienceInsert", experience);
        }

        /// <summary>
        /// Updates the specified candidate experience.
        /// </summary>
        /// <param name="experience">The candidate experience.</param>
        public void Update(object[] experience)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesExperienceUpdate", experience);
        }

        /// <summary>
        /// Deletes the specified candidate experience id.
        /// </summary>
        /// <param name="candidateExperienceId">The candidate experience id.</param>
        public void Delete(int candidateExperienceId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesExperienceDelete", candidateExperienceId);
        }

        /// <summary>
        /// Read all.
        /// </summary>
        /// <returns>Return all candidate experiences</returns>
        public IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // candidateId is an int, so the filter holds only digits, for example "SCV_MAPROF.[NR]
            // = 42". The table name here must match the one in Tables.
            string whereClause = Prefix + "MAPROF.[NR] = " + candidateId;
            int productionMode = 0;

            // The sort column is qualified because two tables are joined and both are selected.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, AddPrefixToSortColumn(sortColumn), pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Get All Count.
        /// </summary>
        /// <returns>Return all candidate experiences Count</returns>
        public object CountGetAll(int candidateId)
        {
            // This must be the same filter as in GetAll so the count agrees with the pages
            // returned.
            string whereClause = Prefix + "MAPROF.[NR] = " + candidateId;

            // The count takes the same Tables, Fields and filter, but no sort or paging arguments.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Read data by ID.
        /// </summary>
        /// <returns>Return data By ID</returns>
        public IDataReader GetById(int experienceId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_usp" + Prefix + "CandidatesExperienceGetById", experienceId);
        }

        #endregion
    }
}
