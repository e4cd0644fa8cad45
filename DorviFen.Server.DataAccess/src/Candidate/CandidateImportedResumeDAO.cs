using System.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    /// <summary>
    /// Candidate import resume data access object.
    /// </summary>
    public class CandidateImportedResumeDAO : DAOBase, ICandidateImportedResumeDAO
    {
        /// <summary>
        /// Connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// Table names with aliases.
        /// </summary>
        private readonly string Tables = "MAIMPORT";

        /// <summary>
        /// Fields name.
        /// </summary>
        private static readonly string Fields = "*";

        /// <summary>
        /// Group by fields.
        /// </summary>
        private static readonly string Group = string.Empty;

        /// <summary>
        /// Prefix affects only stored procedure names here. Tables is switched separately in the
        /// constructor.
        /// </summary>
        private readonly string Prefix = string.Empty;

        /// <summary>
        /// Primary key fields.
        /// </summary>
        private static readonly string PrimaryKey = "NR";

        /// <summary>
        /// Initializes a new instance of the CandidateImportedResumeDAO class.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        public CandidateImportedResumeDAO(string connectionString, bool isSmartCV)
        {
            m_connectionString = connectionString;

            // SmartCV mode changes Tables and Prefix together. PrimaryKey "NR" and Fields "*" are
            // used unchanged for both tables.
            if (isSmartCV)
            {
                Tables = "SCV_MAIMPORT";
                Prefix = "SCV_";
            }
        }

        /// <summary>
        /// Creates a new candidate in the database.
        /// </summary>
        /// <param name="candidateImportedResume">Candidate field values.</param>
        public object Create(object[] candidateImportedResume)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // In SmartCV mode this calls REST_uspSCV_CandidatesImportedResumeInsert.
            return database.ExecuteScalar("REST_usp" + Prefix + "CandidatesImportedResumeInsert", candidateImportedResume);
        }

        /// <summary>
        /// Updates a candidate in the database.
        /// </summary>
        /// <param name="candidateImportedResume">Candidate field values.</param>
        public void Update(object[] candidateImportedResume)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            database.ExecuteNonQuery("REST_usp" + Prefix + "CandidatesImportedResumeUpdate", candidateImportedResume);
        }

        /// <summary>
        /// Deletes a candidate from the database.
        /// </summary>
        /// <param name="candidateImportedResumeId">Candidate imported resume id.</param>
        public void Delete(int candidateImportedResumeId)
        {
            {
                SIPDatabase database = DatabaseCustomConnection(m_connectionString);

                database.ExecuteNonQuery("REST_usp" + Prefix + "CandidatesImportedResumeDelete", candidateImportedResumeId);
            }
        }

        /// <summary>
        /// Gets all candidate import resume from the database.
        /// </summary>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the candidate import resume.</returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            // The filter is empty, so every imported resume row is paged, not only one
            // candidate's.
            string searchWhere = string.Empty;
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Only one table is queried, so sortColumn is passed without a table qualifier.
            return database.ExecuteReader("REST_uspUniversalPagingGet",
                Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, searchWhere, Group, null, null, searchPrivileges);
        }

        /// <summary>
        /// Gets all candidate import resume count from the database.
        /// </summary>
        /// <returns>Total number of candidate import resume.</returns>
        public object CountGetAll()
        {
            string searchWhere = string.Empty;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Uses the same empty filter as GetAll so the count covers the same rows that are
            // paged.
            return database.ExecuteScalar("REST_uspUniversalPagingCountGet",
                Tables, Fields, searchWhere, Group, null, null);
        }

        /// <summary>
        /// Gets candidate import resume information by id.
        /// </summary>
        /// <param name="candidateImportedResumeId">Candidate imported resume id.</param>
        /// <returns>Data reader that contain the candidate import resume.</returns>
        public IDataReader GetById(int candidateImportedResumeId)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteReader("REST_usp" + Prefix + "CandidatesImportedResumeGetById", candidateImportedResumeId);
        }
    }
}
