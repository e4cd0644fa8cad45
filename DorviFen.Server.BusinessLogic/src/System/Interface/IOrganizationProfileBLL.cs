/*
 * Declares a single read operation returning organization profile records as an unpaged list.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface IOrganizationProfileBLL
    {
        List<SysOrgProfileDTO> GetAll();
    }
}
