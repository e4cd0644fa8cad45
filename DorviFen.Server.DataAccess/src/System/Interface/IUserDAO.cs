/*
 * Users are keyed by a string id, and Create returns no value. Paged reads over all users or one
 * group each have a count that takes the same filter.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	public interface IUserDAO
	{
		void Create(object[] user);
		void Update(object[] user);
		void Delete(string userId);
		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetByGroup(int groupId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByGroup(int groupId);
		IDataReader GetById(string userId);
	}
}
