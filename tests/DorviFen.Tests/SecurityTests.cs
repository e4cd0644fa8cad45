/*
 * Sends requests with refused Authorization headers, and requests to wrong System paths with the
 * administrator's token, to the shared test site. It checks each answer's HTTP status and fault
 * code. All three theories go through AssertFault, so every refusal must also carry a message and
 * the version 1.0.0.0.
 */
using System.Net;
using DorviFen.Common.DTO.Exceptions;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// The rules the System and Token jobs rest on: the token checks of TokenAuthorizationManager and the
    /// fault answered for a wrong request.
    /// </summary>
    [Collection("site")]
    public class SecurityTests
    {
        /// <summary>
        /// This is the single TestSite of the "site" collection, which xUnit builds once and shares
        /// with every class in that collection.
        /// </summary>
        private readonly TestSite m_site;

        public SecurityTests(TestSite site)
        {
            m_site = site;
        }

        /// <summary>
        /// No header and a SIP header with only app_key both expect 3008. A Basic scheme, a SIP
        /// scheme without a token value, and a token value the site cannot read each expect their
        /// own code.
        /// </summary>
        [Theory]
        [InlineData(null, HttpStatusCode.Unauthorized, 3008)]
        [InlineData("Basic QURNSU46YWRtaW4=", HttpStatusCode.BadRequest, 4006)]
        [InlineData("SIP token", HttpStatusCode.BadRequest, 4004)]
        [InlineData("SIP app_key=DORVIFEN-API-TEST", HttpStatusCode.Unauthorized, 3008)]
        [InlineData("SIP token=bm90IGEgdG9rZW4=", HttpStatusCode.Unauthorized, 4010)]
        public void AuthorizationHeaderWithoutAValidTokenIsRefused(string header, HttpStatusCode status, int errorCode)
        {
            AssertFault(m_site.WithHeader(header).Send("GET", "System/OrgProfile", null), status, errorCode);
        }

        [Theory]
        [InlineData("10.20.30.40", null, 3010)]
        [InlineData("127.0.0.1", "urn:other:issuer", 3011)]
        public void TokenOfAnotherAddressOrIssuerIsRefused(string address, string issuer, int errorCode)
        {
            string header = m_site.Runner.CreateTokenHeader("ADMIN", "admin", "dbo", "DORVIFEN-API-TEST", address, issuer);
            AssertFault(m_site.WithHeader(header).Send("GET", "System/OrgProfile", null), HttpStatusCode.Unauthorized, errorCode);
        }

        [Theory]
        [InlineData("System/SmartCVUser/abc", HttpStatusCode.BadRequest, 1024)]
        [InlineData("System/FunctionalRights/NoModule/Create", HttpStatusCode.BadRequest, 1025)]
        [InlineData("System/Status/US/NoModule", HttpStatusCode.InternalServerError, -1)]
        public void WrongRequestAnswersTheFault(string path, HttpStatusCode status, int errorCode)
        {
            AssertFault(m_site.Admin.Send("GET", path, null), status, errorCode);
        }

        /// <summary>
        /// The status, code, message and version must all match for the case to pass.
        /// </summary>
        private static void AssertFault(Response response, HttpStatusCode status, int errorCode)
        {
            Assert.Equal(status, response.Status);
            DorviFenAPIFault fault = response.Fault;
            Assert.Equal(errorCode, fault.ErrorCode);
            Assert.False(string.IsNullOrEmpty(fault.Message));
            Assert.Equal("1.0.0.0", fault.Version);
        }
    }
}
