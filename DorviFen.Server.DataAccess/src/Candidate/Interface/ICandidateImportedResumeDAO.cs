/*
 * Imported resume records with create, update and delete, and a paged read over all rows that,
 * unlike the candidate-scoped sets, takes no candidateId.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateImportedResumeDAO
	{
		object Create(object[] candidateImportedResume);
		void Update(object[] candidateImportedResume);
		void Delete(int candidateImportedResumeId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int candidateImportedResumeId);
	}
}
