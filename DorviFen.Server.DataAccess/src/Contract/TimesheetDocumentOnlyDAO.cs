using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorviFen.Common.DTO;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Contract.Interface;

namespace DorviFen.Server.DataAccess.Contract
{
    public class TimesheetDocumentOnlyDAO : DAOBase, ITimesheetDocumentOnlyDAO
    {
        private static readonly string Tables = "PRVT_TIMESHEETS";

        private static readonly string Fields = "*";

        private static readonly string Group = string.Empty;

        private static readonly string PrimaryKey = "TNR";

        private string m_connectionString;
        /// <summary>
        /// Initializes a new instance of the <see cref="TimesheetDocumentOnlyDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public TimesheetDocumentOnlyDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Turns the project, candidate, year and month filter into a plain id list on
        /// PRVT_TIMESHEETS. The join with PRMA is resolved here first, so the paging and count
        /// calls can keep querying the single table in Tables. The lookup runs on every call that
        /// uses it, so a paged fetch plus its count costs two extra queries.
        /// </summary>
        private string CreateGetByProjectAndCandidateAndMonthDateWhere(int projectId, int candidateId, int year, int month)
        {
            int addIntValue = 0;
            string fields = "time.TNR";
            string tables = "dbo.PRVT_TIMESHEETS time INNER JOIN dbo.PRMA projCand ON time.PRMANR = projCand.PRMANR";
            string where = string.Format("projCand.PRNR = {0} AND projCand.MANR = {1} AND time.TYEAR = {2} AND time.TMONTH = {3}", projectId, candidateId, year, month);

            // This procedure takes no primary-key argument, and "TNR" fills the sort slot. Page 1
            // with int.MaxValue as page size fetches every matching id in one page.
            IDataReader reader = DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", tables, "TNR", 1, int.MaxValue, fields, where, Group, null, null, addIntValue);
            // The selected column time.TNR comes back named TNR, which is the name read here.
            List<int> timesheets = ReadSimpleTypeList<int>(reader, "TNR");
            // Distinct keeps each id once, so a timesheet matched by several joined rows is listed
            // only once in the IN list.
            timesheets = timesheets.Distinct().ToList();

            // The closing parenthesis is appended only after the last id, so with no ids the
            // builder holds the unfinished "TNR IN (". For ids 7, 9, 7 the result is "TNR IN (7,
            // 9)".
            StringBuilder builder = new StringBuilder("TNR IN (");
            for (int i = 0; i < timesheets.Count; i++)
            {
                builder.Append(timesheets[i]);

                if (i < timesheets.Count - 1)
                {
                    builder.Append(", ");
                }
                else
                {
                    builder.Append(")");
                }
            }

            // An empty list falls back to "1 <> 1", a condition no row meets. The callers then
            // match no rows instead of receiving a malformed clause.
            return timesheets.Count > 0 ? builder.ToString() : "1 <> 1";
        }

        /// <summary>
        /// Inserts the specified timesheetDocumentOnly.
        /// </summary>
        /// <param name="timesheetDocumentOnly">The TimesheetDocumentOnly.</param>
        public object Create(Object[] timesheetDocumentOnly)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspTimesheetDocumentOnlyInsert", timesheetDocumentOnly);
        }

        /// <summary>
        /// Updates the specified timesheetDocumentOnly.
        /// </summary>
        /// <param name="timesheetDocumentOnly">The TimesheetDocumentOnly.</param>
        public void Update(Object[] timesheetDocumentOnly)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspTimesheetDocumentOnlyUpdate", timesheetDocumentOnly);
        }

        /// <summary>
        /// Deletes the specified timesheetDocumentOnlyId.
        /// </summary>
        /// <param name="timesheetDocumentOnlyId">The timesheetDocumentOnly identifier.</param>
        public void Delete(Int32 timesheetDocumentOnlyId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspTimesheetDocumentOnlyDelete", timesheetDocumentOnlyId);
        }

        /// <summary>
        /// Lists the specified sort column.
        /// </summary>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetAll(string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            string whereClause = string.Empty;
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        public object CountGetAll()
        {
            string whereClause = string.Empty;
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Lists the specified projectId and candidateId.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="candidateId">The candidate identifier.</param>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            // The count method builds its clause through the same helper, so both see the same set
            // of timesheets as long as no rows change between the two calls.
            string whereClause = CreateGetByProjectAndCandidateAndMonthDateWhere(projectId, candidateId, year, month);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="candidateId">The candidate identifier.</param>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        public object CountGetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month)
        {
            string whereClause = CreateGetByProjectAndCandidateAndMonthDateWhere(projectId, candidateId, year, month);
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }
        /// <summary>
        /// Gets the specified timesheetDocumentOnlyId.
        /// </summary>
        /// <param name="timesheetDocumentOnlyId">The timesheetDocumentOnly identifier.</param>
        public IDataReader GetById(Int32 timesheetDocumentOnlyId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspTimesheetDocumentOnlyGetById", timesheetDocumentOnlyId);
        }
        /// <summary>
        /// Lists the specified candidateAssignedToProject identifier.
        /// </summary>
        /// <param name="candidateAssignedToProjectId">The candidateAssignedToProject identifier.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        public IDataReader GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortColumn, Int32 pageNumber, Int32 pageSize)
        {
            // Unlike the project lookup, this filters PRMANR on PRVT_TIMESHEETS directly; for
            // example 12 gives "PRMANR = 12".
            string whereClause = string.Format("PRMANR = {0}", candidateAssignedToProjectId);
            Int32 addIntValue = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, null, null, addIntValue);
        }

        /// <summary>
        /// Counts the get all.
        /// </summary>
        /// <param name="candidateAssignedToProjectId">The candidateAssignedToProject identifier.</param>
        public object CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId)
        {
            string whereClause = string.Format("PRMANR = {0}", candidateAssignedToProjectId);
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }
    }
}
