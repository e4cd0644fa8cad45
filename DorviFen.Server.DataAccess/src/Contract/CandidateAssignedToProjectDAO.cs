/*
 * Stores and queries links between candidates and projects in the PRMA table, keyed by PRMANR.
 * Inserts, updates, deletes and single-row reads call dedicated stored procedures. List reads go
 * through the shared paging procedure and its count procedure, filtered by project through PRNR,
 * by candidate through MANR, by a caller-supplied clause, or not at all. Every list method has a
 * Count twin that builds the same clause, so a caller pages and totals with two calls. It holds no
 * user and sends null in the user and right-module positions.
 */
using System;
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Contract.Interface;

namespace DorviFen.Server.DataAccess.Contract
{
    /// <summary>
    /// Each method gets its database object from DAOBase.DatabaseCustomConnection, passing the
    /// stored connection string.
    /// </summary>
    public class CandidateAssignedToProjectDAO : DAOBase, ICandidateAssignedToProjectDAO
    {
        /// <summary>
        /// The only state of an instance; set once by the constructor.
        /// </summary>
        string m_connectionString;

        /// <summary>
        /// Static because this class always works on one table, unlike CandidateDAO, which can
        /// switch tables per instance.
        /// </summary>
        private static readonly string Tables = "PRMA";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;

        /// <summary>
        /// A bare column name, handed to the paging procedure as the key column.
        /// </summary>
        private static readonly string PrimaryKey = "PRMANR";

        /// <summary>
        /// Creates the data access object for the given connection string.
        /// </summary>
        /// <param name="connectionString"></param>
        public CandidateAssignedToProjectDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #region Add / Update / Delete

        /// <summary>
        /// Create a new entity (CandidateAssignedToProject).
        /// </summary>
        /// <param name="candidateAssignedToProject">Array of parameter values</param>
        public object Create(object[] candidateAssignedToProject)
        {
            // Values must follow the insert procedure's parameter order; its scalar result is
            // returned unconverted.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspCandidateAssignedToProjectInsert", candidateAssignedToProject);
        }

        /// <summary>
        /// Update an existing entity (CandidateAssignedToProject).
        /// </summary>
        /// <param name="candidateAssignedToProject">Array of parameter values</param>
        public void Update(object[] candidateAssignedToProject)
        {
            // Positional values in the update procedure's order, the same convention as Create.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspCandidateAssignedToProjectUpdate", candidateAssignedToProject);
        }

        /// <summary>
        /// Delete a specific entity (CandidateAssignedToProject).
        /// </summary>
        /// <param name="candidateAssignedToProjectId">Entity id to delete</param>
        public void Delete(int candidateAssignedToProjectId)
        {
            // Deletes by the link id, not by candidate or project.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspCandidateAssignedToProjectDelete", new object[] { candidateAssignedToProjectId });
        }

        #endregion

        #region Query

        /// <summary>
        /// Return all entities (CandidateAssignedToProject) with paging support.
        /// </summary>
        /// <param name="sortColumn">Sorting field column</param>
        /// <param name="pageNumber">Pagging page number</param>
        /// <param name="pageSize">Pagging page size</param>
        /// <returns>IDataReader</returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            // An empty clause means no filter is added, the only difference from Search.
            string whereClause = string.Empty;
            // Sent as 0 and not read back here; the total comes from CountGetAll.
            int totalRows = 0;

            // Eleven positional values in the paging procedure's order. The two nulls sit where
            // CandidateDAO and PositionDAO pass the user and the right module, so neither is sent
            // for these rows.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables,
                                                                                    PrimaryKey,
                                                                                    sortColumn,
                                                                                    pageNumber,
                                                                                    pageSize,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null,
                                                                                    totalRows
                                                                                 }); }

        /// <summary>
        /// Returns count for GetAll Method
        /// </summary>
        public object CountGetAll()
        {
            // Same empty clause as GetAll, so the count covers the same row set.
            string whereClause = string.Empty;

            // Six values for the count procedure, again with nulls in the user and module
            // positions.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] {  Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null
                                                                                 });
        }

        /// <summary>
        /// Returns a specific entity (CandidateAssignedToProject).
        /// </summary>
        /// <param name="candidateAssignedToProjectId">Id</param>
        /// <returns>IDataReader</returns>
        public IDataReader GetById(int candidateAssignedToProjectId)
        {
            // Single-row read by link id through a dedicated procedure rather than the paging
            // procedure.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspCandidateAssignedToProjectGetById", new object[] { candidateAssignedToProjectId });
        }
        /// <summary>
        /// Returns the entities of a specific project.
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <param name="sortColumn">Sorting field column</param>
        /// <param name="pageNumber">Pagging page number</param>
        /// <param name="pageSize">Pagging page size</param>
        /// <returns></returns>
        public IDataReader GetByProject(int projectId, string sortColumn, int pageNumber, int pageSize)
        {
            // Example: projectId 42 gives PRNR = 42. The value is an int, so only a number is
            // placed into the text.
            string whereClause = string.Format("PRNR = {0}", projectId);
            // Sent as 0 and not read back; CountGetByProject supplies the total.
            int totalRows = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables,
                                                                                    PrimaryKey,
                                                                                    sortColumn,
                                                                                    pageNumber,
                                                                                    pageSize,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null,
                                                                                    totalRows
                                                                                 });
        }

        /// <summary>
        /// Count by project
        /// </summary>
        public object CountGetByProject(int projectId)
        {
            // Must build the same clause as GetByProject; change both together.
            string whereClause = string.Format("PRNR = {0}", projectId);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null
                                                                                 });
        }
        /// <summary>
        /// Returns the entities (CandidateAssignedToProject) of a specific candidate.
        /// </summary>
        /// <param name="candidateId">Candidate Id</param>
        /// <param name="sortColumn">Sorting field column</param>
        /// <param name="pageNumber">Pagging page number</param>
        /// <param name="pageSize">Pagging page size</param>
        /// <returns></returns>
        public IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // MANR is compared with candidateId, e.g. 7 gives MANR = 7.
            string whereClause = string.Format("MANR = {0}", candidateId);
            // Sent as 0 and not read back; CountGetByCandidate supplies the total.
            int totalRows = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables,
                                                                                    PrimaryKey,
                                                                                    sortColumn,
                                                                                    pageNumber,
                                                                                    pageSize,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null,
                                                                                    totalRows
                                                                                 });
        }

        /// <summary>
        /// Count by candidate
        /// </summary>
        public object CountGetByCandidate(int candidateId)
        {
            // Must build the same clause as GetByCandidate; change both together.
            string whereClause = string.Format("MANR = {0}", candidateId);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null
                                                                                 });
        }

        /// <summary>
        /// Return all entities (CandidateAssignedToProject) matching the where clause with paging support.
        /// </summary>
        /// <param name="whereClause">Complete where clause</param>
        /// <param name="sortColumn">Sorting field column</param>
        /// <param name="pageNumber">Pagging page number</param>
        /// <param name="pageSize">Pagging page size</param>
        /// <returns>IDataReader</returns>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            // whereClause is forwarded unchanged, so the caller writes it against PRMA columns
            // without the WHERE keyword and quotes any values itself.
            int totalRows = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables,
                                                                                    PrimaryKey,
                                                                                    sortColumn,
                                                                                    pageNumber,
                                                                                    pageSize,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null,
                                                                                    totalRows
                                                                                 });
        }

        /// <summary>
        /// Returns count for Search Method
        /// </summary>
        public object CountSearch(string whereClause)
        {
            // Pass the text given to Search so that the total matches the pages.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] {  Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    null,
                                                                                    null
                                                                                 });
        }
        #endregion
    }
}
