using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Apps.Interface;

namespace DorviFen.Server.DataAccess.Apps
{
	/// <summary>
	/// Keeps a user passed in at construction. GetByIdAndUser uses its own user argument, not this
	/// one.
	/// </summary>
	public class AppsUserDAO : DAOBase, IAppsUserDAO
	{
		private string m_connectionString;
		private string m_user;

		public AppsUserDAO(string connectionString, string user)
		{
			m_connectionString = connectionString;
			this.m_user = user;
		}

		#region IAppsUserDAO Members

		/// <summary>
		/// Provides all existing info about a user for a selected application.
		/// </summary>
		/// <param name="appId">The app id [together with a user is one unique key].</param>
		/// <param name="user">The user id [together with an app id is one unique key].</param>
		/// <returns>A data reader containing many fields such as AppId, User and some flags for permissions.</returns>
		public IDataReader GetByIdAndUser(int appId, string user)
		{
			// The appId and user together select a single row. When they match nothing, the reader
			// is empty.
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspAppsUserGetByIdAndUser", appId, user);
		}

		#endregion
	}
}
