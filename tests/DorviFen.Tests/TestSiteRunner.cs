using System;
using System.Configuration;
using System.IO;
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
    /// host's token repository), answered as the Authorization header that carries the token.
    /// </summary>
    public class TestSiteRunner : SiteRunner
    {
        public string CreateTokenHeader(string user, string password, string database, string appKey)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Token/", string.Empty, new StringWriter()));
            try
            {
                UserPrincipal principal = new SecurityBLL().CreateUserPrincipal(user, password, database);
                principal.AppKey = appKey;
                DateTime now = DateTime.Now;
                var token = new GarvoVexecurityToken(Guid.NewGuid(), "127.0.0.1", now, now.AddSeconds(TokenService.GetTokenValidPeriod()),
                                                     ConfigurationManager.AppSettings["TokenIssuer"], principal);
                UnityInstance.Container.Resolve<ITokenRepository>().Add(token);
                string encrypted = token.Encrypt(ConfigurationManager.AppSettings["TokenPassword"], ConfigurationManager.AppSettings["TokenSalt"]);
                return "SIP token=" + HttpUtility.UrlEncode(encrypted);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
