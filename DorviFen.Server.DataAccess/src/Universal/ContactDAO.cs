/*
 * Reads and writes contact rows in a table the caller names on each call, for one parent record
 * matched on NR. Delete and lookup by id pass that table name and the contact id to their own
 * procedures, while insert and update pass the caller's array. List, date-range and search queries
 * go through the generic paging procedure with the caller's table, LNR as key, all columns, the
 * current user and the module cast to int. Each list method has a Count method sending the same
 * table, field list and filter, so page and total agree.
 */
using System;
using System.Data;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.DataAccess.Universal
{
    public class ContactDAO : DAOBase, IContactDAO
    {
        private string m_connectionString;
        private string m_user;
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
        private static readonly string PrimaryKey = "LNR";     

        public ContactDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }

        public object Create(object[] contact)
        {

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspContactsInsert", contact);
        }

        public void Update(object[] contact)
        {

            DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspContactsUpdate", contact);
        }

        /// <summary>
        /// The procedure receives the table name first, then the contact id.
        /// </summary>
        public void Delete(string tableName, int contactId)
        {
            DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspContactsDelete", tableName, contactId);
        }


        public IDataReader GetAll(DorviFenModule module, string tableName, int parentId, string sortColumn, int pageNumber, int pageSize)
        {
            // Example: parentId 42 gives "[NR] = 42"; CountGetAll builds the same text.
            var where = "[NR] = " + parentId.ToString();   
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                   "REST_uspUniversalPagingGet",
                   tableName, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, where, Group, m_user, (int)module, total);
        }

        public object CountGetAll(DorviFenModule module, string tableName, int parentId)
        {
            var where = "[NR] = " + parentId.ToString(); 

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    tableName, Fields, where, Group, m_user, (int)module);
        }

        public IDataReader GetByDate(DorviFenModule module, string tableName, int parentId, DateTime fromDate, DateTime toDate, string sortColumn, int pageNumber, int pageSize)
        {
            // Both bounds are inclusive, and the dates are formatted with SqlServerDateTimeFormat
            // and wrapped in single quotes. Example: parentId 3 gives "[NR] = 3 AND DATUM >=
            // '<from>' AND DATUM <= '<to>'".
            var whereformat = "[NR] = {0} AND DATUM >= '{1}' AND DATUM <= '{2}'"; 
            var where = string.Format(whereformat, parentId.ToString(), fromDate.ToString(SqlServerDateTimeFormat), toDate.ToString(SqlServerDateTimeFormat));
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                    "REST_uspUniversalPagingGet",
                    tableName, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, where, Group, m_user, (int)module, total);
        }


        public object CountGetByDate(DorviFenModule module, string tableName, int parentId, DateTime fromDate, DateTime toDate)
        {
            var whereformat = "[NR] = {0} AND DATUM >= '{1}' AND DATUM <= '{2}'";
            // Uses the same format and date formatting as GetByDate so the count covers exactly
            // the rows that GetByDate pages through.
            var where = string.Format(whereformat, parentId.ToString(), fromDate.ToString(SqlServerDateTimeFormat), toDate.ToString(SqlServerDateTimeFormat));
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    tableName, Fields, where, Group, m_user, (int)module);
        }


        public IDataReader GetById(DorviFenModule module, string tableName, int contactId)
        {
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspContactsGetById", tableName, contactId);
        }

        /// <summary>
        /// The caller's where text and table are passed as given; CountSearch needs the same pair
        /// for the total to match.
        /// </summary>
        public IDataReader Search(DorviFenModule module, string tableName, string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                   "REST_uspUniversalPagingGet",
                   tableName, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, (int)module, total);
        }

        public object CountSearch(DorviFenModule module, string tableName, string whereClause)
        {

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    tableName, Fields, whereClause, Group, m_user, (int)module);
        }

    }
}
