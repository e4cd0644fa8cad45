using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	/// <summary>
	/// Reads scoped by a country string, returning all entries, one entry by its string id, or
	/// entries matched by name.
	/// </summary>
	public interface ISysListsSkillsDAO
	{
		IDataReader GetAll(string country);
		IDataReader GetById(string id, string country);
		IDataReader GetByName(string country, string name);
	}
}
