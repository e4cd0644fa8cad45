/*
 * Declares the client operations: create, a separate CreateLeads entry point, update and delete;
 * paged lookups by system group; where-clause searches in plain, extended and mini forms; checks
 * on the group, company, location and department hierarchy; and changes to system group
 * membership.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;


namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    public interface IClientBLL
    {
        int       Create(ClientDTO client);
        /// <summary>
        /// Takes the same ClientDTO as Create and also returns an int.
        /// </summary>
        int       CreateLeads(ClientDTO client);
        void      Update(ClientDTO client);
        void      Delete(int clientId);

        List<ClientDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int                               CountGetAll();
        /// <summary>
        /// The lookup is narrowed by both a group name and a list of user strings. Its count takes
        /// the same two arguments.
        /// </summary>
        List<ClientDTO> GetBySystemGroup(string groupName, List<string> users, string sortField, int pageNumber, int pageSize);
        int                               CountGetBySystemGroup(string groupName, List<string> users);
        ClientDTO                        GetById(int clientId);
        List<ClientDTO>                  Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int                               CountSearch(string whereClause);
        List<ClientDTO>                  ExtendedSearch(string whereClause, string sortField, int pageNumber, int pageSize);
        /// <summary>
        /// Extended search has its own count, unlike the candidate contract, where the plain and
        /// extended searches share one.
        /// </summary>
        int                               CountExtendedSearch(string whereClause);
        /// <summary>
        /// Search working only with String fields. Included fields are CompanyName and CompanyNameAcronym. Returns only partner ids.
        /// </summary>
        List<MiniDTO<int>>               MiniSearch(string whereClause, string fields, string separator, string sortField);
        /// <summary>
        /// All four ids are nullable, so any level of the chain may be passed as null.
        /// </summary>
        bool                             IsGroupHierarchyValid(int? groupId, int? companyId, int? locationId, int? departmentId);
        /// <summary>
        /// Each of these four counts takes one nullable id for a single hierarchy level, the same
        /// levels IsGroupHierarchyValid receives.
        /// </summary>
        int                              CountGetByCorporateGroup(int? groupId);
        int                              CountGetByCompany(int? companyId);
        int                              CountGetByLocation(int? locationId);
        int                              CountGetByDepartment(int? departmentId);

        /// <summary>
        /// Membership changes for one client against a list of system group ids in a single call.
        /// </summary>
        void AddToSystemGroup(int clientId, List<int> groupIds);
        void RemoveFromSystemGroup(int clientId, List<int> groupIds);
    }
}
