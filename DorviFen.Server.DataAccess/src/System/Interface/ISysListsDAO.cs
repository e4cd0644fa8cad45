using System.Data;

using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.System.Interface
{

    /// <summary>
    /// Abstract interface for DAO SysLists.
    /// </summary>
    public interface ISysListsDAO
    {
        #region Public Methods

        /// <summary>
        /// Gets all listentries.
        /// </summary>
        /// <param name="country">The culture.</param>
        /// <returns>
        /// The listentries.
        /// </returns>
        IDataReader GetAll(string country);

        /// <summary>
        /// Gets listentry with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="country">The country.</param>
        /// <returns>
        /// The listentry.
        /// </returns>
        IDataReader GetById(string id, string country);

        #endregion
    }
}
