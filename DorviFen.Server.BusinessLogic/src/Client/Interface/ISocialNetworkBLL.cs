/*
 * Declares the social network entry operations: create returns an int, while update, delete and
 * GetById each work on one entry.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;


namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    public interface ISocialNetworkBLL
    {
    	int    Create(SocialNetworkDTO socialNetwork);
    	void   Update(SocialNetworkDTO socialNetwork);
        void   Delete(int socialNetworkId);

        /// <summary>
        /// Entries are listed per client id with paging. CountGetAll takes only that client id.
        /// </summary>
        List<SocialNetworkDTO> GetAll(int clientId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int clientId);
        SocialNetworkDTO       GetById(int socialNetworkId);
    }
}
