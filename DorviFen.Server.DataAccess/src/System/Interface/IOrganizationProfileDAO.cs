using System.Data;

namespace DorviFen.Server.DataAccess.System.Interface
{
	public interface IOrganizationProfileDAO
	{
		/// <summary>
		/// A single parameterless, unpaged read that returns a data reader.
		/// </summary>
		IDataReader GetAll();
	}
}
