/*
 * Authorizes each non-public service call from name=value authorization elements.
 * AggregateAuthorizationElements builds the dictionary one element at a time, and CheckAccessCore
 * reads the user name, password, database and app key from it. CheckAccessCore then checks
 * licensing in a fixed order: LicenseIsValid loads the database's License.xml into the Lic field,
 * and LicenseIsActive and CheckConnectedUsers read that field. Only when all of these pass are the
 * credentials turned into a UserPrincipal on the authorization context; each failure is raised as
 * an API exception with its own error code.
 */
#region Using Directives

using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.BusinessLogic.Security.Interface;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.Service.Resources;
using DorviFen.Server.Service.License;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.Web;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.IO;
using DorviFen.Server.BusinessLogic.Helper;

#endregion

namespace DorviFen.Server.Service.Security
{
    /// <summary>
    /// Basic authorization manager parsing the HTTP headers.
    /// </summary>
    public class BasicAuthorizationManager : Base.GarvoVexerviceAuthorizationManager
    {
        #region Private Members

        private static readonly string AuthorizationHeaderUserName = "sip_username"; // this is the key, we only require the value
        private static readonly string AuthorizationHeaderPassword = "sip_password"; // this is the key, we only require the value
        private static readonly string AuthorizationHeaderDatabase = "sip_database"; // this is the key, we only require the value
        private static readonly string AuthorizationHeaderAppKey = "app_key"; // this is the key, we only require the value
        private static readonly string AuthorizationHeaderUniqueID = "unique_id"; // this is the key, we only require the value
        /// <summary>
        /// LicenseIsValid loads this on each check, and the later license and session checks of the
        /// same call read it.
        /// </summary>
        private License.License Lic = null;
        /// <summary>
        /// Requests with this app key clean the user's earlier sessions even without a unique_id.
        /// </summary>
        private static readonly string APPKEY_SMARTCV = "SMARTCV_APP_KEY_PLACEHOLDER";
        #endregion


        /// <summary>
        /// Builds &lt;FilesDirectory&gt;\&lt;database&gt;\License.xml, adding the separator when it
        /// is missing; for example, "D:\Files" and "ACME" give "D:\Files\ACME\License.xml". Returns
        /// false when the file is absent or LoadFromFile fails.
        /// </summary>
        protected bool LicenseIsValid(string database, string app_key)
        {
            // Read the license from the files directory
            DorviFenWebConfig wc = new DorviFenWebConfig();
            string licenseDir = wc.FilesDirectory;

            if (!licenseDir.EndsWith("\\") == true)
                licenseDir += "\\";

            string LicenseFile = licenseDir + database + "\\License.xml";
            if (File.Exists(LicenseFile) == false)
                return false;

            Lic = new License.License();
            if (Lic.LoadFromFile(LicenseFile) == false)
                return false;

            return true;
        }

        /// <summary>
        /// Reads Lic without a null check, so LicenseIsValid must have returned true first.
        /// </summary>
        protected bool LicenseIsActive(string database, string app_key)
        {
            // A demo license has an overall expiry that applies on top of each application's own
            // date.
            if (Lic.IsDemo == true)
            {
                if (Lic.DemoExpireDate < DateTime.Now)
                    return false;
            }

            SIPApplication sipApp = Lic.Applications.Find(ApplicationLookForIt =>
                ApplicationLookForIt.ID == app_key);
            if (sipApp == null)
                return false;

            // An ExpireDate of DateTime.MinValue means the application never expires.
            if (sipApp.ExpireDate > DateTime.MinValue)
                if (sipApp.ExpireDate < DateTime.Now)
                    return false;

            return true;
        }

        /// <summary>
        /// Returns true when one more session fits the limit. Internal applications each have their
        /// own Users limit, while other apps share the ModuleLicenses.CustomAPI limit across all
        /// custom apps of the database. A limit of 0 refuses at once, as does a missing license or
        /// an unknown app key.
        /// </summary>
        protected bool CheckConnectedUsers(string database, string app_key, string uniqueID, string userName)
        {
            if (Lic == null)
                return false;

            SIPApplication sipApp = Lic.Applications.Find(ApplicationLookForIt =>
                ApplicationLookForIt.ID == app_key);

            if (sipApp == null)
                return false;

            TokenService TSrv = new TokenService();

            APILoginSessionList Session = TSrv.GetConnectedUsers();
            // A caller that sends a unique ID, or uses the special app key, has its earlier
            // sessions for the same app, user and unique ID removed before counting.
            if (string.IsNullOrEmpty(uniqueID) == false || app_key == APPKEY_SMARTCV)
            {
                Session.CleanSessionsByAppAndUserAndUniqueID(TSrv, database, app_key, userName, uniqueID);
            }

            int NmbOfConnectedUsers = 0;

            if (sipApp.Internal == true)
            {
                if (sipApp.Users == 0)
                    return false;

                NmbOfConnectedUsers = Session.GetConnectedUsersByDbAndApp(database, app_key);
                // While the count is at or over the limit, cleanup escalates: first this user's
                // oldest session, then the app's old sessions, and the request is refused only if
                // the count is still full. Example: with Users = 3 and three sessions of other
                // users, removing this user's oldest frees nothing, so CleanOldSessionsByApp runs,
                // and the call fails if 3 sessions remain.
                if (NmbOfConnectedUsers >= sipApp.Users)
                    Session.CleanTheOldestSessionByAppAndUser(TSrv, database, app_key, userName);
                NmbOfConnectedUsers = Session.GetConnectedUsersByDbAndApp(database, app_key);
                if (NmbOfConnectedUsers >= sipApp.Users)
                    Session.CleanOldSessionsByApp(TSrv, database, app_key);
                NmbOfConnectedUsers = Session.GetConnectedUsersByDbAndApp(database, app_key);
                if (NmbOfConnectedUsers >= sipApp.Users)
                    return false;
            }
            else
            {
                if (Lic.ModuleLicenses.CustomAPI == 0)
                    return false;

                // The count covers all custom apps of the database, while the cleanups below only
                // touch sessions of this app_key.
                NmbOfConnectedUsers = Session.GetConnectedUsersByDbAndCustomApps(database);
                if (NmbOfConnectedUsers >= Lic.ModuleLicenses.CustomAPI)
                    Session.CleanTheOldestSessionByAppAndUser(TSrv, database, app_key, userName);
                NmbOfConnectedUsers = Session.GetConnectedUsersByDbAndCustomApps(database);
                if (NmbOfConnectedUsers >= Lic.ModuleLicenses.CustomAPI)
                    Session.CleanOldSessionsByApp(TSrv, database, app_key);
                NmbOfConnectedUsers = Session.GetConnectedUsersByDbAndCustomApps(database);
                if (NmbOfConnectedUsers >= Lic.ModuleLicenses.CustomAPI)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when app_key names an application flagged Internal in the loaded
        /// license; it returns false when no license is loaded or the key is unknown.
        /// </summary>
        protected bool IsCustomAppKey(string app_key)
        {
            if (Lic == null)
                return false;

            SIPApplication sipApp = Lic.Applications.Find(ApplicationLookForIt =>
                ApplicationLookForIt.ID == app_key);
            if (sipApp == null)
                return false;

            if (sipApp.Internal == true)
                return true;

            return false;
        }

        #region BasicAuthorizationManager Members

        protected override bool CheckAccessCore(OperationContext operationContext)
        {

            // Publicly available operations skip every check below.
            if (IsPubliclyAvailable(operationContext))
            {
                return true;
            }

            // The base check must succeed and leave m_authZDict filled; failing either one is
            // reported as wrong parameters.
            if (!base.CheckAccessCore(operationContext) || m_authZDict == null)
            {
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.GenericWrongParameter, Messages.WrongAuthorizationParametersMessage);
            }

            string strUserName;
            string strPassword;
            string strDatabase;
            string strAppKey;
            string strUniqueID = "";

            // All four of user name, password, database and app key must be present; a request
            // missing any of them is rejected with the same wrong-parameters error.
            if (m_authZDict.ContainsKey(AuthorizationHeaderUserName) && m_authZDict.ContainsKey(AuthorizationHeaderPassword)
                && m_authZDict.ContainsKey(AuthorizationHeaderDatabase) && m_authZDict.ContainsKey(AuthorizationHeaderAppKey))
            {
                strUserName = m_authZDict[AuthorizationHeaderUserName];
                strPassword = m_authZDict[AuthorizationHeaderPassword];
                strDatabase = m_authZDict[AuthorizationHeaderDatabase];
                strAppKey = m_authZDict[AuthorizationHeaderAppKey];
            }
            else
            {
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.GenericWrongParameter, Messages.WrongAuthorizationParametersMessage);
            }
            // unique_id is optional and stays "" when it is absent.
            if (m_authZDict.ContainsKey(AuthorizationHeaderUniqueID))
            {
                strUniqueID = m_authZDict[AuthorizationHeaderUniqueID];
            }

            // Check License
            if (LicenseIsValid(strDatabase, strAppKey) == false)
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.License, Messages.WrongLicenseMessage);
            if (LicenseIsActive(strDatabase, strAppKey) == false)
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.LicenseIsExpired, Messages.LicenseExpiredMessage);
            // The user name is passed upper-cased, so session counting and cleanup see it in one
            // case.
            if (CheckConnectedUsers(strDatabase, strAppKey, strUniqueID, strUserName.ToUpper()) == false)
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.MaximumUsersWasReached, Messages.NotEnoughLicenses);
            

            try
            {
                // create the credentials and a UserPrincipal object.
                ISecurityBLL bllSecurity = new SecurityBLL();
                UserPrincipal principal = bllSecurity.CreateUserPrincipal(strUserName, strPassword, strDatabase);

                principal.AppKey = strAppKey;

                principal.UniqueID = strUniqueID;
                principal.AppIsInternal = IsCustomAppKey(strAppKey);

                // put the principal object in the Principal property of the AuthorizationContext object; it will be available throughout the whole execution of the service operation.
                IDictionary<string, object> authorizationCtxProperties = operationContext.ServiceSecurityContext.AuthorizationContext.Properties;
                authorizationCtxProperties["Principal"] = principal;
            }
            catch (DorviFenAPIApplicationException ex)
            {
                // Application errors raised while creating the principal become HTTP 500 with
                // their message.
                throw new WebFaultException<string>(ex.Message, HttpStatusCode.InternalServerError);
            }
            catch (DorviFenAPISecurityException)
            {
                // Security errors are replaced with the generic unauthorized code and message, and
                // the original details are dropped.
                throw new DorviFenAPISecurityException((int)ServiceErrorCodes.Unauthorized, Messages.UnauthorizedAccessMessage);
            }
            return true;
        }

        /// <summary>
        /// Adds one name=value element, URL-decoding both parts after the split, and leaves dict
        /// unchanged for blank input. Exactly one '=' is required, so a literal '=' in a value must
        /// arrive encoded as %3D. For example, "sip_database=ACME" adds ACME under sip_database,
        /// while "a=b=c" is rejected. A name already present is rejected as well.
        /// </summary>
        protected override Dictionary<string, string> AggregateAuthorizationElements(Dictionary<string, string> dict, string rawNameValue)
        {
            if (string.IsNullOrWhiteSpace(rawNameValue))
            {
                return dict;
            }

            var splitRaw = rawNameValue.Split('=');

            if (splitRaw.Length != 2)
            {
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.MissingEqualsCharAuthorizationHeader, Messages.MissingEqualsCharAuthorizationHeaderMessage);
            }

            if (dict.ContainsKey(splitRaw[0]))
            {
                throw new DorviFenAPIWrongArgumentException((int)ServiceErrorCodes.RepeatedNameAuthorizationHeader, Messages.RepeatedNameAuthorizationHeaderMessage);
            }

            dict.Add(HttpUtility.UrlDecode(splitRaw[0]), HttpUtility.UrlDecode(splitRaw[1]));
            return dict;
        }

        #endregion
    }
}
