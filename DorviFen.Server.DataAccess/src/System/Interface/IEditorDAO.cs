using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	/// <summary>
	/// A single read that returns a data reader for the given user name.
	/// </summary>
	public interface IEditorDAO
	{
		IDataReader GetByName(string userName);
	}
}
