/*
 * Exercises the SmartCV routes of the shared test site through the admin Api client. It covers
 * candidate create, read, update and delete; listing and counting by name, partner, company and a
 * posted where clause; the fill percentage copied to the linked SmartCV user; parsing a candidate
 * from an uploaded text file; and CRUD of the candidate's child records, photo and imported
 * resume. Each test builds its own rows under a TestData.Unique() lastname, so searches only match
 * what that test made, although other tests share the same site. Inside a test, later calls read
 * what earlier calls wrote, so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.System;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// Every class in the "site" collection gets the same TestSite, and xUnit does not run tests of
    /// one collection in parallel.
    /// </summary>
    [Collection("site")]
    public class SmartCVTests
    {
        private readonly TestSite m_site;

        /// <summary>
        /// The TestSite comes from the "site" collection and is the same object for every test in
        /// it.
        /// </summary>
        public SmartCVTests(TestSite site)
        {
            m_site = site;
        }

        [Fact]
        public void SmartCVCandidateCrudAndSearch()
        {
            // The unique lastname, with P and C suffixes for partner and company, limits each
            // name, partner and company search to the two candidates created here.
            string name = TestData.Unique();
            // Only this candidate has a summary, and it alone is later moved to Boston, which is
            // what makes the where search return it and not the second one.
            int first = m_site.Admin.Post<int>("SmartCV/", new CandidateExtendedDTO { Firstname = "Barbara", Lastname = name, Partner = name + "P", Company = name + "C", Summary = "compilers" });
            int second = m_site.Admin.Post<int>("SmartCV/", new CandidateExtendedDTO { Firstname = "Frances", Lastname = name, Partner = name + "P", Company = name + "C" });

            CandidateExtendedDTO candidate = m_site.Admin.Get<CandidateExtendedDTO>("SmartCV/" + first);
            Assert.Equal("compilers", candidate.Summary);
            candidate.City = "Boston";
            m_site.Admin.Put<object>("SmartCV/" + first, candidate);
            Assert.Equal("Boston", m_site.Admin.Get<CandidateExtendedDTO>("SmartCV/" + first).City);
            // The list route is paged; this looks for the new candidate among the first 500 rows
            // sorted by Id descending.
            Assert.True(m_site.Admin.Get<List<CandidateDTO>>("SmartCV/?sortField=Id DESC&pageNumber=1&pageSize=500").Any(c => c.Id == first));
            // At least 2 and not exactly 2, because candidates from other tests on the shared site
            // are counted too.
            Assert.True(m_site.Admin.Get<int>("SmartCV/count") >= 2);

            // The firstName filter "Fran" matches Frances and not Barbara, so of the two
            // same-named candidates only the second is returned, and the count route agrees with
            // 1.
            Assert.Equal(new[] { second }, m_site.Admin.Get<List<CandidateDTO>>("SmartCV/name/" + name + "?firstName=Fran&sortField=Id&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("SmartCV/name/" + name + "/count?firstName=Fran"));
            // Both share the partner; ascending Id is expected to list first, the earlier insert,
            // before second.
            Assert.Equal(new[] { first, second }, m_site.Admin.Get<List<CandidateDTO>>("SmartCV/partner/" + name + "P?sortField=Id&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(2, m_site.Admin.Get<int>("SmartCV/partner/" + name + "P/count"));
            // Id DESC reverses the order of the partner search, so second comes before first.
            Assert.Equal(new[] { second, first }, m_site.Admin.Get<List<CandidateDTO>>("SmartCV/company/" + name + "C?sortField=Id DESC&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(2, m_site.Admin.Get<int>("SmartCV/company/" + name + "C/count"));
            // The where clause is SQL text sent as the request body; it needs both the unique
            // lastname and Boston, which only the updated first candidate has.
            string where = "Lastname = '" + name + "' AND City = 'Boston'";
            Assert.Equal(new[] { first }, m_site.Admin.Post<List<CandidateDTO>>("SmartCV/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(c => c.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("SmartCV/where/count", where));

            // A SmartCV candidate is not a candidate of the Candidate module.
            Assert.Equal(0, m_site.Admin.Get<int>("Candidate/name/" + name + "/count?firstName="));

            m_site.Admin.Delete("SmartCV/" + first);
            // Reading a deleted candidate does not fail; it returns a DTO whose Id is -1.
            Assert.Equal(-1, m_site.Admin.Get<CandidateExtendedDTO>("SmartCV/" + first).Id);
        }

        [Fact]
        public void SmartCVFillPercentage()
        {
            // 2 profile fields (10) + 1 skill line (10) + two educations (100) + no experience (0): 120 / 4 = 30
            int id = m_site.Admin.Post<int>("SmartCV/", new CandidateExtendedDTO { Firstname = "Niklaus", Lastname = TestData.Unique(), Skills = "Pascal" });
            // These two education rows are the ones that count as 100 in the arithmetic above.
            m_site.Admin.Post<int>("SmartCV/Education", new CandidateEducationDTO { CandidateId = id, Title = "Electrical engineering" });
            m_site.Admin.Post<int>("SmartCV/Education", new CandidateEducationDTO { CandidateId = id, Title = "PhD" });
            string email = TestData.Unique().ToLowerInvariant() + "@example.org";
            // SmartCVCandidateId links this user to the candidate, which is the user that receives
            // the computed percentage.
            int userId = m_site.Admin.Post<int>("System/SmartCVUser", new SmartCVUserDTO { Email = email, Password = "secret", SmartCVCandidateId = id, Lastname = "Wirth" });

            Assert.Equal(30, m_site.Admin.Get<int>("SmartCV/FillPercentage/" + id));
            // The percentage is written to the SmartCV user of the candidate, whose password stays.
            Assert.Equal(30, m_site.Admin.Get<SmartCVUserDTO>("System/SmartCVUser/" + userId).FillPercent);
            Assert.True(m_site.Admin.Post<bool>("System/SmartCVUser/Validation/Plain/" + email, "secret"));
        }

        [Fact]
        public void SmartCVParsedFromFile()
        {
            // The expected result drops the salutation "Frau" and title "Dr." from the name, takes
            // the city from the postal-code line and the email from the last line.
            string cv = "Frau Dr. Anna Schmidt\r\nHauptstrasse 5\r\n10115 Berlin\r\nanna.schmidt@example.de";
            // The file is posted as UTF-8 bytes under the DE route segment, and the parsed
            // candidate comes back in the response.
            CandidateDTO candidate = m_site.Admin.Post<CandidateDTO>("SmartCV/ParsedFromFile/DE",
                new DocumentDTO { Module = DorviFenModule.SmartCV, FileName = "lebenslauf.txt", File = Encoding.UTF8.GetBytes(cv) });
            Assert.Equal("Anna", candidate.Firstname);
            Assert.Equal("Schmidt", candidate.Lastname);
            Assert.Equal("Berlin", candidate.City);
            Assert.Equal("anna.schmidt@example.de", candidate.EmailOne);
        }

        [Fact]
        public void SmartCVChildren()
        {
            Api api = m_site.Admin;
            int id = api.Post<int>("SmartCV/", new CandidateExtendedDTO { Firstname = "Kids", Lastname = TestData.Unique() });

            // Run is given the route, a new child and an edit; the assertion reads the field the
            // edit sets, so the returned child reflects the change.
            Assert.Equal("MIT", ChildCrud.Run(api, "SmartCV/Education", new CandidateEducationDTO { CandidateId = id, Title = "Maths" }, e => e.Institution = "MIT").Institution);
            Assert.Equal("IBM", ChildCrud.Run(api, "SmartCV/Experience", new CandidateExperienceDTO { CandidateId = id, Activity = "APL" }, e => e.Company = "IBM").Company);
            Assert.Equal("Iverson", ChildCrud.Run(api, "SmartCV/Reference", new CandidateReferenceDTO { CandidateId = id, Company = "IBM" }, r => r.Lastname = "Iverson").Lastname);
            Assert.Equal(2000, ChildCrud.Run(api, "SmartCV/Certificate", new CandidateCertificateDTO { CandidateId = id, Name = "Turing Award" }, c => c.Year = 2000).Year);
            Assert.Equal("Member", ChildCrud.Run(api, "SmartCV/Association", new CandidateAssociationDTO { CandidateId = id, AssociationName = "ACM" }, a => a.Position = "Member").Position);
            Assert.Equal("APL", ChildCrud.Run(api, "SmartCV/Publication", new CandidatePublicationDTO { CandidateId = id, Subject = "A Programming Language" }, p => p.Link = "APL").Link);

            // Photo and imported resume carry the candidate id as their own Id, so each is
            // addressed by the candidate id.
            api.Post<object>("SmartCV/Photo", new CandidatePhotoDTO { Id = id, Photo = new byte[] { 7 } });
            api.Put<object>("SmartCV/Photo/" + id, new CandidatePhotoDTO { Id = id, Photo = new byte[] { 8, 9 } });
            Assert.Equal(new byte[] { 8, 9 }, api.Get<CandidatePhotoDTO>("SmartCV/Photo/" + id).Photo);
            api.Delete("SmartCV/Photo/" + id);
            // As with candidates, a deleted photo reads back with Id -1.
            Assert.Equal(-1, api.Get<CandidatePhotoDTO>("SmartCV/Photo/" + id).Id);

            api.Post<object>("SmartCV/ImportedResume", new CandidateImportedResumeDTO { Id = id, CVText = "typed" });
            api.Put<object>("SmartCV/ImportedResume/" + id, new CandidateImportedResumeDTO { Id = id, CVText = "retyped" });
            Assert.Equal("retyped", api.Get<CandidateImportedResumeDTO>("SmartCV/ImportedResume/" + id).CVText);
            // The typed resume is removed first; the file import then supplies CVText for the same
            // candidate, as the read by candidate id shows.
            api.Delete("SmartCV/ImportedResume/" + id);
            // ParentId carries the candidate id; the call returns the id of the stored document,
            // expected to be positive.
            int documentId = api.Post<int>("SmartCV/ImportedResume/FromFile", new DocumentDTO
            {
                Module = DorviFenModule.SmartCV, ParentId = id, FileName = "cv.txt", File = Encoding.UTF8.GetBytes("Array languages.")
            });
            Assert.True(documentId > 0);
            // Trim allows whitespace around the text extracted from the file.
            Assert.Equal("Array languages.", api.Get<CandidateImportedResumeDTO>("SmartCV/ImportedResume/" + id).CVText.Trim());
        }
    }
}
