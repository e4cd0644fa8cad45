using System;
using System.Security.Principal;

namespace DorviFen.Server.BusinessLogic.Security
{
    /// <summary>
    /// Represents object for storing of the current user's info
    /// </summary>
    [Serializable]
    public class UserPrincipal : GenericPrincipal
    {
        /// <summary>
        /// Current Application Key
        /// </summary>
        public string AppKey;
        /// <summary>
        /// Current Unique ID for caching
        /// </summary>
        public string UniqueID;
        /// <summary>
        /// If current application is external or internal
        /// </summary>
        public bool AppIsInternal;
        /// <summary>
        /// Client IP address
        /// </summary>
        public string IP;

        public UserPrincipal(UserContext identity, string[] roles)
            : base(identity, roles)
        {}

        /// <summary>
        /// Gets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext
        {
            get
            {
                return (UserContext)this.Identity;
            }
        }
    }
}
