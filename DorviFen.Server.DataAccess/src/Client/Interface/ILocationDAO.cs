/*
 * Location data access with object-array create and update. Paged reads cover all locations, one
 * company or a where clause, and each has a count that takes the same filter.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface ILocationDAO
	{
		object Create(object[] location);
		void Update(object[] location);
		void Delete(int locationId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int locationId);
		/// <summary>
		/// Pair with CountGetByCompany using the same companyId to get the total number of rows.
		/// </summary>
		IDataReader GetByCompany(int companyId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCompany(int companyId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
