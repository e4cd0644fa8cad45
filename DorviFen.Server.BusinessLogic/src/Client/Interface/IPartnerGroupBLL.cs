using System.Collections.Generic;

using DorviFen.Server.BusinessLogic.Client.Interface;

using DorviFen.Common.DTO.Client;

namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    /// <summary>
    /// Interface methods handling data over partner group.
    /// </summary>
    public interface IPartnerGroupBLL
    {
        /// <summary>
        /// Returns partner groups together with their client ids.
        /// </summary>
        List<PartnerGroupDTO> GetAllWithClientIds();
    }
}
