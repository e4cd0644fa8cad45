/*
 * Declares user administration keyed by a string user id. Create and update take a
 * UserExtendedDTO, while lookups and paged lists return UserDTO. The paged lists cover all users
 * or one group's users, each with a count, and there is an unpaged list of user names.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    /// <summary>
    /// User Business Logic Layer
    /// </summary>
    public interface IUserBLL
    {
        void Create(UserExtendedDTO user);
        void Update(UserExtendedDTO user);
        void Delete(string userId);
        List<UserDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        List<UserDTO> GetByGroup(int groupId, string sortColumn, int pageNumber, int pageSize);
        int CountGetByGroup(int groupId);
        UserDTO GetById(string userId);
        List<string> GetAllUserNames();
    }
}
