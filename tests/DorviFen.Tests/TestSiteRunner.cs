using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using DorviFen.Host;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.Service;
using DorviFen.Server.Service.Security;
using DorviFen.Server.Service.Security.Interface;
using Unity;

namespace DorviFen.Tests
{
    /// <summary>
    /// The host's runner with one more step for the tests, run in the site's application domain: what
    /// TokenService.IssueToken does after the licence check (principal of a seeded user, token in the
    /// host's token repository), answered as the Authorization header that carries the token (issued for
    /// the given caller address and issuer).
    /// </summary>
    public class TestSiteRunner : SiteRunner
    {
        public string CreateTokenHeader(string user, string password, string database, string appKey, string address = "127.0.0.1", string issuer = null)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Token/", string.Empty, new StringWriter()));
            try
            {
                UserPrincipal principal = new SecurityBLL().CreateUserPrincipal(user, password, database);
                principal.AppKey = appKey;
                DateTime now = DateTime.Now;
                var token = new GarvoVexecurityToken(Guid.NewGuid(), address, now, now.AddSeconds(TokenService.GetTokenValidPeriod()),
                                                     issuer ?? ConfigurationManager.AppSettings["TokenIssuer"], principal);
                UnityInstance.Container.Resolve<ITokenRepository>().Add(token);
                string encrypted = token.Encrypt(ConfigurationManager.AppSettings["TokenPassword"], ConfigurationManager.AppSettings["TokenSalt"]);
                return "SIP token=" + HttpUtility.UrlEncode(encrypted);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// Calls TokenService's GetToken, RenewToken or CancelToken for the token of the header, as the
        /// Token route would behind the licence check; answers the response as JSON (empty for CancelToken).
        /// </summary>
        public string CallTokenService(string operation, string authorizationHeader)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Token/", string.Empty, new StringWriter()));
            try
            {
                GarvoVexecurityToken token = GarvoVexecurityToken.Decrypt(ConfigurationManager.AppSettings["TokenPassword"], ConfigurationManager.AppSettings["TokenSalt"],
                                                                          HttpUtility.UrlDecode(authorizationHeader.Substring("SIP token=".Length)));
                object response = typeof(TokenService).GetMethod(operation).Invoke(new TokenService(), new object[] { token.Id.ToString() });
                return response == null ? string.Empty : Encoding.UTF8.GetString(Api.Serialize(response));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
