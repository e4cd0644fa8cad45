using System.Data;

using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Position.Interface
{

    /// <summary>
    /// Abstract interface for DAO PositionOfferCandidate.
    /// </summary>
    public interface IPositionOfferCandidateDAO
    {
        #region Public Methods

        /// <summary>
        /// Creates the specified position offer candidate.
        /// </summary>
        /// <param name="positionOfferCandidate">The position offer candidate.</param>
        void Create(object[] positionOfferCandidate);

        /// <summary>
        /// Updates the specified position offer candidate.
        /// </summary>
        /// <param name="positionOfferCandidate">The position offer candidate.</param>
        void Update(object[] positionOfferCandidate);

        /// <summary>
        /// Deletes the position offer candidate for the specified ids.
        /// </summary>
        /// <param name="positionOfferId">The position offer id, where the candidate is assigned.</param>
        /// <param name="candidateId">The candidate id.</param>
        void Delete(int positionOfferId, int candidateId);

        /// <summary>
        /// Gets position offer candidates for the specified id.
        /// </summary>
        /// <param name="positionOfferId">The position offer id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>
        /// The position offer candidates data reader
        /// </returns>
        IDataReader GetAll(int positionOfferId, string sortColumn, int pageNumber, int pageSize);

        /// <summary>
        /// Gets the count of position offer candidates for the specified id.
        /// </summary>
        /// <param name="positionId">The position offer id.</param>
        /// <returns>The count.</returns>
        object CountGetAll(int positionId);

        /// <summary>
        /// Gets the position offer candidate by its position offer- and candidate id.
        /// </summary>
        /// <param name="positionOfferId">The position offer id.</param>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The position offer candidate.</returns>
        IDataReader GetById(int positionOfferId, int candidateId);

        /// <summary>
        /// Gets the count of position offer candidates for the specified candidate id.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>The count.</returns>
        object CountGetByCandidate(int candidateId);
        #endregion
    }
}
