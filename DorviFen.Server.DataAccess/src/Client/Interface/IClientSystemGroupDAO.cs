using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	/// <summary>
	/// Interface for clientsystemgroups data access.
	/// </summary>
	public interface IClientSystemGroupDAO
	{
		object Create(object[] fields);
		void Update(object[] fields);
		void Delete(int id);

		/// <summary>
		/// Gets all.
		/// </summary>
		IDataReader GetAll();
		IDataReader GetById(int groupId);
		IDataReader Search(string whereClause, string sortColumn);
	}
}
