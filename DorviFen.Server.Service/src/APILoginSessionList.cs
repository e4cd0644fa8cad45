using System;
using System.Collections.Generic;
using System.Linq;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.Service.Resources;
using DorviFen.Common.DTO.Exceptions;

namespace DorviFen.Server.Service
{
    public class APILoginSessionList
    {
        private static readonly int DefaultInactivityPeriod = 600; // 10 minutes

        private List<APILoginSession> LoginSessions = new List<APILoginSession>();

        /// <summary>
        /// Add user login session to the list
        /// </summary>
        /// <param name="loginSes">Login session object</param>
        public void Add(APILoginSession loginSes)
        {
            LoginSessions.Add(loginSes);
        }

        /// <summary>
        /// Remove session from the list (token will be expired but not removed from the database)
        /// </summary>
        /// <param name="loginSes">Login session object</param>
        public void Remove(APILoginSession loginSes)
        {
            LoginSessions.Remove(loginSes);
        }

        /// <summary>
        /// Remove session from the list (token will be expired but not removed from the database)
        /// </summary>
        /// <param name="token">Session Token</param>
        public void RemoveByToken(Guid token)
        {
            var rm = LoginSessions.FindAll(o => o.Token == token);

            foreach (var n in rm)
            {
                LoginSessions.Remove(n);
            }
        }

        /// <summary>
        /// Update session activity. Updates by session token
        /// </summary>
        /// <param name="token">Session token</param>
        public void UpdateActivity(Guid token)
        {
            var update = LoginSessions.FindAll(o => o.Token == token);

            foreach (var n in update)
            {
                n.LastActivity = DateTime.Now;
            }
        }

        /// <summary>
        /// Remove user sessions of user having no user activity for specific amount of time
        /// </summary>
        public void CleanOldSessions(TokenService tokenService)
        {
            var rm = LoginSessions.FindAll(o => o.LastActivity < DateTime.Now.AddSeconds(-DefaultInactivityPeriod));

            foreach (var n in rm)
            {
                tokenService.CancelToken(n.Token.ToString());
                LoginSessions.Remove(n);
            }
        }

        /// <summary>
        /// Remove user sessions of user login to specific application name having no user activity for specific amount of time
        /// </summary>
        /// <param name="database">Database Name</param>
        /// <param name="app_key">Application Key</param>
        public void CleanOldSessionsByApp(TokenService tokenService, string database, string app_key)
        {
            var rm = LoginSessions.FindAll(o => o.Database.ToUpper() == database.ToUpper()
                                             && o.AppKey == app_key
                                             && o.LastActivity < DateTime.Now.AddSeconds(-DefaultInactivityPeriod));

            foreach (var n in rm)
            {
                tokenService.CancelToken(n.Token.ToString());
                LoginSessions.Remove(n);
            }
        }

        /// <summary>
        /// Clean the old sessions for one application / user and for one client app instance
        /// </summary>
        /// <param name="tokenService"></param>
        /// <param name="database"></param>
        /// <param name="app_key"></param>
        /// <param name="username"></param>
        public void CleanSessionsByAppAndUserAndUniqueID(TokenService tokenService, string database, string app_key, string username, string uniqueID)
        {
            var rm = LoginSessions.FindAll(o => o.Database.ToUpper() == database.ToUpper()
                                             && o.AppKey == app_key
                                             && o.User.ToUpper() == username.ToUpper()
                                             && o.UniqueID == uniqueID);

            foreach (var n in rm)
            {
                tokenService.CancelToken(n.Token.ToString());
                LoginSessions.Remove(n);
            }
        }

        /// <summary>
        /// Clean the oldest session for one application / user
        /// </summary>
        /// <param name="tokenService"></param>
        /// <param name="database"></param>
        /// <param name="app_key"></param>
        /// <param name="username"></param>
        public void CleanTheOldestSessionByAppAndUser(TokenService tokenService, string database, string app_key, string username)
        {
            var rm = LoginSessions.FindAll(o => o.Database.ToUpper() == database.ToUpper()
                                             && o.AppKey == app_key
                                             && o.User.ToUpper() == username.ToUpper());

            rm.Sort((f1, f2) => f1.LastActivity.CompareTo(f2.LastActivity));

            // Sort the list by last activity, and remove only one session - the oldest one
            if (rm.Count > 0)
            {
                tokenService.CancelToken(rm[0].Token.ToString());
                LoginSessions.Remove(rm[0]);
            }
        }

        /// <summary>
        /// Get count of connected users by Database and app.(Only actual (not expired!) sessions will be counted)
        /// </summary>
        public int GetConnectedUsersByDbAndApp(string database, string app_key)
        {
            var result = LoginSessions.FindAll(o => o.Database.ToUpper() == database.ToUpper()
                                             && o.AppKey == app_key
                                             && o.ValidTo > DateTime.Now);
            return result.Count;
        }

        /// <summary>
        /// Get count of connected users by Database and custom apps.(Only actual (not expired!) sessions will be counted)
        /// </summary>
        public int GetConnectedUsersByDbAndCustomApps(string database)
        {
            var result = LoginSessions.FindAll(o => o.Database.ToUpper() == database.ToUpper()
                                             && o.AppIsInternal == false
                                             && o.ValidTo > DateTime.Now);
            return result.Count;
        }
    }
}
