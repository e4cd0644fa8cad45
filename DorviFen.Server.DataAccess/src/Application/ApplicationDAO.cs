/*
 * Reads and writes application rows through stored procedures on the connection string given at
 * construction. Insert, update, delete and lookup by id each call their own procedure. List,
 * search and per-candidate queries all go through one generic paging procedure and its count
 * companion, each given the AP-to-MA join, the AP.* field list, the current user and the
 * Application module number. Each list method has a Count method that sends the same table, field,
 * filter and group values, so a page and its total describe the same rows. Position links sit in
 * the AFAP table and are read in one unpaged call.
 */
using System.Collections.Generic;
using System.Data;
using DorviFen.Server.DataAccess.Application.Interface;
using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Application
{
    public class ApplicationDAO: DAOBase, IApplicationDAO
    {
        private string m_connectionString;
        /// <summary>
        /// Passed as the user argument on every paging and count call, next to the module number.
        /// </summary>
        private string m_user;
        /// <summary>
        /// A left outer join keeps AP rows that have no matching MA row, and since Fields selects
        /// only AP.* the join adds no columns to the result.
        /// </summary>
        private static readonly string Tables = "[dbo].[AP] LEFT OUTER JOIN [dbo].[MA] ON [AP].[APMANO] = [MA].[NR]";
        private static readonly string Fields = "AP.*";
        private static readonly string Group = string.Empty;
        private static readonly string PrimaryKey = "AP.APNO";

        public ApplicationDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }

        /// <summary>
        /// The array's elements go to the procedure in array order, so that order must match the
        /// insert procedure's parameters; the scalar the procedure returns is handed back untyped.
        /// </summary>
        public object Create(object[] application)
        {
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspApplicationInsert", application);
        }

        public void Update(object[] application)
        {
            DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspApplicationUpdate", application);
        }

        public void Delete(int applicationId)
        {
            DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspApplicationDelete", applicationId);
        }

        /// <summary>
        /// An empty filter asks for every row the procedure allows for this user and module;
        /// sortColumn, pageNumber and pageSize pass through unchanged.
        /// </summary>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize) 
        {
            var where = string.Empty;
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                   "REST_uspUniversalPagingGet",
                   Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, where, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Application, total);
        }

        public object CountGetAll()
        {
            var where = string.Empty;
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    Tables, Fields, where, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Application);
        }

        public IDataReader GetById(int applicationId)
        {
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspApplicationGetById", applicationId);
        }

        /// <summary>
        /// The caller's where text is passed as given, so CountSearch must receive the same string
        /// for the total to match this page.
        /// </summary>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                   "REST_uspUniversalPagingGet",
                   Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Application, total);
        }

        public object CountSearch(string whereClause)
        {

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    Tables, Fields, whereClause, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Application);
        }

        public IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // Example: candidateId 17 gives the filter "APMANO = 17"; CountGetByCandidate builds
            // the identical text.
            var where = string.Format("APMANO = {0}", candidateId);
            int total = 0;

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                    "REST_uspUniversalPagingGet",
                    Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, where, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Application, total);

        }

        public object CountGetByCandidate(int candidateId)
        {
            var where = string.Format("APMANO = {0}", candidateId);

            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    Tables, Fields, where, Group, m_user, (int)DorviFen.Common.DTO.Enums.DorviFenModule.Application);
        }

        /// <summary>
        /// A null list throws on the Count check before any database call.
        /// </summary>
        public IDataReader GetPositionIdsForApplications(List<int> applicationIds)
        {
            string table = "AFAP";
            string where;
            // An empty list would otherwise produce "APNO IN ()", which is not valid SQL, so "1 <>
            // 1" is used instead and matches no rows.
            if (applicationIds.Count > 0)
            {
                // Example: ids 3 and 7 give "APNO IN (3, 7)".
                var ids = string.Join(", ", applicationIds);
                where = string.Format("APNO IN ({0})", ids);
            }
            else
            {
                where = "1 <> 1";
            }
            int total = 0;

            // Page 1 with int.MaxValue as page size asks for every matching AFAP row in a single
            // page.
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteReader(
                 "REST_uspUniversalPagingCompositePKGet",
                 table, "APNO", 1, int.MaxValue, "*", where, string.Empty, null, null, total);
        }

        /// <summary>
        /// Adds one application-position pair; DeletePositionId removes one pair and takes the same
        /// two ids in the same order.
        /// </summary>
        public void AddPositionId(int applicationId, int positionId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspApplicationPositionIdCreate", new object[]{ applicationId, positionId });

        }

        public void DeletePositionId(int applicationId, int positionId)
        {            
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspApplicationPositionIdDelete", new object[]{ applicationId, positionId });
        }
    }
}
