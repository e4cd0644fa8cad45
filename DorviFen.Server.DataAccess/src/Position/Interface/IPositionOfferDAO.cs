using System.Data;

using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Position.Interface
{

    /// <summary>
    /// Abstract interface for DAO PositionOffer.
    /// </summary>
    public interface IPositionOfferDAO
    {
        #region Public Methods

        /// <summary>
        /// Creates the specified position offer.
        /// </summary>
        /// <param name="positionOffer">The position offer.</param>
        /// <returns>The created id.</returns>
        object Create(object[] positionOffer);

        /// <summary>
        /// Updates the specified position offer.
        /// </summary>
        /// <param name="entity">The position offer.</param>
        void Update(object[] entity);

        /// <summary>
        /// Deletes the position offer for the specified id.
        /// </summary>
        /// <param name="entityId">The position offer id.</param>
        void Delete(int entityId);

        /// <summary>
        /// Gets all position offers related to the specified position id.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The position offers.</returns>
        IDataReader GetAll(int positionId, string sortColumn, int pageNumber, int pageSize);

        /// <summary>
        /// Gets the count of all position offers related to the specified position id.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        /// <returns>The count.</returns>
        object CountGetAll(int positionId);

        /// <summary>
        /// Gets the position offer for the specified id.
        /// </summary>
        /// <param name="entityId">The position offer id.</param>
        /// <returns>The position offer.</returns>
        IDataReader GetById(int entityId);

        /// <summary>
        /// Gets position offers related to the specified client id.
        /// </summary>
        /// <param name="entityId">The client id.</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>The position offers.</returns>
        IDataReader GetByClient(int entityId, string sortColumn, int pageNumber, int pageSize);

        /// <summary>
        /// Gets the count of position offers related to the specified client id.
        /// </summary>
        /// <param name="entityId">The client id.</param>
        /// <returns>The count.</returns>
        object CountGetByClient(int entityId);

        #endregion
    }
}
