/*
 * Data access in which an isGroup flag is passed to delete, listing, parent lookup and search,
 * along with their counts. Create, Update and GetById take no flag, so a record is found by its id
 * alone.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface IClientGroupDAO
	{
		object Create(object[] fields);
		void Update(object[] fields);
		void Delete(int id, bool isGroup);

		IDataReader GetAll(bool isGroup, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(bool isGroup);
		IDataReader GetById(int id);
		/// <summary>
		/// The count below must get the same id and isGroup flag for its total to match these
		/// pages.
		/// </summary>
		IDataReader GetByParentGroup(int id, bool isGroup, string sortField, int pageNumber, int pageSize);
		object CountGetByParentGroup(int id, bool isGroup);
		IDataReader Search(string whereClause, bool isGroup, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause, bool isGroup);
	}
}
