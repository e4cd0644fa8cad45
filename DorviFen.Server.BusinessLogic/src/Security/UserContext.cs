using System;
using System.Security.Principal;

namespace DorviFen.Server.BusinessLogic.Security
{
	/// <summary>
	/// Implements the IIdentity interface for StaffIT authentication.
	/// </summary>
	[Serializable()]
	public class UserContext : IIdentity
	{
		#region Fields

		/// <summary>
		/// Holds the user name.
		/// </summary>
		private string m_userName;

		/// <summary>
		/// Holds database information.
		/// </summary>
		private DatabaseInfo m_databaseInfo;

		/// <summary>
		/// Flag that defines whether user is authenticated.
		/// </summary>
		private bool m_isAuthenticated;

		#endregion
		
		/// <summary>
		/// The UserContext constructor.
		/// This constructor is internal. UserContext is created from context provider classes.
		/// </summary>
		/// <param name="userName">User name</param>
		/// <param name="databaseInfo">Database information</param>
        /// <param name="isAuthenticated">Is authenticated</param>
		internal UserContext(string userName, DatabaseInfo databaseInfo, bool isAuthenticated)
		{
			m_userName = userName;
			m_databaseInfo = databaseInfo;
            m_isAuthenticated = isAuthenticated;
		}

		/// <summary>
		/// Gets the db connection info
		/// </summary>
		internal DatabaseInfo DatabaseInformation
		{
			get 
			{
				return m_databaseInfo;
			}
		}

		/// <summary>
		/// Invalidates context by removing user name and connection string.
		/// </summary>
		internal void InvalidateContext()
		{
            // Name becomes empty rather than null, and IsAuthenticated turns false, so callers
            // checking this identity see it as no longer signed in.
            this.m_userName = string.Empty;
            this.m_databaseInfo = null;
            this.IsAuthenticated = false;
		}

		#region Implementation of IIdentity
		
		/// <summary>
		/// Gets type of authentication.
		/// </summary>
		public string AuthenticationType
		{
			get 
			{
				// Every instance returns this same fixed value, whether or not it is
				// authenticated.
				return "DorviFenAuth";
			}
		}

		/// <summary>
		/// Gets flag that determines whether user is authenticated.
		/// </summary>
        public bool IsAuthenticated
		{
			get 
			{
				return m_isAuthenticated;
			}
            // Private so that, after construction, only InvalidateContext can change the
            // authentication flag.
            private set
            {
                m_isAuthenticated = value;
            }
		}
		
		/// <summary>
		/// Gets user name.
		/// </summary>
		public string Name
		{
			get 
			{
				return m_userName;
			}
		}

		#endregion

		/// <summary>
		/// Gets the current database name
		/// </summary>
		public string DatabaseName
		{
			get
			{
				// Valid only before InvalidateContext. After it m_databaseInfo is null, and this
				// access throws NullReferenceException.
				return m_databaseInfo.Database;
			}
		}
	}
}
