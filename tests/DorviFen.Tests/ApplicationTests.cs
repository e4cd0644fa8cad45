/*
 * Runs integration checks of the Application endpoints through the shared site fixture. An
 * administrator creates a candidate and a position, then creates, reads, updates, queries and
 * deletes an application linked to them. A user with limited rights is shown to list and reach
 * only the application stamped with its own name. Each test labels its records with a fresh unique
 * tag, so the where clauses and per-candidate counts meet only records that the test itself made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Position;
using Xunit;

namespace DorviFen.Tests
{
    [Collection("site")]
    public class ApplicationTests
    {
        private readonly TestSite m_site;

        public ApplicationTests(TestSite site)
        {
            m_site = site;
        }

        [Fact]
        public void ApplicationCrudWhereAndByCandidate()
        {
            Api admin = m_site.Admin;
            string tag = TestData.Unique();
            // The unique tag goes into the candidate, the position and the remark, so the LIKE
            // filter further down can match only this run's application.
            int candidate = admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Abe", Lastname = tag });
            int position = admin.Post<int>("Position/", new PositionDTO { JobTitle = tag });
            var application = new ApplicationDTO { CandidateId = candidate, Remarks = tag, User = "ADMIN", Status = 2, EntryDate = new DateTime(2024, 5, 6), PositionIds = new List<int> { position } };
            int id = admin.Post<int>("Application/", application);

            ApplicationDTO read = admin.Get<ApplicationDTO>("Application/" + id);
            Assert.Equal(tag, read.Remarks);
            Assert.Equal((byte)2, read.Status);
            Assert.Equal(new[] { position }, read.PositionIds);

            read.Remarks = tag + " called back";
            // Sending an empty list on update removes the link to the position, as the Empty check
            // after the reload confirms.
            read.PositionIds = new List<int>();
            admin.Put<object>("Application/" + id, read);
            read = admin.Get<ApplicationDTO>("Application/" + id);
            Assert.Equal(tag + " called back", read.Remarks);
            Assert.Empty(read.PositionIds);

            // The '*' is the service's LIKE wildcard, so the tag followed by anything matches the
            // edited remark, tag + " called back".
            string where = "Remarks LIKE '" + tag + "*' AND CandidateId = " + candidate;
            Assert.Equal(id, admin.Post<List<ApplicationDTO>>("Application/where?sortField=EntryDate DESC&pageNumber=1&pageSize=10", where).Single().Id);
            Assert.Equal(1, admin.Post<int>("Application/where/count", where));
            // The candidate was made in this test and has exactly one application, so the
            // by-candidate list holds a single row and its count is 1.
            Assert.Equal(id, admin.Get<List<ApplicationDTO>>("Application/Candidate/" + candidate + "?sortField=Id&pageNumber=1&pageSize=10").Single().Id);
            Assert.Equal(1, admin.Get<int>("Application/Candidate/" + candidate + "/count"));
            // The unfiltered list and count cover every application in the database, so only
            // membership and a lower bound are asserted.
            Assert.True(admin.Get<List<ApplicationDTO>>("Application/?sortField=Id DESC&pageNumber=1&pageSize=50").Any(a => a.Id == id));
            Assert.True(admin.Get<int>("Application/count") >= 1);

            admin.Delete("Application/" + id);
            // Once the application is deleted, the candidate is left with no applications, so the
            // by-candidate count drops to 0.
            Assert.Equal(0, admin.Get<int>("Application/Candidate/" + candidate + "/count"));
        }

        [Fact]
        public void ApplicationOfAnotherOwnerIsClosedToARestrictedUser()
        {
            string tag = TestData.Unique();
            int candidate = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Ida", Lastname = tag });
            // A user holding View, Update and Delete on the BEWERBUNGEN area; the As call on the
            // next line passes the lower-case form of its name as the second argument.
            string user = TestData.RestrictedUser("BEWERBUNGEN", "View,Update,Delete");
            Api restricted = m_site.As(user, user.ToLowerInvariant());
            var others = new ApplicationDTO { CandidateId = candidate, Remarks = tag, User = "ADMIN" };
            others.Id = m_site.Admin.Post<int>("Application/", others);
            // The restricted user's own application, stamped with its own name in User.
            int own = restricted.Post<int>("Application/", new ApplicationDTO { CandidateId = candidate, Remarks = tag, User = user });

            // The admin count on the next line shows that the candidate has two applications, yet
            // the restricted listing returns only the user's own.
            Assert.Equal(new[] { own }, restricted.Get<List<ApplicationDTO>>("Application/Candidate/" + candidate + "?sortField=Id&pageNumber=1&pageSize=10").Select(a => a.Id));
            Assert.Equal(2, m_site.Admin.Get<int>("Application/Candidate/" + candidate + "/count"));
            // Send returns the raw response instead of a typed body, so each refusal can be
            // inspected: reading, updating and deleting the admin's application must each give 401
            // with fault code 3004.
            foreach (Response response in new[] { restricted.Send("GET", "Application/" + others.Id, null), restricted.Send("PUT", "Application/" + others.Id, others), restricted.Send("DELETE", "Application/" + others.Id, null) })
            {
                Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
                Assert.Equal(3004, response.Fault.ErrorCode);
            }
        }
    }
}
