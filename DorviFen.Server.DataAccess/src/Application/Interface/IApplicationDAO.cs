/*
 * Declares application data access: create and update take values as object arrays, delete takes
 * an id, and each paged read has a count that takes the same filter without the sort and paging
 * arguments, so the two can be used together to page through results.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Application.Interface
{
	public interface IApplicationDAO
	{
		object Create(object[] application);
		void Update(object[] application);
		void Delete(int applicationId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int applicationId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
		IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCandidate(int candidateId);
		/// <summary>
		/// Takes a whole list of application ids and returns the position ids for all of them in a
		/// single reader, rather than one call per application.
		/// </summary>
		IDataReader GetPositionIdsForApplications(global::System.Collections.Generic.List<int> applicationIds);
		/// <summary>
		/// Links one position id to an application; DeletePositionId removes a link given the same
		/// pair of ids.
		/// </summary>
		void AddPositionId(int applicationId, int positionId);
		void DeletePositionId(int applicationId, int positionId);
	}
}
