/*
 * Integration tests that drive the client module's REST routes through the shared TestSite's admin
 * Api. Each test creates its own corporate groups, companies, locations, departments and clients,
 * then reads, updates, lists, counts and deletes them. The private helpers post one record each
 * and return the new id, appending m_tag to names so that where clauses pick out this test's rows.
 * Later calls use ids from earlier ones, so records are created parent first: group, company,
 * location, then the client or department. Rule tests send raw requests with Send and check the
 * HTTP status and the fault's error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DorviFen.Common.DTO.BusinessIntelligence;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// xUnit injects the TestSite fixture of the "site" collection into the constructor, and tests
    /// in the same collection do not run in parallel with each other.
    /// </summary>
    [Collection("site")]
    public class ClientTests
    {
        /// <summary>
        /// Every request in this class goes through this site, mostly through its Admin Api.
        /// </summary>
        private readonly TestSite m_site;
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own tag,
        /// and every helper appends it to the names it posts.
        /// </summary>
        private readonly string m_tag = TestData.Unique();

        public ClientTests(TestSite site)
        {
            m_site = site;
        }

        /// <summary>
        /// Percent-encodes a query or path value so that spaces, commas and hyphens, as in "Id
        /// DESC" or a system group name, survive in the URL.
        /// </summary>
        private static string Q(string value)
        {
            return Uri.EscapeDataString(value);
        }

        /// <summary>
        /// Posts a corporate group, optionally under a parent group, and returns the id that the
        /// service answers with.
        /// </summary>
        private int Group(string name, int? parent = null)
        {
            return m_site.Admin.Post<int>("Client/CorporateGroup", new CorporateGroupDTO { Name = name + m_tag, GroupId = parent });
        }

        /// <summary>
        /// The group may be null, and several tests post a company without one.
        /// </summary>
        private int Company(string name, int? group)
        {
            return m_site.Admin.Post<int>("Client/Company", new CompanyDTO { Name = name + m_tag, GroupId = group });
        }

        /// <summary>
        /// Tags both the city and the email, and ClientCrud expects that email to appear on a
        /// client placed at this location.
        /// </summary>
        private int Location(int company, string city)
        {
            return m_site.Admin.Post<int>("Client/Location", new LocationDTO { CompanyId = company, City = city + m_tag, Phone = "+41 1", Email = "loc@" + m_tag });
        }

        /// <summary>
        /// Posts a client owned by ADMIN. When no first name is given, the tag itself is used as
        /// the first name.
        /// </summary>
        private int Client(string lastname, string firstname = null)
        {
            return m_site.Admin.Post<int>("Client/", new ClientDTO { Lastname = lastname + m_tag, Firstname = firstname ?? m_tag, User = "ADMIN" });
        }

        [Fact]
        public void ClientCrud()
        {
            // The full chain is built first because the client refers to all three ids.
            int group = Group("Grp");
            int company = Company("Co", group);
            int location = Location(company, "Town");
            // Email is left unset on the client, so any email read back comes from the location.
            int id = m_site.Admin.Post<int>("Client/", new ClientDTO { Lastname = "Crud" + m_tag, Firstname = "Ann", User = "ADMIN", GroupId = group, CompanyId = company, LocationId = location });

            // The read fills in the company and group names, and the location's email, from the
            // linked records.
            ClientDTO client = m_site.Admin.Get<ClientDTO>("Client/" + id);
            Assert.Equal("Co" + m_tag, client.Company);
            Assert.Equal("Grp" + m_tag, client.Group);
            Assert.Equal("loc@" + m_tag, client.Email);

            // One field of the DTO just read is changed and the whole DTO is sent back. The reread
            // then shows that the change was stored.
            client.Firstname = "Bea";
            m_site.Admin.Put<object>("Client/" + id, client);
            Assert.Equal("Bea", m_site.Admin.Get<ClientDTO>("Client/" + id).Firstname);

            // Sorting newest first with 50 per page keeps the new id on the first page, even when
            // other clients exist.
            Assert.Contains(m_site.Admin.Get<List<ClientDTO>>("Client/?sortField=" + Q("Id DESC") + "&pageNumber=1&pageSize=50"), c => c.Id == id);
            // Other tests add clients too, so only a lower bound on the total count is checked.
            Assert.True(m_site.Admin.Get<int>("Client/count") >= 1);

            // After the delete, a where count on the id must drop to zero.
            m_site.Admin.Delete("Client/" + id);
            Assert.Equal(0, m_site.Admin.Post<int>("Client/where/count", "Id = " + id));
        }

        // Leads go into the user's "New Leads" system group, which lists them by group
        [Fact]
        public void LeadsAreListedByTheirSystemGroup()
        {
            // Posting to Client/Leads rather than Client/ is what places the client in ADMIN's
            // "New Leads" system group.
            int id = m_site.Admin.Post<int>("Client/Leads", new ClientDTO { Lastname = "Lead" + m_tag, User = "ADMIN" });

            // The group name is part of the path, so its spaces and hyphen are escaped with Q.
            string path = "Client/Group/" + Q("New Leads - ADMIN");
            List<ClientDTO> clients = m_site.Admin.Get<List<ClientDTO>>(path + "?users=ADMIN&sortField=" + Q("Id DESC") + "&pageNumber=1&pageSize=50");
            Assert.Contains(clients, c => c.Id == id);
            Assert.True(m_site.Admin.Get<int>(path + "/count?users=ADMIN") >= 1);
            // A user that does not exist must count nothing, which shows that the users parameter
            // narrows the group's list.
            Assert.Equal(0, m_site.Admin.Get<int>(path + "/count?users=NOBODY" + m_tag));
        }

        [Fact]
        public void ClientWhereWhereextAndWheremini()
        {
            int company = Company("Co", null);
            int location = Location(company, "Ext");
            // Two clients share the tagged last name. This one has a company and a location; the
            // one made by Client below has neither.
            int inTown = m_site.Admin.Post<int>("Client/", new ClientDTO { Lastname = "Where" + m_tag, Firstname = "Ida", CompanyId = company, LocationId = location });
            Client("Where");

            // The plain where clause names ClientDTO properties, and both clients match it.
            List<ClientDTO> found = m_site.Admin.Post<List<ClientDTO>>("Client/where?sortField=Id&pageNumber=1&pageSize=10", "Lastname = 'Where" + m_tag + "'");
            Assert.Equal(2, found.Count);
            // The where count agrees with the list for the same clause.
            Assert.Equal(2, m_site.Admin.Post<int>("Client/where/count", "Lastname = 'Where" + m_tag + "'"));

            // The extended clause prefixes each property with its DTO, so it can filter on the
            // location's city. Only the client at the Ext location matches.
            string ext = "LocationDTO.City = 'Ext" + m_tag + "' AND ClientDTO.Lastname = 'Where" + m_tag + "'";
            Assert.Equal(new[] { inTown }, m_site.Admin.Post<List<ClientDTO>>("Client/whereext?sortField=Id&pageNumber=1&pageSize=10", ext).Select(c => c.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Client/whereext/count", ext));

            // The request joins Firstname and Lastname with one space, so the single result's
            // Fields reads "Ida", a space, then the tagged last name.
            List<MiniDTO<int>> mini = m_site.Admin.Post<List<MiniDTO<int>>>("Client/wheremini?fields=" + Q("Firstname,Lastname") + "&separator=" + Q(" ") + "&sortField=Id",
                "Id = " + inTown);
            Assert.Equal("Ida Where" + m_tag, mini.Single().Fields);
        }

        [Fact]
        public void CorporateGroupCrudAndByParent()
        {
            // The child gets the parent's id, so the parent's children list can be queried below.
            int parent = Group("Parent");
            int child = Group("Child", parent);

            // ParentGroupName is filled in on read from the parent group's record.
            CorporateGroupDTO read = m_site.Admin.Get<CorporateGroupDTO>("Client/CorporateGroup/" + child);
            Assert.Equal("Parent" + m_tag, read.ParentGroupName);
            // Listing by parent returns only the one child, and the count route agrees with it.
            Assert.Equal(new[] { child }, m_site.Admin.Get<List<CorporateGroupDTO>>("Client/CorporateGroup/Parent/" + parent + "?sortField=Name&pageNumber=1&pageSize=10").Select(g => g.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Client/CorporateGroup/Parent/" + parent + "/count"));

            // The renamed DTO is then found by its new name, which proves that the put stored the
            // name.
            read.Name = "Renamed" + m_tag;
            m_site.Admin.Put<object>("Client/CorporateGroup/" + child, read);
            Assert.Equal(1, m_site.Admin.Post<int>("Client/CorporateGroup/where/count", "Name = 'Renamed" + m_tag + "'"));
            Assert.Equal(child, m_site.Admin.Post<List<CorporateGroupDTO>>("Client/CorporateGroup/where?sortField=Id&pageNumber=1&pageSize=10", "Name = 'Renamed" + m_tag + "'").Single().Id);
            Assert.Contains(m_site.Admin.Get<List<CorporateGroupDTO>>("Client/CorporateGroup?sortField=" + Q("Id DESC") + "&pageNumber=1&pageSize=50"), g => g.Id == child);
            // At least the two groups made here must be counted, whatever else the database holds.
            Assert.True(m_site.Admin.Get<int>("Client/CorporateGroup/count") >= 2);

            // Deleting the child must leave the parent with zero children.
            m_site.Admin.Delete("Client/CorporateGroup/" + child);
            Assert.Equal(0, m_site.Admin.Get<int>("Client/CorporateGroup/Parent/" + parent + "/count"));
        }

        [Fact]
        public void CompanyCrudAndByGroup()
        {
            // The owner group exists only so that the company can be listed and counted under it.
            int group = Group("Owner");
            int company = Company("Firm", group);

            CompanyDTO read = m_site.Admin.Get<CompanyDTO>("Client/Company/" + company);
            Assert.Equal("Firm" + m_tag, read.Name);
            // Companies are listed under their owning group; with one company, the list holds just
            // its id.
            Assert.Equal(new[] { company }, m_site.Admin.Get<List<CompanyDTO>>("Client/Company/Group/" + group + "?sortField=Name&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Client/Company/Group/" + group + "/count"));

            // Industry is set only by the update, so finding it through the where search shows
            // that the put was stored.
            read.Industry = "IT";
            m_site.Admin.Put<object>("Client/Company/" + company, read);
            Assert.Equal("IT", m_site.Admin.Post<List<CompanyDTO>>("Client/Company/where?sortField=Id&pageNumber=1&pageSize=10", "Name = 'Firm" + m_tag + "'").Single().Industry);
            Assert.Equal(1, m_site.Admin.Post<int>("Client/Company/where/count", "Name = 'Firm" + m_tag + "'"));
            Assert.Contains(m_site.Admin.Get<List<CompanyDTO>>("Client/Company?sortField=" + Q("Id DESC") + "&pageNumber=1&pageSize=50"), c => c.Id == company);
            Assert.True(m_site.Admin.Get<int>("Client/Company/count") >= 1);

            // After the delete, the same name must find nothing.
            m_site.Admin.Delete("Client/Company/" + company);
            Assert.Equal(0, m_site.Admin.Post<int>("Client/Company/where/count", "Name = 'Firm" + m_tag + "'"));
        }

        [Fact]
        public void LocationCrudAndByCompany()
        {
            int company = Company("Co", null);
            int location = Location(company, "Bern");

            LocationDTO read = m_site.Admin.Get<LocationDTO>("Client/Location/" + location);
            Assert.Equal("Bern" + m_tag, read.City);
            // Locations are listed under their company, sorted by city, and the count matches the
            // one row.
            Assert.Equal(new[] { location }, m_site.Admin.Get<List<LocationDTO>>("Client/Location/Company/" + company + "?sortField=City&pageNumber=1&pageSize=10").Select(l => l.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Client/Location/Company/" + company + "/count"));

            // Street is set only by the put and is checked through the where search on the tagged
            // city.
            read.Street = "Main 1";
            m_site.Admin.Put<object>("Client/Location/" + location, read);
            Assert.Equal("Main 1", m_site.Admin.Post<List<LocationDTO>>("Client/Location/where?sortField=Id&pageNumber=1&pageSize=10", "City = 'Bern" + m_tag + "'").Single().Street);
            Assert.Equal(1, m_site.Admin.Post<int>("Client/Location/where/count", "City = 'Bern" + m_tag + "'"));
            Assert.Contains(m_site.Admin.Get<List<LocationDTO>>("Client/Location?sortField=" + Q("Id DESC") + "&pageNumber=1&pageSize=50"), l => l.Id == location);
            Assert.True(m_site.Admin.Get<int>("Client/Location/count") >= 1);

            // Once the location is deleted, the company's location count is back to zero.
            m_site.Admin.Delete("Client/Location/" + location);
            Assert.Equal(0, m_site.Admin.Get<int>("Client/Location/Company/" + company + "/count"));
        }

        [Fact]
        public void DepartmentCrudAndByLocation()
        {
            // A department needs a location and the location needs a company, so both are made
            // inline.
            int location = Location(Company("Co", null), "Dep");
            int department = m_site.Admin.Post<int>("Client/Department", new DepartmentDTO { Name = "Sales" + m_tag, LocationId = location });

            DepartmentDTO read = m_site.Admin.Get<DepartmentDTO>("Client/Department/" + department);
            Assert.Equal("Sales" + m_tag, read.Name);
            read.Name = "Ops" + m_tag;
            m_site.Admin.Put<object>("Client/Department/" + department, read);
            // The rename is checked through the list by location rather than by a direct read.
            Assert.Equal("Ops" + m_tag, m_site.Admin.Get<List<DepartmentDTO>>("Client/Department/Location/" + location + "?sortField=Name&pageNumber=1&pageSize=10").Single().Name);
            Assert.Equal(1, m_site.Admin.Get<int>("Client/Department/Location/" + location + "/count"));
            Assert.Contains(m_site.Admin.Get<List<DepartmentDTO>>("Client/Department?sortField=" + Q("Id DESC") + "&pageNumber=1&pageSize=50"), d => d.Id == department);
            Assert.True(m_site.Admin.Get<int>("Client/Department/count") >= 1);

            // Deleting the department empties its location's department list.
            m_site.Admin.Delete("Client/Department/" + department);
            Assert.Equal(0, m_site.Admin.Get<int>("Client/Department/Location/" + location + "/count"));
        }

        [Fact]
        public void SocialNetworkCrudForClient()
        {
            // The network belongs to a fresh client, so the clientId filter lists only this
            // network.
            int client = Client("Social");
            int network = m_site.Admin.Post<int>("Client/SocialNetwork", new SocialNetworkDTO { ClientId = client, Name = "Net", URL = "http://net/" + m_tag });

            SocialNetworkDTO read = m_site.Admin.Get<SocialNetworkDTO>("Client/SocialNetwork/" + network);
            Assert.Equal("http://net/" + m_tag, read.URL);
            read.Comments = "note";
            m_site.Admin.Put<object>("Client/SocialNetwork/" + network, read);
            // Comments is added by the put and read back through the list filtered by client.
            Assert.Equal("note", m_site.Admin.Get<List<SocialNetworkDTO>>("Client/SocialNetwork?clientId=" + client + "&sortField=Name&pageNumber=1&pageSize=10").Single().Comments);
            Assert.Equal(1, m_site.Admin.Get<int>("Client/SocialNetwork/count?clientId=" + client));

            // The count by client drops to zero after the delete.
            m_site.Admin.Delete("Client/SocialNetwork/" + network);
            Assert.Equal(0, m_site.Admin.Get<int>("Client/SocialNetwork/count?clientId=" + client));
        }

        [Fact]
        public void SystemGroupCrud()
        {
            // A system group is posted with its owning user name and a Type value of 0.
            int id = m_site.Admin.Post<int>("Client/SystemGroup", new ClientSystemGroupDTO { Name = "Sys" + m_tag, User = "ADMIN", Type = 0 });

            ClientSystemGroupDTO read = m_site.Admin.Get<ClientSystemGroupDTO>("Client/SystemGroup/" + id);
            Assert.Equal("Sys" + m_tag, read.Name);
            read.Name = "Sys2" + m_tag;
            m_site.Admin.Put<object>("Client/SystemGroup/" + id, read);
            // This where route, and the plain list below, are called with a sort field but no
            // paging parameters.
            Assert.Equal(id, m_site.Admin.Post<List<ClientSystemGroupDTO>>("Client/SystemGroup/where?sortField=Name", "Name = 'Sys2" + m_tag + "'").Single().Id);
            // The unfiltered list of system groups must include the new one.
            Assert.Contains(m_site.Admin.Get<List<ClientSystemGroupDTO>>("Client/SystemGroup"), g => g.Id == id);

            m_site.Admin.Delete("Client/SystemGroup/" + id);
            // After the delete, the new name finds an empty list.
            Assert.Empty(m_site.Admin.Post<List<ClientSystemGroupDTO>>("Client/SystemGroup/where?sortField=Name", "Name = 'Sys2" + m_tag + "'"));
        }

        [Fact]
        public void BusinessOpportunitiesWithProfitsByWhereAndSystemGroup()
        {
            // The client is posted as a lead so that it lands in the "New Leads - ADMIN" system
            // group, which the filter below selects.
            int client = m_site.Admin.Post<int>("Client/Leads", new ClientDTO { Lastname = "Opp" + m_tag, User = "ADMIN" });
            // A fixed start time; the filter's period brackets it by one day on each side.
            DateTime start = new DateTime(2031, 3, 4, 10, 0, 0);
            // The opportunity and its profits are inserted straight into the tables with SQL. The
            // ids returned by Execute are then compared with what the service reads.
            int opportunity = TestData.Execute("INSERT INTO KD_OP (OP_TITLE, OP_MAN, OP_STAGE, OP_STARTDATE, OP_KDNR) VALUES (@p0, 'ADMIN', 'Demo', @p1, @p2)", "Opp" + m_tag, start, client);
            // Two profit rows are inserted: a kind 1 row of 1200 and a kind -1 row of 300. The
            // read below expects the first among Revenues and the second among Expenses.
            int revenue = TestData.Execute("INSERT INTO KD_OPPROFIT (PR_TITLE, PR_AM, PR_OPID, PR_KIND) VALUES ('Licence', 1200, @p0, 1)", opportunity);
            TestData.Execute("INSERT INTO KD_OPPROFIT (PR_TITLE, PR_AM, PR_OPID, PR_KIND) VALUES ('Travel', 300, @p0, -1)", opportunity);

            BusinessOpportunityDTO found = m_site.Admin.Post<List<BusinessOpportunityDTO>>("Client/BusinessOpportunity/where?sortField=Id&pageNumber=1&pageSize=10", "Title = 'Opp" + m_tag + "'").Single();
            // The opportunity is linked to the client through the client id inserted into the
            // table.
            Assert.Equal(client, found.ClientId);
            Assert.Equal(revenue, found.Revenues.Single().Id);
            // The expense is read back with its positive amount of 300.
            Assert.Equal(300m, found.Expenses.Single().Value);
            Assert.Equal(1, m_site.Admin.Post<int>("Client/BusinessOpportunity/where/count", "Title = 'Opp" + m_tag + "'"));

            // The filter names the system group, the user and a two-day period around the start,
            // and the new opportunity meets all three.
            var filter = new ContactChartDTO { ContactType = new List<string> { "New Leads - ADMIN" }, Users = new List<string> { "ADMIN" }, PeriodFrom = start.AddDays(-1), PeriodTo = start.AddDays(1) };
            // Both the list and the count are posted with the same filter body.
            Assert.Contains(m_site.Admin.Post<List<BusinessOpportunityDTO>>("Client/BusinessOpportunity/SystemGroup?sortField=Id&pageNumber=1&pageSize=50", filter), o => o.Id == opportunity);
            Assert.True(m_site.Admin.Post<int>("Client/BusinessOpportunity/SystemGroup/count", filter) >= 1);

            // Sorted by Value descending, 1200 comes before 300, so the titles read Licence, then
            // Travel.
            List<BusinessOpportunityProfitDTO> profits = m_site.Admin.Post<List<BusinessOpportunityProfitDTO>>("Client/BusinessOpportunityProfit/where?sortField=" + Q("Value DESC") + "&pageNumber=1&pageSize=10",
                "BusinessOpportunityId = " + opportunity);
            Assert.Equal(new[] { "Licence", "Travel" }, profits.Select(p => p.Title));
            Assert.Equal(2, m_site.Admin.Post<int>("Client/BusinessOpportunityProfit/where/count", "BusinessOpportunityId = " + opportunity));
        }

        // Rule: REST_uspClientsCheckGroupHierarchy refuses a client whose parts do not belong together
        [Theory]
        [InlineData("company of another group")]
        [InlineData("location of another company")]
        [InlineData("department of another location")]
        public void ClientOutsideItsGroupHierarchyIsRefused(string mismatch)
        {
            // Two complete chains are built so that each case can borrow exactly one link from the
            // second chain.
            int group = Group("G"), otherGroup = Group("G2");
            int company = Company("C", group), otherCompany = Company("C2", otherGroup);
            int location = Location(company, "L"), otherLocation = Location(otherCompany, "L2");
            int otherDepartment = m_site.Admin.Post<int>("Client/Department", new DepartmentDTO { Name = "D" + m_tag, LocationId = otherLocation });
            // The client starts consistent with the first chain, and the InlineData value then
            // swaps a single id.
            var client = new ClientDTO { Lastname = "Hier" + m_tag, GroupId = group, CompanyId = company, LocationId = location };
            if (mismatch == "company of another group") client.CompanyId = otherCompany;
            if (mismatch == "location of another company") client.LocationId = otherLocation;
            if (mismatch == "department of another location") client.DepartmentId = otherDepartment;

            // Send is used so the test can read the status and fault of the refused request.
            Response response = m_site.Admin.Send("POST", "Client/", client);

            // The request must be refused as a bad request carrying the error code expected for
            // this rule.
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(1004, response.Fault.ErrorCode);
            // Nothing with the tagged last name may have been saved.
            Assert.Equal(0, m_site.Admin.Post<int>("Client/where/count", "Lastname = 'Hier" + m_tag + "'"));
        }

        // Rule: ClientGroupBLL refuses to delete a group or company that still has children or business contacts
        [Theory]
        [InlineData("CorporateGroup", "group", CommonErrorCodesEnum.ClientChildExistsError)]
        [InlineData("CorporateGroup", "company", CommonErrorCodesEnum.ClientChildExistsError)]
        [InlineData("CorporateGroup", "client", CommonErrorCodesEnum.ClientContactExistsError)]
        [InlineData("Company", "location", CommonErrorCodesEnum.ClientChildLocationExistsError)]
        [InlineData("Company", "client", CommonErrorCodesEnum.ClientContactExistsError)]
        public void GroupWithChildrenIsNotDeleted(string kind, string child, CommonErrorCodesEnum errorCode)
        {
            // For CorporateGroup the parent is a group, otherwise a company; the child made next
            // is attached to it.
            int parent = kind == "CorporateGroup" ? Group("P") : Company("P", null);
            if (child == "group") Group("Sub", parent);
            if (child == "company") Company("Sub", parent);
            if (child == "location") Location(parent, "Sub");
            // A client is tied to the parent through GroupId or CompanyId, depending on kind.
            if (child == "client") m_site.Admin.Post<int>("Client/", kind == "CorporateGroup" ? new ClientDTO { Lastname = "Sub" + m_tag, GroupId = parent } : new ClientDTO { Lastname = "Sub" + m_tag, CompanyId = parent });

            // The delete goes to the route of the parent's own kind.
            Response response = m_site.Admin.Send("DELETE", "Client/" + kind + "/" + parent, null);

            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal((int)errorCode, response.Fault.ErrorCode);
            // For the cases other than a client, the fault message must name the kind of child
            // that blocks the delete.
            if (child != "client") Assert.Contains(child, response.Fault.Message);
            Assert.Equal(parent, m_site.Admin.Get<CorporateGroupDTO>("Client/CorporateGroup/" + parent).Id);
        }

        // Rule: the extended where clause names properties of the joined DTOs (location, department, system group)
        [Fact]
        public void ExtendedWhereTranslatesPropertiesOfTheJoinedTables()
        {
            int company = Company("Co", null);
            int location = Location(company, "Join");
            int department = m_site.Admin.Post<int>("Client/Department", new DepartmentDTO { Name = "Dept" + m_tag, LocationId = location });
            int inDepartment = m_site.Admin.Post<int>("Client/", new ClientDTO { Lastname = "Join" + m_tag, CompanyId = company, LocationId = location, DepartmentId = department });
            // A second client with the same name and location but no department.
            m_site.Admin.Post<int>("Client/", new ClientDTO { Lastname = "Join" + m_tag, CompanyId = company, LocationId = location });
            // A lead with the same name but no company or location.
            int lead = m_site.Admin.Post<int>("Client/Leads", new ClientDTO { Lastname = "Join" + m_tag, User = "ADMIN" });

            // Runs an extended where clause and returns the matching client ids in id order.
            Func<string, IEnumerable<int>> ext = where => m_site.Admin.Post<List<ClientDTO>>("Client/whereext?sortField=" + Q("Id") + "&pageNumber=1&pageSize=10", where).Select(c => c.Id);

            // Only the client with the department matches the department's name. The bare
            // Lastname, without a DTO prefix, is accepted next to a prefixed property.
            Assert.Equal(new[] { inDepartment }, ext("DepartmentDTO.Name = 'Dept" + m_tag + "' AND Lastname = 'Join" + m_tag + "'"));
            // The two clients at the Join location match and the lead, which has no location, does
            // not. The test relies on the asterisk in LIKE acting as the wildcard.
            Assert.Equal(2, ext("(LocationDTO.City = 'Join" + m_tag + "' OR LocationDTO.Email = 'none') AND ClientDTO.Lastname LIKE 'Join" + m_tag + "*'").Count());
            // Only the lead belongs to the "New Leads - ADMIN" system group.
            Assert.Equal(new[] { lead }, ext("ClientSystemGroupDTO.Name = 'New Leads - ADMIN' AND ClientDTO.Lastname = 'Join" + m_tag + "'"));
        }

        // Rule: paging and sorting by DTO property names
        [Fact]
        public void ClientsArePagedAndSortedByPropertyNames()
        {
            // Three clients share the tagged first name and the same Cell value, and they are
            // inserted out of order.
            foreach (string name in new[] { "B", "A", "C" })
            {
                m_site.Admin.Post<int>("Client/", new ClientDTO { Lastname = name, Firstname = m_tag, Cell = "x" });
            }
            string where = "Firstname = '" + m_tag + "'";
            // Sorting first by Cell ties all three, so Lastname DESC decides the order: C, B, A.
            // With two per page, page 1 holds C and B, and page 2 holds A.
            Func<int, IEnumerable<string>> page = number => m_site.Admin.Post<List<ClientDTO>>("Client/where?sortField=" + Q("Cell, Lastname DESC") + "&pageNumber=" + number + "&pageSize=2", where).Select(c => c.Lastname);

            Assert.Equal(new[] { "C", "B" }, page(1));
            Assert.Equal(new[] { "A" }, page(2));
        }

        // Rule: functional rights (the restricted user has no client rights): create, profit search, contact chart
        [Theory]
        [InlineData("Client/")]
        [InlineData("Client/BusinessOpportunityProfit/where?sortField=Id&pageNumber=1&pageSize=10")]
        [InlineData("BusinessIntelligence/Contacts/Daily")]
        public void UserWithoutClientRightsIsRefused(string path)
        {
            // Each route gets a body of its own type: a client, a contact chart filter, or a where
            // clause string.
            object body = path == "Client/" ? new ClientDTO { Lastname = "Denied" + m_tag }
                : path.StartsWith("Business") ? new ContactChartDTO { Users = new List<string> { "ADMIN" }, ContactType = new List<string> { "x" }, PeriodFrom = DateTime.Today, PeriodTo = DateTime.Today.AddDays(1) }
                : (object)"Id = 1";

            // The same requests are sent as USER1, and each must be refused.
            Response response = m_site.As("USER1", "user1").Send("POST", path, body);

            // Every route answers with the same status and error code.
            Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
            Assert.Equal(3003, response.Fault.ErrorCode);
            // The refused create must leave no client behind.
            Assert.Equal(0, m_site.Admin.Post<int>("Client/where/count", "Lastname = 'Denied" + m_tag + "'"));
        }
    }
}
