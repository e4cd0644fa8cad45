/*
 * Base class for header-token checks on incoming REST calls. CheckAccessCore reads the
 * Authorization header, or X-Authorization if that is absent, and requires the expected scheme
 * prefix. It then passes each space-separated piece to the derived AggregateAuthorizationElements,
 * which builds a name/value dictionary. The result is stored in a per-thread static that derived
 * classes can read. IsPubliclyAvailable is a separate check that admits version and help URLs with
 * an anonymous principal.
 */
#region Includes
using System;
using System.Collections.Generic;
using System.IdentityModel.Policy;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Text;
using System.Text.RegularExpressions;

using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.BusinessLogic.Security.Interface;
using DorviFen.Server.Service.Helper;

using Messages = DorviFen.Server.Service.Resources.Messages;
#endregion

namespace DorviFen.Server.Service.Security.Base
{
    public abstract class GarvoVexerviceAuthorizationManager : ServiceAuthorizationManager
    {
        #region Fields
        /// <summary>
        /// ThreadStatic gives each thread its own copy, so requests on different threads never
        /// overwrite each other's parsed values. On each thread it starts null until
        /// CheckAccessCore assigns it.
        /// </summary>
        [ThreadStatic]
        protected static Dictionary<string, string> m_authZDict;
        #endregion

        #region Methods
        /// <summary>
        /// Fold step: it receives the dictionary built so far plus one raw piece and returns the
        /// dictionary for the next piece. Throwing DorviFenAPIWrongArgumentException here surfaces
        /// as error 4004.
        /// </summary>
        protected abstract Dictionary<string, string> AggregateAuthorizationElements(Dictionary<string, string> dict, string rawNameValue);

        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            base.CheckAccessCore(operationContext);

            // Obtain the authorization token from the HTTP headers of the message
            Message message = operationContext.RequestContext.RequestMessage;
            var httpReq = (HttpRequestMessageProperty)message.Properties[HttpRequestMessageProperty.Name];
            WebHeaderCollection headers = httpReq.Headers;
            if (headers == null)
            {
                throw new DorviFenAPISecurityException(3008, Messages.NoAuthorizationHeaderMessage);
            }

            // Try to get the authorization header
            string authorization = headers[HttpRequestHeader.Authorization] ?? headers["X-Authorization"];
            if (string.IsNullOrEmpty(authorization))
            {
                throw new DorviFenAPISecurityException(3008, Messages.NoAuthorizationHeaderMessage);
            }

            // If there is an authorization header, and the authorization starts with our scheme...
            if (!authorization.StartsWith(AuthorizationHeaderPrefix, StringComparison.OrdinalIgnoreCase))
            {
                // The prefix test ignores case, so "sip ..." passes as well as "SIP ...". Any
                // other scheme fails with 4006.
                throw new DorviFenAPIWrongArgumentException(4006, Messages.WrongAuthorizationSchemeHeaderMessage);
            }

            // Get the content of the authorization header (minus the scheme)
            var authorizationValues = authorization.Substring(AuthorizationHeaderPrefix.Length + 1);
            try
            {
                // The Substring call skips the prefix plus one separator character, so "SIP a=1
                // b=2" leaves "a=1 b=2". That splits into "a=1" and "b=2", which are folded into a
                // fresh dictionary. Doubled spaces reach the aggregator as empty pieces.
                m_authZDict = authorizationValues.Split(' ')
                    .Aggregate(new Dictionary<string, string>(), AggregateAuthorizationElements);
            }
            catch (DorviFenAPIWrongArgumentException)
            {
                throw new DorviFenAPIWrongArgumentException(4004, Messages.WrongAuthorizationParametersMessage);
            }

            // Reaching here only means the header was present and parsed; none of the parsed
            // values are checked in this method.
            return true;
        }

        protected bool IsPubliclyAvailable(OperationContext operationContext)
        {
            // GetLeftPart(UriPartial.Path) drops the query and fragment, so they cannot affect the
            // suffix or regex tests.
            string currentUri = operationContext.IncomingMessageHeaders.To.GetLeftPart(UriPartial.Path);

            // Slashes are stripped from the route, so a route of "/System" yields "System/Version"
            // as the required URI ending.
            string version = string.Format("{0}/{1}",
                                                 SystemService.Route.Replace("/", string.Empty),
                                                 "Version");

            // Route names are joined with "|" and inserted unescaped, so routes Candidate and
            // SmartCV give (Candidate|SmartCV)/help. The match is unanchored, and any URI
            // containing such a segment qualifies.
            const string help = @"(\w|/|:)+({0})/help(/(\w|/)+)?";
            var routes = new StringBuilder();
            for (int i = 0; i < Global.Routes.Count; i++)
            {
                routes.Append(Global.Routes[i]);
                if (i < Global.Routes.Count - 1)
                {
                    routes.Append("|");
                }
            }

            Regex helpRegex = new Regex(string.Format(help, routes.ToString()), RegexOptions.IgnoreCase);

            if (currentUri.ToString().EndsWith(version) || helpRegex.IsMatch(currentUri.ToString()))
            {
                // Bypass authentication
                ISecurityBLL iSecurityBLL = new SecurityBLL();
                UserPrincipal anonymousUserPrincipal = iSecurityBLL.CreateAnonymousUserPrincipal();
                IDictionary<string, object> authorizationContext = operationContext.ServiceSecurityContext.AuthorizationContext.Properties;
                // The anonymous principal goes under "Principal", the key that custom principal
                // mode reads.
                authorizationContext["Principal"] = anonymousUserPrincipal;
                return true;
            }

            return false;
        }
        #endregion

        #region Attributes
        protected static readonly string AuthorizationHeaderPrefix = "SIP";
        #endregion
    }
}
