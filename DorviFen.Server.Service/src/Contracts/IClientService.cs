/*
 * Declares the WCF REST contract for client-related records: clients, corporate groups, companies,
 * locations, departments, social networks, client system groups and business-opportunity reads.
 * Each operation's WebGet or WebInvoke attribute binds an HTTP method and URI template to it.
 * Template variables fill the matching parameters, and on POST and PUT the one parameter the
 * template leaves unbound is read from the request body. Most list operations take sortField,
 * pageNumber and pageSize from the query string and are paired with a count operation that accepts
 * the same filter without them, so a caller fetches one page and the total separately. Create
 * operations return an int, while lookup, update and delete receive their id as a string path
 * segment.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ComponentModel;
using DorviFen.Common.DTO.BusinessIntelligence;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Universal;
using System.Web;

namespace DorviFen.Server.Service.Contracts
{
    /// <summary>
    /// The templates below are relative, so they resolve against the endpoint's hosted base
    /// address; only members marked OperationContract are exposed.
    /// </summary>
    [ServiceContract]
    public interface IClientService
    {
        #region Client management

        /// <summary>
        /// The empty template makes this a POST to the base address itself. ClientDTO is the only
        /// parameter not named in the template, so it is read as the bare request body with no
        /// wrapper element.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "", Method = "POST")]
        [Description("Creates new client in the system.")]
        int ClientCreate(ClientDTO client);
        
        /// <summary>
        /// Takes the same ClientDTO body as ClientCreate and differs only by the literal Leads
        /// segment, so the URL, not the payload, decides which handler runs.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Leads", Method = "POST")]
        [Description("Creates new client in the system.")]
        int ClientLeadsCreate(ClientDTO client);
        
        /// <summary>
        /// id has to stay a string because WCF binds path-segment variables only to string
        /// parameters, and the host fails to open if one is typed int. The framework passes any
        /// segment text through, so parsing and rejecting a non-numeric id is left to the
        /// implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "PUT")]
        [Description("Updates client in the system.")]
        void ClientUpdate(string id, ClientDTO client);

        /// <summary>
        /// Shares the {id} template with ClientUpdate and ClientGetById; the HTTP method alone
        /// selects among the three.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "DELETE")]
        [Description("Deletes client from the system.")]
        void ClientDelete(string id);
        
        /// <summary>
        /// Query variables, unlike path segments, are converted to the parameter type. For example,
        /// ?sortField=Name&amp;pageNumber=2&amp;pageSize=25 binds "Name", 2 and 25. An omitted
        /// query argument arrives as its default, so a missing pageSize becomes 0.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all clients with paging and sorting functionality.")]
        List<ClientDTO> ClientGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// The literal count segment is preferred over the {id} variable of ClientGetById, so GET
        /// count reaches this method and never looks up a client with id "count". It takes no
        /// filter, matching ClientGetAll.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/count")]
        [Description("Gets number of records for ClientGetAll function.")]
        int ClientCountGetAll();
        
        /// <summary>
        /// groupName comes from the path and users from the query string. users is a single string,
        /// so a set of users has to be packed into it in whatever form the implementation parses.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Group/{groupName}?users={users}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all clients with paging and sorting functionality.")]
        List<ClientDTO> ClientGetBySystemGroup(string groupName, string users, string sortField, int pageNumber, int pageSize);
        
        /// <summary>
        /// Takes the same groupName and users as ClientGetBySystemGroup, so the total agrees with
        /// the pages that method returns for identical arguments.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Group/{groupName}/count?users={users}")]
        [Description("Gets number of records for ClientGetBySystemGroup function.")]
        int ClientCountGetBySystemGroup(string groupName, string users);

        /// <summary>
        /// {id} matches any single segment that a literal template such as count doesn't claim
        /// first.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "{id}")]
        [Description("Gets client by its id.")]
        ClientDTO ClientGetById(string id);
        
        /// <summary>
        /// whereClause is not in the template, so it is the POST body. This keeps arbitrary filter
        /// text out of the URL, while sort and paging still travel as query arguments.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets clients by custom filtering expression.")]
        List<ClientDTO> ClientSearch(string whereClause, string sortField, int pageNumber, int pageSize);
        
        /// <summary>
        /// The body carries only the filter text; the same whereClause string as ClientSearch gives
        /// the matching total.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/where/count", Method = "POST")]
        [Description("Gets number of records for ClientSearch function.")]
        int ClientCountSearch(string whereClause);
        
        /// <summary>
        /// Has the same argument layout as ClientSearch under its own whereext route. The contract
        /// itself distinguishes the two only by route.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/whereext?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets clients by custom filtering expression.")]
        List<ClientDTO> ClientExtendedSearch(string whereClause, string sortField, int pageNumber, int pageSize);
        
        /// <summary>
        /// Pairs with ClientExtendedSearch through the whereext/count route, taking the same body
        /// filter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/whereext/count", Method = "POST")]
        [Description("Gets number of records for ClientSearch function.")]
        int ClientCountExtendedSearch(string whereClause);
        
        /// <summary>
        /// The filter is the body, while fields, separator and sortField come from the query
        /// string. There are no paging arguments and no count partner, and results are
        /// MiniDTO&lt;int&gt; rather than full ClientDTO objects.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/wheremini?fields={fields}&separator={separator}&sortField={sortField}", Method = "POST")]
        [Description("Gets very light clients by custom filtering expression.")]
        List<MiniDTO<int>> ClientMiniSearch(string whereClause, string fields, string separator, string sortField);

        #endregion
        #region CorporateGroup management

        /// <summary>
        /// From here on each entity's routes sit under a literal prefix segment, so they can't
        /// collide with the single-segment client {id} routes above.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "CorporateGroup", Method = "POST")]
        [Description("Creates new Corporate Group in the system.")]
        int CorporateGroupCreate(CorporateGroupDTO corporateGroup);
        
        /// <summary>
        /// As with clients, the path id is a string and is parsed by the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "CorporateGroup/{id}", Method = "PUT")]
        [Description("Updates Corporate Group in the system.")]
        void CorporateGroupUpdate(string id, CorporateGroupDTO corporateGroup);

        [OperationContract]
        [WebInvoke(UriTemplate = "CorporateGroup/{id}", Method = "DELETE")]
        [Description("Deletes Corporate Group from the system.")]
        void CorporateGroupDelete(string id);
        
        /// <summary>
        /// Paged listing of every corporate group; CorporateGroupCountGetAll gives its total.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "CorporateGroup?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Corporate Group entities with paging and sorting functionality.")]
        List<CorporateGroupDTO> CorporateGroupGetAll(string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "CorporateGroup/count")]
        [Description("Gets number of records for CorporateGroupGetAll function.")]
        int CorporateGroupCountGetAll();
        
        /// <summary>
        /// id comes from the segment after Parent, with sort and paging in the query string.
        /// CorporateGroupCountGetByParentGroup takes the same id for the total.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "CorporateGroup/Parent/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Companies within the groupd with paging and sorting functionality.")]
        List<CorporateGroupDTO> CorporateGroupGetByParentGroup(string id, string sortField, int pageNumber, int pageSize);
        
        [OperationContract]
        [WebGet(UriTemplate = "CorporateGroup/Parent/{id}/count")]
        [Description("Gets number of records for CorporateGroupGetByParentGroup function.")]
        int CorporateGroupCountGetByParentGroup(string id);
        
        /// <summary>
        /// The literal count template outranks this {id} template, so "count" is never treated as
        /// an id here.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "CorporateGroup/{id}")]
        [Description("Gets Corporate Group by id.")]
        CorporateGroupDTO CorporateGroupGetById(string id);

        /// <summary>
        /// Same layout as ClientSearch: the filter text is the POST body, and sort and paging are
        /// query arguments.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "CorporateGroup/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets corporate group by custom filtering expression.")]
        List<CorporateGroupDTO> CorporateGroupSearch(string whereClause, string sortField, int pageNumber, int pageSize);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "CorporateGroup/where/count", Method = "POST")]
        [Description("Gets number of records for CorporateGroupSearch function.")]
        int CorporateGroupCountSearch(string whereClause);

        #endregion
        #region Company management

        /// <summary>
        /// CompanyDTO is read as the bare POST body because the template binds nothing.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Company", Method = "POST")]
        [Description("Creates new Company in the system.")]
        int CompanyCreate(CompanyDTO company);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "Company/{id}", Method = "PUT")]
        [Description("Updates Company in the system.")]
        void CompanyUpdate(string id, CompanyDTO company);

        [OperationContract]
        [WebInvoke(UriTemplate = "Company/{id}", Method = "DELETE")]
        [Description("Deletes Company from the system.")]
        void CompanyDelete(string id);
        
        [OperationContract]
        [WebGet(UriTemplate = "Company?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Company entities with paging and sorting functionality.")]
        List<CompanyDTO> CompanyGetAll(string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Company/count")]
        [Description("Gets number of records for CompanyGetAll function.")]
        int CompanyCountGetAll();
        
        /// <summary>
        /// id is taken from the segment after Company/Group and filters the listing;
        /// CompanyCountGetByParentGroup returns the matching total.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Company/Group/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Companies within the groupd with paging and sorting functionality.")]
        List<CompanyDTO> CompanyGetByParentGroup(string id, string sortField, int pageNumber, int pageSize);
        
        [OperationContract]
        [WebGet(UriTemplate = "Company/Group/{id}/count")]
        [Description("Gets number of records for CompanyGetByParentGroup function.")]
        int CompanyCountGetByParentGroup(string id);
        
        [OperationContract]
        [WebGet(UriTemplate = "Company/{id}")]
        [Description("Gets Company by id.")]
        CompanyDTO CompanyGetById(string id);

        /// <summary>
        /// The body filter is paired with CompanyCountSearch, which takes the same whereClause.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Company/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets company by custom filtering expression.")]
        List<CompanyDTO> CompanySearch(string whereClause, string sortField, int pageNumber, int pageSize);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "Company/where/count", Method = "POST")]
        [Description("Gets number of records for CompanySearch function.")]
        int CompanyCountSearch(string whereClause);

        #endregion
        #region Location management

        /// <summary>
        /// LocationDTO is the bare POST body under the Location prefix.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Location", Method = "POST")]
        [Description("Creates new Location in the system.")]
        int LocationCreate(LocationDTO location);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "Location/{id}", Method = "PUT")]
        [Description("Updates Location in the system.")]
        void LocationUpdate(string id, LocationDTO location);

        [OperationContract]
        [WebInvoke(UriTemplate = "Location/{id}", Method = "DELETE")]
        [Description("Deletes Location from the system.")]
        void LocationDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "Location?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Location entities with paging and sorting functionality.")]
        List<LocationDTO> LocationGetAll(string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Location/count")]
        [Description("Gets number of records for LocationGetAll function.")]
        int LocationCountGetAll();
        
        /// <summary>
        /// id is taken from the segment after Location/Company, with paging and sort as query
        /// arguments; LocationCountGetByCompany takes the same id.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Location/Company/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Location entities with paging and sorting functionality.")]
        List<LocationDTO> LocationGetByCompany(string id, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Location/Company/{id}/count")]
        [Description("Gets number of records for LocationGetByCompany function.")]
        int LocationCountGetByCompany(string id);
        
        [OperationContract]
        [WebGet(UriTemplate = "Location/{id}")]
        [Description("Gets Location by id.")]
        LocationDTO LocationGetById(string id);

        /// <summary>
        /// The body filter is paired with LocationCountSearch for the total.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Location/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets location by custom filtering expression.")]
        List<LocationDTO> LocationSearch(string whereClause, string sortField, int pageNumber, int pageSize);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "Location/where/count", Method = "POST")]
        [Description("Gets number of records for LocationSearch function.")]
        int LocationCountSearch(string whereClause);

        #endregion
        #region Department management

        /// <summary>
        /// DepartmentDTO is the bare POST body under the Department prefix.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Department", Method = "POST")]
        [Description("Creates new Department in the system.")]
        int DepartmentCreate(DepartmentDTO department);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "Department/{id}", Method = "PUT")]
        [Description("Updates Department in the system.")]
        void DepartmentUpdate(string id, DepartmentDTO department);

        [OperationContract]
        [WebInvoke(UriTemplate = "Department/{id}", Method = "DELETE")]
        [Description("Deletes Department from the system.")]
        void DepartmentDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "Department?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Department entities with paging and sorting functionality.")]
        List<DepartmentDTO> DepartmentGetAll(string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Department/count")]
        [Description("Gets number of records for DepartmentGetAll function.")]
        int DepartmentCountGetAll();
        
        /// <summary>
        /// id comes from the segment after Department/Location. The paged result pairs with
        /// DepartmentCountGetByLocation through that same id.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Department/Location/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all Department entities with paging and sorting functionality.")]
        List<DepartmentDTO> DepartmentGetByLocation(string id, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Department/Location/{id}/count")]
        [Description("Gets number of records for DepartmentGetByLocation function.")]
        int DepartmentCountGetByLocation(string id);
        
        /// <summary>
        /// The literal count segment outranks {id}, as for the other entities.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Department/{id}")]
        [Description("Gets Department by id.")]
        DepartmentDTO DepartmentGetById(string id);
        #endregion
        #region SocialNetwork management

        /// <summary>
        /// SocialNetworkDTO is the bare POST body under the SocialNetwork prefix.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "SocialNetwork", Method = "POST")]
        [Description("Creates new SocialNetwork in the system.")]
        int SocialNetworkCreate(SocialNetworkDTO socialNetwork);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "SocialNetwork/{id}", Method = "PUT")]
        [Description("Updates SocialNetwork in the system.")]
        void SocialNetworkUpdate(string id, SocialNetworkDTO socialNetwork);

        [OperationContract]
        [WebInvoke(UriTemplate = "SocialNetwork/{id}", Method = "DELETE")]
        [Description("Deletes SocialNetwork from the system.")]
        void SocialNetworkDelete(string id);

        /// <summary>
        /// clientId is a query variable, so unlike path ids it can be typed int and WCF converts
        /// it. An omitted clientId arrives as 0.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SocialNetwork?clientId={clientId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all SocialNetwork entities for given client with paging and sorting functionality.")]
        List<SocialNetworkDTO> SocialNetworkGetAll(int clientId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Takes the same clientId as SocialNetworkGetAll, so counts and pages line up for one
        /// client.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SocialNetwork/count?clientId={clientId}")]
        [Description("Gets number of records for SocialNetworkGetAll function.")]
        int SocialNetworkCountGetAll(int clientId);
        
        [OperationContract]
        [WebGet(UriTemplate = "SocialNetwork/{id}")]
        [Description("Gets SocialNetwork by id.")]
        SocialNetworkDTO SocialNetworkGetById(string id);
        #endregion SocialNetwork management
        #region ClientSystemGroup management

        /// <summary>
        /// ClientSystemGroupDTO is the bare POST body under the SystemGroup prefix.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "SystemGroup", Method = "POST")]
        [Description("Creates new SystemGroup in the system.")]
        int SystemGroupCreate(ClientSystemGroupDTO systemGroup);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "SystemGroup/{id}", Method = "PUT")]
        [Description("Updates SystemGroup in the system.")]
        void SystemGroupUpdate(string id, ClientSystemGroupDTO systemGroup);

        [OperationContract]
        [WebInvoke(UriTemplate = "SystemGroup/{id}", Method = "DELETE")]
        [Description("Deletes SystemGroup from the system.")]
        void SystemGroupDelete(string id);

        /// <summary>
        /// Takes no sort or paging arguments and has no count partner.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SystemGroup")]
        [Description("Gets all SystemGroup entities with sorting functionality.")]
        List<ClientSystemGroupDTO> SystemGroupGetAll();

        [OperationContract]
        [WebGet(UriTemplate = "SystemGroup/{id}")]
        [Description("Gets SystemGroup by id.")]
        ClientSystemGroupDTO SystemGroupGetById(string id);
        
        /// <summary>
        /// The filter text is the POST body and sortField is the only query argument; there is no
        /// paging.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "SystemGroup/where?sortField={sortField}", Method = "POST")]
        [Description("Gets SystemGroup by custom filtering expression.")]
        List<ClientSystemGroupDTO> SystemGroupSearch(string whereClause, string sortField);
        #endregion ClientSystemGroup management
        #region BusinessOpportunity management

        /// <summary>
        /// The body filter is paired with BusinessOpportunityCountSearch, which takes the same
        /// whereClause.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "BusinessOpportunity/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets clients by custom filtering expression.")]
        List<BusinessOpportunityDTO> BusinessOpportunitySearch(string whereClause, string sortField, int pageNumber, int pageSize);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "BusinessOpportunity/where/count", Method = "POST")]
        [Description("Gets number of records for BusinessOpportunitySearch function.")]
        int BusinessOpportunityCountSearch(string whereClause);
        
        /// <summary>
        /// The filter here is a ContactChartDTO read as the bare POST body, with sort and paging in
        /// the query string. BusinessOpportunityCountGetByClientSystemGroup accepts the same DTO.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "BusinessOpportunity/SystemGroup?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets number business opportunities for given users, in the given period.")]
        List<BusinessOpportunityDTO> BusinessOpportunityGetByClientSystemGroup(ContactChartDTO filter, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebInvoke(UriTemplate = "BusinessOpportunity/SystemGroup/count", Method = "POST")]
        [Description("Gets number of records for BusinessOpportunityGetByClientSystemGroup function.")]
        int BusinessOpportunityCountGetByClientSystemGroup(ContactChartDTO filter);

        #endregion
        #region BusinessOpportunityProfit management

        /// <summary>
        /// Same layout as the other searches: the body filter pairs with
        /// BusinessOpportunityProfitCountSearch, and sort and paging are query arguments.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "BusinessOpportunityProfit/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        [Description("Gets clients by custom filtering expression.")]
        List<BusinessOpportunityProfitDTO> BusinessOpportunityProfitSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebInvoke(UriTemplate = "BusinessOpportunityProfit/where/count", Method = "POST")]
        [Description("Gets number of records for BusinessOpportunityProfitSearch function.")]
        int BusinessOpportunityProfitCountSearch(string whereClause);

        #endregion
    }
}
