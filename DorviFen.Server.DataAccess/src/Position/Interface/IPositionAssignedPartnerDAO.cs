/*
 * Position-partner records are identified by a position id and client id together. Create returns
 * no value, Delete and GetById take that pair, and there are counts by position and by client.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Position.Interface
{
	public interface IPositionAssignedPartnerDAO
	{
		void Create(object[] positionAssignedPartner);
		void Update(object[] positionAssignedPartner);
		void Delete(int positionId, int clientId);		

		IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int positionId);
		IDataReader GetById(int positionId, int clientId);
		object CountGetByClient(int clientId);
	}
}
