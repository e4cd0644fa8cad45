using System.Data;

using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Contract.Interface
{
    /// <summary>
    /// Abstract interface for DAO PROJECTS.
    /// </summary>
    public interface IProjectDAO
    {
        #region Public Methods

        /// <summary>
        /// Creates the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns>The created id.</returns>
        object Create(object[] project);

        /// <summary>
        /// Updates the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        void Update(object[] project);

        /// <summary>
        /// Deletes the specified project id.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        void Delete(int projectId);

        /// <summary>
        /// Gets all projects using paging.
        /// </summary>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The projects.</returns>
        IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);

        /// <summary>
        /// Gets the count of all projects.
        /// </summary>
        /// <returns>The count.</returns>
        object CountGetAll();

        /// <summary>
        /// Gets the by candidate using paging.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The projects.</returns>
        IDataReader GetByCandidate(int candidateId, string sortColumn, int pageNumber, int pageSize);

        /// <summary>
        /// Gets the count of projects by candidate.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The count.</returns>
        object CountGetByCandidate(int candidateId);

        /// <summary>
        /// Gets the project by id.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <returns>The project.</returns>
        IDataReader GetById(int projectId);

        #endregion
    }
}
