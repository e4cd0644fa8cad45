/*
 * Exercises the service's light read models through the shared test site's Admin client. Each test
 * makes its own rows with names from TestData.Unique, then reads them back through the Lightweight
 * routes by id, by parent, by page, by count, and by a where clause posted as the request body.
 * Light DTOs carry names from joined tables, such as the client's or the candidate's last name, so
 * most tests assert one of those. The theories check that where clauses may name columns of the
 * joined tables. The last fact checks that a column belonging to another light DTO is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// The light views of positions (with offers, offer candidates, assigned candidates and
    /// partners), clients, candidate resumes and applications.
    /// </summary>
    [Collection("site")]
    public class LightweightTests
    {
        /// <summary>
        /// Fixture shared by the 'site' collection; every test here goes through its Admin client
        /// or its NewCandidate.
        /// </summary>
        private readonly TestSite m_site;

        public LightweightTests(TestSite site)
        {
            m_site = site;
        }

        private int NewClient(string lastname)
        {
            // Posts a light client and answers the new id. A company is always given, and the
            // joined-table theory relies on that for ClientCompanyId > 0.
            return m_site.Admin.Post<int>("Lightweight/Client", new ClientLDTO { LastName = lastname, Company = "Co " + lastname });
        }

        private int NewPosition(string title, int? client = null)
        {
            // Status 1 and CreatedBy ADMIN are what the critical, newly-assigned and joined-table
            // tests filter on. The client is optional and stays null when not given.
            return m_site.Admin.Post<int>("Lightweight/Position", new PositionLDTO { JobTitle = title, ClientId = client, CreatedBy = "ADMIN", Status = 1 });
        }

        private int Assign(int position, int candidate, bool rejected = false)
        {
            // One flag sets both Presented and Rejected, so a rejected assignment is also a
            // presented one. Answers the id of the assignment row.
            return m_site.Admin.Post<int>("Lightweight/Position/AssignedCandidate", new PositionAssignedCandidateLDTO { PositionId = position, CandidateId = candidate, Presented = rejected, Rejected = rejected });
        }

        // Light position create, read, update, page, count, by client, where, delete.
        [Fact]
        public void LightPositionCrud()
        {
            // The unique name keeps counts by client and by where exact, although other tests
            // write to the same database.
            string lastname = TestData.Unique();
            int client = NewClient(lastname);
            int id = NewPosition(lastname, client);
            // ClientLastName is never posted; it comes from the joined client row, so it equals
            // the name given to NewClient.
            PositionLDTO position = m_site.Admin.Get<PositionLDTO>("Lightweight/Position/" + id);
            Assert.Equal(lastname, position.JobTitle);
            Assert.Equal(lastname, position.ClientLastName);

            // The read DTO is changed and sent back whole with PUT.
            position.JobTitle = lastname + "-2";
            m_site.Admin.Put<object>("Lightweight/Position/" + id, position);
            Assert.Equal(lastname + "-2", m_site.Admin.Get<PositionLDTO>("Lightweight/Position/" + id).JobTitle);
            // Sorted by Id descending so the row just made is on the first page of 500. Other
            // tests share the tables, hence Any here and a count of at least one below.
            Assert.True(m_site.Admin.Get<List<PositionLDTO>>("Lightweight/Position?sortField=Id DESC&pageNumber=1&pageSize=500").Any(p => p.Id == id));
            Assert.True(m_site.Admin.Get<int>("Lightweight/Position/count") >= 1);
            // The client is new, so its positions are exactly the one just made.
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionLDTO>>("Lightweight/Position/Client/" + client + "?sortField=JobTitle&pageNumber=1&pageSize=10").Select(p => p.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Position/Client/" + client + "/count"));
            // A clause on a column of the joined client table, posted as the request body.
            string where = "ClientLastName = '" + lastname + "'";
            Assert.Equal(new[] { id }, m_site.Admin.Post<List<PositionLDTO>>("Lightweight/Position/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(p => p.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Lightweight/Position/where/count", where));

            m_site.Admin.Delete("Lightweight/Position/" + id);
            // Deleting the position removes it from the client's count.
            Assert.Equal(0, m_site.Admin.Get<int>("Lightweight/Position/Client/" + client + "/count"));
        }

        // Positions a candidate was newly assigned to.
        [Fact]
        public void LightPositionsNewlyAssigned()
        {
            int assigned = NewPosition(TestData.Unique());
            int other = NewPosition(TestData.Unique());
            // Only the first of the two new positions gets a candidate.
            Assign(assigned, m_site.NewCandidate(TestData.Unique()));
            // Positions assigned within the last hour for ADMIN. The position with no assignment
            // must not be listed.
            List<int> ids = m_site.Admin.Get<List<PositionLDTO>>("Lightweight/Position/NewlyAssigned?hours=1&user=ADMIN&sortField=Id DESC&pageNumber=1&pageSize=1000").Select(p => p.Id).ToList();
            Assert.True(ids.Contains(assigned));
            Assert.False(ids.Contains(other));
            Assert.True(m_site.Admin.Get<int>("Lightweight/Position/NewlyAssigned/count?hours=1&user=ADMIN") >= 1);
        }

        // Critical positions (open, of the user, without an outcome for any candidate).
        [Fact]
        public void LightPositionsCritical()
        {
            int critical = NewPosition(TestData.Unique());
            int settled = NewPosition(TestData.Unique());
            // The rejected assignment gives the settled position an outcome, so only the position
            // with no candidates counts as critical. hours is sent empty.
            Assign(settled, m_site.NewCandidate(TestData.Unique()), rejected: true);
            List<int> ids = m_site.Admin.Get<List<PositionLDTO>>("Lightweight/Position/Critical?hours=&user=ADMIN&sortField=Id DESC&pageNumber=1&pageSize=1000").Select(p => p.Id).ToList();
            Assert.True(ids.Contains(critical));
            Assert.False(ids.Contains(settled));
            Assert.True(m_site.Admin.Get<int>("Lightweight/Position/Critical/count?hours=&user=ADMIN") >= 1);
        }

        // Light offers of a position and of a client.
        [Fact]
        public void LightPositionOffers()
        {
            string lastname = TestData.Unique();
            int client = NewClient(lastname);
            int position = NewPosition(TestData.Unique(), client);
            // The offer is tied to both the position and its client, so it appears in the
            // by-position and the by-client lists below.
            int id = m_site.Admin.Post<int>("Lightweight/Position/Offer", new PositionOfferLDTO { PositionId = position, ClientId = client, Title = "Offer", Subject = "Hello" });
            PositionOfferLDTO offer = m_site.Admin.Get<PositionOfferLDTO>("Lightweight/Position/Offer/" + id);
            // The offer's client name is joined from the client row.
            Assert.Equal(lastname, offer.ClientLastName);

            offer.Subject = "Changed";
            m_site.Admin.Put<object>("Lightweight/Position/Offer/" + id, offer);
            Assert.Equal("Changed", m_site.Admin.Get<PositionOfferLDTO>("Lightweight/Position/Offer/" + id).Subject);
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionOfferLDTO>>("Lightweight/Position/Offer?positionId=" + position + "&sortField=Id&pageNumber=1&pageSize=10").Select(o => o.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Position/Offer/count?positionId=" + position));
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionOfferLDTO>>("Lightweight/Position/Offer/Client/" + client + "?sortField=Id&pageNumber=1&pageSize=10").Select(o => o.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Position/Offer/Client/" + client + "/count"));

            m_site.Admin.Delete("Lightweight/Position/Offer/" + id);
            Assert.Equal(0, m_site.Admin.Get<int>("Lightweight/Position/Offer/count?positionId=" + position));
        }

        // Light candidates of an offer, with the candidate's name.
        [Fact]
        public void LightPositionOfferCandidates()
        {
            // The position is made inline and the offer has no client.
            int offer = m_site.Admin.Post<int>("Lightweight/Position/Offer", new PositionOfferLDTO { PositionId = NewPosition(TestData.Unique()), Title = "Offer" });
            string lastname = TestData.Unique();
            int candidate = m_site.NewCandidate(lastname);
            var item = new PositionOfferCandidateLDTO { Remarks = "first" };
            // An offer candidate has a two-part key, set part by part on Id and repeated in the
            // path as offer/candidate.
            item.Id.PositionOfferId = offer;
            item.Id.CandidateId = candidate;
            m_site.Admin.Post<object>("Lightweight/Position/OfferCandidate", item);
            string path = "Lightweight/Position/OfferCandidate/" + offer + "/" + candidate;
            // The candidate's last name is joined from the candidate row.
            Assert.Equal(lastname, m_site.Admin.Get<PositionOfferCandidateLDTO>(path).CandidateLastName);

            item.Remarks = "second";
            m_site.Admin.Put<object>(path, item);
            Assert.Equal("second", m_site.Admin.Get<PositionOfferCandidateLDTO>(path).Remarks);
            // The new offer has only one candidate, so the list holds exactly it, whatever the
            // sort on Remarks does.
            List<PositionOfferCandidateLDTO> all = m_site.Admin.Get<List<PositionOfferCandidateLDTO>>("Lightweight/Position/OfferCandidate?offerId=" + offer + "&sortField=Remarks&pageNumber=1&pageSize=10");
            Assert.Equal(new[] { candidate }, all.Select(c => c.Id.CandidateId));
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Position/OfferCandidate/count?offerId=" + offer));

            m_site.Admin.Delete(path);
            Assert.Equal(0, m_site.Admin.Get<int>("Lightweight/Position/OfferCandidate/count?offerId=" + offer));
        }

        // Light candidates assigned to a position, incl. where and wheremini.
        [Fact]
        public void LightPositionAssignedCandidates()
        {
            int position = NewPosition(TestData.Unique());
            string lastname = TestData.Unique();
            int candidate = m_site.NewCandidate(lastname);
            // Assign answers the assignment id that the routes below address.
            int id = Assign(position, candidate);
            PositionAssignedCandidateLDTO assigned = m_site.Admin.Get<PositionAssignedCandidateLDTO>("Lightweight/Position/AssignedCandidate/" + id);
            Assert.Equal(lastname, assigned.CandidateLastName);

            assigned.Comments = "second";
            m_site.Admin.Put<object>("Lightweight/Position/AssignedCandidate/" + id, assigned);
            Assert.Equal("second", m_site.Admin.Get<PositionAssignedCandidateLDTO>("Lightweight/Position/AssignedCandidate/" + id).Comments);
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionAssignedCandidateLDTO>>("Lightweight/Position/AssignedCandidate?positionId=" + position + "&sortField=Id&pageNumber=1&pageSize=10").Select(a => a.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Position/AssignedCandidate/count?positionId=" + position));
            // Where on the joined candidate's last name, which is unique to this test.
            string where = "CandidateLastName = '" + lastname + "'";
            Assert.Equal(new[] { id }, m_site.Admin.Post<List<PositionAssignedCandidateLDTO>>("Lightweight/Position/AssignedCandidate/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(a => a.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Lightweight/Position/AssignedCandidate/where/count", where));
            // wheremini answers the id plus the named fields joined by the separator, in the order
            // given. 'Sam' is the first name the assertion expects NewCandidate to have given.
            MiniDTO<int> mini = Assert.Single(m_site.Admin.Post<List<MiniDTO<int>>>("Lightweight/Position/AssignedCandidate/wheremini?fields=CandidateFirstName,CandidateLastName&separator=;&sortField=Id", where));
            Assert.Equal("Sam;" + lastname, mini.Fields);

            m_site.Admin.Delete("Lightweight/Position/AssignedCandidate/" + id);
            Assert.Equal(0, m_site.Admin.Get<int>("Lightweight/Position/AssignedCandidate/count?positionId=" + position));
        }

        // Light partners (clients) assigned to a position, with the client's name.
        [Fact]
        public void LightPositionAssignedPartners()
        {
            int position = NewPosition(TestData.Unique());
            string lastname = TestData.Unique();
            int client = NewClient(lastname);
            var partner = new PositionAssignedPartnerLDTO { Remarks = "first", User = "ADMIN" };
            // Key parts are position and client; the path below repeats them in that order.
            partner.Id.PositionId = position;
            partner.Id.ClientId = client;
            m_site.Admin.Post<object>("Lightweight/Position/AssignedPartner", partner);
            string path = "Lightweight/Position/AssignedPartner/" + position + "/" + client;
            // The client name is filled from the joined client row.
            Assert.Equal(lastname, m_site.Admin.Get<PositionAssignedPartnerLDTO>(path).ClientLastName);

            partner.Remarks = "second";
            m_site.Admin.Put<object>(path, partner);
            Assert.Equal("second", m_site.Admin.Get<PositionAssignedPartnerLDTO>(path).Remarks);
            List<PositionAssignedPartnerLDTO> all = m_site.Admin.Get<List<PositionAssignedPartnerLDTO>>("Lightweight/Position/AssignedPartner?positionId=" + position + "&sortField=Remarks&pageNumber=1&pageSize=10");
            Assert.Equal(new[] { client }, all.Select(p => p.Id.ClientId));
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Position/AssignedPartner/count?positionId=" + position));

            m_site.Admin.Delete(path);
            Assert.Equal(0, m_site.Admin.Get<int>("Lightweight/Position/AssignedPartner/count?positionId=" + position));
        }

        // Light clients.
        [Fact]
        public void LightClientCrud()
        {
            string lastname = TestData.Unique();
            int id = m_site.Admin.Post<int>("Lightweight/Client", new ClientLDTO { LastName = lastname, FirstName = "Kim", Company = "Acme", LocationCity = "Hamburg" });
            ClientLDTO client = m_site.Admin.Get<ClientLDTO>("Lightweight/Client/" + id);
            Assert.Equal("Kim", client.FirstName);

            client.FirstName = "Kai";
            m_site.Admin.Put<object>("Lightweight/Client/" + id, client);
            Assert.Equal("Kai", m_site.Admin.Get<ClientLDTO>("Lightweight/Client/" + id).FirstName);
            // Sorted newest first so the new client sits in the first page of 500.
            Assert.True(m_site.Admin.Get<List<ClientLDTO>>("Lightweight/Client?sortField=Id DESC&pageNumber=1&pageSize=500").Any(c => c.Id == id));
            Assert.True(m_site.Admin.Get<int>("Lightweight/Client/count") >= 1);
            string where = "LastName = '" + lastname + "'";
            Assert.Equal(new[] { id }, m_site.Admin.Post<List<ClientLDTO>>("Lightweight/Client/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(c => c.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Lightweight/Client/where/count", where));

            m_site.Admin.Delete("Lightweight/Client/" + id);
            // The deleted client no longer matches the where clause on its unique last name.
            Assert.Equal(0, m_site.Admin.Post<int>("Lightweight/Client/where/count", where));

            // A location without a company and a department without a location are made anew.
            foreach (ClientLDTO alone in new[] { new ClientLDTO { LastName = lastname, LocationName = "Head office" }, new ClientLDTO { LastName = lastname, Department = "Sales" } })
            {
                // Each sample sets only one of LocationName and Department, so the ?? pair
                // compares that one value: 'Head office' for the first sample, 'Sales' for the
                // second.
                ClientLDTO read = m_site.Admin.Get<ClientLDTO>("Lightweight/Client/" + m_site.Admin.Post<int>("Lightweight/Client", alone));
                Assert.Equal(alone.LocationName ?? alone.Department, read.LocationName ?? read.Department);
            }
        }

        // A candidate's resume by id and by where, with education and experience.
        [Fact]
        public void LightCandidateResumes()
        {
            string lastname = TestData.Unique();
            int candidate = m_site.NewCandidate(lastname);
            // The education is added through the full candidate route; the light resume then lists
            // it under Education.
            m_site.Admin.Post<int>("Candidate/Education", new CandidateEducationDTO { CandidateId = candidate, Title = "MSc", FromYear = 2001, ToYear = 2003 });
            CandidateResumeLDTO resume = m_site.Admin.Get<CandidateResumeLDTO>("Lightweight/Candidate/Resume/" + candidate);
            Assert.Equal(lastname, resume.LastName);
            Assert.Equal(new[] { "MSc" }, resume.Education.Select(e => e.Title));

            string where = "LastName = '" + lastname + "'";
            // A resume is found by the candidate's unique last name and carries the candidate's
            // id.
            Assert.Equal(new[] { candidate }, m_site.Admin.Post<List<CandidateResumeLDTO>>("Lightweight/Candidate/Resume/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(r => r.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Lightweight/Candidate/Resume/where/count", where));
        }

        // Light applications of a candidate and of a position.
        [Fact]
        public void LightApplicationsByCandidateAndPosition()
        {
            string lastname = TestData.Unique();
            int candidate = m_site.NewCandidate(lastname);
            int position = NewPosition(TestData.Unique());
            // One application links the new candidate to the new position, so the by-candidate and
            // by-position lists below each hold just it.
            int id = m_site.Admin.Post<int>("Application/", new ApplicationDTO { CandidateId = candidate, Remarks = "via web", PositionIds = new List<int> { position } });

            List<ApplicationLDTO> byCandidate = m_site.Admin.Get<List<ApplicationLDTO>>("Lightweight/Application/Candidate/" + candidate + "?sortField=Id&pageNumber=1&pageSize=10");
            Assert.Equal(new[] { id }, byCandidate.Select(a => a.Id));
            // The candidate's last name is joined into the light application.
            Assert.Equal(lastname, byCandidate[0].CandidateLastName);
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Application/Candidate/" + candidate + "/count"));
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<ApplicationLDTO>>("Lightweight/Application/Position/" + position + "?sortField=Id&pageNumber=1&pageSize=10").Select(a => a.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Lightweight/Application/Position/" + position + "/count"));
        }
        // Rule: where clauses on the joined tables of light positions (AF, KD, companies, location,
        // department): names that more than one table holds are qualified.
        [Theory]
        [InlineData("Id = {id}")]
        [InlineData("CreatedBy = 'ADMIN' AND JobTitle = '{t}'")]
        [InlineData("JobLocation = '{t}'")]
        [InlineData("ClientId = {client} AND Status = 1")]
        [InlineData("ClientCompanyId > 0 AND ClientLocationId IS NULL AND JobTitle = '{t}'")]
        [InlineData("(ClientLastName = '{t}' OR ClientFirstName = '{t}') AND LocationCity IS NULL")]
        public void LightPositionWhereOnJoinedTables(string where)
        {
            string title = TestData.Unique();
            int client = NewClient(title);
            // JobLocation is set to the unique title too, so the JobLocation clause can match. The
            // new client has a company and no location, which the ClientCompanyId and
            // ClientLocationId clauses rely on.
            int id = m_site.Admin.Post<int>("Lightweight/Position", new PositionLDTO { JobTitle = title, JobLocation = title, ClientId = client, CreatedBy = "ADMIN", Status = 1 });
            where = where.Replace("{id}", id.ToString()).Replace("{t}", title).Replace("{client}", client.ToString());
            // Placeholders are filled before posting. For example, 'ClientId = {client} AND Status
            // = 1' gets the new client's id, and Status 1 holds because the position was posted
            // with it. Every clause must find only the new position.
            Assert.Equal(new[] { id }, m_site.Admin.Post<List<PositionLDTO>>("Lightweight/Position/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(p => p.Id));
        }

        // Rule: where clauses on the joined tables of light assigned candidates (AFMA, MA, AF).
        [Theory]
        [InlineData("Id = {id}")]
        [InlineData("PositionId = {position}")]
        [InlineData("CandidateId = {candidate} AND PositionStatus = 1 AND PositionUser = 'ADMIN'")]
        [InlineData("Comments = '{t}'")]
        public void LightAssignedCandidateWhereOnJoinedTables(string where)
        {
            string title = TestData.Unique();
            int position = NewPosition(title);
            int candidate = m_site.NewCandidate(title);
            // Comments is the unique title, so 'Comments = {t}' matches only this row. The
            // position was posted with Status 1 and CreatedBy ADMIN, which the PositionStatus and
            // PositionUser clause expects.
            int id = m_site.Admin.Post<int>("Lightweight/Position/AssignedCandidate", new PositionAssignedCandidateLDTO { PositionId = position, CandidateId = candidate, Comments = title });
            where = where.Replace("{id}", id.ToString()).Replace("{t}", title).Replace("{position}", position.ToString()).Replace("{candidate}", candidate.ToString());
            Assert.Equal(new[] { id }, m_site.Admin.Post<List<PositionAssignedCandidateLDTO>>("Lightweight/Position/AssignedCandidate/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(a => a.Id));
        }

        // Rule: where clauses on the joined tables of light resumes (MA, MACV).
        [Theory]
        [InlineData("Id = {candidate}")]
        [InlineData("CreatedBy = 'ADMIN' AND LastName = '{t}'")]
        public void LightResumeWhereOnJoinedTables(string where)
        {
            string title = TestData.Unique();
            // The candidate's last name is the unique title. The Admin client created the
            // candidate, which the CreatedBy clause expects.
            int candidate = m_site.NewCandidate(title);
            where = where.Replace("{t}", title).Replace("{candidate}", candidate.ToString());
            Assert.Equal(new[] { candidate }, m_site.Admin.Post<List<CandidateResumeLDTO>>("Lightweight/Candidate/Resume/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(r => r.Id));
        }

        // Rule: a property of another light DTO is no column of the light position.
        [Fact]
        public void LightPositionWhereOnAnUnmappedPropertyIsRefused()
        {
            // CandidateLastName belongs to the assigned-candidate light DTO. Posted against light
            // positions, it must answer 400 with fault code 4001.
            Response response = m_site.Admin.Send("POST", "Lightweight/Position/where?sortField=Id&pageNumber=1&pageSize=10", "CandidateLastName = 'x'");
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(4001, response.Fault.ErrorCode);
        }
    }
}
