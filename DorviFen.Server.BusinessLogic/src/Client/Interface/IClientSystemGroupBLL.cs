/*
 * Declares client system group operations: create returns an int, and update and delete work by
 * id.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;



namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    /// <summary>
    /// Interface methods handling data over ClientSystemGroup.
    /// </summary>
    public interface IClientSystemGroupBLL
    {
    	int    Create(ClientSystemGroupDTO fields);
        void   Update(ClientSystemGroupDTO fields);
        void   Delete(int id);

        /// <summary>
        /// GetAll and Search return whole lists without paging, and no count method is declared.
        /// </summary>
        List<ClientSystemGroupDTO> GetAll();
        ClientSystemGroupDTO       GetById(int groupId);
        List<ClientSystemGroupDTO> Search(string whereClause, string sortField);
    }
}
