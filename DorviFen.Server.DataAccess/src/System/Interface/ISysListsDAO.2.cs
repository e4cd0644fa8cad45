using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	/// <summary>
	/// Reads scoped by a country string, returning either all entries or one entry by its string
	/// id.
	/// </summary>
	public interface ISysListsDAO
	{
		IDataReader GetAll(string country);
		IDataReader GetById(string id, string country);
	}
}
