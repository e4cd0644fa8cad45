/*
 * Reads group rows from SYSGROUPS through a generic paging procedure: all of them, one by id, or
 * those a user belongs to. For the per-user case, a helper first reads the user's group ids from
 * the membership table. It turns them into a where clause, which a second paging call then applies
 * to SYSGROUPS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorviFen.Common.DTO.System;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    public class GroupDAO : DAOBase, IGroupDAO
    {
        string m_connectionString;
        private static readonly string Tables = "SYSGROUPS";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
        private static readonly string PrimaryKey = "GR_ID";

        public GroupDAO(string connectionString)
		{
            m_connectionString = connectionString;
		}

        private string CreateGetByUserWhere(string user)
		{
            int returnCount = 0;
            string fields = "GR_ID";
            string tables = "dbo.SYSGROUPSUSERS";
            // Single quotes in the name are doubled so the value stays one SQL string literal; a
            // null user formats as an empty string, giving BEARBEITER = ''.
            string whereClause = string.Format("BEARBEITER = '{0}'", user == null ? null : user.Replace("'", "''"));
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // Page 1 with a page size of int.MaxValue asks for every matching membership row in
            // one page.
            IDataReader dataReader = sqlDatabase.ExecuteReader("REST_uspUniversalPagingCompositePKGet", tables, "GR_ID", 1, int.MaxValue, fields, whereClause, Group, null, null, returnCount);
            List<int> idList = ReadSimpleTypeList<int>(dataReader, "GR_ID");
            // Several membership rows for the same group would repeat its id; Distinct keeps each
            // id once.
            idList = idList.Distinct().ToList();
            StringBuilder resultClause = new StringBuilder("GR_ID IN (");
            // For ids 3, 5 and 3 the loop sees 3 and 5 and builds GR_ID IN (3, 5); the closing
            // parenthesis is added only after the last id.
            for (int i = 0; i < idList.Count; i++)
            {
                resultClause.Append(idList[i]);
                if (i < idList.Count - 1)
                    resultClause.Append(", ");
                else
                    resultClause.Append(")");
            }
            // With no ids the builder holds only GR_ID IN (, so the always-false 1 <> 1 is
            // returned instead and GetByUser yields no rows.
            return (idList.Count > 0) ? resultClause.ToString() : "1 <> 1";
		}

        #region Read methods.

        /// <summary>
        /// Gets all groups.
        /// </summary>
        /// <returns>A list of group records.</returns>
        public IDataReader GetAll()
        {
            string whereClause = string.Empty;
            int returnCount = 0;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, "GR_ID", 1, int.MaxValue, Fields, whereClause, Group, null, null, returnCount);
        }

        /// <summary>
        /// Gets the groups of a user.
        /// </summary>
        /// <returns>A list of group records.</returns>
        public IDataReader GetByUser(string user)
        {
            string whereClause = CreateGetByUserWhere(user);
            int returnCount = 0;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, "GR_ID", 1, int.MaxValue, Fields, whereClause, Group, null, null, returnCount);
        }

        /// <summary>
        /// Gets group records.
        /// </summary>
        /// <returns>A list of group records.</returns>
        public IDataReader GetById(int groupId)
        {
            string whereClause = string.Format("GR_ID = {0}", groupId);
            int returnCount = 0;
            SIPDatabase sqlDatabase = DatabaseCustomConnection(m_connectionString);
            // A page size of 1 returns at most the single row with that id.
            return sqlDatabase.ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, "GR_ID", 1, 1, Fields, whereClause, Group, null, null, returnCount);
        }
        #endregion
    }
}
