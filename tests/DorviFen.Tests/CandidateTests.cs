/*
 * Checks the candidate routes end to end, as the admin and as a read-only user. It covers create,
 * read, update, list, count and delete; searches by name, partner, company and where clause; the
 * fill percentage; and parsing a CV file into a candidate. It also checks the faults for bad where
 * clauses, bad sort fields, missing rights and failed file conversion. Every test gives its
 * candidates a unique last name from TestData.Unique, so searches on that name see only this
 * test's rows. Refusals are read with Send, so their status and fault code are checked instead of
 * being thrown as ApiException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    [Collection("site")]
    public class CandidateTests
    {
        private readonly TestSite m_site;

        public CandidateTests(TestSite site)
        {
            m_site = site;
        }

        [Fact]
        public void CandidateCrud()
        {
            string name = TestData.Unique();
            // The values test round trips: a backslash in the street, a decimal with a fraction, a
            // date of birth and a flag.
            int id = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO
            {
                Firstname = "Grace", Lastname = name, City = "Arlington", StreetTwo = "Hof 3\\links", Remarks = "first", Freelancer = true,
                HourlyPriceFrom = 95.5m, DateOfBirth = new DateTime(1906, 12, 9), ExperienceSince = 1944
            });

            CandidateExtendedDTO candidate = m_site.Admin.Get<CandidateExtendedDTO>("Candidate/" + id);
            Assert.Equal(name, candidate.Lastname);
            Assert.Equal("first", candidate.Remarks);
            Assert.Equal("Hof 3\\links", candidate.StreetTwo);
            Assert.True(candidate.Freelancer);
            Assert.Equal(95.5m, candidate.HourlyPriceFrom);
            Assert.Equal(new DateTime(1906, 12, 9), candidate.DateOfBirth);
            Assert.Equal(1944, candidate.ExperienceSince);
            // CreatedBy is not posted, and the host fills it with the calling user.
            Assert.Equal("ADMIN", candidate.CreatedBy);

            candidate.City = "New York";
            candidate.Remarks = "second";
            // The whole DTO read back is put, so the unchanged fields keep their values.
            m_site.Admin.Put<object>("Candidate/" + id, candidate);
            candidate = m_site.Admin.Get<CandidateExtendedDTO>("Candidate/" + id);
            Assert.Equal("New York", candidate.City);
            Assert.Equal("second", candidate.Remarks);

            // Sorted by Id descending with a large page, so the fresh candidate is found among
            // existing ones.
            List<CandidateDTO> page = m_site.Admin.Get<List<CandidateDTO>>("Candidate/?sortField=Id DESC&pageNumber=1&pageSize=500");
            Assert.True(page.Any(c => c.Id == id && c.Lastname == name));
            Assert.True(m_site.Admin.Get<int>("Candidate/count") >= 1);

            m_site.Admin.Delete("Candidate/" + id);
            // A deleted candidate still reads with a 2xx status, as a DTO whose Id is -1.
            Assert.Equal(-1, m_site.Admin.Get<CandidateExtendedDTO>("Candidate/" + id).Id);
        }

        [Fact]
        public void CandidateSearch()
        {
            string name = TestData.Unique();
            int first = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Alan", Lastname = name, Partner = name + "P", Company = name + "C", Status = 3 });
            int second = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Joan", Lastname = name, Partner = name + "P", Company = name + "C", Status = 4 });

            // firstName matches by prefix, so the partial first name finds only the first
            // candidate.
            Assert.Equal(new[] { first }, m_site.Admin.Get<List<CandidateDTO>>("Candidate/name/" + name + "?firstName=Ala&sortField=Id&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(1, m_site.Admin.Get<int>("Candidate/name/" + name + "/count?firstName=Ala"));
            Assert.Equal(new[] { first, second }, m_site.Admin.Get<List<CandidateDTO>>("Candidate/partner/" + name + "P?sortField=Id&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(2, m_site.Admin.Get<int>("Candidate/partner/" + name + "P/count"));
            // Sorting by Id DESC reverses the creation order.
            Assert.Equal(new[] { second, first }, m_site.Admin.Get<List<CandidateDTO>>("Candidate/company/" + name + "C?sortField=Id DESC&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(2, m_site.Admin.Get<int>("Candidate/company/" + name + "C/count"));

            // The where syntax uses '*' as its wildcard, and the clause is posted as a JSON
            // string.
            string where = "Lastname = '" + name + "' AND Firstname LIKE 'Jo*'";
            Assert.Equal(new[] { second }, m_site.Admin.Post<List<CandidateDTO>>("Candidate/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(c => c.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Candidate/where/count", where));
            // extendedwhere answers the extended DTO, which carries Status.
            List<CandidateExtendedDTO> extended = m_site.Admin.Post<List<CandidateExtendedDTO>>("Candidate/extendedwhere?sortField=Id&pageNumber=1&pageSize=10", "Lastname = '" + name + "' AND Status = 4");
            Assert.Equal(new[] { second }, extended.Select(c => c.Id));
            Assert.Equal(4, extended[0].Status);

            // wheremini joins the listed fields with the separator into each entry's Fields, here
            // first name then last name, sorted by first name descending.
            List<MiniDTO<int>> mini = m_site.Admin.Post<List<MiniDTO<int>>>("Candidate/wheremini?fields=Firstname,Lastname&separator=;&sortField=Firstname DESC", "Lastname = '" + name + "'");
            Assert.Equal(new[] { "Joan;" + name, "Alan;" + name }, mini.Select(m => m.Fields));
        }

        [Fact]
        public void CandidateFillPercentage()
        {
            // 4 profile fields (20) + 2 skill lines (20) + no education (0) + one experience (20): (20 + 20 + 0 + 20) / 4 = 15
            int id = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Edsger", Lastname = TestData.Unique(), City = "Austin", Company = "UT", Skills = "Algol\nSemaphores" });
            m_site.Admin.Post<int>("Candidate/Experience", new CandidateExperienceDTO { CandidateId = id, Company = "UT", FromYear = 1984 });
            Assert.Equal(15, m_site.Admin.Get<int>("Candidate/FillPercentage/" + id));
        }

        [Fact]
        public void CandidateParsedFromFile()
        {
            // Lines of the .txt end in "\n" alone; the mobile number stands across the 150th character of the text.
            string[] cv = { "Dr. John Smith", "42 Main Street", "Springfield, IL 62701", "john.smith@example.com", "Phone: +1 217 555 0100",
                            "Experience: ten years of C# and SQL.", "Mobile: +1 217 555 0199" };
            // The same lines are made into a text file and a PDF, and both must parse to the same
            // fields.
            foreach (string fileName in new[] { "cv.txt", "cv.pdf" })
            {
                // The path segment after ParsedFromFile is the one the last test calls the
                // language.
                CandidateDTO candidate = m_site.Admin.Post<CandidateDTO>("Candidate/ParsedFromFile/US",
                    new DocumentDTO { Module = DorviFenModule.Candidate, FileName = fileName, File = TestFiles.Make(fileName, cv) });
                Assert.Equal("John", candidate.Firstname);
                Assert.Equal("Smith", candidate.Lastname);
                Assert.Equal("42 Main Street", candidate.StreetOne);
                Assert.Equal("Springfield", candidate.City);
                Assert.Equal("62701", candidate.Zip);
                Assert.Equal("john.smith@example.com", candidate.EmailOne);
                // Phone numbers come back normalized: country code, then area code in parentheses,
                // then the remaining digits joined.
                Assert.Equal("+1 (217) 5550100", candidate.TelPrivate);
                Assert.Equal("+1 (217) 5550199", candidate.TelCell);
            }
        }

        [Theory]
        [InlineData("Nickname = 'x'", 4001)]
        [InlineData("Lastname = 'x'; DELETE FROM MA", 4002)]
        [InlineData("Id = 1--", 4002)]
        [InlineData("Remarks LIKE '*please call back after the meeting on Monday", 4002)]
        [InlineData("Lastname LIKE '50%'", 1001)]
        public void WrongWhereClauseIsRefused(string where, int errorCode)
        {
            // Each clause is refused with 400. An unknown property gets the same code as an
            // unknown sort field; a statement separator, a trailing double dash and an unclosed
            // quote share one code; a percent sign in a LIKE gets its own.
            Response response = m_site.Admin.Send("POST", "Candidate/where?sortField=Id&pageNumber=1&pageSize=10", where);
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(errorCode, response.Fault.ErrorCode);
        }

        [Theory]
        [InlineData("Candidate/where?sortField=Nickname&pageNumber=1&pageSize=10")]
        [InlineData("Candidate/where?sortField=Id, Remarks DESC&pageNumber=1&pageSize=10")]
        public void UnknownSortFieldIsRefused(string path)
        {
            // Remarks is a property of the extended candidate only: /where sorts the plain one.
            Response response = m_site.Admin.Send("POST", path, "Id = 1");
            // The second path shows that a list is refused even when its unknown field follows a
            // valid one.
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(4001, response.Fault.ErrorCode);
        }

        [Fact]
        public void WhereClauseIsTranslated()
        {
            // The apostrophe in the name tests quoting inside where clauses.
            string name = "O'" + TestData.Unique();
            int first = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Ann", Lastname = name, Remarks = "r1" });
            int second = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Bob", Lastname = name });
            m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Cid", Lastname = name });
            // Inside a where literal an apostrophe is escaped with a backslash.
            string quoted = "'" + name.Replace("'", "\\'") + "'";

            Func<string, IEnumerable<int>> ids = where => m_site.Admin.Post<List<CandidateDTO>>("Candidate/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(c => c.Id);
            // Parentheses group the OR, so the third candidate with this last name is left out.
            Assert.Equal(new[] { first, second }, ids("Lastname = " + quoted + " AND (Firstname = 'Ann' OR Firstname = 'Bob')"));
            // IN takes a list, and only the second candidate's id in it matches.
            Assert.Equal(new[] { second }, ids("Id IN (" + second + ", 0) AND Lastname = " + quoted));
            // The clause may also be sent as URL-safe Base64 without padding: '+' becomes '-', '/'
            // becomes '_' and trailing '=' are cut. The decoded LIKE '*n' matches first names
            // ending in n, which here is only the first candidate.
            Assert.Equal(new[] { first }, ids(Convert.ToBase64String(Encoding.UTF8.GetBytes("Lastname = " + quoted + " AND Firstname LIKE '*n'")).TrimEnd('=').Replace('+', '-').Replace('/', '_')));
            // Remarks can be sorted on extendedwhere, and IS NOT NULL keeps the one candidate
            // created with remarks.
            Assert.Equal(new[] { first }, m_site.Admin.Post<List<CandidateExtendedDTO>>("Candidate/extendedwhere?sortField=Remarks DESC&pageNumber=1&pageSize=10", "Lastname = " + quoted + " AND Remarks IS NOT NULL").Select(c => c.Id));
        }

        [Fact]
        public void PagesAreSortedByPropertyNames()
        {
            string name = TestData.Unique();
            foreach (string firstName in new[] { "Bea", "Cem", "Ada" })
            {
                // Two candidates in one city and one in another give the secondary sort key
                // something to order.
                m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = firstName, Lastname = name, City = firstName == "Cem" ? "Bonn" : "Aachen" });
            }
            Func<string, IEnumerable<string>> page = query => m_site.Admin.Get<List<CandidateDTO>>("Candidate/name/" + name + "?firstName=&" + query).Select(c => c.Firstname);

            // Page size 2 descending gives two names on page 1, one on page 2 and none on page 3.
            Assert.Equal(new[] { "Cem", "Bea" }, page("sortField=Firstname DESC&pageNumber=1&pageSize=2"));
            Assert.Equal(new[] { "Ada" }, page("sortField=Firstname DESC&pageNumber=2&pageSize=2"));
            Assert.Empty(page("sortField=Firstname DESC&pageNumber=3&pageSize=2"));
            // ASCENDING and DESCENDING are accepted spelled out, and the second key, given no
            // direction, sorts ascending within each city.
            Assert.Equal(new[] { "Ada", "Bea", "Cem" }, page("sortField=City ASCENDING, Firstname&pageNumber=1&pageSize=10"));
            Assert.Equal(new[] { "Cem", "Ada", "Bea" }, page("sortField=City DESCENDING, Firstname&pageNumber=1&pageSize=10"));
            // An empty firstName matches all three candidates.
            Assert.Equal(3, m_site.Admin.Get<int>("Candidate/name/" + name + "/count?firstName="));
        }

        [Fact]
        public void AnotherUsersCandidateIsReadNotWritten()
        {
            // USER1 may read candidates (R_MITARBEITER with READ rights only), not create, change or delete them.
            string name = TestData.Unique();
            int id = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Owned", Lastname = name, User = "ADMIN" });
            Api user1 = m_site.As("USER1", "user1");

            CandidateExtendedDTO candidate = user1.Get<CandidateExtendedDTO>("Candidate/" + id);
            Assert.Equal(name, candidate.Lastname);
            Assert.Equal(new[] { id }, user1.Post<List<CandidateDTO>>("Candidate/where?sortField=Id&pageNumber=1&pageSize=10", "Lastname = '" + name + "'").Select(c => c.Id));

            candidate.City = "Elsewhere";
            // All three requests are sent while the array is built, before any assertion runs.
            foreach (Response response in new[] { user1.Send("PUT", "Candidate/" + id, candidate), user1.Send("DELETE", "Candidate/" + id, null), user1.Send("POST", "Candidate/", candidate) })
            {
                Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
                Assert.Equal(3003, response.Fault.ErrorCode);
            }
            // City was never set, so a null shows that the refused PUT changed nothing.
            Assert.Null(m_site.Admin.Get<CandidateExtendedDTO>("Candidate/" + id).City);
        }

        [Theory]
        [InlineData("cv.xyz", "US")]
        [InlineData("cv.txt", "XX")]
        public void ConverterFailureIsAnApplicationError(string fileName, string language)
        {
            // An unknown file extension and an unknown language segment both fail the conversion,
            // with 400 and fault 1030.
            Response response = m_site.Admin.Send("POST", "Candidate/ParsedFromFile/" + language,
                new DocumentDTO { Module = DorviFenModule.Candidate, FileName = fileName, File = Encoding.UTF8.GetBytes("Jane Doe") });
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(1030, response.Fault.ErrorCode);
        }
    }
}
