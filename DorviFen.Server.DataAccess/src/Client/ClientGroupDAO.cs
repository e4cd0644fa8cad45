/*
 * Reads and writes KD_COMPANIES rows, where the CO_ISGROUP flag marks a row as a group (1) or not
 * (0). Insert, update, delete and single fetch call dedicated stored procedures. Listing, lookup
 * by parent and search call a shared paging procedure and a matching count procedure, passing the
 * table, field list and a WHERE text built here. Every filter adds the CO_ISGROUP condition, so a
 * page and its count match only when both calls get the same isGroup and filter arguments.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;


namespace DorviFen.Server.DataAccess.Client
{
	public class ClientGroupDAO : DAOBase, IClientGroupDAO
	{
        private static readonly string Tables = "KD_COMPANIES";
        /// <summary>
        /// Adds a PARENT_GROUP_NAME column: the CO_NAME of the row whose CO_ID equals this row's
        /// GROUP_ID. Top 1 keeps the subquery to one value, and a row with no such parent gets
        /// null.
        /// </summary>
        private static readonly string Fields = "KD_COMPANIES.*,(select top 1 kdc.CO_NAME from KD_COMPANIES kdc where kdc.CO_ID=KD_COMPANIES.GROUP_ID) as PARENT_GROUP_NAME";
		private static readonly string Group = string.Empty;
		private static readonly string PrimaryKey = "CO_ID";

		private string m_connectionString;
		/// <summary>
		/// Passed to the paging procedures only by Search and CountSearch; the other reads pass
		/// null in that slot.
		/// </summary>
		private string m_user;
		
		public ClientGroupDAO(string connectionString, string user)
		{
			m_connectionString = connectionString;
			m_user = user;
		}

		/// <summary>
		/// Adds the CO_ISGROUP condition to a caller filter and joins with AND only when the filter
		/// has non-whitespace text. Example: "CO_NAME LIKE 'A%'" with isGroup true gives "CO_NAME
		/// LIKE 'A%' AND CO_ISGROUP = 1"; an empty or null filter gives just "CO_ISGROUP = 1".
		/// </summary>
		private string BuildWhereClause(string whereClause, bool isGroup)
		{
			StringBuilder sb = new StringBuilder(whereClause);
			if (!String.IsNullOrWhiteSpace(whereClause))
			{
				sb.Append(" AND ");
			}
			sb.Append(string.Format("CO_ISGROUP = {0}", isGroup ? 1 : 0));

			return sb.ToString();
		}

		public object Create(object[] fields)
		{
			// Passes the caller's array unchanged to the insert procedure and returns its scalar
			// result as an untyped object.
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspClientGroupsInsert", fields);
		}

		public void Update(object[] fileds)
		{
			DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspClientGroupsUpdate", fileds);
		}

		public void Delete(int id, bool isGroup)
		{
			// Passes isGroup to the delete procedure along with the id.
			DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspClientGroupsDelete", new object[] { id, isGroup });
		}

		/// <summary>
		/// Arguments go in the order the paging procedure takes them; the two nulls fill the user
		/// slot and the slot after it.
		/// </summary>
		public IDataReader GetAll(bool isGroup, string sortColumn, int pageNumber, int pageSize)
		{
			string whereClause = string.Format("CO_ISGROUP = {0}", isGroup ? 1 : 0);

			int modifiedCount = 0;

			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
				new object[] { 
										Tables, 
										PrimaryKey, 
										sortColumn,
										pageNumber,
										pageSize,
										Fields, 
										whereClause, 
										Group,
										null,
										null,
										modifiedCount
					});
		}

		public object CountGetAll(bool isGroup)
		{
			// Builds the same filter as GetAll, so the count describes the same set of rows. The
			// count procedure takes no key, sort or page arguments.
			string whereClause = string.Format("CO_ISGROUP = {0}", isGroup ? 1 : 0);

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				new object[] { 
										Tables, 
										Fields, 
										whereClause,
										Group,
										null,
										null
					});
		}

		public IDataReader GetById(int id)
		{
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspClientGroupsGetById",
				new object[] { id });
		}

		public IDataReader GetByParentGroup(int id, bool isGroup, string sortField, int pageNumber, int pageSize)
		{
			// Example: id 7 and isGroup false give "GROUP_ID = 7 AND CO_ISGROUP = 0".
			string whereClause = string.Format("GROUP_ID = {0} AND CO_ISGROUP = {1}", id, isGroup ? 1 : 0);

			int modifiedCount = 0;

			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
				new object[] { 
										Tables, 
										PrimaryKey, 
										sortField,
										pageNumber,
										pageSize,
										Fields, 
										whereClause, 
										Group,
										null,
										null,
										modifiedCount
					});
		}

		public object CountGetByParentGroup(int id, bool isGroup)
		{
			string whereClause = string.Format("GROUP_ID = {0} AND CO_ISGROUP = {1}", id, isGroup ? 1 : 0);

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				new object[] { 
										Tables, 
										Fields, 
										whereClause,
										Group,
										null,
										null
					});
		}

		public IDataReader Search(string whereClause, bool isGroup, string sortColumn, int pageNumber, int pageSize)
		{
			int modifiedCount = 0;
            // A filter on PARENT_GROUP_NAME is rewritten into the subquery behind that column,
            // because SQL does not allow a select-list alias in a WHERE clause. Replace is
            // case-sensitive, so a lower-case spelling is not rewritten, and a null filter throws
            // here.
            whereClause = whereClause.Replace("PARENT_GROUP_NAME", "(select top 1 kdc.CO_NAME from KD_COMPANIES kdc where kdc.CO_ID=KD_COMPANIES.GROUP_ID)");
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
				new object[] {
										Tables, 
										PrimaryKey, 
										sortColumn,
										pageNumber,
										pageSize,
										Fields, 
										BuildWhereClause(whereClause, isGroup),
										Group,
										m_user,
										0,
										modifiedCount
					});
		}

		public object CountSearch(string whereClause, bool isGroup)
		{
            // Applies the same rewrite and filter as Search, so the count matches the pages Search
            // returns.
            whereClause = whereClause.Replace("PARENT_GROUP_NAME", "(select top 1 kdc.CO_NAME from KD_COMPANIES kdc where kdc.CO_ID=KD_COMPANIES.GROUP_ID)");
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				new object[] { 
										Tables,
										Fields, 
										BuildWhereClause(whereClause, isGroup),
										Group,
										m_user,
										0
					});
		}
    }
}
