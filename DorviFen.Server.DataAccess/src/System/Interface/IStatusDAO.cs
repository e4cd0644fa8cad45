/*
 * Status reads for a DorviFenModule: either all statuses of that module or a single one identified
 * by a byte id.
 */
using DorviFen.Common.DTO.Enums;
using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	public interface IStatusDAO
	{
		IDataReader GetByModule(DorviFenModule module);
		IDataReader GetByModuleAndId(byte id, DorviFenModule module);
	}
}
