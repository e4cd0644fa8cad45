using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// Abstract interface for DataRights
    /// </summary>
    public interface IDataRights
    {
        /// <summary>
        /// Checks the for user rights.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="table">The table.</param>
        /// <param name="usertochange">The usertochange.</param>
        /// <param name="id">The id.</param>
        /// <returns>
        /// The count.
        /// </returns>
        object CheckRight(string user, string table, string usertochange, int id);

        /// <summary>
        /// Gets the user by id.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="id">The identifier.</param>
        /// <returns>Returns the BEARBEITER ID.</returns>
        object GetUserbyId(string table, int id);
    }
}
