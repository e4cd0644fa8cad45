using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	/// <summary>
	/// Unpaged group reads: all groups, the groups for a user string, or one group by id.
	/// </summary>
	public interface IGroupDAO
	{
		IDataReader GetAll();
		IDataReader GetByUser(string user);
		IDataReader GetById(int groupId);
	}
}
