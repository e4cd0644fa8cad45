/*
 * Checks the host's business-intelligence reports against data that each test makes itself. Every
 * user name, contact type and client name carries m_tag, a value unique to the test instance, so
 * the report filters pick only this test's rows even though other tests write to the same site.
 * Clients and contacts go through the API as admin, while opportunities and their profit lines are
 * inserted straight into the database through TestData.Execute. Each test then posts a filter DTO
 * to a report route and compares the answered labels, values or counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviFen.Common.DTO.BusinessIntelligence;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    [Collection("site")]
    public class BusinessIntelligenceTests
    {
        private readonly TestSite m_site;
        /// <summary>
        /// Set once per instance, and xUnit makes a new instance for each test, so every test gets
        /// its own tag.
        /// </summary>
        private readonly string m_tag = TestData.Unique();

        public BusinessIntelligenceTests(TestSite site)
        {
            m_site = site;
        }

        private int Client()
        {
            return m_site.Admin.Post<int>("Client/Leads", new ClientDTO { Lastname = "BI" + m_tag, Firstname = "Eve", User = "ADMIN" });
        }

        /// <summary>
        /// A contact of the client, made through the Common route as users make it; the user and type carry the test's tag.
        /// </summary>
        private void Contact(int client, string user, string type, DateTime date)
        {
            m_site.Admin.Post<int>("Common/Contact/Client", new ContactDTO { Module = DorviFenModule.Client, ParentId = client, User = user + m_tag, Type = type + m_tag, Date = date, Title = "BI" });
        }

        private int Opportunity(int client, string stage, DateTime start)
        {
            // Written by SQL rather than through the API. The manager is the tagged "Man" user
            // that the report filters select by, and the value returned is compared with the
            // report row's Id in the last test.
            return TestData.Execute("INSERT INTO KD_OP (OP_TITLE, OP_MAN, OP_STAGE, OP_STARTDATE, OP_KDNR) VALUES ('BI', @p0, @p1, @p2, @p3)", "Man" + m_tag, stage, start, client);
        }

        private List<string> Chart(string kind, DateTime from, DateTime to)
        {
            var data = new ContactChartDTO { Users = new List<string> { "U" + m_tag }, ContactType = new List<string> { "Call" + m_tag }, PeriodFrom = from, PeriodTo = to };
            // Flattens each point to "label=value" so a whole series compares in one assertion.
            return m_site.Admin.Post<List<ChartDoublePointDTO>>("BusinessIntelligence/Contacts/" + kind, data).Select(p => p.Label + "=" + p.Value).ToList();
        }

        [Fact]
        public void ContactChartsCountTheContactsOfEachDayWeekAndMonth()
        {
            int client = Client();
            // Five tagged calls by the tagged user: two on the first day, one two days later, one
            // eight days later and one in the next month.
            foreach (string day in new[] { "2030-05-06", "2030-05-06", "2030-05-08", "2030-05-14", "2030-06-03" })
            {
                Contact(client, "U", "Call", DateTime.Parse(day).AddHours(10));
            }
            // These two differ from the chart filter, one in type and one in user, so no chart
            // counts them.
            Contact(client, "U", "Visit", new DateTime(2030, 5, 7, 10, 0, 0));
            Contact(client, "Other", "Call", new DateTime(2030, 5, 7, 10, 0, 0));

            // A day with no contact still appears with 0, and a period ending at midnight of the
            // fourth day yields three day labels. Weekly, the first three calls fall into one week
            // and the call eight days later into the next; monthly gives 4 and 1.
            Assert.Equal(new[] { "6/5=2", "7/5=0", "8/5=1" }, Chart("Daily", new DateTime(2030, 5, 6), new DateTime(2030, 5, 9)));
            Assert.Equal(new[] { "19/2030=3", "20/2030=1" }, Chart("Weekly", new DateTime(2030, 5, 6), new DateTime(2030, 5, 19)));
            Assert.Equal(new[] { "5/2030=4", "6/2030=1" }, Chart("Monthly", new DateTime(2030, 5, 1), new DateTime(2030, 6, 30)));
        }

        [Fact]
        public void OpportunityStagesAreCountedPerStage()
        {
            int client = Client();
            DateTime start = new DateTime(2032, 2, 2);
            Opportunity(client, "Demo", start);
            Opportunity(client, "Demo", start.AddDays(1));
            Opportunity(client, "Lead", start);
            // A null stage is reported under an empty label, which sorts first.
            Opportunity(client, null, start);
            // Starts 30 days on, past PeriodTo, so this opportunity is not counted.
            Opportunity(client, "Late", start.AddDays(30));

            var data = new ContactChartDTO { Users = new List<string> { "Man" + m_tag }, PeriodFrom = start.AddDays(-1), PeriodTo = start.AddDays(2) };
            List<ChartDoublePointDTO> stages = m_site.Admin.Post<List<ChartDoublePointDTO>>("BusinessIntelligence/Client/Opportunities/Stages", data);

            Assert.Equal(new[] { "", "Demo", "Lead" }, stages.Select(s => s.Label));
            // Demo counts both of its opportunities, which lie one day apart and both inside the
            // period.
            Assert.Equal(new[] { 1.0, 2, 1 }, stages.Select(s => s.Value));
        }

        [Fact]
        public void LeadReportCountsEachUsersContactsByKind()
        {
            int client = Client();
            DateTime day = new DateTime(2033, 1, 10, 9, 0, 0);
            Contact(client, "A", "Phone", day);
            Contact(client, "A", "Phone", day);
            Contact(client, "A", "Visit", day);
            Contact(client, "B", "Mail", day);
            // Dated 40 days after the period, so B's e-mail count stays 0 and only B's mail
            // counts.
            Contact(client, "B", "EMail", day.AddDays(40));

            var data = new LeadReportDataDTO
            {
                Users = new List<string> { "A" + m_tag, "B" + m_tag },
                PeriodFrom = day.AddDays(-1),
                PeriodTo = day.AddDays(1),
                PhoneCalls = new List<string> { "Phone" + m_tag },
                EMails = new List<string> { "EMail" + m_tag },
                Mails = new List<string> { "Mail" + m_tag },
                Visits = new List<string> { "Visit" + m_tag }
            };
            List<LeadReportRowDTO> rows = m_site.Admin.Post<List<LeadReportRowDTO>>("BusinessIntelligence/Client/LeadReport", data);

            Assert.Equal(new[] { "A" + m_tag, "B" + m_tag }, rows.Select(r => r.UserName));
            // The columns are phone, e-mail, mail and visit: A has two phone contacts and one
            // visit.
            Assert.Equal(new[] { 2, 0, 0, 1 }, new[] { rows[0].PhoneCall, rows[0].Email, rows[0].Mail, rows[0].Visit });
            Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { rows[1].PhoneCall, rows[1].Email, rows[1].Mail, rows[1].Visit });
        }

        [Fact]
        public void BusinessOpportunityContactsSumProfitsAndCountContacts()
        {
            int client = Client();
            DateTime start = new DateTime(2034, 3, 3, 12, 0, 0);
            int opportunity = Opportunity(client, "Demo", start);
            // The kind 1 rows sum to revenue, 1000 + 250.5 = 1250.5, and the kind -1 row gives
            // expenses of 100.
            TestData.Execute("INSERT INTO KD_OPPROFIT (PR_TITLE, PR_AM, PR_OPID, PR_KIND) VALUES ('R', 1000, @p0, 1), ('R', 250.5, @p0, 1), ('E', 100, @p0, -1)", opportunity);
            Contact(client, "U", "Info", start);
            Contact(client, "U", "Demo", start);
            // One year before the period, so this contact counts in ContactsAllCount (3) but
            // neither in the period count (2) nor in DemoScheduledCount (1).
            Contact(client, "U", "Demo", start.AddYears(-1));

            var data = new BusinessOpportunityContactsDataDTO
            {
                Users = new List<string> { "Man" + m_tag },
                PeriodFrom = start.AddDays(-1),
                PeriodTo = start.AddDays(1),
                ClientSystemGroup = "New Leads - ADMIN",
                ContactType = new List<string> { "Info" + m_tag, "Demo" + m_tag },
                InfoSent = "Info" + m_tag,
                DemoScheduled = "Demo" + m_tag
            };
            // Single() also asserts that the tagged manager has exactly one opportunity in the
            // report.
            BusinessOpportunityContactsDTO row = m_site.Admin.Post<List<BusinessOpportunityContactsDTO>>("BusinessIntelligence/Client/BusinessOpportunitiesContacts", data).Single();

            Assert.Equal(opportunity, row.Id);
            Assert.Equal("BI" + m_tag, row.ClientLastName);
            Assert.Equal(1250.5, row.PlannedRevenue);
            Assert.Equal(100.0, row.PlannedExpenses);
            Assert.Equal(new[] { 3, 2, 1, 1, 0 }, new[] { row.ContactsAllCount, row.ContactsPeriodCount, row.InfoSentCount, row.DemoScheduledCount, row.ProposalWonCount });
        }
    }
}
