using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Contract.Interface;

namespace DorviFen.Server.DataAccess.Contract
{
    /// <summary>
    /// DataAccessLayer class for the Timesheet table.
    /// Timesheet details table
    /// </summary>
    public class TimesheetDAO : DAOBase, ITimesheetDAO
    {
        #region Private Variables

        /// <summary>
        /// No single-column key is defined. Delete and GetById identify a row by TNR id plus year,
        /// month and day.
        /// </summary>
        private static readonly string Tables = "PRVT_TIMESHEET_DET";
        private static readonly string Fields = "*";
        private static readonly string Group = String.Empty;

        private string m_connectionString;

        #endregion

        #region Constractors

        /// <summary>
        /// Constructor of the data access layer class
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public TimesheetDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the specified timesheet.
        /// </summary>
        /// <param name="timesheet">The timesheet.</param>
        public void Create(object[] timesheet)
        {
            // The array supplies the insert procedure's parameter values in order.
            DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspTimesheetInsert", timesheet);
        }

        /// <summary>
        /// Updates the specified timesheet.
        /// </summary>
        /// <param name="timesheet">The timesheet.</param>
        public void Update(object[] timesheet)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspTimesheetUpdate", timesheet);
        }

        /// <summary>
        /// Deletes the specified timesheet.
        /// </summary>
        /// <param name="timesheetDocumentOnlyId">The timesheet document only id.</param>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="day">The day.</param>
        public void Delete(int timesheetDocumentOnlyId, int year, int month, int day)
        {
            // The four values together select the row to delete.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspTimesheetDelete", timesheetDocumentOnlyId, year, month, day);
        }

        /// <summary>
        /// Get All Instances of Timesheet
        /// </summary>
        /// <returns></returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string whereClause = string.Empty;
            int productionMode = 0;

            // The table and sort column go to the composite-key paging procedure, and no key name
            // is passed.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, 
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Count Get All.
        /// </summary>
        /// <returns>Return all Timesheets Count</returns>
        public object CountGetAll()
        {
            string whereClause = string.Empty;

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Return an available Timesheet by ID
        /// </summary>
        /// <param name="timesheetDocumentOnlyId">Specify the Timesheet ID</param>
        /// <returns></returns>
        public IDataReader GetById(int timesheetDocumentOnlyId, int year, int month, int day)
        {
            // A row is found only by all four key parts together.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspTimesheetGetById", timesheetDocumentOnlyId, year, month, day);
        }
        

        #endregion

        #region Search

        /// <summary>
        /// Get By TNR.
        /// </summary>
        /// <returns>Return Timesheet By TNR</returns>
        public IDataReader GetByTimesheetDocumentOnly(int timesheetDocumentOnlyId, string sortColumn, int pageNumber, int pageSize)
        {
            // timesheetDocumentOnlyId is an int, so the text holds only digits, for example "TNR =
            // 12". This returns every day row of that document.
            string whereClause = String.Format("TNR = {0}", timesheetDocumentOnlyId);
            int productionMode = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Count Get By TNR.
        /// </summary>
        /// <returns>Return Timesheet By TNR Count</returns>
        public object CountGetByTimesheetDocumentOnly(int timesheetDocumentOnlyId)
        {
            // This must be the same filter as in GetByTimesheetDocumentOnly so the count agrees
            // with the pages.
            string whereClause = String.Format("TNR = {0}", timesheetDocumentOnlyId);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        #endregion
    }
}
