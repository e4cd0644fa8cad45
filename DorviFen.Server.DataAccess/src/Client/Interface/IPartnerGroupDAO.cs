/*
 * A single parameterless, unpaged read returning partner groups together with client ids.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface IPartnerGroupDAO
	{
		IDataReader GetAllWithClientIds();
	}
}
