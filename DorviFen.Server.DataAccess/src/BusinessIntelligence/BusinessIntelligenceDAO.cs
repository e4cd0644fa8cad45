/*
 * Returns lead-report and business-opportunity data from three stored procedures as open data
 * readers. Each method builds a new database wrapper from the stored connection string and passes
 * its arguments after the procedure name in a fixed order. The reader is returned unread, so the
 * caller consumes and closes it.
 */
using System;
using DorviFen.Server.DataAccess.BusinessIntelligence.Interface;
using DorviFen.Server.DataAccess.Base;
using System.Data;

namespace DorviFen.Server.DataAccess.BusinessIntelligence
{
    public class BusinessIntelligenceDAO : DAOBase, IBusinessIntelligenceDAO
    {
        /// <summary>
        /// Set once by the constructor; every call builds a fresh database wrapper from it rather
        /// than holding one open.
        /// </summary>
        string m_connectionString;

        public BusinessIntelligenceDAO(string connectionString)
		{
            m_connectionString = connectionString;
		}

        /// <summary>
        /// Takes a single user, unlike the users string of the next method; the date range and the
        /// four filter strings follow it unchanged.
        /// </summary>
        public IDataReader GetLeadReportForUser(string user, DateTime dateFrom, DateTime dateTo, string phoneCallsFilter, string emailsFilter, string mailsFilter, string visitsFilter)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspBusinessIntelligenceGetLeadReportForUser", user, dateFrom, dateTo,  phoneCallsFilter, emailsFilter, mailsFilter, visitsFilter);
        }
        
        /// <summary>
        /// Same argument layout as the single-user report, plus a trailing sort string passed
        /// straight through.
        /// </summary>
        public IDataReader GetLeadReportForUsers(string users, DateTime dateFrom, DateTime dateTo, string phoneCallsFilter, string emailsFilter, string mailsFilter, string visitsFilter, string sort)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspBusinessIntelligenceGetLeadReportForUsers", users, dateFrom, dateTo, phoneCallsFilter, emailsFilter, mailsFilter, visitsFilter, sort);
        }

        public IDataReader GetContactsForBusinessOpportunities(string users, DateTime dateFrom, DateTime dateTo, string clientSystemGroup, string contactTypes, string infoSentFilter, string demoScheduledFilter, string demoCompletedFilter, string proposalSentFilter, string proposalLostFilter, string proposalWonFilter, string sort)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspBusinessIntelligenceGetContactsForBusinessOpportunities", users, dateFrom, dateTo, clientSystemGroup, contactTypes, infoSentFilter, demoScheduledFilter, demoCompletedFilter, proposalSentFilter, proposalLostFilter, proposalWonFilter, sort);
        }
    }
}
