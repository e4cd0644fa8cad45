/*
 * Passes a time string to a test-timeout stored procedure, using a new database wrapper built from
 * the stored connection string for each call.
 */
using DorviFen.Common.DTO.System;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    public class MiscellaneousDAO : DAOBase, IMiscellaneousDAO
    {
        string m_connectionString;

        public MiscellaneousDAO(string connectionString)
		{
            m_connectionString = connectionString;
		}

        public void TestTimeout(string time)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            sqlDatabase.ExecuteNonQuery("REST_uspTestTimeout", time);
        }
    }
}
