using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    /// <summary>
    /// Implementation for DAO SysLists.
    /// </summary>
    public class SysListsDAO : DAOBase, ISysListsDAO
    {
        #region Private Members

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SysListsDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public SysListsDAO(string connectionString)
        {
            // The connection string is kept as given and used for every call.
            m_connectionString = connectionString;
        }

        #endregion

        #region ISysListsDAO Members

        /// <summary>
        /// Gets all listentries.
        /// </summary>
        /// <param name="country">The culture.</param>
        /// <returns>
        /// The listentries.
        /// </returns>
        public IDataReader GetAll(string country)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspSysListsGetAll");
            // country is the only parameter, though the doc comment calls it the culture.
            object[] paramObject = new object[] { country };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets listentry with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="country">The country.</param>
        /// <returns>The listentry.</returns>
        public IDataReader GetById(string id, string country)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspSysListsGetById");
            // id comes first and country second, bound by position. The id is a string here,
            // unlike the int ids of the other DAOs.
            object[] paramObject = new object[] { id, country };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        #endregion
    }
}
