using DorviFen.Common.DTO.System;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    /// <summary>
    /// Database access layer for the Logging module.
    /// </summary>
    public class LogDAO: DAOBase, ILogDAO
    {
        string m_connectionString;

        public LogDAO(string connectionString)
		{
            m_connectionString = connectionString;
		}

        #region Create methods.
        
        /// <summary>
        /// Inserts a new log record.
        /// </summary>
        /// <param name="user">An object array that contains the log to insert.</param>
        public void Create(object[] user)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // Uses ExecuteNonQuery, so nothing the insert procedure selects comes back. The array
            // order must match its parameters.
            sqlDatabase.ExecuteNonQuery("REST_uspSystemLogInsert", user);
        }
        #endregion
    }
}
