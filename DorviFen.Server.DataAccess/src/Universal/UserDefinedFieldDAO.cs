using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.DataAccess.Universal
{
    /// <summary>
    /// Class UserDefinedFieldDAO
    /// </summary>
    public class UserDefinedFieldDAO : DAOBase, IUserDefinedFieldDAO
    {
        #region Private Variables

        private string m_connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the data access layer class
        /// </summary>
        public UserDefinedFieldDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets all the userdefined fields of a tab
        /// </summary>
        /// <returns>Data reader containing all the userdefined fields of the tab</returns>
        public IDataReader GetAllByTabId(int tabId)
        {
            // The tab id is the procedure's only argument. The caller owns the returned reader and
            // must dispose it.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUserDefinedFieldsGetAllByTabId", tabId);
        }

        /// <summary>
        /// Gets the field by index
        /// </summary>
        /// <param name="tabId">The tab ID.</param>
        /// <param name="columnIndex">The index of the column.</param>
        /// <returns>Data reader containing the userdefined column data</returns>
        public IDataReader GetByIndex(int tabId, int columnIndex)
        {
            // A field is located by tab id and column index together, so an index means something
            // only within its tab.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUserDefinedFieldsGetByIndex", tabId, columnIndex);
        }

        /// <summary>
        /// Gets the field by name
        /// </summary>
        /// <param name="columnName">The name of the column.</param>
        /// <returns>Data reader containing the userdefined column data</returns>
        public IDataReader GetByName(string columnName)
        {
            // No tab id is passed, so the column name alone selects the field.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUserDefinedFieldsGetByName", columnName);
        }

        #endregion
    }
}
