using System.Net;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Token;
using Xunit;

namespace DorviFen.Tests
{
    [Collection("site")]
    public class SmokeTests
    {
        private readonly TestSite m_site;

        public SmokeTests(TestSite site)
        {
            m_site = site;
        }

        [Fact]
        public void VersionIsPublic()
        {
            Assert.Equal("1.0.0.0", m_site.WithHeader(null).Get<string>("System/Version"));
        }

        [Fact]
        public void IssueTokenAnswersTheLicenceError()
        {
            Response response = m_site.WithHeader("SIP sip_username=ADMIN sip_password=admin sip_database=dbo app_key=DORVIFEN-API-TEST")
                .Send("POST", "Token/", new RequestSecurityTokenDTO { TokenType = "urn:dorvifen:tokens:type" });
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(4013, response.Fault.ErrorCode);
        }

        [Fact]
        public void CandidateIsCreatedAndRead()
        {
            int id = m_site.Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Ada", Lastname = "Lovelace", City = "London" });
            CandidateExtendedDTO candidate = m_site.Admin.Get<CandidateExtendedDTO>("Candidate/" + id);
            Assert.Equal("Lovelace", candidate.Lastname);
            Assert.Equal("London", candidate.City);
        }
    }
}
