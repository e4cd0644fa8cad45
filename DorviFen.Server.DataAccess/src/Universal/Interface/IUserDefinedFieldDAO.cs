using System.Data;
namespace DorviFen.Server.DataAccess.Universal.Interface
{
    /// <summary>
    /// Data Access layer interface defining CRUD and business-specific operations for User Defined Field Management.
    /// </summary>
    public interface IUserDefinedFieldDAO
    {
        IDataReader GetAllByTabId(int tabId);

        /// <summary>
        /// Looks up a field by its column position within the given tab.
        /// </summary>
        IDataReader GetByIndex(int tabId, int columnIndex);
        IDataReader GetByName(string columnName);
    }
}
