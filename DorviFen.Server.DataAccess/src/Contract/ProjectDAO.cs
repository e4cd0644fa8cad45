using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Contract.Interface;

namespace DorviFen.Server.DataAccess.Contract
{
    /// <summary>
    /// Implementation for DAO Project.
    /// </summary>
    public class ProjectDAO : DAOBase, IProjectDAO
    {
        #region Private Fields

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// The tables.
        /// </summary>
        private static readonly string Tables = "PR";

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
        private static readonly string PrimaryKey = "PRNR";

        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public ProjectDAO(string connectionString)
        {
            // The connection string is kept as given and used for every call.
            m_connectionString = connectionString;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        public object Create(object[] project)
        {
            // The values in project bind to "REST_uspProjectInsert" by position. ExecuteScalar
            // returns the first column of the first row, which the interface documents as the
            // created id.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspProjectInsert", project);
        }

        /// <summary>
        /// Updates the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        public void Update(object[] project)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspProjectUpdate", project);
        }

        /// <summary>
        /// Deletes the specified project id.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void Delete(int projectId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspProjectDelete");
            object[] paramObject = new object[] { projectId };

            database.ExecuteNonQuery(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets all projects using paging.
        /// </summary>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>
        /// The projects.
        /// </returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string whereCondition = string.Empty;
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            // The eleven values bind by position to REST_uspUniversalPagingGet: tables, key, sort
            // column, page number, page size, fields, where condition, group, two nulls, and query
            // 0. The nulls sit where PositionOfferDAO passes a user and a module.
            object[] paramObject = new object[] { Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the count of all projects.
        /// </summary>
        /// <returns>The count.</returns>
        public object CountGetAll()
        {
            string whereCondition = string.Empty;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCountGet");

            // The count takes the same tables, fields, where condition and group as GetAll, but no
            // key, sort or paging values. Keep the two in step so the count matches the pages.
            object[] paramObject = new object[] { Tables, Fields, whereCondition, Group, (object)null, (object)null };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }
        /// <summary>
        /// Gets the by candidate using paging.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>
        /// The projects.
        /// </returns>
        public IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // The where condition is a PRNR IN list that another query builds first, so the paged
            // read runs on table PR alone.
            string whereCondition = this.CreateGetByCandidateWhere(candidateId);
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingGet");

            object[] paramObject = new object[] { Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the count of projects by candidate.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The count.</returns>
        public object CountGetByCandidate(int candidateId)
        {
            // This uses the same helper as GetByCandidate, so each count also runs the extra
            // lookup query first.
            string whereCondition = this.CreateGetByCandidateWhere(candidateId);
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCountGet");

            object[] paramObject = new object[] { Tables, Fields, whereCondition, Group, (object)null, (object)null };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }


        /// <summary>
        /// Gets the project by id.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <returns>
        /// The project.
        /// </returns>
        public IDataReader GetById(int projectId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspProjectGetById");
            object[] paramObject = new object[] { projectId };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }
        #endregion

        /// <summary>
        /// Creates the get by candidate where.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The where condition.</returns>
        private string CreateGetByCandidateWhere(int candidateId)
        {
            int query = 0;
            string fields = "proj.PRNR";
            // PR is joined to PRMA on PRNR so that projects can be matched through projCand.MANR.
            string tables = "dbo.PR proj INNER JOIN dbo.PRMA projCand ON proj.PRNR = projCand.PRNR";
            string whereCondition = string.Format("projCand.MANR = {0}", candidateId);

            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCompositePKGet");

            // Page 1 with int.MaxValue as size fetches every matching row in one page. This
            // procedure takes no key slot, so "PRNR" here is the sort column.
            object[] paramObject = new object[] { tables, "PRNR", 1, int.MaxValue, fields, whereCondition, Group, (object)null, (object)null, query };

            IDataReader reader = database.ExecuteReader(storedProcedureName, paramObject);

            List<int> result = this.ReadSimpleTypeList<int>(reader, "PRNR");

            // The join yields one row per PRMA match, so the same PRNR can repeat; Distinct keeps
            // each id once.
            result = result.Distinct().ToList<int>();

            // Example: ids 7, 12, 7 become 7, 12 and then "PRNR IN (7, 12)". The closing
            // parenthesis is only added after the last id.
            StringBuilder finalWhereCondition = new StringBuilder("PRNR IN (");

            for (int i = 0; i < result.Count; i++)
            {
                finalWhereCondition.Append(result[i]);

                if (i < result.Count - 1)
                {
                    finalWhereCondition.Append(", ");
                }
                else
                {
                    finalWhereCondition.Append(")");
                }
            }

            // With no ids the builder would hold the unclosed "PRNR IN (", so "1 <> 1" is returned
            // to match no rows instead.
            return result.Count > 0 ? finalWhereCondition.ToString() : "1 <> 1";
        }
    }
}
