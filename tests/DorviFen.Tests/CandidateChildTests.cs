/*
 * Exercises the routes for a candidate's child records and for the candidate's photo, résumé,
 * imported résumé and search filter. The child tests each make a fresh candidate and hand
 * ChildCrud.Run a new child plus one change; Run takes that child through create, read, update,
 * list, count and delete, then answers the updated child for the test to check. Photo, résumé and
 * filter are checked step by step, and each of these ends with a read that answers an Id of -1
 * after the delete. The last two tests check paging and sorting of a child list, and that a
 * restricted user cannot delete the children of an admin's candidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// The CRUD a candidate's child takes on its route (Candidate/ or SmartCV/): create, read, update,
    /// list and count for the candidate, delete; answers the child as read after the update.
    /// </summary>
    internal static class ChildCrud
    {
        public static T Run<T>(Api api, string route, T child, Action<T> change) where T : DTOBase<int>
        {
            // The route answers the new child's id, and every later URL is built from it.
            int id = api.Post<int>(route, child);
            T read = api.Get<T>(route + "/" + id);
            // The change is applied to the copy read back, so the Put sends every field as the
            // host stored it plus the one edit.
            change(read);
            api.Put<object>(route + "/" + id, read);
            read = api.Get<T>(route + "/" + id);
            // DTOBase<int> only guarantees Id, so CandidateId is found by reflection. For a T
            // without that property GetProperty answers null and the call throws.
            int candidateId = (int)typeof(T).GetProperty("CandidateId").GetValue(read);
            // The candidate is new, so its list must hold exactly this one child.
            Assert.Equal(new[] { id }, api.Get<List<T>>(route + "?candidateId=" + candidateId + "&sortField=Id&pageNumber=1&pageSize=10").Select(c => c.Id));
            Assert.Equal(1, api.Get<int>(route + "/count?candidateId=" + candidateId));
            api.Delete(route + "/" + id);
            // Counting again after the delete proves the child is gone; the object returned is the
            // one read before the deletion.
            Assert.Equal(0, api.Get<int>(route + "/count?candidateId=" + candidateId));
            return read;
        }
    }

    [Collection("site")]
    public class CandidateChildTests
    {
        private readonly TestSite m_site;

        public CandidateChildTests(TestSite site)
        {
            m_site = site;
        }

        [Fact]
        public void Education()
        {
            // The change sets a field the create left empty, so the checks see both posted and
            // edited values.
            CandidateEducationDTO read = ChildCrud.Run(m_site.Admin, "Candidate/Education",
                new CandidateEducationDTO { CandidateId = m_site.NewCandidate(TestData.Unique()), Title = "Mathematics", Institution = "Cambridge", FromYear = 1931, ToYear = 1934 },
                e => e.Degree = "BA");
            Assert.Equal("Cambridge", read.Institution);
            Assert.Equal("BA", read.Degree);
            Assert.Equal(1934, read.ToYear);
        }

        [Fact]
        public void Experience()
        {
            // Continously is posted as false and must still read back false after the update.
            CandidateExperienceDTO read = ChildCrud.Run(m_site.Admin, "Candidate/Experience",
                new CandidateExperienceDTO { CandidateId = m_site.NewCandidate(TestData.Unique()), Company = "NPL", Activity = "ACE", FromYear = 1945, Continously = false },
                e => e.ToYear = 1947);
            Assert.Equal("NPL", read.Company);
            Assert.Equal(1947, read.ToYear);
            Assert.False(read.Continously);
        }

        [Fact]
        public void Reference()
        {
            CandidateReferenceDTO read = ChildCrud.Run(m_site.Admin, "Candidate/Reference",
                new CandidateReferenceDTO { CandidateId = m_site.NewCandidate(TestData.Unique()), Company = "Bletchley", Lastname = "Knox", ReferenceChecked = true },
                r => r.ReferenceText = "excellent");
            Assert.Equal("Knox", read.Lastname);
            Assert.Equal("excellent", read.ReferenceText);
            Assert.True(read.ReferenceChecked);
        }

        [Fact]
        public void Certificate()
        {
            // The certificate date must survive the JSON round trip and compare equal to the
            // posted value.
            CandidateCertificateDTO read = ChildCrud.Run(m_site.Admin, "Candidate/Certificate",
                new CandidateCertificateDTO { CandidateId = m_site.NewCandidate(TestData.Unique()), Name = "OBE", Date = new DateTime(1946, 6, 1), Year = 1946 },
                c => c.Description = "Order of the British Empire");
            Assert.Equal("OBE", read.Name);
            Assert.Equal(new DateTime(1946, 6, 1), read.Date);
            Assert.Equal("Order of the British Empire", read.Description);
        }

        [Fact]
        public void Association()
        {
            CandidateAssociationDTO read = ChildCrud.Run(m_site.Admin, "Candidate/Association",
                new CandidateAssociationDTO { CandidateId = m_site.NewCandidate(TestData.Unique()), AssociationName = "Royal Society", StartDate = new DateTime(1951, 3, 15) },
                a => a.Position = "Fellow");
            Assert.Equal("Royal Society", read.AssociationName);
            Assert.Equal("Fellow", read.Position);
        }

        [Fact]
        public void Publication()
        {
            CandidatePublicationDTO read = ChildCrud.Run(m_site.Admin, "Candidate/Publication",
                new CandidatePublicationDTO { CandidateId = m_site.NewCandidate(TestData.Unique()), Subject = "On Computable Numbers", PublishDate = new DateTime(1936, 11, 12) },
                p => p.Link = "https://example.org/computable");
            Assert.Equal("On Computable Numbers", read.Subject);
            Assert.Equal("https://example.org/computable", read.Link);
        }

        [Fact]
        public void Photo()
        {
            int candidateId = m_site.NewCandidate(TestData.Unique());
            // The photo is posted under the candidate's own id, and Post<object> ignores whatever
            // the route answers.
            m_site.Admin.Post<object>("Candidate/Photo", new CandidatePhotoDTO { Id = candidateId, Photo = new byte[] { 0x89, 0, 0x5C, 0x27, 0 } });
            Assert.Equal(new byte[] { 0x89, 0, 0x5C, 0x27, 0 }, m_site.Admin.Get<CandidatePhotoDTO>("Candidate/Photo/" + candidateId).Photo);
            // The Put replaces the photo with a shorter array, so a read that kept bytes of the
            // old photo would fail the next check.
            m_site.Admin.Put<object>("Candidate/Photo/" + candidateId, new CandidatePhotoDTO { Id = candidateId, Photo = new byte[] { 4, 5 } });
            Assert.Equal(new byte[] { 4, 5 }, m_site.Admin.Get<CandidatePhotoDTO>("Candidate/Photo/" + candidateId).Photo);
            m_site.Admin.Delete("Candidate/Photo/" + candidateId);
            // After the delete the route still answers a 2xx status, since Get would otherwise
            // throw; the DTO it answers has Id -1.
            Assert.Equal(-1, m_site.Admin.Get<CandidatePhotoDTO>("Candidate/Photo/" + candidateId).Id);
        }

        [Fact]
        public void Resume()
        {
            int candidateId = m_site.NewCandidate(TestData.Unique());
            // A unique word makes the wildcard search below match this résumé only.
            string word = "W" + TestData.Unique();
            m_site.Admin.Post<object>("Candidate/Resume", new CandidateResumeDTO { Id = candidateId, CVText = "first " + word });
            // The Put replaces the first text, and the search pattern ends with the word, so it
            // matches the new text.
            m_site.Admin.Put<object>("Candidate/Resume/" + candidateId, new CandidateResumeDTO { Id = candidateId, CVText = "second " + word });
            Assert.Equal("second " + word, m_site.Admin.Get<CandidateResumeDTO>("Candidate/Resume/" + candidateId).CVText);

            // '*' is the wildcard of the where syntax, and the clause travels as a JSON string
            // through Api.Serialize.
            string where = "CVText LIKE '*" + word + "'";
            // The where route pages like the list routes and answers the candidate's id as the
            // résumé's Id.
            Assert.Equal(new[] { candidateId }, m_site.Admin.Post<List<CandidateResumeDTO>>("Candidate/Resume/where?sortField=Id&pageNumber=1&pageSize=10", where).Select(r => r.Id));
            Assert.Equal(1, m_site.Admin.Post<int>("Candidate/Resume/where/count", where));

            m_site.Admin.Delete("Candidate/Resume/" + candidateId);
            Assert.Equal(-1, m_site.Admin.Get<CandidateResumeDTO>("Candidate/Resume/" + candidateId).Id);
        }

        [Fact]
        public void ImportedResume()
        {
            int candidateId = m_site.NewCandidate(TestData.Unique());
            m_site.Admin.Post<object>("Candidate/ImportedResume", new CandidateImportedResumeDTO { Id = candidateId, CVText = "typed", DocumentKey = "key" });
            m_site.Admin.Put<object>("Candidate/ImportedResume/" + candidateId, new CandidateImportedResumeDTO { Id = candidateId, CVText = "retyped", DocumentKey = "key" });
            Assert.Equal("retyped", m_site.Admin.Get<CandidateImportedResumeDTO>("Candidate/ImportedResume/" + candidateId).CVText);
            m_site.Admin.Delete("Candidate/ImportedResume/" + candidateId);
            Assert.Equal(-1, m_site.Admin.Get<CandidateImportedResumeDTO>("Candidate/ImportedResume/" + candidateId).Id);

            // Runs after the earlier record was deleted; the imported résumé read next holds the
            // file's text as CVText.
            int documentId = m_site.Admin.Post<int>("Candidate/ImportedResume/FromFile", new DocumentDTO
            {
                Module = DorviFenModule.Candidate, ParentId = candidateId, FileName = "cv.txt", File = Encoding.UTF8.GetBytes("Ten years of Prolog and Lisp.")
            });
            Assert.True(documentId > 0);
            CandidateImportedResumeDTO imported = m_site.Admin.Get<CandidateImportedResumeDTO>("Candidate/ImportedResume/" + candidateId);
            // Compared after trimming, so whitespace around the extracted text does not matter.
            Assert.Equal("Ten years of Prolog and Lisp.", imported.CVText.Trim());
            // Only the start of the key is fixed: it must begin with the file name.
            Assert.StartsWith("cv.txt", imported.DocumentKey);
        }

        [Fact]
        public void Filter()
        {
            // The generated filter read next is checked for this must-have skill.
            int positionId = m_site.Admin.Post<int>("Position/", new PositionDTO { JobTitle = "Filter " + TestData.Unique(), MustHaveSkills = "Cobol" });
            // Asking by positionId answers a filter derived from the position. The test expects
            // Type 3 and the skill in Filter1, and it passes Filter1 as the failure message.
            CandidateFilterDTO auto = m_site.Admin.Get<CandidateFilterDTO>("Candidate/Filter/positionId=" + positionId);
            Assert.Equal(3, auto.Type);
            Assert.True(auto.Filter1.Contains("Cobol"), auto.Filter1);

            // A stored filter of Type 1 for the same position, whose id is used with the id=
            // route.
            int id = m_site.Admin.Post<int>("Candidate/Filter", new CandidateFilterDTO { PositionId = positionId, Type = 1, Name = "mine", User = "ADMIN", Profession = "Engineer", Date = DateTime.Today });
            CandidateFilterDTO filter = m_site.Admin.Get<CandidateFilterDTO>("Candidate/Filter/id=" + id);
            Assert.Equal("mine", filter.Name);
            Assert.Equal("Engineer", filter.Profession);
            // An XML-like value in Filter3 must round-trip through JSON unchanged.
            filter.Filter3 = "<F/>";
            m_site.Admin.Put<object>("Candidate/Filter/" + id, filter);
            Assert.Equal("<F/>", m_site.Admin.Get<CandidateFilterDTO>("Candidate/Filter/id=" + id).Filter3);
            // A large page is used so the new filter is found without knowing how many other
            // filters exist.
            Assert.True(m_site.Admin.Get<List<CandidateFilterDTO>>("Candidate/Filter?sortField=Profession DESC&pageNumber=1&pageSize=500").Any(f => f.Id == id));
            // Only a lower bound is asserted, because other tests' filters share the site.
            Assert.True(m_site.Admin.Get<int>("Candidate/Filter/count") >= 2);
            m_site.Admin.Delete("Candidate/Filter/" + id);
            Assert.Equal(-1, m_site.Admin.Get<CandidateFilterDTO>("Candidate/Filter/id=" + id).Id);
        }

        [Fact]
        public void ChildListsArePagedAndSortedByPropertyNames()
        {
            int candidateId = m_site.NewCandidate(TestData.Unique());
            // Posted out of order, so the page order comes from the sort field and not from
            // insertion.
            foreach (int year in new[] { 1990, 2010, 2000 })
            {
                m_site.Admin.Post<int>("Candidate/Education", new CandidateEducationDTO { CandidateId = candidateId, Title = "Y" + year, FromYear = year });
            }
            string list = "Candidate/Education?candidateId=" + candidateId + "&pageSize=2&sortField=";
            // Page size 2 sorted by FromYear descending: page 1 holds the two later years and page
            // 2 the earliest.
            Assert.Equal(new[] { "Y2010", "Y2000" }, m_site.Admin.Get<List<CandidateEducationDTO>>(list + "FromYear DESC&pageNumber=1").Select(e => e.Title));
            Assert.Equal(new[] { "Y1990" }, m_site.Admin.Get<List<CandidateEducationDTO>>(list + "FromYear DESC&pageNumber=2").Select(e => e.Title));
            // A sort field that is no property name of the DTO is refused with 400 and fault code
            // 4001. Send is used here so the status can be read instead of thrown.
            Response response = m_site.Admin.Send("GET", list + "VON_J&pageNumber=1", null);
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(4001, response.Fault.ErrorCode);
        }

        // Rule: a user who may view but not edit or delete another owner's candidate deletes none of its children.
        [Fact]
        public void ChildOfAnotherOwnersCandidateIsNotDeletedByAViewer()
        {
            // The viewer's Api is built from the returned name and its lowercase form.
            string name = TestData.RestrictedUser("MITARBEITER", "Edit,Delete");
            Api viewer = m_site.As(name, name.ToLowerInvariant());
            // Owned by ADMIN, so to the viewer this is another owner's candidate.
            int candidateId = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Sam", Lastname = TestData.Unique(), User = "ADMIN" });
            var children = new Dictionary<string, object>
            {
                { "Candidate/Certificate", new CandidateCertificateDTO { CandidateId = candidateId, Name = "OBE" } },
                { "Candidate/Association", new CandidateAssociationDTO { CandidateId = candidateId, AssociationName = "Royal Society" } },
                { "Candidate/Publication", new CandidatePublicationDTO { CandidateId = candidateId, Subject = "Computable Numbers" } },
            };
            foreach (KeyValuePair<string, object> child in children)
            {
                // Each child is created by the admin on its own route, so the count check below is
                // made per route.
                int id = m_site.Admin.Post<int>(child.Key, child.Value);
                // The viewer's delete is refused with 401 and fault 3004, and the admin's count of
                // 1 shows that nothing was deleted.
                Response response = viewer.Send("DELETE", child.Key + "/" + id, null);
                Assert.Equal(HttpStatusCode.Unauthorized, response.Status);
                Assert.Equal(3004, response.Fault.ErrorCode);
                Assert.Equal(1, m_site.Admin.Get<int>(child.Key + "/count?candidateId=" + candidateId));
            }
        }
    }
}
