using System.Data;

using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.System.Interface
{

    /// <summary>
    /// Abstract interface for DAO SmartCVUsers.
    /// </summary>
    public interface ISmartCVUserDAO
    {
        #region Public Methods

        /// <summary>
        /// Creates the specified smart CV user.
        /// </summary>
        /// <param name="smartCVUser">The smart CV user.</param>
        /// <returns>The created id.</returns>
        object Create(object[] smartCVUser);

        /// <summary>
        /// Updates the specified smart CV user.
        /// </summary>
        /// <param name="smartCVUser">The smart CV user.</param>
        void Update(object[] smartCVUser);

        /// <summary>
        /// Deletes the specified smart CV user id.
        /// </summary>
        /// <param name="smartCVUserId">The smart CV user id.</param>
        void Delete(int smartCVUserId);

        /// <summary>
        /// Gets all smart CV users using paging.
        /// </summary>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>A list of smart CV users.</returns>
        IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);

        /// <summary>
        /// Gets the count of all smart CV users.
        /// </summary>
        /// <returns>The count.</returns>
        object CountGetAll();

        /// <summary>
        /// Gets the smart CV user by id.
        /// </summary>
        /// <param name="smartCVUserId">The smart CV user id.</param>
        /// <returns>The smart CV user.</returns>
        IDataReader GetById(int smartCVUserId);

        /// <summary>
        /// Gets the SmartCVUser by email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns>The result.</returns>
        IDataReader GetByEmail(string email);

        /// <summary>
        /// Gets the SmartCVUser by candidate.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The result.</returns>
        IDataReader GetByCandidate(int candidateId);

        /// <summary>
        /// Gets the SmartCVUser by SmartCVCandidate.
        /// </summary>
        /// <param name="smartCVCandidateId">The smart CV candidate id.</param>
        /// <returns>The result.</returns>
        IDataReader GetBySmartCVCandidate(int smartCVCandidateId);
        #endregion
    }
}
