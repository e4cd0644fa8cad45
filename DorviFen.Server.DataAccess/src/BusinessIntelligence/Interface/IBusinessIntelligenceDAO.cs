/*
 * Three report queries over a dateFrom to dateTo range, each returning a data reader; every filter
 * is passed as a string rather than as a typed value.
 */
using System;
using System.Data;

namespace DorviFen.Server.DataAccess.BusinessIntelligence.Interface
{
	public interface IBusinessIntelligenceDAO
	{
		/// <summary>
		/// Reports on one user, and unlike the multi-user form it takes no sort argument.
		/// </summary>
		IDataReader GetLeadReportForUser(string user, DateTime dateFrom, DateTime dateTo, string phoneCallsFilter, string emailsFilter, string mailsFilter, string visitsFilter);

        /// <summary>
        /// Takes all users packed into one string instead of a list, plus a sort string.
        /// </summary>
        IDataReader GetLeadReportForUsers(string users, DateTime dateFrom, DateTime dateTo, string phoneCallsFilter, string emailsFilter, string mailsFilter, string visitsFilter, string sort);

		IDataReader GetContactsForBusinessOpportunities(string users, DateTime dateFrom, DateTime dateTo, string clientSystemGroup, string contactTypes,
			string infoSentFilter, string demoScheduledFilter, string demoCompletedFilter, string proposalSentFilter, string proposalLostFilter, string proposalWonFilter, string sort);
	}
}
