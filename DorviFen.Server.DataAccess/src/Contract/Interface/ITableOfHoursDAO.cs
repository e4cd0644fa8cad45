/*
 * Create, update and delete for tables of hours, with paged reads over all of them or one
 * contract, each paired with a count, and a lookup by id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Contract.Interface
{
	public interface ITableOfHoursDAO
	{
		object Create(object[] tableOfHours);
		void Update(object[] tableOfHours);
		void Delete(int tableOfHoursId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int tableOfHoursId);
		IDataReader GetByContract(int contractId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByContract(int contractId);
	}
}
