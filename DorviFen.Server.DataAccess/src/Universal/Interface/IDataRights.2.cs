namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// DAO layer object that handles role based data rights.
    /// </summary>
    public interface IDataRights
    {
        /// <summary>
        /// Compares the acting user's rights against the owner of record id in table; the result
        /// comes back untyped.
        /// </summary>
        object CheckRight(string user, string table, string usertochange, int id);
        object GetUserbyId(string table, int id);
    }

}
