/*
 * Fetches an editor record by user name through one stored procedure, using the connection string
 * given at construction.
 */
using System.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;


namespace DorviFen.Server.DataAccess.System
{
	public class EditorDAO : DAOBase, IEditorDAO
	{
		private string m_connectionString;

		public EditorDAO(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public IDataReader GetByName(string userName)
		{
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspSystemEditorGetByName",
				new object[] { userName });
		}
	}
}
