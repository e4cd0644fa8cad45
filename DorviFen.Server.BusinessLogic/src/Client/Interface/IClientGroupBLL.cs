/*
 * Generic contract over DTOs derived from ClientGroupDTOBase. An isGroup flag chooses between two
 * kinds of entries in deletes, lists, counts and searches.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    public interface IClientGroupBLL<T> where T : ClientGroupDTOBase
    {
        int    Create(T entity);
        void   Update(T entity);
        /// <summary>
        /// Delete and the list, count and search methods take isGroup, while Create, Update and
        /// GetById rely on the entity or its id alone.
        /// </summary>
        void   Delete(int entityId,bool isGroup);

        List<T> GetAll(bool isGroup, string sortField, int pageNumber, int pageSize);
        int CountGetAll(bool isGroup);
        T       GetById(int entityId);
        List<T> GetByParentGroup(int id, bool isGroup, string sortField, int pageNumber, int pageSize);
        int CountGetByParentGroup(int id, bool isGroup);
        List<T> Search(string whereClause, bool isGroup, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause, bool isGroup);
    }
}
