using System;
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;

namespace DorviFen.Server.DataAccess.Client
{
    /// <summary>
    /// Class DepartmentDAO.
    /// </summary>
    public class DepartmentDAO : DAOBase, IDepartmentDAO
    {
        #region Private Variables

        /// <summary>
        /// The table and key names are unqualified here and are passed to the paging procedure as
        /// given.
        /// </summary>
        private static readonly string Tables = "KD_DEP";
        private static readonly string Fields = "*";
        private static readonly string Group = String.Empty;
        private static readonly string PrimaryKey = "DEP_ID";

        private string m_connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DepartmentDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public DepartmentDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the specified department.
        /// </summary>
        /// <param name="department">The department.</param>
        /// <returns>Return ID of created Department</returns>
        public object Create(object[] department)
        {
            // Returns whatever scalar the insert procedure yields; the summary calls it the ID of
            // the new department.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspDepartmentsInsert", department);
        }

        /// <summary>
        /// Updates the specified department.
        /// </summary>
        /// <param name="department">The department.</param>
        public void Update(object[] department)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspDepartmentsUpdate", department);
        }

        /// <summary>
        /// Deletes the specified department id.
        /// </summary>
        /// <param name="departmentId">The department id.</param>
        public void Delete(int departmentId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspDepartmentsDelete", departmentId);
        }

        /// <summary>
        /// Read all.
        /// </summary>
        /// <returns>Return all Departments</returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            // An empty filter pages every department.
            string whereClause = string.Empty;
            int productionMode = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Get All Count.
        /// </summary>
        /// <returns>Return all Departments Count</returns>
        public object CountGetAll()
        {
            // This is the same empty filter as in GetAll, so the count covers every department.
            string whereClause = string.Empty;

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        /// <summary>
        /// Read data by ID.
        /// </summary>
        /// <returns>Return the Department</returns>
        public IDataReader GetById(int clientId)
        {
            // The parameter is passed as the only argument to the department lookup procedure.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspDepartmentsGetById", clientId);
        }

        /// <summary>
        /// Read data by Location.
        /// </summary>
        /// <returns>Return list of Departments</returns>
        public IDataReader GetByLocation(int locationId, string sortColumn, int pageNumber, int pageSize)
        {
            // locationId is an int, so the text holds only digits, for example "LOC_ID = 7".
            string where = String.Format("LOC_ID = {0}", locationId);
            int productionMode = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize,
                Fields, where, Group, null, null, productionMode);
        }

        /// <summary>
        /// Count Get By Location.
        /// </summary>
        /// <returns>Return Count Departments based on Locations</returns>
        public object CountGetByLocation(int locationId)
        {
            // This must be the same filter as in GetByLocation so the count agrees with the pages.
            string where = String.Format("LOC_ID = {0}", locationId);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, where, Group, null, null);
        }

        #endregion

        #region Search

        /// <summary>
        /// Search Departments According to Where Clause
        /// </summary>
        /// <param name="whereClause">Where Search Clause</param>
        /// <param name="sortColumn">Column sort</param>
        /// <param name="pageNumber">Page Number</param>
        /// <param name="pageSize">Page Size</param>
        /// <returns></returns>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            int productionMode = 0;

            // whereClause and sortColumn reach the paging procedure unchanged.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet", Tables, PrimaryKey, sortColumn, pageNumber, pageSize,
                Fields, whereClause, Group, null, null, productionMode);
        }

        /// <summary>
        /// Get Search Count Departments
        /// </summary>
        /// <param name="whereClause">Where Clause</param>
        /// <returns></returns>
        public object CountSearch(string whereClause)
        {
            // The count uses the same Tables, Fields and where text as Search, so the two agree.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        #endregion
    }
}
