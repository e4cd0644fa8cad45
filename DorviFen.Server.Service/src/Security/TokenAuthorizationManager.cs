/*
 * Decides whether each incoming WCF call may run. Publicly available operations pass at once. Any
 * other call needs an encrypted token among the Authorization header elements, and that token must
 * decrypt with the configured password and salt, still be in the in-memory token repository, be
 * within its dates, and pass the issuer and caller-address checks. Each failed check throws a
 * DorviFenAPISecurityException carrying a ServiceErrorCodes value, so the method only ever returns
 * true. After the checks pass, sliding expiration may renew the token, session activity is
 * recorded and the token's principal is published for the operation.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web;

using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.Service.Resources;

#endregion

namespace DorviFen.Server.Service.Security
{
    /// <summary>
    /// Authorization manager of every route but Token: the Authorization header carries the
    /// encrypted token that TokenService issued (SIP token=...), and the token's principal runs
    /// the call.
    /// </summary>
    public class TokenAuthorizationManager : Base.GarvoVexerviceAuthorizationManager
    {
        #region Private Members

        private static readonly string AuthorizationHeaderToken = "token"; // this is the key, we only require the value

        #endregion

        #region TokenAuthorizationManager Members

        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            // Public operations return here, before any token work, so no "Principal" entry is set
            // for them.
            if (IsPubliclyAvailable(operationContext))
            {
                return true;
            }

            // A call without the HTTP request property has no headers to read a token from, and it
            // is reported as NoToken.
            if (!operationContext.IncomingMessageProperties.ContainsKey(HttpRequestMessageProperty.Name))
            {
                throw new DorviFenAPISecurityException((int)ServiceErrorCodes.NoToken, Messages.NoHttpHeadersMessage);
            }

            base.CheckAccessCore(operationContext);

            string encryptedToken;
            // The token is read from m_authZDict only after the base check has run. An empty value
            // counts as missing: "token=" gives "" and NoToken.
            if (!m_authZDict.TryGetValue(AuthorizationHeaderToken, out encryptedToken) || string.IsNullOrEmpty(encryptedToken))
            {
                throw new DorviFenAPISecurityException((int)ServiceErrorCodes.NoToken, Messages.NoTokenValue);
            }

            GarvoVexecurityToken token;
            try
            {
                token = GarvoVexecurityToken.Decrypt(ConfigurationManager.AppSettings[AppSettingsKeys.TokenPassword],
                                                     ConfigurationManager.AppSettings[AppSettingsKeys.TokenSalt],
                                                     encryptedToken);
            }
            catch (Exception)
            {
                // Any exception from Decrypt becomes MalformedToken, and the original exception is
                // not passed on.
                throw new DorviFenAPISecurityException((int)ServiceErrorCodes.MalformedToken, Messages.MalformedTokenMessage);
            }

            // Only a token that is still in the repository is valid; a cancelled or expired one is gone.
            TokenService tokenService = new TokenService();
            // A repository of any type other than InMemoryTokenRepository gives null here, and
            // then every token is refused as TokenExpired.
            var repository = tokenService.GetTokenRepository() as InMemoryTokenRepository;
            // A token missing from the repository and a token outside its dates both get the same
            // TokenExpired code.
            if (repository == null || !repository.ValidateToken(token) || !token.ValidateDates())
            {
                throw new DorviFenAPISecurityException((int)ServiceErrorCodes.TokenExpired, Messages.TokenExpired);
            }

            if (!token.ValidateIssuer(new[] { tokenService.GetIssuer() }))
            {
                throw new DorviFenAPISecurityException((int)ServiceErrorCodes.TokenInvalidIssuer, Messages.TokenInvalidIssuer);
            }

            var endpoint = operationContext.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            // If the property is absent or of another type, endpoint is null and the call is
            // refused as TokenInvalidIP.
            if (endpoint == null || !token.ValidateIP(endpoint.Address))
            {
                throw new DorviFenAPISecurityException((int)ServiceErrorCodes.TokenInvalidIP, Messages.TokenInvalidIP);
            }

            bool slidingExpiration;
            // bool.TryParse ignores case, so "True" also enables renewal. A missing or unparsable
            // setting leaves renewal off.
            if (bool.TryParse(ConfigurationManager.AppSettings[AppSettingsKeys.TokenSlidingExpiration], out slidingExpiration) && slidingExpiration)
            {
                token.Renew(TokenService.GetTokenValidPeriod());
                // Renew changes the decrypted token, and this assignment stores that renewed
                // object in the repository under its Id.
                repository[token.Id] = token;
            }

            APILoginSessionList sessions = tokenService.GetConnectedUsers();
            // Activity is recorded only for calls that passed every check above.
            sessions.UpdateActivity(token.Id);
            sessions.CleanOldSessions(tokenService);

            // put the token's principal in the Principal property of the AuthorizationContext object; it will be available throughout the whole execution of the service operation.
            IDictionary<string, object> authorizationCtxProperties = operationContext.ServiceSecurityContext.AuthorizationContext.Properties;
            // The host's AuthorizingInvoker copies this value into Thread.CurrentPrincipal under
            // PrincipalPermissionMode.Custom, and it throws if the value is absent or not an
            // IPrincipal.
            authorizationCtxProperties["Principal"] = token.UserPrincipal;
            return true;
        }

        protected override Dictionary<string, string> AggregateAuthorizationElements(Dictionary<string, string> dict, string rawNameValue)
        {
            // A blank element is skipped without error.
            if (string.IsNullOrWhiteSpace(rawNameValue))
            {
                return dict;
            }

            // The token is base64, so only the first '=' separates name and value.
            int separator = rawNameValue.IndexOf('=');
            if (separator < 0)
            {
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.MissingEqualsCharAuthorizationHeader, Messages.MissingEqualsCharAuthorizationHeaderMessage);
            }

            // Example: "token=ab+c==" has its separator at index 5, which gives the name "token"
            // and the value "ab c==". UrlDecode turns a bare '+' into a space, so a '+' in the
            // token must arrive as %2B.
            string name = HttpUtility.UrlDecode(rawNameValue.Substring(0, separator));
            // The duplicate check runs on decoded names, so "to%6Ben" and "token" collide. Without
            // this check, dict.Add would throw an ArgumentException instead of the coded
            // exception.
            if (dict.ContainsKey(name))
            {
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.RepeatedNameAuthorizationHeader, Messages.RepeatedNameAuthorizationHeaderMessage);
            }

            dict.Add(name, HttpUtility.UrlDecode(rawNameValue.Substring(separator + 1)));
            return dict;
        }

        #endregion
    }
}
