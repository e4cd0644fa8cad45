/*
 * Reads every organization profile by calling a stored procedure that takes no arguments. It goes
 * through a new database wrapper built from the stored connection string and hands the open reader
 * to the caller to consume and close.
 */
using System.Data;
using DorviFen.Common.DTO.System;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    public class OrganizationProfileDAO: DAOBase, IOrganizationProfileDAO
    {
        string m_connectionString;

        public OrganizationProfileDAO(string connectionString)
		{
            m_connectionString = connectionString;
		}

        #region Read methods.

        /// <summary>
        /// Gets all organization profiles.
        /// </summary>
        /// <returns>A list of organization profile records.</returns>
        public IDataReader GetAll()
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspSystemOrganizationProfilesGetAll");
        }
        #endregion
    }
}
