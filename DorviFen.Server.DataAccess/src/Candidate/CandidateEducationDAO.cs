using System;
using System.Data;
using System.Linq;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    /// <summary>
    /// Candidate education data access object.
    /// </summary>
    public class CandidateEducationDAO : DAOBase, ICandidateEducationDAO
    {
        /// <summary>
        /// Connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// Table names with aliases.
        /// </summary>
        private readonly string Tables = "dbo.MAAUSBERUF INNER JOIN dbo.MA ON MAAUSBERUF.NR = MA.NR";
        /// <summary>
        /// Prefix is spliced into stored procedure names and column qualifiers. The constructor
        /// sets it to "SCV_" so every call switches to the SCV_ tables and procedures.
        /// </summary>
        private readonly string Prefix = string.Empty;

        /// <summary>
        /// Fields name.
        /// </summary>
        private readonly string Fields = "MAAUSBERUF.*, MA.ERFDATUM, MA.AENDDATUM, MA.CREATOR, MA.LAST_EDITOR";

        /// <summary>
        /// Group by fields.
        /// </summary>
        private static readonly string Group = string.Empty;

        /// <summary>
        /// Primary key fields.
        /// </summary>
        private readonly string PrimaryKey = "MAAUSBERUF.LNR";

        /// <summary>
        /// Initializes a new instance of the CandidateEducationDAO class.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        public CandidateEducationDAO(string connectionString, bool isSmartCV)
        {
            m_connectionString = connectionString;

            // In SmartCV mode Tables, Prefix, Fields and PrimaryKey are replaced together. They
            // must share one prefix, or the paging query would name columns from a table that is
            // not in the join.
            if (isSmartCV)
            {
                Tables = "dbo.SCV_MAAUSBERUF INNER JOIN dbo.SCV_MA ON SCV_MAAUSBERUF.NR = SCV_MA.NR";
                Prefix = "SCV_";
                Fields = "SCV_MAAUSBERUF.*, SCV_MA.ERFDATUM, SCV_MA.AENDDATUM, SCV_MA.CREATOR, SCV_MA.LAST_EDITOR";
                PrimaryKey = "SCV_MAAUSBERUF.LNR";
            }
        }

        /// <summary>
        /// Adds the table prefix name to the sort column.
        /// </summary>
        /// <param name="sortColumn">Input sort column.</param>
        /// <returns>Sort column with the table prefix.</returns>
        private string AddPrefixToSortColumn(string sortColumn)
        {
            // These four columns come from the MA side of the join, and every other name is
            // qualified with MAAUSBERUF. The match is case-sensitive, so "erfdatum" gets the
            // MAAUSBERUF qualifier. A null sortColumn throws here.
            if (sortColumn.Equals("ERFDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("AENDDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("CREATOR", StringComparison.InvariantCulture) ||
                sortColumn.Equals("LAST_EDITOR", StringComparison.InvariantCulture))
            {
                // With SmartCV, "AENDDATUM" becomes "SCV_MA.AENDDATUM".
                return Prefix + "MA." + sortColumn;
            }

            // For example "LNR" becomes "MAAUSBERUF.LNR", or "SCV_MAAUSBERUF.LNR" in SmartCV mode.
            return Prefix + "MAAUSBERUF." + sortColumn;
        }

        /// <summary>
        /// Creates a new candidate in the database.
        /// </summary>
        /// <param name="education">Candidate field values.</param>
        public object Create(object[] education)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // In SmartCV mode this calls REST_uspSCV_CandidatesEducationInsert. The scalar result
            // is returned unconverted.
            return database.ExecuteScalar("REST_usp" + Prefix + "CandidatesEducationInsert", education);
        }

        /// <summary>
        /// Updates a candidate in the database.
        /// </summary>
        /// <param name="education">Candidate field values.</param>
        public void Update(object[] education)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            database.ExecuteNonQuery("REST_usp" + Prefix + "CandidatesEducationUpdate", education);
        }

        /// <summary>
        /// Deletes a candidate from the database.
        /// </summary>
        /// <param name="candidateEducationId">Candidate education id.</param>
        public void Delete(int candidateEducationId)
        {
            {
                SIPDatabase database = DatabaseCustomConnection(m_connectionString);

                database.ExecuteNonQuery("REST_usp" + Prefix + "CandidatesEducationDelete", candidateEducationId);
            }
        }

        /// <summary>
        /// Gets all candidate education from the database.
        /// </summary>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the candidate education.</returns>
        public IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // NR appears in both joined tables, so the filter is qualified with the prefixed table
            // name. Candidate 42 gives "MAAUSBERUF.[NR] = 42".
            string searchWhere = Prefix + "MAAUSBERUF.[NR] = " + candidateId;
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // The paging procedure is shared and never prefixed; only the table, field and key
            // strings change. No user name or mode is passed here, unlike the client calls.
            return database.ExecuteReader("REST_uspUniversalPagingGet",
                Tables, PrimaryKey, AddPrefixToSortColumn(sortColumn), pageNumber, pageSize, Fields, searchWhere, Group, null, null, searchPrivileges);
        }

        /// <summary>
        /// Gets all candidate education count from the database.
        /// </summary>
        /// <returns>Total number of candidate education.</returns>
        public object CountGetAll(int candidateId)
        {
            string searchWhere = Prefix + "MAAUSBERUF.[NR] = " + candidateId;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Uses the same Tables and filter as GetAll so the total agrees with the pages.
            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, searchWhere, Group, null, null);
        }

        /// <summary>
        /// Gets candidate education information by id.
        /// </summary>
        /// <param name="educationId">Education id.</param>
        /// <returns>Data reader that contain the candidate education.</returns>
        public IDataReader GetById(int educationId)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteReader("REST_usp" + Prefix + "CandidatesEducationGetById", educationId);
        }
    }
}
