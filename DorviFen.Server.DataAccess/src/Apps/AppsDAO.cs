/*
 * Looks up one app record by its identificator through a stored procedure, opening the database
 * with the connection string given to the constructor and returning the raw reader to the caller.
 */
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Apps.Interface;

namespace DorviFen.Server.DataAccess.Apps
{
    public class AppsDAO : DAOBase, IAppsDAO
    {
        string m_connectionString;
        string m_user;

        public AppsDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }

        public IDataReader GetByIdentificator(string identificator)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspAppsGetByIdentificator", new object[] { identificator });
        }
    }
}
