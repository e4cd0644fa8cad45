/*
 * Issues, renews, looks up and cancels encrypted security tokens over WCF, and keeps a static
 * in-memory list of login sessions next to the token repository. IssueToken checks the requested
 * token type and the current UserPrincipal, builds a token carrying the caller's remote address,
 * encrypts it with the configured password and salt, stores it in the repository and then records
 * an APILoginSession. CancelToken removes a token from both places and is also what the session
 * list calls when it drops idle or surplus sessions. Lifetime, type and issuer come from app
 * settings with built-in defaults.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IdentityModel.Tokens;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Threading;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Token;
using DorviFen.Server.BusinessLogic.Apps;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.Service.Resources;
using DorviFen.Server.Service.Security;
using DorviFen.Server.Service.Security.Interface;
using Microsoft.Practices.Unity;
using Unity;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.Service.Data.Repositories.Mocks;
using DorviFen.Common.DTO.Apps;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// Per-call instancing creates a TokenService for every request, so the repository is resolved
    /// from the Unity container each time, while LoginSessions, being static, is shared by all of
    /// them.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class TokenService : ITokenService
    {
        public static readonly string Route = "Token";
        /// <summary>
        /// Fallback lifetime in seconds, 36000, which is ten hours, used when the setting is
        /// missing or not an integer.
        /// </summary>
        private static readonly int DefaultTokenValidPeriod = 36000;
        private static readonly string DefaultTokenType = "http://vendor.example/tokens/securityToken/type";
        private static readonly string DefaultIssuer = "http://vendor.example/tokens/securityToken/issuer";
        /// <summary>
        /// Static so that sessions recorded by one request are visible to later ones;
        /// GetConnectedUsers hands out this same object.
        /// </summary>
        private static APILoginSessionList LoginSessions = new APILoginSessionList();

        private ITokenRepository m_tokenRepository;

        /// <summary>
        /// The concrete token store depends on what the Unity container has registered for
        /// ITokenRepository.
        /// </summary>
        public TokenService()
        {
            m_tokenRepository = UnityInstance.Container.Resolve<ITokenRepository>();
        }

        public ITokenRepository GetTokenRepository()
        {
            return m_tokenRepository;
        }

        public APILoginSessionList GetConnectedUsers()
        {
            return LoginSessions;
        }

        /// <summary>
        /// Two lookups: the app by its key, then the app-user link by app id and user name; if
        /// either IsValidId is false the user counts as not assigned.
        /// </summary>
        protected bool UserIsAssignedToApp(string appKey, string userName)
        {
            AppsBLL appsLogic = new AppsBLL();
            AppsDTO app = appsLogic.GetByIdentificator(appKey);

            if (!app.IsValidId) return false;

            AppsUserBLL assignedAppLogic = new AppsUserBLL();
            AppsUserDTO assignedApp = assignedAppLogic.GetByIdAndUser(app.Id, userName);

            if (assignedApp.IsValidId) return true;
            else return false;
        }

        /// <summary>
        /// Gets the token valid period
        /// </summary>
        /// <returns></returns>
        public static int GetTokenValidPeriod()
        {
            // Any string Int32.TryParse accepts is used as is, e.g. "3600" gives one hour; a
            // missing setting or "1h" falls back to 36000.
            string validPeriod = ConfigurationManager.AppSettings[AppSettingsKeys.TokenValidPeriod];
            int result;

            if (Int32.TryParse(validPeriod, out result))
            {
                return result;
            }

            return DefaultTokenValidPeriod;
        }

        /// <summary>
        /// Gets the type of token.
        /// </summary>
        /// <returns></returns>
        private string GetTokenType()
        {
            // A missing or empty setting falls back to the default; IssueToken compares the
            // request's type against this exact string.
            string tokenType = ConfigurationManager.AppSettings[AppSettingsKeys.TokenType];

            if (String.IsNullOrEmpty(tokenType))
            {
                tokenType = DefaultTokenType;
            }

            return tokenType;
        }

        /// <summary>
        /// Gets the issuer.
        /// </summary>
        /// <returns></returns>
        internal string GetIssuer()
        {
            string issuer = ConfigurationManager.AppSettings[AppSettingsKeys.TokenIssuer];

            if (String.IsNullOrEmpty(issuer))
            {
                issuer = DefaultIssuer;
            }

            return issuer;
        }

        /// <summary>
        /// Encrypts the token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private string EncryptToken(GarvoVexecurityToken token)
        {
            // Both values come from app settings; if either is missing or whitespace, encryption
            // stops with error 3005 instead of running with an empty key.
            string password = ConfigurationManager.AppSettings[AppSettingsKeys.TokenPassword];
            string salt = ConfigurationManager.AppSettings[AppSettingsKeys.TokenSalt];

            if (String.IsNullOrWhiteSpace(password) || String.IsNullOrWhiteSpace(salt))
            {
                throw new DorviFenAPISecurityException(3005, Messages.AuthorizationServiceFailedMessage);
            }

            return token.Encrypt(password, salt);
        }

        /// <summary>
        /// Issues the token.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public RequestSecurityTokenResponseDTO IssueToken(RequestSecurityTokenDTO request)
        {
            RequestSecurityTokenResponseDTO response = new RequestSecurityTokenResponseDTO();

            // Any other token type is refused with error 6001 in the else branch.
            if (request.TokenType == GetTokenType())
            {
                UserPrincipal userPrincipal = Thread.CurrentPrincipal as UserPrincipal;

                // Tokens are only issued when a UserPrincipal has already been set on the thread;
                // anything else fails with 3005.
                if (userPrincipal == null)
                {
                    throw new DorviFenAPISecurityException(3005, Messages.AuthorizationServiceFailedMessage);
                }

                Guid id = Guid.NewGuid();
                string issuer = GetIssuer();

                response.TokenId = id;
                response.TokenType = request.TokenType;
                DateTime utcNow = DateTime.Now;
                // Expiry is the current local time plus the configured period, e.g. 10:00 plus
                // 36000 seconds gives 20:00.
                DateTime validTo = utcNow.AddSeconds(GetTokenValidPeriod());

                response.ValidFrom = utcNow;
                response.ValidTo = validTo;

                IOperationContext context = MockedOperationContext.Current;
                MessageProperties properties = context.IncomingMessageProperties;
                // The caller's remote address is read from the incoming message properties and
                // placed into the token.
                RemoteEndpointMessageProperty endpoint = properties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                string address = endpoint.Address;

                GarvoVexecurityToken token = new GarvoVexecurityToken(id, address, utcNow, validTo, issuer, userPrincipal);

                // The response carries only the encrypted form; the token object itself goes to
                // the repository.
                response.RequestedSecurityToken = EncryptToken(token);

                // Store to the database DB:
                m_tokenRepository.Add(token);

                // The user name is stored upper-cased, and ValidTo matches the token's expiry, so
                // the connected-user counts in APILoginSessionList stop including this session
                // once that time passes.
                APILoginSession loginSes = new APILoginSession();
                loginSes.AppKey = userPrincipal.AppKey;
                loginSes.User = userPrincipal.UserContext.Name.ToUpper();
                loginSes.UniqueID = userPrincipal.UniqueID;
                loginSes.AppIsInternal = userPrincipal.AppIsInternal;
                loginSes.Token = id;
                loginSes.Database = userPrincipal.UserContext.DatabaseName;
                loginSes.ValidTo = validTo;

                // Store to lists : memory:
                LoginSessions.Add(loginSes);

                // Check, whether user has assigned such app in AppsUser table. If not, cancel this session and return authorization exception
                string AppKey = loginSes.AppKey;
                // For internal apps the key held by the principal is MD5-encoded before the
                // assignment lookup; other keys are used unchanged.
                if (loginSes.AppIsInternal)
                    AppKey = SecurityHelper.MD5Encode(AppKey);

                if (!UserIsAssignedToApp(AppKey, userPrincipal.UserContext.Name))
                {
                    // The token is already in the repository at this point, so CancelToken finds
                    // it instead of throwing 6002; CancelToken also removes sessions by token id,
                    // so the entry is dropped either way.
                    LoginSessions.Remove(loginSes);
                    CancelToken(id.ToString());
                    throw new DorviFenAPISecurityException(4012, Messages.UserNotAssignedToApp);
                }

                return response;
            }
            else
            {
                throw new DorviFenAPISecurityException(6001, String.Format(Messages.UnsupportedTokenTypeMessageFormat, request.TokenType));
            }
        }

        /// <summary>
        /// Renews the token.
        /// </summary>
        /// <param name="tokenId">The token id.</param>
        /// <returns></returns>
        public RequestSecurityTokenResponseDTO RenewToken(string tokenId)
        {
            RequestSecurityTokenResponseDTO response = new RequestSecurityTokenResponseDTO();
            UserPrincipal userPrincipal = Thread.CurrentPrincipal as UserPrincipal;
            // The token is looked up by the Guid parsed from the text id; a token not found in the
            // repository ends in error 6002.
            Guid id = ServiceHelper.ParseGuidId(tokenId);

            GarvoVexecurityToken token = m_tokenRepository[id];

            if (token != null)
            {
                // Renew extends the token by the configured period and the result is written back
                // through the indexer so the repository keeps the new dates; the in-memory
                // session's ValidTo is not changed here.
                token.Renew(GetTokenValidPeriod());
                m_tokenRepository[id] = token;

                response.TokenId = token.Id;
                response.TokenType = GetTokenType();
                response.ValidFrom = token.ValidFrom;
                response.ValidTo = token.ValidTo;

                return response;
            }
            else
            {
                throw new DorviFenAPISecurityException(6002, String.Format(Messages.TokenIdNotFoundMessageFormat, tokenId));
            }

        }

        /// <summary>
        /// Cancels the token.
        /// </summary>
        /// <param name="tokenId">The token id.</param>
        public void CancelToken(string tokenId)
        {
            UserPrincipal userPrincipal = Thread.CurrentPrincipal as UserPrincipal;
            Guid id = ServiceHelper.ParseGuidId(tokenId);

            GarvoVexecurityToken token = m_tokenRepository[id];
            if (token != null)
            {
                // The in-memory session is dropped before the repository entry, and only when the
                // token exists; otherwise 6002 is thrown and the session list is left as it was.
                LoginSessions.RemoveByToken(id);

                // Remove token from the database:
                m_tokenRepository.Remove(id);
            }
            else
            {
                throw new DorviFenAPISecurityException(6002, String.Format(Messages.TokenIdNotFoundMessageFormat, tokenId));
            }
        }

        /// <summary>
        /// Gets the token.
        /// </summary>
        /// <param name="tokenId">The token id.</param>
        /// <returns></returns>
        public RequestSecurityTokenResponseDTO GetToken(string tokenId)
        {
            RequestSecurityTokenResponseDTO response = new RequestSecurityTokenResponseDTO();
            Guid id = ServiceHelper.ParseGuidId(tokenId);

            GarvoVexecurityToken token = m_tokenRepository[id];
            if (token != null)
            {
                response.TokenId = token.Id;
                response.TokenType = GetTokenType();
                response.ValidFrom = token.ValidFrom;
                response.ValidTo = token.ValidTo;
                // The stored token is encrypted again on each call, so this depends on the same
                // password and salt settings as IssueToken.
                response.RequestedSecurityToken = EncryptToken(token);

                return response;
            }
            else
            {
                throw new DorviFenAPISecurityException(6002, String.Format(Messages.TokenIdNotFoundMessageFormat, tokenId));
            }
        }
    }
}
