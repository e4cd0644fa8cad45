using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	/// <summary>
	/// Implemented by CandidateResumeDAO. The array element order given in each comment must match
	/// the order of the stored-procedure parameters.
	/// </summary>
	public interface ICandidateResumeDAO
	{
		/// <summary>
		/// Create a new resume for parsing.
		/// </summary>
		/// <param name="resume">The array of values CandidateId, ForParsing and Uploaded(date).</param>
		object Create(object[] resume);

		/// <summary>
		/// Updates an existing resume for parsing.
		/// </summary>
		/// <param name="resume">The array of values CandidateId, ResumeId, ForParsing and Uploaded(date).</param>
		void Update(object[] resume);

		/// <summary>
		/// Deletes an existing resume for parsing.
		/// </summary>
		/// <param name="resumeId">The id of the resume.</param>
		void Delete(int resumeId);

		/// <summary>
		/// Provides all existing info about a particular resume for parsing.
		/// </summary>
		/// <param name="resumeId">The id of the resume.</param>
		/// <returns>A data reader containing many fields such as CandidateId, ResumeId, ForParsing and Uploaded(date).</returns>
		IDataReader GetById(int resumeId);

		/// <summary>
		/// Provides info about resumes for parsing for a particular search.
		/// </summary>
		/// <param name="whereClause">The param defines where clause of search.</param>
		/// <param name="sortColumn">The param defines sort column of search.</param>
		/// <param name="pageNumber">The param defines page number of search.</param>
		/// <param name="pageSize">The param defines page size of search.</param>
		/// <returns>A data reader containing many fields such as CandidateId, ResumeId, ForParsing and Uploaded(date).</returns>
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);

		/// <summary>
		/// Counts number of resumes for parsing for a particular search.
		/// </summary>
		/// <param name="whereClause">The param defines where clause of search.</param>
		/// <returns>A count of a number of resumes for parsing.</returns>
		object CountSearch(string whereClause);
	}
}
