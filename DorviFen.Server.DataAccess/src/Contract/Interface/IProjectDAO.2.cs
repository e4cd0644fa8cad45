/*
 * Project create, update and delete, with paged reads over all projects or one candidate, each
 * paired with a count, and a lookup by id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Contract.Interface
{
	public interface IProjectDAO
	{
		object Create(object[] project);
		void Update(object[] project);
		void Delete(int projectId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCandidate(int candidateId);
		IDataReader GetById(int projectId);
	}
}
