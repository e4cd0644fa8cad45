/*
 * Create, update and delete for position views, with a paged read, its count and a lookup by id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Position.Interface
{
	public interface IPositionViewsDAO
	{
		object Create(object[] positionViews);
		void Update(object[] positionViews);
		void Delete(int positionViewsId);

		IDataReader GetAll(int positionViewsId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionViewsId);
		IDataReader GetById(int id);
	}
}
