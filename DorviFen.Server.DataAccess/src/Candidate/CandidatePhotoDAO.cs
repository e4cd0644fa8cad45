using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    /// <summary>
    /// Implementation for DAO CandidatePhoto.
    /// </summary>
    public class CandidatePhotoDAO : DAOBase, ICandidatePhotoDAO
    {
        #region Private Fields

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// The table prefix.
        /// </summary>
        private readonly string Prefix = string.Empty;

        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="CandidatePhotoDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="isSmartCV">if set to <c>true</c> [is smart CV].</param>
        public CandidatePhotoDAO(string connectionString, bool isSmartCV)
        {
            // The connection string is kept as given; every call opens its database through
            // DatabaseCustomConnection with it.
            m_connectionString = connectionString;
            // When isSmartCV is true, every procedure name gets "SCV_" after "REST_usp", e.g.
            // "REST_uspSCV_CandidatesPhotoInsert". Otherwise Prefix stays empty and the name is
            // "REST_uspCandidatesPhotoInsert".
            if (isSmartCV)
            {
                this.Prefix = "SCV_";
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the specified photo.
        /// </summary>
        /// <param name="photo">The photo.</param>
        /// <returns></returns>
        public object Create(object[] photo)
        {
            // The values in photo bind to the procedure by position, so their order must match its
            // parameter list. The first column of the first row comes back as the created id.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_usp" + this.Prefix + "CandidatesPhotoInsert", photo);
        }

        /// <summary>
        /// Updates the specified photo.
        /// </summary>
        /// <param name="photo">The photo.</param>
        public void Update(object[] photo)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + this.Prefix + "CandidatesPhotoUpdate", photo);
        }

        /// <summary>
        /// Deletes the specified photo id.
        /// </summary>
        /// <param name="photoId">The candidate photo id.</param>
        public void Delete(int photoId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = "REST_usp" + this.Prefix + "CandidatesPhotoDelete";
            // The photo id is the only parameter for both the delete and the GetById procedures.
            object[] paramObject = new object[] { photoId };

            database.ExecuteNonQuery(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the specified candidates photo by its id.
        /// </summary>
        /// <param name="photoId">The candidate photo id.</param>
        /// <returns>The specified candidates photo.</returns>
        public IDataReader GetById(int photoId)
        {
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = "REST_usp" + this.Prefix + "CandidatesPhotoGetById";
            object[] paramObject = new object[] { photoId };

            // The caller owns the returned reader and must close it.
            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        #endregion
    }
}
