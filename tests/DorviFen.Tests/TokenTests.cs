/*
 * Tests the Token route in two ways. One is an issuing request over HTTP, which must meet the
 * licence check. The other is a runner-made token that is read, renewed and cancelled through
 * TestSiteRunner.CallTokenService, while real requests to System/OrgProfile show whether the site
 * still accepts it.
 */
using System.Collections.Generic;
using System.Net;
using System.Web;
using DorviFen.Common.DTO.System;
using DorviFen.Common.DTO.Token;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// The Token route. Its licence check stays in force, so issuing answers the licence error
    /// here; get, renew and cancel run behind it (TestSiteRunner.CallTokenService) and their effect is seen over HTTP.
    /// </summary>
    [Collection("site")]
    public class TokenTests
    {
        private readonly TestSite m_site;

        public TokenTests(TestSite site)
        {
            m_site = site;
        }

        [Fact]
        public void IssueTokenIsCheckedForTheLicenceBeforeTheCredentials()
        {
            // The password is wrong, so a 4013 answer rather than a credentials fault shows that
            // the licence check comes first.
            Response response = m_site.WithHeader("SIP sip_username=ADMIN sip_password=wrong sip_database=dbo app_key=DORVIFEN-API-TEST")
                .Send("POST", "Token/", new RequestSecurityTokenDTO { TokenType = "urn:dorvifen:tokens:type" });
            Assert.Equal(HttpStatusCode.BadRequest, response.Status);
            Assert.Equal(4013, response.Fault.ErrorCode);
        }

        [Fact]
        public void TokenIsReadRenewedAndCancelled()
        {
            string header = m_site.Runner.CreateTokenHeader("ADMIN", "admin", "dbo", "DORVIFEN-API-TEST");

            RequestSecurityTokenResponseDTO token = Read(m_site.Runner.CallTokenService("GetToken", header));
            // GetToken answers the encrypted token, which is URL-encoded into a new header to show
            // that the site accepts it.
            Api again = m_site.WithHeader("SIP token=" + HttpUtility.UrlEncode(token.RequestedSecurityToken));
            Assert.NotEmpty(again.Get<List<SysOrgProfileDTO>>("System/OrgProfile"));

            // Each call decrypts the same header to the same token id, so renewing keeps the id
            // and the next GetToken must report the renewed expiry.
            RequestSecurityTokenResponseDTO renewed = Read(m_site.Runner.CallTokenService("RenewToken", header));
            Assert.Equal(token.TokenId, renewed.TokenId);
            Assert.True(renewed.ValidTo >= token.ValidTo);
            Assert.Equal(renewed.ValidTo, Read(m_site.Runner.CallTokenService("GetToken", header)).ValidTo);

            // After cancelling, the header built from GetToken's answer, which names the same
            // token, must be refused with 3009.
            m_site.Runner.CallTokenService("CancelToken", header);
            Response refused = again.Send("GET", "System/OrgProfile", null);
            Assert.Equal(HttpStatusCode.Unauthorized, refused.Status);
            Assert.Equal(3009, refused.Fault.ErrorCode);
        }

        /// <summary>
        /// The JSON is wrapped in a Response body so that it is parsed the same way as an HTTP
        /// answer.
        /// </summary>
        private static RequestSecurityTokenResponseDTO Read(string json)
        {
            return Api.Read<RequestSecurityTokenResponseDTO>(new Response { Body = json });
        }
    }
}
