using System.Data;

namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// Data Access layer interface defining CRUD and business-specific operations for User Defined Tab Management.
    /// </summary>
    public interface IUserDefinedTabDAO
    {
        IDataReader GetAll();

        /// <summary>
        /// Filters tabs by module name given as a string.
        /// </summary>
        IDataReader GetByModule(string moduleName);

        IDataReader GetByName(string tabName);
    }
}
