/*
 * Runs integration checks, as the administrator, of the Contract endpoints and of the records they
 * hang on: projects, candidate-to-project assignments, tables of hours, timesheet documents and
 * their daily timesheets. Most tests build a fresh candidate, project and assignment through the
 * Assignment helper, then create, read, update, list, count and delete a record, tracing a field
 * through each step. Further tests check how where clauses and sort fields written with DTO
 * property names are translated, which errors follow bad ones, and how owner rights, functional
 * rights and user-defined custom fields are enforced. A unique tag per test keeps the filters and
 * per-parent counts limited to that test's own records.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    [Collection("site")]
    public class ContractTests
    {
        private readonly TestSite m_site;

        public ContractTests(TestSite site)
        {
            m_site = site;
        }

        private Api Admin
        {
            get { return m_site.Admin; }
        }

        /// <summary>
        /// A candidate assigned to a new project: (candidate, project, assignment).
        /// </summary>
        private int[] Assignment(string tag)
        {
            int candidate = Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Cora", Lastname = tag });
            int project = Admin.Post<int>("Contract/Project", new ProjectDTO { Title = tag, Client = "Client " + tag });
            int assignment = Admin.Post<int>("Contract/CandidateAssignedToProject", new CandidateAssignedToProjectDTO { ProjectId = project, CandidateId = candidate, Position = tag });
            // Callers read this array by position, [0] the candidate, [1] the project and [2] the
            // assignment, so the order must stay as it is.
            return new[] { candidate, project, assignment };
        }

        [Fact]
        public void ContractCrudWhereMiniAndByAssignment()
        {
            string tag = TestData.Unique();
            int assignment = Assignment(tag)[2];
            // 95.5m is a decimal with a fraction, so the read-back check shows the price keeps its
            // decimal places.
            int id = Admin.Post<int>("Contract/", new ContractDTO { CandidateAssignedToProjectId = assignment, ContractTitleClient = tag, CommissionUser = "ADMIN", SalesPriceNet = 95.5m, Complete = true });

            ContractDTO contract = Admin.Get<ContractDTO>("Contract/" + id);
            Assert.Equal(tag, contract.ContractTitleClient);
            Assert.Equal(95.5m, contract.SalesPriceNet);
            Assert.True(contract.Complete);

            contract.Location = "Bern";
            // PUT sends back the whole DTO as it was read, so only Location changes; the other
            // fields keep their stored values.
            Admin.Put<object>("Contract/" + id, contract);
            Assert.Equal("Bern", Admin.Get<ContractDTO>("Contract/" + id).Location);

            string where = "ContractTitleClient = '" + tag + "'";
            Assert.Equal(id, Admin.Post<List<ContractDTO>>("Contract/where?sortField=Id&pageNumber=1&pageSize=10", where).Single().Id);
            Assert.Equal(1, Admin.Post<int>("Contract/where/count", where));
            // wheremini returns one entry per match, with the listed fields joined by the
            // separator in the order given: the title and then Location, giving tag + "|Bern".
            MiniDTO<int> mini = Admin.Post<List<MiniDTO<int>>>("Contract/wheremini?fields=ContractTitleClient,Location&separator=|&sortField=Id", where).Single();
            Assert.Equal(tag + "|Bern", mini.Fields);

            Assert.Equal(id, Admin.Get<List<ContractDTO>>("Contract/CandidateAssignedToProject/" + assignment + "?sortField=Id&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, Admin.Get<int>("Contract/CandidateAssignedToProject/" + assignment + "/count"));
            Assert.True(Admin.Get<List<ContractDTO>>("Contract/?sortField=Id DESC&pageNumber=1&pageSize=50").Any(c => c.Id == id));
            Assert.True(Admin.Get<int>("Contract/count") >= 1);

            Admin.Delete("Contract/" + id);
            // The where clause filters on the unique tag, so after the delete it matches nothing
            // and the count is 0.
            Assert.Equal(0, Admin.Post<int>("Contract/where/count", where));
        }

        [Fact]
        public void ProjectCrudAndByCandidate()
        {
            string tag = TestData.Unique();
            int[] ids = Assignment(tag);

            ProjectDTO project = Admin.Get<ProjectDTO>("Contract/Project/" + ids[1]);
            Assert.Equal(tag, project.Title);
            project.Description = "Migration";
            Admin.Put<object>("Contract/Project/" + ids[1], project);
            Assert.Equal("Migration", Admin.Get<ProjectDTO>("Contract/Project/" + ids[1]).Description);

            // The project is linked to the candidate only through the assignment, and that link is
            // enough for the by-candidate list to return it.
            Assert.Equal(ids[1], Admin.Get<List<ProjectDTO>>("Contract/Project/Candidate/" + ids[0] + "?sortField=Title&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, Admin.Get<int>("Contract/Project/Candidate/" + ids[0] + "/count"));
            Assert.True(Admin.Get<List<ProjectDTO>>("Contract/Project?sortField=Id DESC&pageNumber=1&pageSize=50").Any(p => p.Id == ids[1]));
            Assert.True(Admin.Get<int>("Contract/Project/count") >= 1);

            int other = Admin.Post<int>("Contract/Project", new ProjectDTO { Title = tag + "-2" });
            Admin.Delete("Contract/Project/" + other);
            // A read of a deleted project is expected to succeed and return a DTO whose IsValidId
            // is false, not an error status.
            Assert.False(Admin.Get<ProjectDTO>("Contract/Project/" + other).IsValidId);
        }

        [Fact]
        public void CandidatesAssignedToProjects()
        {
            string tag = TestData.Unique();
            int[] ids = Assignment(tag);

            CandidateAssignedToProjectDTO assignment = Admin.Get<CandidateAssignedToProjectDTO>("Contract/CandidateAssignedToProject/" + ids[2]);
            Assert.Equal(ids[0], assignment.CandidateId);
            Assert.Equal(ids[1], assignment.ProjectId);
            assignment.ProjectEmail = "team@example.org";
            Admin.Put<object>("Contract/CandidateAssignedToProject/" + ids[2], assignment);

            // The new ProjectEmail shows up in the by-project listing, so the update reached the
            // stored assignment.
            Assert.Equal("team@example.org", Admin.Get<List<CandidateAssignedToProjectDTO>>("Contract/CandidateAssignedToProject/Project/" + ids[1] + "?sortField=Id&pageNumber=1&pageSize=10").Single().ProjectEmail);
            Assert.Equal(1, Admin.Get<int>("Contract/CandidateAssignedToProject/Project/" + ids[1] + "/count"));
            Assert.Equal(ids[2], Admin.Get<List<CandidateAssignedToProjectDTO>>("Contract/CandidateAssignedToProject/Candidate/" + ids[0] + "?sortField=Id&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, Admin.Get<int>("Contract/CandidateAssignedToProject/Candidate/" + ids[0] + "/count"));
            string where = "Position = '" + tag + "'";
            Assert.Equal(ids[2], Admin.Post<List<CandidateAssignedToProjectDTO>>("Contract/CandidateAssignedToProject/where?sortField=Id&pageNumber=1&pageSize=10", where).Single().Id);
            Assert.Equal(1, Admin.Post<int>("Contract/CandidateAssignedToProject/where/count", where));
            Assert.True(Admin.Get<List<CandidateAssignedToProjectDTO>>("Contract/CandidateAssignedToProject?sortField=Id DESC&pageNumber=1&pageSize=50").Any(a => a.Id == ids[2]));
            Assert.True(Admin.Get<int>("Contract/CandidateAssignedToProject/count") >= 1);

            Admin.Delete("Contract/CandidateAssignedToProject/" + ids[2]);
            // The where clause matches the unique Position, so after the delete the count falls
            // from 1 to 0.
            Assert.Equal(0, Admin.Post<int>("Contract/CandidateAssignedToProject/where/count", where));
        }

        [Fact]
        public void TablesOfHoursByContract()
        {
            string tag = TestData.Unique();
            int contract = Admin.Post<int>("Contract/", new ContractDTO { CandidateAssignedToProjectId = Assignment(tag)[2], ContractTitleClient = tag, CommissionUser = "ADMIN" });
            // 160.5 hours checks that fractional hours survive the round trip; the update below
            // then sets 150.
            int id = Admin.Post<int>("Contract/TableOfHours", new TableOfHoursDTO { ContractId = contract, Year = 2024, Month = 3, Hours = 160.5m });

            TableOfHoursDTO hours = Admin.Get<TableOfHoursDTO>("Contract/TableOfHours/" + id);
            Assert.Equal(160.5m, hours.Hours);
            hours.Hours = 150m;
            Admin.Put<object>("Contract/TableOfHours/" + id, hours);

            // sortField may name several properties separated by commas, here Year and then Month.
            Assert.Equal(150m, Admin.Get<List<TableOfHoursDTO>>("Contract/TableOfHours/Contract/" + contract + "?sortField=Year,Month&pageNumber=1&pageSize=10").Single().Hours);
            Assert.Equal(1, Admin.Get<int>("Contract/TableOfHours/Contract/" + contract + "/count"));
            Assert.True(Admin.Get<List<TableOfHoursDTO>>("Contract/TableOfHours?sortField=Id DESC&pageNumber=1&pageSize=50").Any(t => t.Id == id));
            Assert.True(Admin.Get<int>("Contract/TableOfHours/count") >= 1);

            Admin.Delete("Contract/TableOfHours/" + id);
            Assert.Equal(0, Admin.Get<int>("Contract/TableOfHours/Contract/" + contract + "/count"));
        }

        [Fact]
        public void TimesheetsByIdYearDayMonth()
        {
            int[] ids = Assignment(TestData.Unique());
            // The document covers month 2; the Day helper builds timesheets with the same year and
            // month.
            int document = Admin.Post<int>("Contract/TimesheetDocumentOnly", new TimesheetDocumentOnlyDTO { CandidateAssignedToProjectId = ids[2], Year = 2024, Month = 2 });

            // Day 5 gets 8 hours and day 6 gets 4, so the document's TotalHours becomes 8 + 4 =
            // 12.
            Admin.Post<object>("Contract/Timesheet", Day(document, 5, 8));
            Admin.Post<object>("Contract/Timesheet", Day(document, 6, 4));
            // The timesheet key in the path is document, year, day and month, so this reads day 5
            // of month 2.
            TimesheetDTO day = Admin.Get<TimesheetDTO>("Contract/Timesheet/" + document + "/2024/5/2");
            Assert.Equal(8, day.Total);
            Assert.Equal(5, day.Id.Day);
            Assert.Equal(12, Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + document).TotalHours);

            day.Total = 6;
            // Lowering day 5 from 8 to 6 hours takes the document total from 12 to 6 + 4 = 10.
            Admin.Put<object>("Contract/Timesheet/" + document + "/2024/5/2", day);
            Assert.Equal(10, Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + document).TotalHours);

            // Sorting by the nested key property Id.Day in descending order gives day 6 before day
            // 5.
            List<TimesheetDTO> days = Admin.Get<List<TimesheetDTO>>("Contract/Timesheet/TimesheetDocumentOnly/" + document + "?sortField=Id.Day DESC&pageNumber=1&pageSize=10");
            Assert.Equal(new[] { 6, 5 }, days.Select(d => d.Id.Day));
            Assert.Equal(2, Admin.Get<int>("Contract/Timesheet/TimesheetDocumentOnly/" + document + "/count"));
            Assert.NotEmpty(Admin.Get<List<TimesheetDTO>>("Contract/Timesheet?sortField=Id.TimesheetDocumentOnlyId DESC&pageNumber=1&pageSize=5"));
            Assert.True(Admin.Get<int>("Contract/Timesheet/count") >= 2);

            // Deleting day 6, which had 4 hours, leaves one timesheet, and the total drops from 10
            // to 6.
            Admin.Delete("Contract/Timesheet/" + document + "/2024/6/2");
            Assert.Equal(1, Admin.Get<int>("Contract/Timesheet/TimesheetDocumentOnly/" + document + "/count"));
            Assert.Equal(6, Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + document).TotalHours);
        }

        /// <summary>
        /// Builds a timesheet for the given day of month 2 in year 2024, with a composite Id made
        /// of document, year, month and day, and the given hours as Total.
        /// </summary>
        private static TimesheetDTO Day(int document, int day, int total)
        {
            var timesheet = new TimesheetDTO { Action = "Coding", Total = total };
            timesheet.Id = new TimesheetDTO.Identificator { TimesheetDocumentOnlyId = document, Year = 2024, Month = 2, Day = day };
            return timesheet;
        }

        [Fact]
        public void TimesheetDocumentsOnly()
        {
            int[] ids = Assignment(TestData.Unique());
            int month = Admin.Post<int>("Contract/TimesheetDocumentOnly/Month", new TimesheetDocumentOnlyDTO { CandidateAssignedToProjectId = ids[2], Year = 2024, Month = 2, Status = 1 });
            // The Month endpoint also creates one timesheet per day of the month; the month has 29
            // days because the year is a leap year, so the count is 29.
            Assert.Equal(29, Admin.Get<int>("Contract/Timesheet/TimesheetDocumentOnly/" + month + "/count"));

            int single = Admin.Post<int>("Contract/TimesheetDocumentOnly", new TimesheetDocumentOnlyDTO { CandidateAssignedToProjectId = ids[2], Year = 2024, Month = 3 });
            TimesheetDocumentOnlyDTO document = Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + single);
            document.Status = 2;
            Admin.Put<object>("Contract/TimesheetDocumentOnly/" + single, document);
            Assert.Equal(2, Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + single).Status);

            // The path is project, candidate, year and month; only the document for month 2
            // matches, not the one for month 3.
            string byMonth = "Contract/TimesheetDocumentOnly/ProjectAndCandidateAndMonthDate/" + ids[1] + "/" + ids[0] + "/2024/2";
            Assert.Equal(month, Admin.Get<List<TimesheetDocumentOnlyDTO>>(byMonth + "?sortField=Id&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, Admin.Get<int>(byMonth + "/count"));
            string byAssignment = "Contract/TimesheetDocumentOnly/CandidateAssignedToProject/" + ids[2];
            // Sorting by Month puts the month-2 document before the month-3 one, which matches the
            // order of ids expected here.
            Assert.Equal(new[] { month, single }, Admin.Get<List<TimesheetDocumentOnlyDTO>>(byAssignment + "?sortField=Month&pageNumber=1&pageSize=10").Select(d => d.Id));
            Assert.Equal(2, Admin.Get<int>(byAssignment + "/count"));
            Assert.True(Admin.Get<List<TimesheetDocumentOnlyDTO>>("Contract/TimesheetDocumentOnly?sortField=Id DESC&pageNumber=1&pageSize=50").Any(d => d.Id == single));
            Assert.True(Admin.Get<int>("Contract/TimesheetDocumentOnly/count") >= 2);

            Admin.Delete("Contract/TimesheetDocumentOnly/" + single);
            // Deleting the month-3 document leaves only the month-2 one on the assignment.
            Assert.Equal(1, Admin.Get<int>(byAssignment + "/count"));
        }

        [Fact]
        public void WhereClauseIsTranslatedFromPropertyNames()
        {
            string tag = TestData.Unique();
            int id = Admin.Post<int>("Contract/", new ContractDTO { ContractTitleClient = "O'Neil " + tag, Location = "Zug", CommissionUser = "ADMIN" });
            Admin.Post<int>("Contract/", new ContractDTO { ContractTitleClient = "Other " + tag, Location = "Zug", CommissionUser = "ADMIN" });

            // The clause names one property with its DTO class as qualifier and one without,
            // escapes the apostrophe as \', and groups an OR in parentheses. LIKE 'x*' matches
            // neither title, so only the apostrophe title passes, and Location = 'Zug' keeps it.
            string where = "(ContractDTO.ContractTitleClient = 'O\\'Neil " + tag + "' OR ContractTitleClient LIKE 'x*') AND Location = 'Zug'";
            Assert.Equal(id, Admin.Post<List<ContractDTO>>("Contract/where?sortField=Id&pageNumber=1&pageSize=10", where).Single().Id);
            // The same kind of clause is sent as URL-safe base64: standard base64 with the
            // trailing '=' removed, '+' replaced by '-' and '/' replaced by '_'. '*tag' matches
            // both titles, which end in the tag, so the count is 2.
            string base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("ContractTitleClient LIKE '*" + tag + "'")).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            Assert.Equal(2, Admin.Post<int>("Contract/where/count", base64));
        }

        [Fact]
        public void PagesAreSortedByPropertyNames()
        {
            string tag = TestData.Unique();
            foreach (decimal price in new[] { 80m, 120m, 100m })
            {
                Admin.Post<int>("Contract/", new ContractDTO { ContractTitleClient = tag, SalesPriceNet = price, CommissionUser = "ADMIN" });
            }
            string where = "ContractTitleClient = '" + tag + "'";
            // The three prices are 80, 120 and 100. Sorted descending with pages of two, page 1
            // holds 120 and 100 and page 2 holds 80.
            Assert.Equal(new[] { 120m, 100m }, Admin.Post<List<ContractDTO>>("Contract/where?sortField=SalesPriceNet DESC&pageNumber=1&pageSize=2", where).Select(c => c.SalesPriceNet.Value));
            Assert.Equal(new[] { 80m }, Admin.Post<List<ContractDTO>>("Contract/where?sortField=SalesPriceNet DESC&pageNumber=2&pageSize=2", where).Select(c => c.SalesPriceNet.Value));
            // ASCENDING is accepted as a sort direction. The mini Fields text is parsed and
            // reformatted with no decimals, so the check does not depend on how many decimal
            // places the service writes.
            Assert.Equal(new[] { "80", "100", "120" }, Admin.Post<List<MiniDTO<int>>>("Contract/wheremini?fields=SalesPriceNet&separator=,&sortField=SalesPriceNet ASCENDING", where).Select(m => decimal.Parse(m.Fields, CultureInfo.InvariantCulture).ToString("0")));
        }

        /// <summary>
        /// Per the cases, an unknown property, whether in the where clause (Town) or in the sort
        /// field, gives 4001, while a qualifier naming another DTO class (ProjectDTO) gives 4003.
        /// </summary>
        [Theory]
        [InlineData("Town = 'Zug'", "Id", 4001)]
        [InlineData("ProjectDTO.Title = 'Zug'", "Id", 4003)]
        [InlineData("Location = 'Zug'", "Town DESC", 4001)]
        public void WrongWhereClauseOrSortFieldIsABadRequest(string where, string sortField, int errorCode)
        {
            Response response = Admin.Send("POST", "Contract/where?sortField=" + sortField + "&pageNumber=1&pageSize=10", where);
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(errorCode, response.Fault.ErrorCode);
        }

        [Fact]
        public void ContractOfAnotherOwnerIsClosedToARestrictedUser()
        {
            string tag = TestData.Unique();
            // A user holding View, Modify and Delete on the PROJEKTE area; it signs in through As
            // with the lower-case form of its name as the second argument.
            string user = TestData.RestrictedUser("PROJEKTE", "View,Modify,Delete");
            Api restricted = m_site.As(user, user.ToLowerInvariant());
            var others = new ContractDTO { ContractTitleClient = tag, CommissionUser = "ADMIN" };
            others.Id = Admin.Post<int>("Contract/", others);
            int own = restricted.Post<int>("Contract/", new ContractDTO { ContractTitleClient = tag, CommissionUser = user });

            Assert.Equal(tag, restricted.Get<ContractDTO>("Contract/" + own).ContractTitleClient);
            // Both contracts carry the same tag, yet the restricted where query returns only the
            // user's own.
            Assert.Equal(own, restricted.Post<List<ContractDTO>>("Contract/where?sortField=Id&pageNumber=1&pageSize=10", "ContractTitleClient = '" + tag + "'").Single().Id);
            foreach (Response response in new[] { restricted.Send("GET", "Contract/" + others.Id, null), restricted.Send("PUT", "Contract/" + others.Id, others), restricted.Send("DELETE", "Contract/" + others.Id, null) })
            {
                Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
                Assert.Equal(3004, response.Fault.ErrorCode);
            }
            // The admin can still read the other contract after the refused DELETE, so the refusal
            // left the record in place.
            Assert.Equal(tag, Admin.Get<ContractDTO>("Contract/" + others.Id).ContractTitleClient);
        }

        [Fact]
        public void ContractNeedsTheFunctionalRight()
        {
            Api user1 = m_site.As("USER1", "user1");
            // USER1 is expected to lack the functional right for contracts, which is reported as
            // 401 with fault code 3003 rather than the 3004 given for another owner's record.
            Response response = user1.Send("POST", "Contract/", new ContractDTO { ContractTitleClient = "Denied" });
            Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
            Assert.Equal(3003, response.Fault.ErrorCode);

            string tag = TestData.Unique();
            int[] ids = Assignment(tag);
            var assignment = new CandidateAssignedToProjectDTO { Id = ids[2], ProjectId = ids[1], CandidateId = ids[0], Position = "Denied" };
            // The refusal also covers creating, updating and deleting assignments; the admin
            // checks below show that the stored Position and the per-project count are unchanged.
            foreach (Response denied in new[] { user1.Send("POST", "Contract/CandidateAssignedToProject", assignment), user1.Send("PUT", "Contract/CandidateAssignedToProject/" + ids[2], assignment), user1.Send("DELETE", "Contract/CandidateAssignedToProject/" + ids[2], null) })
            {
                Assert.Equal(3003, denied.Fault.ErrorCode);
            }
            Assert.Equal(tag, Admin.Get<CandidateAssignedToProjectDTO>("Contract/CandidateAssignedToProject/" + ids[2]).Position);
            Assert.Equal(1, Admin.Get<int>("Contract/CandidateAssignedToProject/Project/" + ids[1] + "/count"));
        }

        [Fact]
        public void ContractCustomFieldsAreWrittenAndRead()
        {
            string tag = TestData.Unique();
            // Defines a user-defined tab for the PRVT module, named by the tag; the number
            // returned is then used as the tab's ID.
            int tab = TestData.Execute("INSERT INTO SYSUDTABS (MODULE_NAME, TAB_INDEX, TAB_NAME) VALUES ('PRVT', 91, @p0)", tag);
            // A TEXT column called REFNUMBER on that tab, which the contract's custom field below
            // refers to.
            int field = TestData.Execute("INSERT INTO SYSUDFIELDS (TAB_ID, COL_INDEX, COL_NAME, COL_TYPE) VALUES (@p0, 1, 'REFNUMBER', 'TEXT')", tab);
            try
            {
                var contract = new ContractDTO { ContractTitleClient = tag, CommissionUser = "ADMIN" };
                contract.CustomFields.Add(new UserDefinedFieldValueDTO { ColumnName = "REFNUMBER", ColumnType = "TEXT", Value = "R-" + tag });
                int id = Admin.Post<int>("Contract/", contract);

                // Lists carry the custom fields (GetById reads the plain record, as for positions and clients).
                Assert.Equal("R-" + tag, Admin.Get<ContractDTO>("Contract/" + id).RefNumber);
                contract = Admin.Post<List<ContractDTO>>("Contract/where?sortField=Id&pageNumber=1&pageSize=10", "Id = " + id).Single();
                Assert.Equal("R-" + tag, contract.CustomFields.Single(f => f.ColumnName == "REFNUMBER").Value);
                // The field is defined as TEXT, so sending it back with type PICTURE is refused
                // with 400 and fault code 1027.
                contract.CustomFields.Single().ColumnType = "PICTURE";
                Response response = Admin.Send("PUT", "Contract/" + id, contract);
                Assert.Equal(HttpStatusCode.BadRequest, response.Status);
                Assert.Equal(1027, response.Fault.ErrorCode);
            }
            finally
            {
                // The field row is removed before the tab row, because the field's TAB_ID points
                // at the tab.
                TestData.Execute("DELETE FROM SYSUDFIELDS WHERE ID = @p0", field);
                TestData.Execute("DELETE FROM SYSUDTABS WHERE ID = @p0", tab);
            }
        }
    }
}
