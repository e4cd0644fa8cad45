using System;
using System.Data;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;

namespace DorviFen.Server.DataAccess.Client
{
    /// <summary>
    /// Data Access Object for Client Social Network.
    /// </summary>
	public class SocialNetworkDAO : DAOBase, ISocialNetworkDAO
	{
		/// <summary>
		/// Rows are keyed by LNR, and reads are scoped to one client through the NR column.
		/// </summary>
		string m_connectionString;
        private static readonly string Tables = "KDSNET";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
        private static readonly string PrimaryKey = "LNR";

		/// <summary>
		/// Initializes a new instance of the SocialNetworkDAO class.
		/// </summary>
 		/// <param name="connectionString">The string used to open a connecion.</param>
		public SocialNetworkDAO(string connectionString)
		{
            m_connectionString = connectionString;
		}

		#region Create methods.

		/// <summary>
        /// Inserts a new client social network record.
		/// </summary>
        /// <param name="socialNetwork">An object array that contains the client social network to insert.</param>
		public object Create(object[] socialNetwork)
		{
		    SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // Returns the insert procedure's first scalar, and the array order must match its
            // parameters.
            return sqlDatabase.ExecuteScalar("REST_uspClientsSocialNetworkInsert", socialNetwork);
		}
		#endregion


		#region Update methods.
         
        /// <summary>
        /// Updates an existing client social network record.
        /// </summary>
        /// <param name="socialNetwork">An object array that contains the client social network to update.</param>
		public void Update(object[] socialNetwork)
		{
		    SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // The values are positional, so the array must carry the procedure's parameters in
            // their declared order.
            sqlDatabase.ExecuteNonQuery("REST_uspClientsSocialNetworkUpdate", socialNetwork);
		}
		#endregion


        #region Delete methods.
        
        /// <summary>
        /// Deletes a client social network record.
        /// </summary>
        /// <param name="socialNetworkId">The id of the client social network to delete.</param>
        public void Delete(int socialNetworkId)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            sqlDatabase.ExecuteNonQuery("REST_uspClientsSocialNetworkDelete", socialNetworkId);
        }
        #endregion


        #region Read methods.

        /// <summary>
        /// Gets client social network records.
        /// </summary>
        /// <param name="clientId">The id of the client to filter by.</param>
        /// <param name="sortColumn">The column to sort by.</param>
        /// <param name="pageNumber">The recordset page number.</param>
        /// <param name="pageSize">The size of the recordset.</param>
        /// <returns>A list of client social network records.</returns>
        public IDataReader GetAll(int clientId, string sortColumn, int pageNumber, int pageSize)
        {
            // For clientId 7 this gives "[NR] = 7", and the brackets quote the column name.
            string whereClause = "[NR] = " + clientId;
            int returnCount = 0;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // The paging procedure is given LNR, the primary key, as key, while NR only filters.
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, returnCount);
        }


        /// <summary>
        /// Gets count of client social network.
        /// </summary>
        /// <param name="clientId">The id of the client to filter by.</param>
        /// <returns>Count of client social network.</returns>
        public object CountGetAll(int clientId)
        {
            // Must match the clause in GetAll so the count covers the same rows.
            string whereClause = "[NR] = " + clientId;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Gets a client social network record based on the client social network id.
        /// </summary>
        /// <param name="socialNetworkId">The client social network id.</param>
        /// <returns>A client social network record.</returns>
        public IDataReader GetById(int socialNetworkId)
        {
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspClientsSocialNetworkGetById", socialNetworkId);
        }
        #endregion
	}
}
