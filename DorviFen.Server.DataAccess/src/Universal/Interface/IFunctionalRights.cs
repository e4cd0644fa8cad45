namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// DAO layer object that handles role based functional rights.
    /// </summary>
    public interface IFunctionalRights
    {
        /// <summary>
        /// right names the functional permission being checked for the user on the table.
        /// </summary>
        object CheckRight(string user, string table, string right);
    }

}
