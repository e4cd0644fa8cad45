using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Common.DTO.Enums;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    /// <summary>
    /// Implementation for DAO SysListsSkills.
    /// </summary>
    public class SysListsSkillsDAO : DAOBase, ISysListsSkillsDAO
    {
        #region Private Members

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SysListsSkillsDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public SysListsSkillsDAO(string connectionString)
        {
            // The connection string is kept as given and used for every call.
            m_connectionString = connectionString;
        }

        #endregion

        #region ISysListsSkillsDAO Members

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

            var storedProcedureName = string.Format("REST_uspSysListsSkillsGetAll");
            // country is the only parameter for the skills list.
            object[] paramObject = new object[] { country };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets listentry with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="country">The country.</param>
        /// <returns>
        /// The listentry.
        /// </returns>
        public IDataReader GetById(string id, string country)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspSysListsSkillsGetById");
            // id comes first and country second, bound by position, as in SysListsDAO.
            object[] paramObject = new object[] { id, country };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets listentries with the specified country and name.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// The listentries.
        /// </returns>
        public IDataReader GetByName(string country, string name)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspSysListsSkillsGetByName");
            // country comes before name here, the reverse of GetById, where the id comes first.
            // The order must match the procedure's parameters.
            object[] paramObject = new object[] { country, name };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        #endregion
    }
}
