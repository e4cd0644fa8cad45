using System;
using System.Data;
using System.Globalization;
using DorviFen.Common.DTO;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.DataAccess.Universal
{
    /// <summary>
    /// Reminder queries against a table chosen by the caller. The same PrimaryKey LNR and the
    /// columns NR and DELETED are used for every table, so any table name passed in must have them.
    /// GetByDate also needs the table's date column.
    /// </summary>
    public class ReminderDAO : DAOBase, IReminderDAO
    {
        private static readonly string Fields = "*";

        private static readonly string Group = string.Empty;

        private static readonly string PrimaryKey = "LNR";

        private string m_connectionString;
        /// <summary>
        /// Initializes a new instance of the <see cref="ReminderDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public ReminderDAO(string connectionString) 
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Creates the specified reminder.
        /// </summary>
        /// <param name="reminder">The reminder.</param>
        public object Create(Object[] reminder)
        {
            // The array is passed on unchanged as the insert procedure's argument list. The
            // untyped result is whatever scalar that procedure returns.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspRemindersInsert", reminder);
        }

        /// <summary>
        /// Updates the specified reminder.
        /// </summary>
        /// <param name="reminder">The reminder.</param>
        public void Update(Object[] reminder)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspRemindersUpdate", reminder);
        }

        /// <summary>
        /// Deletes the specified reminder identifier.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="reminderId">The reminder identifier.</param>
        public void Delete(string tableName, Int32 reminderId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspRemindersDelete", tableName, reminderId);
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetAll(string tableName, Int32 parentId, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            // Only rows with DELETED = 0 are listed. The invariant culture keeps the number text
            // the same whatever the thread culture; for parentId 5 the clause is "[NR] = 5 AND
            // [DELETED] = 0". CountGetAll builds the same text.
            string whereClause = String.Format(CultureInfo.InvariantCulture, "[NR] = {0} AND [DELETED] = 0", parentId);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", tableName, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, addIntValue);

        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="parentId">The parent identifier.</param>
        public object CountGetAll(string tableName, Int32 parentId)
        {
            string whereClause = String.Format(CultureInfo.InvariantCulture, "[NR] = {0} AND [DELETED] = 0", parentId);
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", tableName, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Gets all By Date.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetByDate(string tableName, Int32 parentId, DateTime fromDate, DateTime toDate, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            // The table name is compared ignoring case. AFAUFGABEN filters on AUSFUEHR_D and every
            // other table on DATUM. CountGetByDate repeats this choice and must stay in step.
            string dateFieldName = string.Equals(tableName, "AFAUFGABEN", StringComparison.InvariantCultureIgnoreCase) ? "AUSFUEHR_D" : "DATUM";
            // Both bounds are inclusive and are written as quoted literals in
            // SqlServerDateTimeFormat. {1} appears twice, so the date column is used in both
            // comparisons. A fromDate later than toDate matches no row.
            string whereClause = string.Format(CultureInfo.InvariantCulture,"[NR] = {0} AND {1} >= '{2}' AND {1} <= '{3}' AND [DELETED] = 0", parentId,  dateFieldName, fromDate.ToString(SqlServerDateTimeFormat), toDate.ToString(SqlServerDateTimeFormat));
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", tableName, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, addIntValue);
        }

        /// <summary>
        /// Counts the get all By Date.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        public object CountGetByDate(string tableName, Int32 parentId, DateTime fromDate, DateTime toDate)
        {
            string dateFieldName = string.Equals(tableName, "AFAUFGABEN", StringComparison.InvariantCultureIgnoreCase) ? "AUSFUEHR_D" : "DATUM";
            string whereClause = string.Format(CultureInfo.InvariantCulture, "[NR] = {0} AND {1} >= '{2}' AND {1} <= '{3}' AND [DELETED] = 0", parentId, dateFieldName, fromDate.ToString(SqlServerDateTimeFormat), toDate.ToString(SqlServerDateTimeFormat));
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", tableName, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Gets the reminder identified by the specified identifier.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="reminderId">The reminder identifier.</param>
        /// <returns>
        /// A reminder.
        /// </returns>
        public IDataReader GetById(string tableName, Int32 reminderId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspRemindersGetById", tableName, reminderId);
        }
    }
}
