using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.DataAccess.Universal
{
    /// <summary>
    /// Class UserDefinedTabDAO
    /// </summary>
    public class UserDefinedTabDAO : DAOBase, IUserDefinedTabDAO
    {
        #region Private Variables

        private string m_connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the data access layer class
        /// </summary>
        public UserDefinedTabDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets all the userdefined tabs
        /// </summary>
        /// <returns>Data reader containing all the userdefined tabs</returns>
        public IDataReader GetAll()
        {
            // The procedure takes no arguments. The caller owns the returned reader and must
            // dispose it.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUserDefinedTabsGetAll");
        }

        /// <summary>
        /// Gets the tabs by module
        /// </summary>
        /// <param name="moduleName">The name of the module.</param>
        /// <returns>Data reader containing the userdefined tab data</returns>
        public IDataReader GetByModule(string moduleName)
        {
            // The module name is passed to the procedure as given.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUserDefinedTabsGetByModule", moduleName);
        }

        /// <summary>
        /// Gets the tab by name
        /// </summary>
        /// <param name="tabName">The name of the tab.</param>
        /// <returns>Data reader containing the userdefined tab data</returns>
        public IDataReader GetByName(string tabName)
        {
            // Only the tab name is passed, with no module, so the name alone selects the tab.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUserDefinedTabsGetByName", tabName);
        }

        #endregion
    }
}
