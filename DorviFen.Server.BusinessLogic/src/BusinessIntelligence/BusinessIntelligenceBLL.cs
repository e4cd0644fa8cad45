/*
 * Builds chart points and report rows for contact, lead and business-opportunity statistics. For
 * the contact charts, the selected users and contact types become a filter template with two date
 * placeholders. The date range is split into weeks, months or days, and each slice is counted with
 * its own `ContactBLL.CountSearch` call. Opportunity stages are fetched through
 * `BusinessOpportunityBLL` and counted in memory. Lead and opportunity-contact reports pass
 * quoted, comma-joined value lists to `BusinessIntelligenceDAO` and map each reader row to a DTO.
 * Week arithmetic depends on the current thread culture, so the weekly chart switches that culture
 * for the whole computation.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using DorviFen.Common.DTO.BusinessIntelligence;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Extensions;
using DorviFen.Common.DTO.System;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.BusinessIntelligence.Interface;
using DorviFen.Server.BusinessLogic.Client;
using DorviFen.Server.BusinessLogic.System;
using DorviFen.Server.BusinessLogic.Universal;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.DataAccess.BusinessIntelligence;
using DorviFen.Server.DataAccess.BusinessIntelligence.Interface;

#endregion

namespace DorviFen.Server.BusinessLogic.BusinessIntelligence
{
    public class BusinessIntelligenceBLL : CustomFieldsBLLBase, IBusinessIntelligenceBLL
    {
        #region Helper classes and enums

        /// <summary>
        /// A year paired with a period number, which is a week of the year or a month (1-12)
        /// depending on which helper produced it.
        /// </summary>
        public class PeriodWithYear
        {
            public int Year;
            public int Period;

            public PeriodWithYear(int year, int period)
            {
                Year = year;
                Period = period;
            }
        }

        public enum LeadReportElement
        {
            PhoneCalls,
            EMails,
            Mails,
            Visits
        }

        /// <summary>
        /// Key/value holder used when grouping opportunities by stage; `StageCount` carries the
        /// number of opportunities that share the stage in `Key`.
        /// </summary>
        public class Pair<TKey, TValue>
        {
            public TKey Key;
            public TValue StageCount;

            public Pair(TKey key, TValue stageCount)
            {
                Key = key;
                StageCount = stageCount;
            }
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal: `O'Brien`
        /// becomes `O''Brien`. A null value stays null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static IEnumerable<string> EscapeSqlValues(IEnumerable<string> values)
        {
            return values == null ? null : values.Select(EscapeSqlValue);
        }

        /// <summary>
        /// Finds the week's start by shifting January 1 to the culture's first day of week, then
        /// adding whole weeks. With Monday first and January 1 on a Thursday, `daysOffset` is 1 - 4
        /// = -3, which lands on the Monday before the year begins. If January 1 is in week 1, week
        /// numbers are made zero-based, so week 3 starts 14 days after that Monday. If January 1
        /// still belongs to the previous year's last week, no decrement happens and week 1 starts 7
        /// days later.
        /// </summary>
        private DateTime FirstDateOfWeek(int year, int weekOfYear)
        {
            var jan1 = new DateTime(year, 1, 1);
            int daysOffset = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek - (int)jan1.DayOfWeek;
            DateTime firstWeekDay = jan1.AddDays(daysOffset);
            int firstWeek = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(jan1, CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule, CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            if (firstWeek <= 1)
            {
                weekOfYear -= 1;
            }
            return firstWeekDay.AddDays(weekOfYear * 7);
        }

        /// <summary>
        /// Returns the last whole second of the seventh day of the week, used as the inclusive
        /// upper bound of the date filter.
        /// </summary>
        private DateTime LastDateOfWeek(int year, int weekOfYear)
        {
            DateTime firstWeekDate = FirstDateOfWeek(year, weekOfYear);
            firstWeekDate = firstWeekDate.AddDays(6);
            firstWeekDate = firstWeekDate.AddHours(23);
            firstWeekDate = firstWeekDate.AddMinutes(59);
            firstWeekDate = firstWeekDate.AddSeconds(59);
            return firstWeekDate;
        }

        private DateTime FirstDateOfMonth(int year, int monthOfYear)
        {
            return new DateTime(year, monthOfYear, 1);
        }

        /// <summary>
        /// Month end is the first day plus `DaysInMonth - 1` days, set to 23:59:59, so February 28
        /// or 29 comes out correctly.
        /// </summary>
        private DateTime LastDateOfMonth(int year, int monthOfYear)
        {
            DateTime firstMonthDate = FirstDateOfMonth(year, monthOfYear);
            firstMonthDate = firstMonthDate.AddDays(DateTime.DaysInMonth(year, monthOfYear) - 1);
            firstMonthDate = firstMonthDate.AddHours(23);
            firstMonthDate = firstMonthDate.AddMinutes(59);
            firstMonthDate = firstMonthDate.AddSeconds(59);
            return firstMonthDate;
        }

        /// <summary>
        /// Lists every (year, week) pair from the week of `periodFrom` through the week of
        /// `periodTo`, following the current culture's week rule and first day of week.
        /// </summary>
        private List<PeriodWithYear> GetWeekNumbers(DateTime periodFrom, DateTime periodTo)
        {
            var weeksToDisplay = new List<PeriodWithYear>();

            DateTimeFormatInfo dateTimeFormat = DateTimeFormatInfo.CurrentInfo;
            Calendar cal = dateTimeFormat.Calendar;
            int periodFromNumber = cal.GetWeekOfYear(periodFrom, dateTimeFormat.CalendarWeekRule,
                                                     dateTimeFormat.FirstDayOfWeek);
            int periodFromYearNumber = cal.GetYear(periodFrom);
            int periodToNumber = cal.GetWeekOfYear(periodTo, dateTimeFormat.CalendarWeekRule,
                                                   dateTimeFormat.FirstDayOfWeek);
            int periodToYearNumber = cal.GetYear(periodTo);

            // A week number of 52 or more on a date whose year differs from the date a month
            // earlier means an early-January day that still counts in the previous year's last
            // week. Its year is moved back so the loop starts in the right year.
            if (periodFromNumber >= 52 && periodFromYearNumber != cal.GetYear(periodFrom.AddMonths(-1)))
            {
                periodFromYearNumber -= 1;
            }

            if (periodToNumber >= 52 && periodToYearNumber != cal.GetYear(periodTo.AddMonths(-1)))
            {
                periodToYearNumber -= 1;
            }

            // The week number of December 31 marks where the loop wraps to week 1 of the next
            // year. It is recomputed for every year the range crosses, because a year can end in
            // week 52 or 53.
            int endOfWeekNumber = cal.GetWeekOfYear(new DateTime(periodFromYearNumber, 12, 31),
                dateTimeFormat.CalendarWeekRule,
                dateTimeFormat.FirstDayOfWeek);
            // Example: from week 51 of year Y (ending in week 52) to week 2 of Y+1 yields 51/Y,
            // 52/Y, 1/Y+1, 2/Y+1. Setting the week to 0 before the shared increment makes the new
            // year start at week 1. In the final year the loop stops after `periodToNumber`; if
            // the start week is already past it, the list is empty.
            for (int year = periodFromYearNumber; year <= periodToYearNumber; )
            {
                if (year < periodToYearNumber)
                {
                    weeksToDisplay.Add(new PeriodWithYear(year, periodFromNumber));
                    if (periodFromNumber == endOfWeekNumber)
                    {
                        periodFromNumber = 0;
                        year++;
                        endOfWeekNumber = cal.GetWeekOfYear(new DateTime(year, 12, 31),
                            dateTimeFormat.CalendarWeekRule,
                            dateTimeFormat.FirstDayOfWeek);
                    }
                }
                else
                {
                    if (periodFromNumber <= periodToNumber)
                    {
                        weeksToDisplay.Add(new PeriodWithYear(year, periodFromNumber));
                    }
                    else
                    {
                        break;
                    }
                }
                periodFromNumber++;
            }

            return weeksToDisplay;
        }

        /// <summary>
        /// Same walk as the week version, but over calendar months with a fixed wrap at 12.
        /// November of Y to February of Y+1 yields 11/Y, 12/Y, 1/Y+1, 2/Y+1.
        /// </summary>
        private List<PeriodWithYear> GetMonthNumbers(DateTime periodFrom, DateTime periodTo)
        {
            var monthsToDisplay = new List<PeriodWithYear>();

            DateTimeFormatInfo dateTimeFormat = DateTimeFormatInfo.CurrentInfo;
            Calendar cal = dateTimeFormat.Calendar;
            int periodFromNumber = cal.GetMonth(periodFrom);
            int periodFromYearNumber = cal.GetYear(periodFrom);
            int periodToNumber = cal.GetMonth(periodTo);
            int periodToYearNumber = cal.GetYear(periodTo);

            for (int year = periodFromYearNumber; year <= periodToYearNumber; )
            {
                if (year < periodToYearNumber)
                {
                    monthsToDisplay.Add(new PeriodWithYear(year, periodFromNumber));
                    if (periodFromNumber == 12)
                    {
                        periodFromNumber = 0;
                        year++;
                    }
                }
                else
                {
                    if (periodFromNumber <= periodToNumber)
                    {
                        monthsToDisplay.Add(new PeriodWithYear(year, periodFromNumber));
                    }
                    else
                    {
                        break;
                    }
                }
                periodFromNumber++;
            }

            return monthsToDisplay;
        }

        /// <summary>
        /// Builds a filter template whose `{0}` and `{1}` are filled later with each slice's start
        /// and end dates. Users ["a","b"] and types ["Call"] give "Date &gt;= '{0}' AND Date &lt;=
        /// '{1}' AND (Type = 'Call') AND (User = 'a' OR User = 'b')". Types and users are OR-ed
        /// within their own parenthesised group and AND-ed together.
        /// </summary>
        private string PrepareFormatString(List<string> users, List<string> contactTypes)
        {
            string format = "Date >= '{0}' AND Date <= '{1}' AND (";
            for (int i = 0; i < contactTypes.Count; i++)
            {
                format += String.Format("Type = '{0}'", EscapeSqlValue(contactTypes[i]));
                if (i != contactTypes.Count - 1)
                {
                    format += " OR ";
                }
            }

            format += ") AND (";

            for (int i = 0; i < users.Count; i++)
            {
                format += String.Format("User = '{0}'", EscapeSqlValue(users[i]));
                if (i != users.Count - 1)
                {
                    format += " OR ";
                }
            }

            format += ")";
            return format;
        }

        /// <summary>
        /// Joins escaped users into an unparenthesised OR chain: ["a","b"] gives "User = 'a' OR
        /// User = 'b'". Callers must wrap it in parentheses before AND-ing it with other
        /// conditions.
        /// </summary>
        private string CreateUserString(List<string> users)
        {
            string usersForQuery = String.Join("' OR User = '", EscapeSqlValues(users));
            usersForQuery = "User = '" + usersForQuery;
            usersForQuery += "'";
            return usersForQuery;
        }

        /// <summary>
        /// Produces a parenthesised OR chain over contact types: ["Call","Visit"] gives "(Type =
        /// 'Call' OR Type = 'Visit')".
        /// </summary>
        private string CreateContactTypesForContactQuery(List<string> contactTypes)
        {
            var usersForQuery = new StringBuilder();
            usersForQuery.Append(String.Join("' OR Type = '", EscapeSqlValues(contactTypes)));
            usersForQuery.Insert(0, "(Type = '");
            usersForQuery.Append("')");
            return usersForQuery.ToString();
        }

        /// <summary>
        /// Reads one summary row for a single user. If the reader returns no row, the dictionary
        /// comes back empty rather than holding zeros.
        /// </summary>
        private Dictionary<LeadReportElement, int> GetLeadsReportForUser(string user, DateTime dateFrom,
                                                                         DateTime dateTo, string phoneCallsFilter,
                                                                         string emailsFilter, string mailsFilter,
                                                                         string visitsFilter)
        {
            IBusinessIntelligenceDAO dao = new BusinessIntelligenceDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            IDataReader reader = dao.GetLeadReportForUser(user, dateFrom, dateTo, phoneCallsFilter, emailsFilter,
                                                          mailsFilter, visitsFilter);
            var result = new Dictionary<LeadReportElement, int>();
            if (reader.Read())
            {
                // Each count column is unboxed straight to int, so the query must return non-null
                // integer values here.
                int phoneCalls = (int)reader["PhoneCalls"];
                int emails = (int)reader["EMails"];
                int mails = (int)reader["Mails"];
                int visits = (int)reader["Visits"];

                result.Add(LeadReportElement.PhoneCalls, phoneCalls);
                result.Add(LeadReportElement.EMails, emails);
                result.Add(LeadReportElement.Mails, mails);
                result.Add(LeadReportElement.Visits, visits);
            }
            return result;
        }

        /// <summary>
        /// `users` and the four filters arrive as already-quoted, comma-separated lists. The reader
        /// yields one row per user, and `using` disposes it once all rows are read.
        /// </summary>
        private List<LeadReportRowDTO> GetLeadsReportForUsers(string users, DateTime dateFrom,
                                                             DateTime dateTo, string phoneCallsFilter,
                                                             string emailsFilter, string mailsFilter,
                                                             string visitsFilter)
        {
            IBusinessIntelligenceDAO dao = new BusinessIntelligenceDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            IDataReader reader = dao.GetLeadReportForUsers(users, dateFrom, dateTo, phoneCallsFilter, emailsFilter,
                                                          mailsFilter, visitsFilter, string.Empty);

            var result = new List<LeadReportRowDTO>();

            using (reader)
            while (reader.Read())
            {
                var leadReportRow = new LeadReportRowDTO();
                leadReportRow.UserName = reader["User"] as string;
                leadReportRow.PhoneCall = (int)reader["PhoneCalls"];
                leadReportRow.Email = (int)reader["EMails"];
                leadReportRow.Mail = (int)reader["Mails"];
                leadReportRow.Visit = (int)reader["Visits"];
                result.Add(leadReportRow);
            }

            return result;
        }

        /// <summary>
        /// Maps each opportunity row to a DTO and adds a readable status description.
        /// </summary>
        private List<BusinessOpportunityContactsDTO> GetContactsForBusinessOpportunities(string users, DateTime dateFrom,
            DateTime dateTo, string clientSystemGroup, string contactTypes, string infoSentFilter,
            string demoScheduledFilter, string demoCompletedFilter,
            string proposalSentFilter, string proposalLostFilter, string proposalWonFilter)
        {
            IBusinessIntelligenceDAO dao = new BusinessIntelligenceDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            IDataReader reader = dao.GetContactsForBusinessOpportunities(users, dateFrom, dateTo, clientSystemGroup, contactTypes, infoSentFilter,
                demoScheduledFilter, demoCompletedFilter,
                proposalSentFilter, proposalLostFilter, proposalWonFilter, string.Empty);

            // Statuses are loaded once, before the loop, and reused to translate every row's
            // numeric status instead of being queried per row.
            var statusBLL = new StatusBLL();
            List<StatusDTO> statuses = statusBLL.GetByModule(DorviFenModule.BusinessOpportunity, "US");

            var result = new List<BusinessOpportunityContactsDTO>();

            using (reader)
            while (reader.Read())
            {
                // Columns read with `as` may be DBNull and become null. Columns with a hard cast
                // (id, client id, revenue, expenses and all counts) must be non-null, or the cast
                // throws `InvalidCastException`.
                var dto = new BusinessOpportunityContactsDTO
                              {
                                  Id = (int) reader["OP_ID"],
                                  Title = reader["OP_TITLE"] as string,
                                  User = reader["OP_MAN"] as string,
                                  Status = reader["OP_STATUS"] as byte?,
                                  Stage = reader["OP_STAGE"] as string,
                                  Probability = reader["OP_PROB"] as int?,
                                  StartDate = reader["OP_STARTDATE"] as DateTime?,
                                  EndDate = reader["OP_ENDDATE"] as DateTime?,
                                  DueDate = reader["OP_MUSTDATE"] as DateTime?,
                                  ClientId = (int)reader["OP_KDNR"],
                                  ClientCompanyId = reader["CompanyId"] as int?,
                                  ClientCompanyName = reader["Company"] as string,
                                  ClientLastName = reader["ClientLastName"] as string,
                                  ClientFirstName = reader["ClientFirstName"] as string,
                                  PlannedRevenue = (double) reader["PlannedRevenue"],
                                  PlannedExpenses = (double) reader["PlannedExpenses"],
                                  ContactsAllCount = (int) reader["ContactsAll"],
                                  ContactsPeriodCount = (int) reader["ContactsPeriod"],
                                  InfoSentCount = (int) reader["InfoSent"],
                                  DemoScheduledCount = (int) reader["DemoScheduled"],
                                  DemoCompletedCount = (int) reader["DemoCompleted"],
                                  ProposalSentCount = (int) reader["ProposalSent"],
                                  ProposalLostCount = (int) reader["ProposalLost"],
                                  ProposalWonCount = (int) reader["ProposalWon"],
                              };

                dto.StatusDescription = StatusDTO.ConvertStatusIdToDescription(dto.Status, statuses);
                result.Add(dto);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Requires an authenticated principal on the current thread; otherwise the permission
        /// demand throws a `SecurityException` before the body runs.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ChartDoublePointDTO> GetWeeklyContactsChart(ContactChartDTO contactData)
        {
            CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
            // Week boundaries and week numbers in `GetWeekNumbers`, `FirstDateOfWeek` and
            // `LastDateOfWeek` all read the current culture. Fixing it here makes the week rule
            // and first day of week the same for every caller; the previous culture is put back
            // before returning.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");

            var result = new List<ChartDoublePointDTO>();
            IContactBLL contactBLL = new ContactBLL();
            string valueFormat = PrepareFormatString(contactData.Users, contactData.ContactType);

            // Each listed week becomes one chart point, labelled "week/year" (for example "5/Y"),
            // with its value from a separate count query.
            List<PeriodWithYear> weeksToDisplay = GetWeekNumbers(contactData.PeriodFrom, contactData.PeriodTo);

            foreach (PeriodWithYear item in weeksToDisplay)
            {
                var pointInGraph = new ChartDoublePointDTO();
                pointInGraph.Label = string.Format("{0}/{1}", item.Period, item.Year);
                // The template's `{0}` and `{1}` receive the week's first day and its last day at
                // 23:59:59, so every week is counted inclusively on both ends.
                pointInGraph.Value =
                    Convert.ToDouble(
                        contactBLL.CountSearch(DorviFenModule.Client, 
                            String.Format(valueFormat,
                                          FirstDateOfWeek(item.Year, item.Period).ToSqlFormat(),
                                          LastDateOfWeek(item.Year, item.Period).ToSqlFormat())));
                result.Add(pointInGraph);
            }

            Thread.CurrentThread.CurrentCulture = originalCulture;
            return result;
        }

        /// <summary>
        /// Monthly variant: uses the caller's current culture unchanged, labels points
        /// "month/year", and bounds each count from day 1 to the last day at 23:59:59.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ChartDoublePointDTO> GetMonthlyContactsChart(ContactChartDTO contactData)
        {
            var result = new List<ChartDoublePointDTO>();
            IContactBLL contactBLL = new ContactBLL();
            string valueFormat = PrepareFormatString(contactData.Users, contactData.ContactType);

            List<PeriodWithYear> monthsToDisplay = GetMonthNumbers(contactData.PeriodFrom, contactData.PeriodTo);

            foreach (PeriodWithYear item in monthsToDisplay)
            {
                var pointInGraph = new ChartDoublePointDTO();
                pointInGraph.Label = string.Format("{0}/{1}", item.Period, item.Year);
                pointInGraph.Value = Convert.ToDouble(contactBLL.CountSearch(DorviFenModule.Client,
                                                        String.Format(valueFormat,
                                                                      FirstDateOfMonth(item.Year, item.Period).
                                                                          ToSqlFormat(),
                                                                      LastDateOfMonth(item.Year, item.Period).
                                                                          ToSqlFormat())));
                result.Add(pointInGraph);
            }
            return result;
        }

        /// <summary>
        /// One point per day from `PeriodFrom` while the day is strictly before `PeriodTo`. A range
        /// from Monday 00:00 to Thursday 00:00 gives Monday, Tuesday and Wednesday only. Labels are
        /// "day/month" without a year.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ChartDoublePointDTO> GetDailyContactsChart(ContactChartDTO contactData)
        {
            var result = new List<ChartDoublePointDTO>();
            IContactBLL contactBLL = new ContactBLL();
            string valueFormat = PrepareFormatString(contactData.Users, contactData.ContactType);

            DateTime day = contactData.PeriodFrom;
            while (day < contactData.PeriodTo)
            {
                var pointInGraph = new ChartDoublePointDTO();
                pointInGraph.Label = String.Format("{0}/{1}", day.Day, day.Month);
                pointInGraph.Value =
                    Convert.ToDouble(
                        contactBLL.CountSearch(DorviFenModule.Client, String.Format(valueFormat, day.ToSqlFormat(), day.AddHours(23).AddMinutes(59).AddSeconds(59).ToSqlFormat())));
                result.Add(pointInGraph);
                day += new TimeSpan(1, 0, 0, 0);
            }

            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ChartDoublePointDTO> GetOpportunitiesStages(ContactChartDTO opportunitiesData)
        {

            // Without any user, no filter can be built, so an empty chart is returned and nothing
            // is searched.
            if (opportunitiesData.Users == null || opportunitiesData.Users.Count <= 0)
                return new List<ChartDoublePointDTO>();

            string users = CreateUserString(opportunitiesData.Users);

            string format = String.Format("(StartDate >= '{0}' AND StartDate <= '{1}')",
                                          opportunitiesData.PeriodFrom.ToSqlFormat(),
                                          opportunitiesData.PeriodTo.ToSqlFormat());

            // The result looks like "(User = 'a' OR User = 'b') AND (StartDate >= '...' AND
            // StartDate <= '...')". The dates are already substituted at this point.
            format = "(" + users + ") AND " + format;

            var opportunityBLL = new BusinessOpportunityBLL();
            List<BusinessOpportunityDTO> allItems =
                opportunityBLL.Search(
                    String.Format(format, opportunitiesData.PeriodFrom.ToSqlFormat(),
                                  opportunitiesData.PeriodTo.ToSqlFormat()),
                    BusinessOpportunityProperties.Stage.ToString(), 1, int.MaxValue);

            // Groups the fetched opportunities by stage and counts each group, ordered by stage
            // name; each group becomes one chart point.
            IEnumerable<Pair<string, int>> items = from row in allItems
                                                   orderby row.Stage ascending
                                                   group row by row.Stage
                                                       into g
                                                       select new Pair<string, int>(g.Key, g.Count());

            var result = new List<ChartDoublePointDTO>();
            foreach (Pair<string, int> item in items)
            {
                var pointInGraph = new ChartDoublePointDTO();
                pointInGraph.Label = item.Key;
                pointInGraph.Value = item.StageCount;

                result.Add(pointInGraph);
            }

            // Opportunities with a null stage and those with an empty stage are shown as one
            // empty-labelled bar. For example, null with 2 and "" with 3 merge into "" with 5. A
            // null group alone is simply relabelled as empty.
            ChartDoublePointDTO nullLabel = result.Find(b => b.Label == null);
            ChartDoublePointDTO emptyLabel = result.Find(b => b.Label == String.Empty);
            if (emptyLabel != null && nullLabel != null)
            {
                emptyLabel.Value += nullLabel.Value;
                result.Remove(nullLabel);
            }
            else if (nullLabel != null)
            {
                nullLabel.Label = String.Empty;
            }

            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<LeadReportRowDTO> GetLeadReport(LeadReportDataDTO leadData)
        {
            // An empty or missing user list returns no rows without touching the database.
            if (leadData.Users == null || leadData.Users.Count == 0)
                return new List<LeadReportRowDTO>();

            // Each list becomes escaped, single-quoted, comma-separated values: users ["a","b"]
            // give "'a','b'". An empty filter list yields "''".
            string users = String.Format("'{0}'", String.Join("','", EscapeSqlValues(leadData.Users)));
            string phoneCallsFilter = String.Format("'{0}'", String.Join("','", EscapeSqlValues(leadData.PhoneCalls)));
            string emailsFilter = String.Format("'{0}'", String.Join("','", EscapeSqlValues(leadData.EMails)));
            string mailsFilter = String.Format("'{0}'", String.Join("','", EscapeSqlValues(leadData.Mails)));
            string visitsFilter = String.Format("'{0}'", String.Join("','", EscapeSqlValues(leadData.Visits)));

            return GetLeadsReportForUsers(users, leadData.PeriodFrom, leadData.PeriodTo, phoneCallsFilter, emailsFilter, mailsFilter, visitsFilter);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<BusinessOpportunityContactsDTO> GetBussinessOpportunityContacts(BusinessOpportunityContactsDataDTO data)
        {
            // Same guard as the lead report: no users means an empty result and no query.
            if (data.Users == null || data.Users.Count == 0)
                return new List<BusinessOpportunityContactsDTO>();

            // Users and contact types are quoted lists like "'a','b'". The six milestone filters
            // are passed on unchanged as received.
            string users = String.Format("'{0}'", String.Join("','", EscapeSqlValues(data.Users)));
            string contactTypes = String.Format("'{0}'", String.Join("','", EscapeSqlValues(data.ContactType)));

            return GetContactsForBusinessOpportunities(users, data.PeriodFrom, data.PeriodTo,
                data.ClientSystemGroup, contactTypes, data.InfoSent, data.DemoScheduled, data.DemoCompleted, data.ProposalSent, data.ProposalLost, data.ProposalWon);
        }
    }
}
