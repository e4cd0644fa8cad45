/*
 * Position offer create, update and delete, plus paged reads by position or by client, each paired
 * with a count, and a lookup by id.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Position.Interface
{
	public interface IPositionOfferDAO
	{
		object Create(object[] position);
		void Update(object[] positionOffer);
		void Delete(int positionOfferId);		

		IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionId);
		IDataReader GetById(int id);
		IDataReader GetByClient(int clientId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByClient(int clientId);
	}
}
