/*
 * Declares read access to user defined tabs: every tab, those of one module, or those matching a
 * tab name. The name lookup returns a list rather than a single tab.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Universal.Interface
{
    /// <summary>
    ///  User Defined Tabs Business Logic Layer
    /// </summary>
    public interface IUserDefinedTabBLL
    {
        List<UserDefinedTabDTO> GetAll();
        List<UserDefinedTabDTO> GetByModule(DorviFenModule module);
        List<UserDefinedTabDTO> GetByName(string tabName);
    }
}
