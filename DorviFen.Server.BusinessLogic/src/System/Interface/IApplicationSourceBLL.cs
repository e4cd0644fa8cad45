/*
 * Declares read access to application sources: the full unpaged list, or one record by int id.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface IApplicationSourceBLL
    {
        List<ApplicationSourceDTO> GetAll();
        ApplicationSourceDTO GetById(int positionAssignedCandidateId);
    }
}
