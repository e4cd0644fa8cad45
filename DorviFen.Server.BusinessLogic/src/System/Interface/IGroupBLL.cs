/*
 * Declares read access to groups: all groups, the groups of one user name, or one group by id.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface IGroupBLL
    {
        List<GroupDTO> GetAll();
        List<GroupDTO> GetByUser(string user);
        GroupDTO GetById(int groupId);
    }
}
