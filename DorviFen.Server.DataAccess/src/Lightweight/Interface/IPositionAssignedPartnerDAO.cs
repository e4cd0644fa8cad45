/*
 * Read-only access: a paged read by position with its count, and a single record identified by a
 * position id and client id together.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface IPositionAssignedPartnerDAO
	{
        IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize);
        object CountGetAll(int positionId);
        IDataReader GetById(int positionId, int clientId);
	}
}
