/*
 * Department data access with object-array create and update. Paged reads cover all departments,
 * one location or a where clause, and each has a count that takes the same filter.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface IDepartmentDAO
	{
		object Create(object[] department);
		void Update(object[] department);
		void Delete(int departmentId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int departmentId);
		/// <summary>
		/// Pair with CountGetByLocation using the same locationId to get the total number of rows.
		/// </summary>
		IDataReader GetByLocation(int locationId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByLocation(int locationId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
