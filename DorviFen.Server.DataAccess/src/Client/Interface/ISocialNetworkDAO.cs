/*
 * Create, update and delete for social networks, plus a paged read limited to one clientId and a
 * count for that client.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface ISocialNetworkDAO
	{
		object Create(object[] socialNetwork);
		void Update(object[] socialNetwork);
		void Delete(int socialNetworkId);

		IDataReader GetAll(int clientId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int clientId);
		IDataReader GetById(int socialNetworkId);
	}
}
