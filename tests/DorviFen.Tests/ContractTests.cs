using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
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
            return new[] { candidate, project, assignment };
        }

        [Fact]
        public void ContractCrudWhereMiniAndByAssignment()
        {
            string tag = Guid.NewGuid().ToString("N");
            int assignment = Assignment(tag)[2];
            int id = Admin.Post<int>("Contract/", new ContractDTO { CandidateAssignedToProjectId = assignment, ContractTitleClient = tag, CommissionUser = "ADMIN", SalesPriceNet = 95.5m, Complete = true });

            ContractDTO contract = Admin.Get<ContractDTO>("Contract/" + id);
            Assert.Equal(tag, contract.ContractTitleClient);
            Assert.Equal(95.5m, contract.SalesPriceNet);
            Assert.True(contract.Complete);

            contract.Location = "Bern";
            Admin.Put<object>("Contract/" + id, contract);
            Assert.Equal("Bern", Admin.Get<ContractDTO>("Contract/" + id).Location);

            string where = "ContractTitleClient = '" + tag + "'";
            Assert.Equal(id, Admin.Post<List<ContractDTO>>("Contract/where?sortField=Id&pageNumber=1&pageSize=10", where).Single().Id);
            Assert.Equal(1, Admin.Post<int>("Contract/where/count", where));
            MiniDTO<int> mini = Admin.Post<List<MiniDTO<int>>>("Contract/wheremini?fields=ContractTitleClient,Location&separator=|&sortField=Id", where).Single();
            Assert.Equal(tag + "|Bern", mini.Fields);

            Assert.Equal(id, Admin.Get<List<ContractDTO>>("Contract/CandidateAssignedToProject/" + assignment + "?sortField=Id&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, Admin.Get<int>("Contract/CandidateAssignedToProject/" + assignment + "/count"));
            Assert.True(Admin.Get<List<ContractDTO>>("Contract/?sortField=Id DESC&pageNumber=1&pageSize=50").Any(c => c.Id == id));
            Assert.True(Admin.Get<int>("Contract/count") >= 1);

            Admin.Delete("Contract/" + id);
            Assert.Equal(0, Admin.Post<int>("Contract/where/count", where));
        }

        [Fact]
        public void ProjectCrudAndByCandidate()
        {
            string tag = Guid.NewGuid().ToString("N");
            int[] ids = Assignment(tag);

            ProjectDTO project = Admin.Get<ProjectDTO>("Contract/Project/" + ids[1]);
            Assert.Equal(tag, project.Title);
            project.Description = "Migration";
            Admin.Put<object>("Contract/Project/" + ids[1], project);
            Assert.Equal("Migration", Admin.Get<ProjectDTO>("Contract/Project/" + ids[1]).Description);

            Assert.Equal(ids[1], Admin.Get<List<ProjectDTO>>("Contract/Project/Candidate/" + ids[0] + "?sortField=Title&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, Admin.Get<int>("Contract/Project/Candidate/" + ids[0] + "/count"));
            Assert.True(Admin.Get<List<ProjectDTO>>("Contract/Project?sortField=Id DESC&pageNumber=1&pageSize=50").Any(p => p.Id == ids[1]));
            Assert.True(Admin.Get<int>("Contract/Project/count") >= 1);

            int other = Admin.Post<int>("Contract/Project", new ProjectDTO { Title = tag + "-2" });
            Admin.Delete("Contract/Project/" + other);
            Assert.False(Admin.Get<ProjectDTO>("Contract/Project/" + other).IsValidId);
        }

        [Fact]
        public void CandidatesAssignedToProjects()
        {
            string tag = Guid.NewGuid().ToString("N");
            int[] ids = Assignment(tag);

            CandidateAssignedToProjectDTO assignment = Admin.Get<CandidateAssignedToProjectDTO>("Contract/CandidateAssignedToProject/" + ids[2]);
            Assert.Equal(ids[0], assignment.CandidateId);
            Assert.Equal(ids[1], assignment.ProjectId);
            assignment.ProjectEmail = "team@example.org";
            Admin.Put<object>("Contract/CandidateAssignedToProject/" + ids[2], assignment);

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
            Assert.Equal(0, Admin.Post<int>("Contract/CandidateAssignedToProject/where/count", where));
        }

        [Fact]
        public void TablesOfHoursByContract()
        {
            string tag = Guid.NewGuid().ToString("N");
            int contract = Admin.Post<int>("Contract/", new ContractDTO { CandidateAssignedToProjectId = Assignment(tag)[2], ContractTitleClient = tag, CommissionUser = "ADMIN" });
            int id = Admin.Post<int>("Contract/TableOfHours", new TableOfHoursDTO { ContractId = contract, Year = 2024, Month = 3, Hours = 160.5m });

            TableOfHoursDTO hours = Admin.Get<TableOfHoursDTO>("Contract/TableOfHours/" + id);
            Assert.Equal(160.5m, hours.Hours);
            hours.Hours = 150m;
            Admin.Put<object>("Contract/TableOfHours/" + id, hours);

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
            int[] ids = Assignment(Guid.NewGuid().ToString("N"));
            int document = Admin.Post<int>("Contract/TimesheetDocumentOnly", new TimesheetDocumentOnlyDTO { CandidateAssignedToProjectId = ids[2], Year = 2024, Month = 2 });

            Admin.Post<object>("Contract/Timesheet", Day(document, 5, 8));
            Admin.Post<object>("Contract/Timesheet", Day(document, 6, 4));
            TimesheetDTO day = Admin.Get<TimesheetDTO>("Contract/Timesheet/" + document + "/2024/5/2");
            Assert.Equal(8, day.Total);
            Assert.Equal(5, day.Id.Day);
            Assert.Equal(12, Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + document).TotalHours);

            day.Total = 6;
            Admin.Put<object>("Contract/Timesheet/" + document + "/2024/5/2", day);
            Assert.Equal(10, Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + document).TotalHours);

            List<TimesheetDTO> days = Admin.Get<List<TimesheetDTO>>("Contract/Timesheet/TimesheetDocumentOnly/" + document + "?sortField=Id.Day DESC&pageNumber=1&pageSize=10");
            Assert.Equal(new[] { 6, 5 }, days.Select(d => d.Id.Day));
            Assert.Equal(2, Admin.Get<int>("Contract/Timesheet/TimesheetDocumentOnly/" + document + "/count"));
            Assert.NotEmpty(Admin.Get<List<TimesheetDTO>>("Contract/Timesheet?sortField=Id.TimesheetDocumentOnlyId DESC&pageNumber=1&pageSize=5"));
            Assert.True(Admin.Get<int>("Contract/Timesheet/count") >= 2);

            Admin.Delete("Contract/Timesheet/" + document + "/2024/6/2");
            Assert.Equal(1, Admin.Get<int>("Contract/Timesheet/TimesheetDocumentOnly/" + document + "/count"));
        }

        private static TimesheetDTO Day(int document, int day, int total)
        {
            var timesheet = new TimesheetDTO { Action = "Coding", Total = total };
            timesheet.Id = new TimesheetDTO.Identificator { TimesheetDocumentOnlyId = document, Year = 2024, Month = 2, Day = day };
            return timesheet;
        }

        [Fact]
        public void TimesheetDocumentsOnly()
        {
            int[] ids = Assignment(Guid.NewGuid().ToString("N"));
            int month = Admin.Post<int>("Contract/TimesheetDocumentOnly/Month", new TimesheetDocumentOnlyDTO { CandidateAssignedToProjectId = ids[2], Year = 2024, Month = 2, Status = 1 });
            Assert.Equal(29, Admin.Get<int>("Contract/Timesheet/TimesheetDocumentOnly/" + month + "/count"));

            int single = Admin.Post<int>("Contract/TimesheetDocumentOnly", new TimesheetDocumentOnlyDTO { CandidateAssignedToProjectId = ids[2], Year = 2024, Month = 3 });
            TimesheetDocumentOnlyDTO document = Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + single);
            document.Status = 2;
            Admin.Put<object>("Contract/TimesheetDocumentOnly/" + single, document);
            Assert.Equal(2, Admin.Get<TimesheetDocumentOnlyDTO>("Contract/TimesheetDocumentOnly/" + single).Status);

            string byMonth = "Contract/TimesheetDocumentOnly/ProjectAndCandidateAndMonthDate/" + ids[1] + "/" + ids[0] + "/2024/2";
            Assert.Equal(month, Admin.Get<List<TimesheetDocumentOnlyDTO>>(byMonth + "?sortField=Id&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, Admin.Get<int>(byMonth + "/count"));
            string byAssignment = "Contract/TimesheetDocumentOnly/CandidateAssignedToProject/" + ids[2];
            Assert.Equal(new[] { month, single }, Admin.Get<List<TimesheetDocumentOnlyDTO>>(byAssignment + "?sortField=Month&pageNumber=1&pageSize=10").Select(d => d.Id));
            Assert.Equal(2, Admin.Get<int>(byAssignment + "/count"));
            Assert.True(Admin.Get<List<TimesheetDocumentOnlyDTO>>("Contract/TimesheetDocumentOnly?sortField=Id DESC&pageNumber=1&pageSize=50").Any(d => d.Id == single));
            Assert.True(Admin.Get<int>("Contract/TimesheetDocumentOnly/count") >= 2);

            Admin.Delete("Contract/TimesheetDocumentOnly/" + single);
            Assert.Equal(1, Admin.Get<int>(byAssignment + "/count"));
        }
    }
}
