/*
 * Timesheet rows are addressed by a timesheet document id plus separate year, month and day
 * integers. Create returns no value, and Delete and GetById take that same four-part key.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Contract.Interface
{
	public interface ITimesheetDAO
	{
		void Create(object[] timesheet);
		void Update(object[] timesheet);
		void Delete(int timesheetDocumentOnlyId, int year, int month, int day);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int timesheetDocumentOnlyId, int year, int month, int day);
		/// <summary>
		/// Pages the rows of one timesheet document; CountGetByTimesheetDocumentOnly with the same
		/// id gives their total.
		/// </summary>
		IDataReader GetByTimesheetDocumentOnly(int timesheetDocumentOnlyId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByTimesheetDocumentOnly(int timesheetDocumentOnlyId);
	}
}
