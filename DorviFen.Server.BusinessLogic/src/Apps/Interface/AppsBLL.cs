using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Apps.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Apps;
using DorviFen.Server.DataAccess.Apps.Interface;
using DorviFen.Common.DTO.Apps;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Apps.Interface
{
    /// <summary>
    /// Interface methods handling data over Apps.
    /// </summary>
    public interface IAppsBLL
    {
        /// <summary>
        /// Looks an app up by a string identificator instead of a numeric id.
        /// </summary>
        AppsDTO GetByIdentificator(string identificator);
    }

    /// <summary>
    /// Interface methods handling data over Apps list.
    /// </summary>
    public interface IAppsUserBLL
    {
        /// <summary>
        /// Return AppsUserDTO from database table over matching identificator and user.
        /// AppsUserProperties will me filled.
        /// </summary>
        AppsUserDTO GetByIdAndUser(int appId, string user);
    }
}
