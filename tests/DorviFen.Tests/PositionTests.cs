/*
 * Drives the full position API and its child resources (offers, offer candidates, assigned
 * candidates and partners, views) through the shared site's Admin client. It checks each answer
 * after create, update, list, count and delete. Rows get unique titles, so lists filtered by
 * client, offer or where clause can be compared exactly although the database is shared. The
 * theories pin the meaning of the Type bits and sorting and paging by property names. The last
 * tests cover rights: a user without functional rights, a user restricted by data rights on
 * another owner's position, and what such a user finds in a search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// Positions, offers, offer candidates, assigned candidates and partners, views.
    /// </summary>
    [Collection("site")]
    public class PositionTests
    {
        private readonly TestSite m_site;

        public PositionTests(TestSite site)
        {
            m_site = site;
        }

        private int NewClient(string lastname)
        {
            // Full client DTO through the Client route; answers the new id.
            return m_site.Admin.Post<int>("Client/", new ClientDTO { Lastname = lastname, Company = "Co " + lastname });
        }

        private int NewPosition(string title, int? client = null, Api api = null, string user = "ADMIN")
        {
            // Posts through the given Api, or the site's Admin when none is given. JobLocation is
            // always Berlin, which the wheremini test expects in its output. Passing user null
            // makes a position without owner.
            return (api ?? m_site.Admin).Post<int>("Position/", new PositionDTO { JobTitle = title, MainClientContact = client, User = user, Status = 1, JobLocation = "Berlin" });
        }

        // Create, read, update, page, count, delete.
        [Fact]
        public void PositionCrud()
        {
            string title = TestData.Unique();
            int id = NewPosition(title);
            PositionDTO position = m_site.Admin.Get<PositionDTO>("Position/" + id);
            Assert.Equal(title, position.JobTitle);

            position.JobTitle = title + "-2";
            // The whole DTO is sent back with PUT and only the title differs.
            m_site.Admin.Put<object>("Position/" + id, position);
            Assert.Equal(title + "-2", m_site.Admin.Get<PositionDTO>("Position/" + id).JobTitle);

            List<PositionDTO> page = m_site.Admin.Get<List<PositionDTO>>("Position/?sortField=Id DESC&pageNumber=1&pageSize=500");
            Assert.True(page.Any(p => p.Id == id));
            // At least one, because other tests share the table.
            Assert.True(m_site.Admin.Get<int>("Position/count") >= 1);

            m_site.Admin.Delete("Position/" + id);
            // The deleted id matches no row any more.
            Assert.Equal(0, m_site.Admin.Post<int>("Position/where/count", "Id = " + id));
        }

        // Positions of a client (main contact).
        [Fact]
        public void PositionsByClient()
        {
            int client = NewClient(TestData.Unique());
            int id = NewPosition(TestData.Unique(), client);
            List<PositionDTO> positions = m_site.Admin.Get<List<PositionDTO>>("Position/Client/" + client + "?sortField=Id&pageNumber=1&pageSize=10");
            // The client is new and is main contact only of this position.
            Assert.Equal(new[] { id }, positions.Select(p => p.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Position/Client/" + client + "/count"));
        }

        // Where and where count.
        [Fact]
        public void PositionWhere()
        {
            string title = TestData.Unique();
            int id = NewPosition(title);
            List<PositionDTO> found = m_site.Admin.Post<List<PositionDTO>>("Position/where?sortField=Id&pageNumber=1&pageSize=10", "JobTitle = '" + title + "'");
            Assert.Equal(new[] { id }, found.Select(p => p.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Position/where/count", "JobTitle = '" + title + "'"));
        }

        // Wheremini answers the chosen fields joined by the separator.
        [Fact]
        public void PositionWhereMini()
        {
            string title = TestData.Unique();
            int id = NewPosition(title);
            // For example, a title t with location Berlin gives the Fields string 't|Berlin'.
            List<MiniDTO<int>> found = m_site.Admin.Post<List<MiniDTO<int>>>("Position/wheremini?fields=JobTitle,JobLocation&separator=|&sortField=Id", "JobTitle = '" + title + "'");
            MiniDTO<int> mini = Assert.Single(found);
            Assert.Equal(id, mini.Id);
            Assert.Equal(title + "|Berlin", mini.Fields);
        }

        // Positions with the flag whether the candidate applied for them.
        [Fact]
        public void PositionsWithApplications()
        {
            string title = TestData.Unique();
            // The titles end in 'a' and 'b', so sorting by JobTitle puts the applied position
            // first.
            int applied = NewPosition(title + "a");
            int other = NewPosition(title + "b");
            int candidate = m_site.NewCandidate(title);
            m_site.Admin.Post<int>("Application/", new ApplicationDTO { CandidateId = candidate, PositionIds = new List<int> { applied } });

            // The candidate id is in the route. Each position found carries HasApplications for
            // that candidate, true only for the one applied to. The '*' pattern must match both
            // titles, as the two ids asserted show.
            List<PositionDTO> found = m_site.Admin.Post<List<PositionDTO>>(
                "Position/WithApplications/" + candidate + "/where?Fields=*&sortField=JobTitle&pageNumber=1&pageSize=10", "JobTitle LIKE '" + title + "*'");
            Assert.Equal(new[] { applied, other }, found.Select(p => p.Id));
            Assert.Equal(new bool?[] { true, false }, found.Select(p => p.HasApplications));
        }

        // Other client contacts added and removed (addcc / deletecc).
        [Fact]
        public void PositionClientContacts()
        {
            int client = NewClient(TestData.Unique());
            int id = NewPosition(TestData.Unique());
            // Adding and removing another contact go through GET with both ids in the query.
            // OtherClientContacts lists the client ids.
            m_site.Admin.Get<object>("Position/addcc?positionId=" + id + "&clientId=" + client);
            Assert.Equal(new[] { client }, m_site.Admin.Get<PositionDTO>("Position/" + id).OtherClientContacts);
            m_site.Admin.Get<object>("Position/deletecc?positionId=" + id + "&clientId=" + client);
            Assert.Empty(m_site.Admin.Get<PositionDTO>("Position/" + id).OtherClientContacts);
        }

        // Offers of a position and of a client.
        [Fact]
        public void PositionOffers()
        {
            int client = NewClient(TestData.Unique());
            int position = NewPosition(TestData.Unique(), client);
            // The offer is tied to the position and to its main client, so both lists below hold
            // it.
            int id = m_site.Admin.Post<int>("Position/Offer", new PositionOfferDTO { PositionId = position, ClientId = client, Title = "Offer", Subject = "Hello" });
            PositionOfferDTO offer = m_site.Admin.Get<PositionOfferDTO>("Position/Offer/" + id);
            Assert.Equal("Hello", offer.Subject);

            offer.Subject = "Changed";
            m_site.Admin.Put<object>("Position/Offer/" + id, offer);
            Assert.Equal("Changed", m_site.Admin.Get<PositionOfferDTO>("Position/Offer/" + id).Subject);
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionOfferDTO>>("Position/Offer?positionId=" + position + "&sortField=Id&pageNumber=1&pageSize=10").Select(o => o.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Position/Offer/count?positionId=" + position));
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionOfferDTO>>("Position/Offer/Client/" + client + "?sortField=Id&pageNumber=1&pageSize=10").Select(o => o.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Position/Offer/Client/" + client + "/count"));

            m_site.Admin.Delete("Position/Offer/" + id);
            Assert.Equal(0, m_site.Admin.Get<int>("Position/Offer/count?positionId=" + position));
        }

        // Candidates of an offer.
        [Fact]
        public void PositionOfferCandidates()
        {
            int position = NewPosition(TestData.Unique());
            int offer = m_site.Admin.Post<int>("Position/Offer", new PositionOfferDTO { PositionId = position, Title = "Offer" });
            int candidate = m_site.NewCandidate(TestData.Unique());
            var item = new PositionOfferCandidateDTO { Remarks = "first" };
            // The offer candidate key has two parts, set on Id and repeated in the path as
            // offer/candidate.
            item.Id.PositionOfferId = offer;
            item.Id.CandidateId = candidate;
            m_site.Admin.Post<object>("Position/OfferCandidate", item);
            string path = "Position/OfferCandidate/" + offer + "/" + candidate;
            Assert.Equal("first", m_site.Admin.Get<PositionOfferCandidateDTO>(path).Remarks);

            item.Remarks = "second";
            m_site.Admin.Put<object>(path, item);
            Assert.Equal("second", m_site.Admin.Get<PositionOfferCandidateDTO>(path).Remarks);
            List<PositionOfferCandidateDTO> all = m_site.Admin.Get<List<PositionOfferCandidateDTO>>("Position/OfferCandidate?offerId=" + offer + "&sortField=Remarks&pageNumber=1&pageSize=10");
            Assert.Equal(new[] { candidate }, all.Select(c => c.Id.CandidateId));
            Assert.Equal(1, m_site.Admin.Get<int>("Position/OfferCandidate/count?offerId=" + offer));

            m_site.Admin.Delete(path);
            Assert.Equal(0, m_site.Admin.Get<int>("Position/OfferCandidate/count?offerId=" + offer));
        }

        // Candidates assigned to a position, incl. where.
        [Fact]
        public void PositionAssignedCandidates()
        {
            int position = NewPosition(TestData.Unique());
            int candidate = m_site.NewCandidate(TestData.Unique());
            int id = m_site.Admin.Post<int>("Position/AssignedCandidate", new PositionAssignedCandidateDTO { PositionId = position, CandidateId = candidate, Comments = "first" });
            PositionAssignedCandidateDTO assigned = m_site.Admin.Get<PositionAssignedCandidateDTO>("Position/AssignedCandidate/" + id);
            Assert.Equal(candidate, assigned.CandidateId);

            assigned.Comments = "second";
            // Presented is set so that the where clause 'Presented = 1' below matches.
            assigned.Presented = true;
            m_site.Admin.Put<object>("Position/AssignedCandidate/" + id, assigned);
            Assert.Equal("second", m_site.Admin.Get<PositionAssignedCandidateDTO>("Position/AssignedCandidate/" + id).Comments);
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionAssignedCandidateDTO>>("Position/AssignedCandidate?positionId=" + position + "&sortField=Id&pageNumber=1&pageSize=10").Select(a => a.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Position/AssignedCandidate/count?positionId=" + position));
            string where = "PositionId = " + position + " AND Presented = 1";
            Assert.Equal(new[] { id }, m_site.Admin.Post<List<PositionAssignedCandidateDTO>>("Position/AssignedCandidate/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(a => a.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Position/AssignedCandidate/where/count", where));

            m_site.Admin.Delete("Position/AssignedCandidate/" + id);
            Assert.Equal(0, m_site.Admin.Get<int>("Position/AssignedCandidate/count?positionId=" + position));
        }

        // Partners (clients) assigned to a position.
        [Fact]
        public void PositionAssignedPartners()
        {
            int position = NewPosition(TestData.Unique());
            int client = NewClient(TestData.Unique());
            // A rating is given because the list below sorts by Rating.
            var partner = new PositionAssignedPartnerDTO { Remarks = "first", Rating = 2, User = "ADMIN" };
            partner.Id.PositionId = position;
            partner.Id.ClientId = client;
            m_site.Admin.Post<object>("Position/AssignedPartner", partner);
            string path = "Position/AssignedPartner/" + position + "/" + client;
            PositionAssignedPartnerDTO read = m_site.Admin.Get<PositionAssignedPartnerDTO>(path);
            Assert.Equal("first", read.Remarks);
            // The client part of the key comes back as posted.
            Assert.Equal(client, read.Id.ClientId);

            partner.Remarks = "second";
            m_site.Admin.Put<object>(path, partner);
            Assert.Equal("second", m_site.Admin.Get<PositionAssignedPartnerDTO>(path).Remarks);
            List<PositionAssignedPartnerDTO> all = m_site.Admin.Get<List<PositionAssignedPartnerDTO>>("Position/AssignedPartner?positionId=" + position + "&sortField=Rating&pageNumber=1&pageSize=10");
            Assert.Equal(new[] { client }, all.Select(p => p.Id.ClientId));
            Assert.Equal(1, m_site.Admin.Get<int>("Position/AssignedPartner/count?positionId=" + position));

            m_site.Admin.Delete(path);
            Assert.Equal(0, m_site.Admin.Get<int>("Position/AssignedPartner/count?positionId=" + position));
        }

        // Views of a position (source and count).
        [Fact]
        public void PositionViews()
        {
            int position = NewPosition(TestData.Unique());
            // One views row per source with its count; updated below from 3 to 4.
            int id = m_site.Admin.Post<int>("Position/Views", new PositionViewsDTO { PositionId = position, Source = "web", ViewCount = 3 });
            PositionViewsDTO views = m_site.Admin.Get<PositionViewsDTO>("Position/Views/" + id);
            Assert.Equal(3, views.ViewCount);

            views.ViewCount = 4;
            m_site.Admin.Put<object>("Position/Views/" + id, views);
            Assert.Equal(4, m_site.Admin.Get<PositionViewsDTO>("Position/Views/" + id).ViewCount);
            Assert.Equal(new[] { id }, m_site.Admin.Get<List<PositionViewsDTO>>("Position/Views?positionId=" + position + "&sortField=Source&pageNumber=1&pageSize=10").Select(v => v.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Position/Views/count?positionId=" + position));

            m_site.Admin.Delete("Position/Views/" + id);
            Assert.Equal(0, m_site.Admin.Get<int>("Position/Views/count?positionId=" + position));
        }
        // Rule: the bits of Type name the PositionType status definitions (bit i = i-th status), German and English.
        [Theory]
        [InlineData(0, "", "")]
        [InlineData(1, "Festanstellung", "Permanent")]
        [InlineData(6, "Freiberuflich, Arbeitnehmerüberlassung", "Freelance, Temporary staffing")]
        [InlineData(129, "Festanstellung, Sonstiges", "Permanent, Other")]
        public void PositionTypeBitsNameTheStatusDefinitions(int type, string german, string english)
        {
            // Bit i of Type picks the i-th status definition. TypeStr holds the German and the
            // English names, each joined by ', '. For example, 6 has bits 1 and 2 set, naming the
            // second and third definitions. 129 has bits 0 and 7 set, naming the first and the
            // eighth. 0 gives two empty strings.
            int id = m_site.Admin.Post<int>("Position/", new PositionDTO { JobTitle = TestData.Unique(), User = "ADMIN", Type = type });
            Assert.Equal(new[] { german, english }, m_site.Admin.Get<PositionDTO>("Position/" + id).TypeStr);
        }

        // Rule: sorting and paging by DTO property names (ASC/DESC and their long forms).
        [Theory]
        [InlineData("JobTitle", 1, "a,b")]
        [InlineData("JobTitle DESC", 1, "c,b")]
        [InlineData("JobTitle DESCENDING", 2, "a")]
        [InlineData("AmountNeeded ASC, JobTitle DESC", 1, "b,a")]
        public void PositionsAreSortedAndPagedByPropertyNames(string sortField, int pageNumber, string expected)
        {
            string prefix = TestData.Unique();
            var amounts = new Dictionary<string, int> { { "a", 1 }, { "b", 1 }, { "c", 2 } };
            foreach (var pair in amounts)
            {
                // Three positions under one prefix: a and b with AmountNeeded 1, c with 2.
                m_site.Admin.Post<int>("Position/", new PositionDTO { JobTitle = prefix + pair.Key, User = "ADMIN", AmountNeeded = pair.Value });
            }
            // Pages hold two rows. JobTitle gives a,b on page 1, and JobTitle DESC gives c,b.
            // JobTitle DESCENDING puts c,b on page 1, so page 2 holds only a. AmountNeeded ASC,
            // JobTitle DESC puts a and b (amount 1) before c, with b first, so page 1 is b,a.
            List<PositionDTO> page = m_site.Admin.Post<List<PositionDTO>>("Position/where?sortField=" + sortField + "&pageNumber=" + pageNumber + "&pageSize=2", "JobTitle LIKE '" + prefix + "*'");
            Assert.Equal(expected, string.Join(",", page.Select(p => p.JobTitle.Substring(prefix.Length))));
        }

        // Rule: functional rights; the seeded USER1 has none on positions.
        [Fact]
        public void UserWithoutPositionRightsCannotCreate()
        {
            // USER1 has no functional rights on positions, so creating is refused with 401 and
            // fault code 3003.
            Response response = m_site.As("USER1", "user1").Send("POST", "Position/", new PositionDTO { JobTitle = TestData.Unique(), User = "USER1" });
            Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
            Assert.Equal(3003, response.Fault.ErrorCode);
        }

        // Rule: data rights on a position owned by another user (restricted View, Edit, Delete).
        [Theory]
        [InlineData("GET", "Position/")]
        [InlineData("PUT", "Position/")]
        [InlineData("DELETE", "Position/")]
        [InlineData("GET", "Lightweight/Position/")]
        public void DataRightsGuardAPositionOfAnotherOwner(string method, string route)
        {
            // The user is restricted on ANFRAGEN for View, Edit and Delete, and the position below
            // is owned by ADMIN.
            string name = TestData.RestrictedUser("ANFRAGEN", "View,Edit,Delete");
            Api user = m_site.As(name, name.ToLowerInvariant());
            int id = NewPosition(TestData.Unique());
            // Only PUT sends a body; it would rename the position to 'taken'.
            object body = method == "PUT" ? new PositionDTO { Id = id, JobTitle = "taken", User = "ADMIN" } : null;
            Response response = user.Send(method, route + id, body);
            Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
            Assert.Equal(3004, response.Fault.ErrorCode);
            // The title is read back as admin to show the refused PUT changed nothing.
            Assert.NotEqual("taken", m_site.Admin.Get<PositionDTO>("Position/" + id).JobTitle);
        }

        // Rule: a user restricted on View finds only his own positions (and those without owner).
        [Fact]
        public void SearchShowsARestrictedUserOnlyHisOwnPositions()
        {
            string name = TestData.RestrictedUser("ANFRAGEN", "View");
            Api user = m_site.As(name, name.ToLowerInvariant());
            string prefix = TestData.Unique();
            // Three positions under one prefix: ADMIN's, the restricted user's own (posted through
            // his own Api), and one without owner.
            NewPosition(prefix + "admin");
            int own = NewPosition(prefix + "own", api: user, user: name);
            int unowned = NewPosition(prefix + "none", user: null);
            List<PositionDTO> found = user.Post<List<PositionDTO>>("Position/where?sortField=Id&pageNumber=1&pageSize=10", "JobTitle LIKE '" + prefix + "*'");
            // Sorted by Id, the restricted user sees his own position and the unowned one but not
            // ADMIN's. The admin count of 3 shows all three exist.
            Assert.Equal(new[] { own, unowned }, found.Select(p => p.Id));
            Assert.Equal(3, m_site.Admin.Post<int>("Position/where/count", "JobTitle LIKE '" + prefix + "*'"));
        }
    }
}
