using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
	/// <summary>
	/// Each call resolves a database for the connection string given to the constructor, so one
	/// instance always talks to the same database.
	/// </summary>
	public class CandidateResumeDAO : DAOBase, ICandidateResumeDAO
	{
		string m_connectionString;

		public CandidateResumeDAO(string connectionString)
		{
			m_connectionString = connectionString;
		}

		#region ICandidateResumeDAO Members

		/// <summary>
		/// Create a new resume for parsing.
		/// </summary>
		/// <param name="resume">The array of values CandidateId, ForParsing and Uploaded(date).</param>
		public object Create(object[] resume)
		{
			// Values are bound to the procedure parameters by position, so the array must follow
			// the procedure's order. The returned object is the first column of the first row, so
			// it may be null or DBNull.
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspCandidatesResumeInsert", resume);
		}

		/// <summary>
		/// Updates an existing resume for parsing.
		/// </summary>
		/// <param name="resume">The array of values CandidateId, ResumeId, ForParsing and Uploaded(date).</param>
		public void Update(object[] resume)
		{
			// The ResumeId must sit in the same position the procedure expects, or a different row
			// may be updated.
			DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspCandidatesResumeUpdate", resume);
		}

		/// <summary>
		/// Deletes an existing resume for parsing.
		/// </summary>
		/// <param name="resumeId">The id of the resume.</param>
		public void Delete(int resumeId)
		{
			DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspCandidatesResumeDelete", resumeId);
		}

		/// <summary>
		/// Provides all existing info about a particular resume for parsing.
		/// </summary>
		/// <param name="resumeId">The id of the resume.</param>
		/// <returns>A data reader containing many fields such as CandidateId, ResumeId, ForParsing and Uploaded(date).</returns>
		public IDataReader GetById(int resumeId)
		{
			// The caller owns the returned reader and must dispose it, which also releases its
			// connection.
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspCandidatesResumeGetById", resumeId);
		}

		/// <summary>
		/// Provides info about resumes for parsing for a particular search.
		/// </summary>
		/// <param name="whereClause">The param defines where clause of search.</param>
		/// <param name="sortColumn">The param defines sort column of search.</param>
		/// <param name="pageNumber">The param defines page number of search.</param>
		/// <param name="pageSize">The param defines page size of search.</param>
		/// <returns>A data reader containing many fields such as CandidateId, ResumeId, ForParsing and Uploaded(date).</returns>
		public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
		{
			// Resumes are paged through the shared composite-key paging procedure over the MACV
			// source, not through a resume-specific procedure. The positional order must match
			// that procedure's parameters exactly, because values are bound by position and not by
			// name.
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber,
																								pageSize, Fields, whereClause, Group, null, null, 0);
		}

		/// <summary>
		/// Counts number of resumes for parsing for a particular search.
		/// </summary>
		/// <param name="whereClause">The param defines where clause of search.</param>
		/// <returns>A count of a number of resumes for parsing.</returns>
		public object CountSearch(string whereClause)
		{
			// This must use the same Tables, Fields, whereClause and Group as Search, so the count
			// agrees with the pages Search returns.
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
		}
		#endregion

		#region Private variables

		/// <summary>
		/// These values are passed unchanged to the universal paging procedures. Prefix is declared
		/// here but never passed to them.
		/// </summary>
		private readonly string Tables = "MACV";
		private static readonly string Fields = "*";
		private readonly string Prefix = string.Empty;
		private static readonly string Group = string.Empty;
		#endregion
	}
}
