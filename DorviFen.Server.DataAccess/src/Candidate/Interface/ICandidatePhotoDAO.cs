using System.Data;

using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{

    /// <summary>
    /// Abstract interface for DAO CANDIDATEPHOTO.
    /// </summary>
    public interface ICandidatePhotoDAO
    {
        #region Public Methods

        /// <summary>
        /// Creates the specified photo.
        /// </summary>
        /// <param name="photo">The photo.</param>
        /// <returns>The created id.</returns>
        object Create(object[] photo);

        /// <summary>
        /// Updates the specified photo.
        /// </summary>
        /// <param name="photo">The photo.</param>
        void Update(object[] photo);

        /// <summary>
        /// Deletes the specified photo id.
        /// </summary>
        /// <param name="photoId">The candidate photo id.</param>
        void Delete(int photoId);

        /// <summary>
        /// Gets the specified candidates photo by its id.
        /// </summary>
        /// <param name="photoId">The candidate photo id.</param>
        /// <returns>The candidates photo.</returns>
        IDataReader GetById(int photoId);

        #endregion
    }
}
