/*
 * Reads and writes one group table through stored procedures, on the connection string given at
 * construction. Writes go to dedicated insert, update and delete procedures that take the caller's
 * values positionally. Reads use either a by-id procedure or the shared paging procedures. The
 * read-all and search methods call those twice: first for a row count, then for a single page
 * sized to that count, so every matching row arrives in one reader.
 */
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Server.DataAccess.Base;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

namespace DorviFen.Server.DataAccess.Client {
    public class ClientSystemGroupDAO : DAOBase, IClientSystemGroupDAO {

		#region Constants
		/// <summary>
		/// Table, column list and grouping text handed to the shared paging procedures. The two
		/// trailing nulls in each paging call sit where the Lightweight DAOs pass a user name and
		/// an entity code.
		/// </summary>
		private static readonly string Tables = "KDGRUPPEN";
		private static readonly string Fields = "*";
		private static readonly string Group = string.Empty;
        /// <summary>
        /// Key column passed to the paging procedure and also used as the sort column, including in
        /// GetAllGroupType for another table.
        /// </summary>
        private static readonly string PrimaryKey = "LNR";
		#endregion

		private string m_connectionString;

        public ClientSystemGroupDAO(string connectionString) {
            m_connectionString = connectionString;
        }

		/// <summary>
		/// The values in fields are bound positionally to the insert procedure's parameters, so
		/// their order must match it. The result is the first column of the first row the procedure
		/// yields, or null if it yields no rows.
		/// </summary>
		public object Create(object[] fields) {
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspClientSystemGroupsInsert", fields);
		}

        public void Update(object[] fields) {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspClientSystemGroupsUpdate", fields);
		}

        public void Delete(int id) {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspClientsSystemGroupDelete", id);
        }

        public IDataReader GetAll() {
            var whereClause = string.Empty;
            var pageNumber = 1;
            var sortColumn = PrimaryKey;

            // The direct cast to int throws if the count procedure returns null or a value that is
            // not an int.
            var queryCount = (int)DatabaseCustomConnection(m_connectionString).ExecuteScalar(
                "REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null
            );

            // Requests page 1 with a page size equal to the count just read, so the reader holds
            // the whole table. For example, a count of 37 gives one page of 37 rows; the final
            // argument repeats the count.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader(
                "REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, queryCount, Fields, whereClause, Group, null, null, queryCount
            );
        }

        public IDataReader GetById(int groupId) {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspClientSystemGroupsGetById", groupId);
        }

        /// <summary>
        /// whereClause goes into both the count and the page query as given, so it must be valid
        /// SQL over KDGRUPPEN. Using the same clause in both makes the page size equal to the
        /// number of matches.
        /// </summary>
        public IDataReader Search(string whereClause, string sortColumn) {
            var pageNumber = 1;
            var recordsTotal = (int)DatabaseCustomConnection(m_connectionString).ExecuteScalar(
                "REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null
            );

            return DatabaseCustomConnection(m_connectionString).ExecuteReader(
                "REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, recordsTotal, Fields, whereClause, Group, null, null, recordsTotal
            );
        }

		public global::System.Data.IDataReader GetAllGroupType() {
			var whereClause = string.Empty;
			var pageNumber = 1;
			var sortColumn = PrimaryKey;
			var tableName = "KDGRPLINK";
			var queryCount = (int)DatabaseCustomConnection(m_connectionString).ExecuteScalar(
				"REST_uspUniversalPagingCountGet", tableName, Fields, whereClause, Group, null, null
			);

			// Same count-then-fetch pattern over KDGRPLINK, but the fetch uses the composite-key
			// paging procedure. Its argument list has no key column, so LNR is passed only as the
			// sort column.
			return DatabaseCustomConnection(m_connectionString).ExecuteReader(
				"REST_uspUniversalPagingCompositePKGet", tableName, sortColumn, pageNumber, queryCount, Fields, whereClause, Group, null, null, queryCount
			);
		}
	}
}
