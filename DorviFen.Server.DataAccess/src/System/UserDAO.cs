/*
 * Reads and writes SYSBEARB rows keyed by BEARBEITER. Writes and single lookups call stored
 * procedures, and listing and counts call the shared paging procedures with null user arguments.
 * Filtering by group takes two queries. CreateGetByGroupWhere first reads the group's members from
 * dbo.SYSGROUPSUSERS and turns them into an IN list. GetByGroup and CountGetByGroup then filter
 * SYSBEARB with that list. Each of them builds the list itself, so membership changes between the
 * two calls can make a page and its count disagree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
	public class UserDAO : DAOBase, IUserDAO
	{
		private static readonly string Tables = "SYSBEARB";
		private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
		private static readonly string PrimaryKey = "BEARBEITER";
		private string m_connectionString;

		public UserDAO(string connectionString)
		{
			m_connectionString = connectionString;
		}

        /// <summary>
        /// Reads the group's membership and turns it into a filter on SYSBEARB.BEARBEITER.
        /// </summary>
        private string CreateGetByGroupWhere(int groupId)
        {
            int modifiedCount = 0;

            var fields = "GR_ID, BEARBEITER";
            var tables = "dbo.SYSGROUPSUSERS";
            var whereClause = "GR_ID = " + groupId;

            // Page 1 with int.MaxValue as the page size asks for all members at once, sorted by
            // GR_ID.
            var reader = DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
                new object[] { 
										tables, 
										"GR_ID",
										1,
										int.MaxValue,
										fields, 
										whereClause,
										Group,
										null,
										null,
										modifiedCount
					});

            // get only distinct users
            List<string> userIds = ReadSimpleTypeList<string>(reader, "BEARBEITER")
                                .Distinct()
                                .ToList();

            // Each id is wrapped in quotes, with embedded single quotes doubled as T-SQL string
            // literals need, and a null id becomes ''. Example: ann, ann, o'neil become
            // "BEARBEITER IN ('ann', 'o''neil')" after Distinct. The closing bracket is added
            // after the last id.
            StringBuilder whereBuilder = new StringBuilder("BEARBEITER IN (");
            for (int i = 0; i < userIds.Count; i++)
            {
                whereBuilder.Append("'");
                whereBuilder.Append((userIds[i] ?? string.Empty).Replace("'", "''"));
                whereBuilder.Append("'");
                if (i < userIds.Count - 1)
                {
                    whereBuilder.Append(", ");
                }
                else
                {
                    whereBuilder.Append(")");
                }
            }

            // With no members, the filter is "1 <> 1", which matches nothing. The unfinished
            // "BEARBEITER IN (" text would not be valid SQL.
            return userIds.Count > 0 ? whereBuilder.ToString() : "1 <> 1";
        }

		public void Create(object[] user)
		{
			DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspSystemUserInsert", user);
		}

		public void Update(object[] user)
		{
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspSystemUserUpdate", user);
		}

		/// <summary>
		/// The key is the BEARBEITER string, not a number.
		/// </summary>
		public void Delete(string userId)
		{
			DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspSystemUserDelete", new object[] {userId});
		}

        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string whereClause = string.Empty;
            // The empty filter and the null user arguments do not restrict the listing.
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

        public object CountGetAll()
        {
            string whereClause = string.Empty;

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

        /// <summary>
        /// Runs the membership query first, then pages SYSBEARB with the resulting IN filter.
        /// </summary>
        public IDataReader GetByGroup(int groupId, string sortColumn, int pageNumber, int pageSize)
        {
            string whereClause = CreateGetByGroupWhere(groupId);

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

        public object CountGetByGroup(int groupId)
        {
            // Rebuilds the membership filter with its own query, as GetByGroup does.
            string whereClause = CreateGetByGroupWhere(groupId);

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

        public IDataReader GetById(string userId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspSystemUserGetById",
                new object[] { userId });
        }
    }
}
