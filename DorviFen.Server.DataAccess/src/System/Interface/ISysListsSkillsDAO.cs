using System.Data;

using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.System.Interface
{

    /// <summary>
    /// Abstract interface for DAO SysListsSkills.
    /// </summary>
    public interface ISysListsSkillsDAO
    {
        #region Public Methods

        /// <summary>
        /// Gets all listentries.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <returns>
        /// A <see cref="T:System.Data.IDataReader"/>.
        /// </returns>
        IDataReader GetAll(string country);

        /// <summary>
        /// Gets listentry with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="country">The country.</param>
        /// <returns>
        /// A <see cref="T:System.Data.IDataReader"/>.
        /// </returns>
        IDataReader GetById(string id, string country);

        /// <summary>
        /// Gets listentries with the specified country and name.
        /// </summary>
        /// <param name="country">The country.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// A <see cref="T:System.Data.IDataReader"/>.
        /// </returns>
        IDataReader GetByName(string country, string name);

        #endregion
    }
}
