/*
 * Declares status lookups per module in a given language: all statuses of a module, or one status
 * selected by its byte id.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface IStatusBLL
    {
        List<StatusDTO> GetByModule(DorviFenModule module, string language);
        StatusDTO GetByModuleAndId(byte id, DorviFenModule module, string language);
    }
}
