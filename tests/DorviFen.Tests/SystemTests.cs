/*
 * Calls the System routes of the shared test site and checks them against seeded data: version and
 * help without credentials, lists and skills by country code, the organisation profile, users and
 * groups, status names per module and language, SmartCV user CRUD and password flows, application
 * sources, and functional rights of the caller. Most tests use the admin client; WithHeader(null)
 * and As(user, password) give the anonymous and per-user callers. Password checks send lowercase
 * MD5 hex digests from Md5 and wrapped bodies built from the private DataContract classes. The
 * steps of SmartCVUserPasswords depend on each other's effects, so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Enums;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// The System route (lists, organisation, users and groups, statuses, SmartCV users,
    /// application sources, functional rights). Users, groups, lists and statuses are the seeded ones.
    /// </summary>
    [Collection("site")]
    public class SystemTests
    {
        private readonly TestSite m_site;

        public SystemTests(TestSite site)
        {
            m_site = site;
        }

        [Fact]
        public void VersionAndHelpNeedNoCredentials()
        {
            // A client built with a null header serves as the caller with no credentials.
            Api anonymous = m_site.WithHeader(null);
            Assert.Equal("1.0.0.0", anonymous.Get<string>("System/Version"));
            Response help = anonymous.Send("GET", "System/help", null);
            // Only checks that help is not refused with 401; its content is not inspected.
            Assert.NotEqual(HttpStatusCode.Unauthorized, help.Status);
        }

        [Fact]
        public void SystemListsAndSkillsOfACountry()
        {
            // The US lists contain many entries; Single requires exactly one LAND entry with the
            // text Germany.
            Assert.Single(m_site.Admin.Get<List<SysListsDTO>>("System/SysLists/US"), l => l.Id == "LAND" && l.Text == "Germany");
            List<SysListsDTO> salutations = m_site.Admin.Get<List<SysListsDTO>>("System/SysLists/US/ANREDE");
            // Sorting the texts makes the check independent of the order the server returns.
            Assert.Equal(new[] { "Mr.", "Ms." }, salutations.Select(l => l.Text).OrderBy(t => t));

            Assert.Single(m_site.Admin.Get<List<SysListsSkillsDTO>>("System/SysListsSkills/DE"), s => s.SkillName == "Englisch");
            // Looking up IT-002 by id and then SQL by name each give exactly one skill, and the
            // two lookups point to the same entry.
            Assert.Equal("Database language SQL", m_site.Admin.Get<List<SysListsSkillsDTO>>("System/SysListsSkills/US/id/IT-002").Single().Description);
            Assert.Equal("IT-002", m_site.Admin.Get<List<SysListsSkillsDTO>>("System/SysListsSkills/US/name/SQL").Single().Id);
        }

        [Fact]
        public void OrganisationProfile()
        {
            SysOrgProfileDTO profile = m_site.Admin.Get<List<SysOrgProfileDTO>>("System/OrgProfile").Single(p => p.Id == 1);
            Assert.Equal("DorviFen", profile.Name);
            Assert.Equal("Berlin", profile.City);
        }

        [Fact]
        public void UsersAndGroups()
        {
            Assert.Single(m_site.Admin.Get<List<string>>("System/User/UserNames"), n => n == "USER1");
            List<UserDTO> users = m_site.Admin.Get<List<UserDTO>>("System/User?sortField=Lastname&pageNumber=1&pageSize=1000");
            // The lastnames as returned must equal their case-insensitive sort, which is what
            // sortField=Lastname is expected to produce.
            Assert.Equal(users.Select(u => u.Lastname).OrderBy(n => n, StringComparer.OrdinalIgnoreCase), users.Select(u => u.Lastname));
            Assert.Single(users, u => u.Id == "ADMIN");
            // The count covers all users while the list holds at most 1000, hence greater or
            // equal.
            Assert.True(m_site.Admin.Get<int>("System/User/count") >= users.Count);
            Assert.Equal("user1@localhost", m_site.Admin.Get<UserDTO>("System/User/USER1").Email);

            // Group 1 is expected to contain ADMIN and no other user.
            Assert.Equal(new[] { "ADMIN" }, m_site.Admin.Get<List<UserDTO>>("System/User/Group/1?sortField=Id&pageNumber=1&pageSize=10").Select(u => u.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("System/User/Group/1/count"));
            Assert.Single(m_site.Admin.Get<List<GroupDTO>>("System/Group"), g => g.Id == 1 && g.Name == "Administratoren");
            Assert.Equal(new[] { 1 }, m_site.Admin.Get<List<GroupDTO>>("System/Group/User/ADMIN").Select(g => g.Id));
            Assert.Equal("Administrators", m_site.Admin.Get<GroupDTO>("System/Group/1").Note);
        }

        [Fact]
        public void StatusDefinitionsOfAModule()
        {
            List<StatusDTO> statuses = m_site.Admin.Get<List<StatusDTO>>("System/Status/US/Candidate");
            // Ordered by id, the four US candidate statuses are New, Active, Placed and Blocked.
            Assert.Equal(new[] { "New", "Active", "Placed", "Blocked" }, statuses.OrderBy(s => s.Id).Select(s => s.Name));
            StatusDTO status = m_site.Admin.Get<StatusDTO>("System/Status/DE/Candidate/1");
            Assert.Equal("Aktiv", status.Name);
            // Status 1 is "Aktiv" in DE and has the same id as "Active" in US: the country code
            // changes the name, not the id.
            Assert.Equal(statuses.Single(s => s.Name == "Active").Id, status.Id);
            // The enum is cast to int because the route takes the numeric status id.
            Assert.Equal("Won", m_site.Admin.Get<StatusDTO>("System/Status/US/BusinessOpportunity/" + (int)BusinessOpportunityStatus.Won).Name);
        }

        [Fact]
        public void SmartCVUserCrud()
        {
            string email = TestData.Unique() + "@example.org";
            int id = m_site.Admin.Post<int>("System/SmartCVUser", new SmartCVUserDTO { Email = email, Password = "secret", Lastname = "Hopper", CountryCode = "US" });

            SmartCVUserDTO user = m_site.Admin.Get<SmartCVUserDTO>("System/SmartCVUser/" + id);
            Assert.Equal("Hopper", user.Lastname);
            // The password is stored but comes back as an empty string.
            Assert.Equal(string.Empty, user.Password);

            user.Firstname = "Grace";
            m_site.Admin.Put<object>("System/SmartCVUser/" + id, user);
            Assert.Equal("Grace", m_site.Admin.Get<SmartCVUserDTO>("System/SmartCVUser/Email/" + email).Firstname);

            // The very large page size fetches all SmartCV users in one page.
            List<SmartCVUserDTO> all = m_site.Admin.Get<List<SmartCVUserDTO>>("System/SmartCVUser?sortField=Id&pageNumber=1&pageSize=100000");
            Assert.Single(all, u => u.Id == id && u.Email == email);
            Assert.True(m_site.Admin.Get<int>("System/SmartCVUser/count") >= 1);

            m_site.Admin.Delete("System/SmartCVUser/" + id);
            // A deleted SmartCV user reads back with IsValidId false.
            Assert.False(m_site.Admin.Get<SmartCVUserDTO>("System/SmartCVUser/" + id).IsValidId);
        }

        [Fact]
        public void SmartCVUserPasswords()
        {
            string email = TestData.Unique() + "@example.org";
            // The security question and answer are set here for the answer-based reset at the end.
            int id = m_site.Admin.Post<int>("System/SmartCVUser", new SmartCVUserDTO { Email = email, Password = "first", SecurityQuestion = "Pet?", SecurityAnswer = "Rex" });
            string prefix = "System/SmartCVUser/";

            Assert.True(m_site.Admin.Post<bool>(prefix + "Validation/Plain/" + email, "first"));
            Assert.False(m_site.Admin.Post<bool>(prefix + "Validation/Plain/" + email, "wrong"));
            // The MD5 route takes the digest as lowercase hex, as Md5 produces it.
            Assert.True(m_site.Admin.Post<bool>(prefix + "Validation/MD5/" + email, Md5("first")));

            // ChangePassword takes MD5 digests of both passwords; afterwards the plain "second"
            // validates.
            Assert.True(m_site.Admin.Post<bool>(prefix + "ChangePassword/" + id, new PasswordChange { oldPassword = Md5("first"), newPassword = Md5("second") }));
            Assert.True(m_site.Admin.Post<bool>(prefix + "Validation/Plain/" + email, "second"));

            string resetToken = m_site.Admin.Get<string>(prefix + "ResetToken/" + email);
            SmartCVUserDTO byEmail = m_site.Admin.Get<SmartCVUserDTO>(prefix + "Email/" + email);
            // Like the password, the security answer and reset token come back empty.
            Assert.Equal(new[] { "", "", "" }, new[] { byEmail.Password, byEmail.SecurityAnswer, byEmail.ResetToken });
            // Requesting a reset token leaves the current password valid.
            Assert.True(m_site.Admin.Post<bool>(prefix + "Validation/Plain/" + email, "second"));
            // A wrong token fails and leaves the real token usable, as the next call shows.
            Assert.False(m_site.Admin.Post<bool>(prefix + "ResetWithToken?email=" + email, new PasswordReset { newPassword = "third", resetToken = "wrong" }));
            Assert.True(m_site.Admin.Post<bool>(prefix + "ResetWithToken?email=" + email, new PasswordReset { newPassword = "third", resetToken = resetToken }));
            Assert.True(m_site.Admin.Post<bool>(prefix + "Validation/Plain/" + email, "third"));
            // A token resets once.
            Assert.False(m_site.Admin.Post<bool>(prefix + "ResetWithToken?email=" + email, new PasswordReset { newPassword = "other", resetToken = resetToken }));

            // The answer-based reset still works after the token has been spent.
            Assert.True(m_site.Admin.Post<bool>(prefix + "ResetWithAnswer?email=" + email, new PasswordReset { newPassword = "fourth", securityAnswer = "Rex" }));
            Assert.True(m_site.Admin.Post<bool>(prefix + "Validation/Plain/" + email, "fourth"));
        }

        // The wrapped bodies of ChangePassword and the two resets, their members in the operations' order.
        [DataContract]
        private class PasswordChange
        {
            [DataMember(Order = 0)] public string oldPassword;
            [DataMember(Order = 1)] public string newPassword;
        }

        [DataContract]
        private class PasswordReset
        {
            [DataMember(Order = 0)] public string newPassword;
            /// <summary>
            /// EmitDefaultValue false leaves a null member out, so a reset body carries only
            /// whichever of securityAnswer or resetToken is set, in the same position.
            /// </summary>
            [DataMember(Order = 1, EmitDefaultValue = false)] public string securityAnswer;
            [DataMember(Order = 1, EmitDefaultValue = false)] public string resetToken;
        }

        [Fact]
        public void ApplicationSources()
        {
            // The seeded sources have ids 0 to 5, returned in that order.
            Assert.Equal(Enumerable.Range(0, 6), m_site.Admin.Get<List<ApplicationSourceDTO>>("System/ApplicationSource").Select(s => s.Id));

            int candidateId = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Alan", Lastname = "Turing" });
            int positionId = m_site.Admin.Post<int>("Position/", new PositionDTO { JobTitle = "Source " + TestData.Unique() });
            int assignedId = m_site.Admin.Post<int>("Position/AssignedCandidate", new PositionAssignedCandidateDTO { PositionId = positionId, CandidateId = candidateId, ApplicationSource = 2 });
            // The route takes the assigned-candidate id and returns the source stored on it, here
            // source 2, seeded as "Fax".
            ApplicationSourceDTO source = m_site.Admin.Get<ApplicationSourceDTO>("System/ApplicationSource/" + assignedId);
            Assert.Equal(2, source.Id);
            Assert.Equal("Fax", source.Source);
        }

        [Theory]
        [InlineData("ADMIN", "admin", "Candidate/Create", true)]
        [InlineData("USER1", "user1", "Candidate/ReadAll", true)]
        [InlineData("USER1", "user1", "Candidate/Create", false)]
        public void FunctionalRightOfTheCaller(string user, string password, string moduleAndRight, bool granted)
        {
            // The route answers for the calling user, so each case logs in as that user and
            // expects the given grant.
            Assert.Equal(granted, m_site.As(user, password).Get<bool>("System/FunctionalRights/" + moduleAndRight));
        }

        /// <summary>
        /// Hashes the text's Encoding.Default bytes and joins each byte as two lowercase hex
        /// digits, 16 bytes giving 32 characters; for ASCII passwords such as these the bytes are
        /// the same as in UTF-8.
        /// </summary>
        private static string Md5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
