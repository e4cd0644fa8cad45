using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    /// <summary>
    /// Implementation for DAO SmartCVUsers.
    /// </summary>
    public class SmartCVUserDAO : DAOBase, ISmartCVUserDAO
    {
        #region Private Members

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// The tables.
        /// </summary>
        private static readonly string Tables = "SMARTCVUSERS";

        /// <summary>
        /// The fields.
        /// </summary>
        private static readonly string Fields = "*";

        /// <summary>
        /// The group.
        /// </summary>
        private static readonly string Group = string.Empty;

        /// <summary>
        /// The primary key.
        /// </summary>
        private static readonly string PrimaryKey = "NR";

        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartCVUserDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public SmartCVUserDAO(string connectionString)
        {
            // The connection string is kept as given and used for every call.
            m_connectionString = connectionString;
        }

        #endregion

        #region ISmartCVUserDAO Members

        /// <summary>
        /// Creates the specified smart CV user.
        /// </summary>
        /// <param name="smartCVUser">The smart CV user.</param>
        /// <returns></returns>
        public object Create(object[] smartCVUser)
        {
            // The values bind by position to the insert procedure; the first scalar is returned as
            // the created id.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspSmartCVUsersInsert", smartCVUser);
        }

        /// <summary>
        /// Updates the specified smart CV user.
        /// </summary>
        /// <param name="smartCVUser">The smart CV user.</param>
        public void Update(object[] smartCVUser)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspSmartCVUsersUpdate", smartCVUser);
        }

        /// <summary>
        /// Deletes the specified smart CV user id.
        /// </summary>
        /// <param name="smartCVUserId">The smart CV user id.</param>
        public void Delete(int smartCVUserId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspSmartCVUsersDelete");
            object[] paramObject = new object[] { smartCVUserId };

            database.ExecuteNonQuery(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets all smart CV users using paging.
        /// </summary>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>
        /// A list of smart CV users.
        /// </returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string whereCondition = string.Empty;
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            // This uses the same eleven-value layout as the other REST_uspUniversalPagingGet
            // calls, with an empty filter and no user or module.
            object[] paramObject = new object[] { Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the count of all smart CV users.
        /// </summary>
        /// <returns>The count.</returns>
        public object CountGetAll()
        {
            string whereCondition = string.Empty;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCountGet");

            // The tables, fields and group match GetAll, so the count covers the same rows.
            object[] paramObject = new object[] { Tables, Fields, whereCondition, Group, (object)null, (object)null };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the smart CV user by id.
        /// </summary>
        /// <param name="smartCVUserId">The smart CV user id.</param>
        /// <returns>
        /// The smart CV user.
        /// </returns>
        public IDataReader GetById(int smartCVUserId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspSmartCVUsersGetById");
            object[] paramObject = new object[] { smartCVUserId };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the SmartCVUser by email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns>The result.</returns>
        public IDataReader GetByEmail(string email)
        {
            // Both sides are lowercased, so the match ignores case, and ToLower uses the current
            // culture. Single quotes are doubled because the value sits inside an SQL string
            // literal, e.g. A'B becomes 'a''b'. A null email throws NullReferenceException here.
            string whereCondition = string.Format("LOWER(EMAIL) = '{0}'", email.ToLower().Replace("'", "''"));
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            // Sort column "NR", page 1 and size int.MaxValue return every match in one page, so
            // the caller may get more than one row.
            object[] paramObject = new object[] { Tables, PrimaryKey, "NR", 1, int.MaxValue, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the SmartCVUser by candidate.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The result.</returns>
        public IDataReader GetByCandidate(int candidateId)
        {
            // This filters on MANR and uses the same single-page read, so all matching rows are
            // returned.
            string whereCondition = string.Format("MANR = {0}", candidateId);
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            object[] paramObject = new object[] { Tables, PrimaryKey, "NR", 1, int.MaxValue, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the SmartCVUser by SmartCVCandidate.
        /// </summary>
        /// <param name="smartCVCandidateId">The smart CV candidate id.</param>
        /// <returns>The result.</returns>
        public IDataReader GetBySmartCVCandidate(int smartCVCandidateId)
        {
            // This filters on SCV_MANR rather than MANR; the rest of the call is the same as in
            // GetByCandidate.
            string whereCondition = string.Format("SCV_MANR = {0}", smartCVCandidateId);
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            object[] paramObject = new object[] { Tables, PrimaryKey, "NR", 1, int.MaxValue, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }
        #endregion
    }
}
