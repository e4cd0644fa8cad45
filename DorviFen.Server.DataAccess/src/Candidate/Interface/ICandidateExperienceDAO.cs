/*
 * Create, update and delete for experience entries, plus a paged read limited to one candidateId
 * and a count for that candidate.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateExperienceDAO
	{
		object Create(object[] experience);
		void Update(object[] experience);
		void Delete(int experienceId);

		IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int candidateId);
		IDataReader GetById(int experienceId);
	}
}
