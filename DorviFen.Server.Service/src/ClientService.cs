/*
 * Acts as a thin WCF service layer that turns request parameters into calls on business-logic
 * objects for clients and the records grouped around them. Each public method gets a fresh
 * business-logic object from one of the private factory methods, converts its string inputs where
 * needed, and returns the logic's result unchanged. String ids go through
 * ServiceHelper.ParseIntId, which throws DorviFenAPIApplicationException with code 1024 when the
 * text yields no int, and where-clause strings are URL-decoded before being handed on. Each paged
 * list query has a matching count query, so a caller can page by sending the same filter to both.
 * The class keeps no instance state.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using DorviFen.Common.DTO.BusinessIntelligence;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Client;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.Service.Helper;
using HttpUtility = System.Web.HttpUtility;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// With InstanceContextMode.PerCall, WCF builds a new ClientService for every incoming call, so
    /// nothing carries over between requests; the class has no fields that would need sharing.
    /// Exceptions raised by the business logic or by id parsing leave the method and are handed to
    /// the error behavior attached here.
    /// </summary>
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirementsAttribute(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ClientService : IClientService
    {

        #region Constants
        public static readonly string Route = "Client";
        #endregion

        #region Private

        /// <summary>
        /// Each factory returns a new business-logic object on every call, with no caching. Methods
        /// depend only on the interface types, so a replacement implementation can be put in here
        /// without touching the operations below.
        /// </summary>
        private IClientBLL CreateClientLogic()
        {
            return new ClientBLL();
        }


        private ISocialNetworkBLL CreateSocialNetworkLogic()
        {
            return new SocialNetworkBLL();
        }

        /// <summary>
        /// Companies and corporate groups share the generic ClientGroupBLL, differing only in the
        /// type argument. Most calls on it also take a boolean: the company methods pass false and
        /// the corporate-group methods pass true, so that flag must stay consistent with the DTO
        /// type.
        /// </summary>
        private IClientGroupBLL<CompanyDTO> CreateCompanyLogic()
        {
            return new ClientGroupBLL<CompanyDTO>();
        }

        private ILocationBLL CreateLocationLogic()
        {
            return new LocationBLL();
        }

        private IClientGroupBLL<CorporateGroupDTO> CreateCorporateGroupLogic()
        {
            return new ClientGroupBLL<CorporateGroupDTO>();
        }

        private IDepartmentBLL CreateDepartmentLogic()
        {
            return new DepartmentBLL();
        }

        private IClientSystemGroupBLL CreateSystemGroupLogic()
        {
            return new ClientSystemGroupBLL();
        }

        private IBusinessOpportunityBLL CreateBusinessOpportunityLogic()
        {
            return new BusinessOpportunityBLL();
        }

        private IBusinessOpportunityProfitBLL CreateBusinessOpportunityProfitLogic()
        {
            return new BusinessOpportunityProfitBLL();
        }
        #endregion


        #region Client

        /// <summary>
        /// Returns the int produced by the logic's Create as is; the service adds no checks on the
        /// incoming DTO.
        /// </summary>
        public int ClientCreate(ClientDTO client)
        {
            var logic = CreateClientLogic();

            return logic.Create(client);
        }

        /// <summary>
        /// Same path as ClientCreate, but goes to the logic's CreateLeads instead of Create.
        /// </summary>
        public int ClientLeadsCreate(ClientDTO client)
        {
            var logic = CreateClientLogic();

            return logic.CreateLeads(client);
        }


        /// <summary>
        /// The id from the route is checked but not used: Update receives only the DTO, so the
        /// record that gets updated is whatever the DTO itself identifies.
        /// </summary>
        public void ClientUpdate(string id, ClientDTO client)
        {
            var logic = CreateClientLogic();
            
            // The return value is discarded; the call only rejects ids that don't convert to int.
            // For example, "abc" throws DorviFenAPIApplicationException code 1024 here, and
            // logic.Update is never reached.
            ServiceHelper.ParseIntId(id);

            logic.Update(client);
        }

        /// <summary>
        /// The id string is converted with ParseIntId before Delete is called, so a malformed id
        /// fails with code 1024 and nothing is deleted.
        /// </summary>
        public void ClientDelete(string id)
        {
            var logic = CreateClientLogic();

            var clientId = ServiceHelper.ParseIntId(id);

            logic.Delete(clientId);
        }


        /// <summary>
        /// sortField, pageNumber and pageSize go to the logic untouched; any range checks on them
        /// happen there or not at all.
        /// </summary>
        public List<ClientDTO> ClientGetAll(string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateClientLogic();

            return logic.GetAll(sortField, pageNumber, pageSize);
        }

        public int ClientCountGetAll()
        {
            var logic = CreateClientLogic();

            return logic.CountGetAll();
        }


        /// <summary>
        /// users is a comma-separated list. For example, "ann,bob" becomes ["ann","bob"]. Split
        /// keeps empty entries and spaces, so "ann,,bob" gives three items, one of them empty, and
        /// "ann, bob" keeps the leading space on " bob". A null or empty users string sends null
        /// instead of an empty list.
        /// </summary>
        public List<ClientDTO> ClientGetBySystemGroup(string groupName, string users, string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateClientLogic();
            if (!string.IsNullOrEmpty(users))
            {
                var usersStringList = new List<string>();
                usersStringList.AddRange(users.Split(','));

                return logic.GetBySystemGroup(groupName, usersStringList, sortField, pageNumber, pageSize);
            }
         return logic.GetBySystemGroup(groupName, null, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Uses the same splitting and null rule as ClientGetBySystemGroup, so a count and a page
        /// built from the same users string describe the same filter; the two must be changed
        /// together.
        /// </summary>
        public int ClientCountGetBySystemGroup(string groupName, string users)
        {
            var logic = CreateClientLogic();

            if (!string.IsNullOrEmpty(users))
            {
                var usersStringList = new List<string>();
                usersStringList.AddRange(users.Split(','));

                return logic.CountGetBySystemGroup(groupName, usersStringList);
            }
            return logic.CountGetBySystemGroup(groupName, null);
        }


        /// <summary>
        /// A non-numeric id stops with code 1024 before any lookup takes place.
        /// </summary>
        public ClientDTO ClientGetById(string id)
        {
            var logic = CreateClientLogic();

            var clientId = ServiceHelper.ParseIntId(id);

            return logic.GetById(clientId);
        }



        /// <summary>
        /// whereClause comes in URL-encoded and is decoded once before it reaches the logic. For
        /// example, "Name%20%3D%20'x'" becomes "Name = 'x'", and a '+' turns into a space.
        /// sortField is not decoded.
        /// </summary>
        public List<ClientDTO> ClientSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateClientLogic();

            return logic.Search(expr, sortField, pageNumber, pageSize);
        }


        /// <summary>
        /// Decodes exactly as ClientSearch does, so sending one encoded clause to both gives a
        /// total that matches the pages.
        /// </summary>
        public int ClientCountSearch(string whereClause)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateClientLogic();

            return logic.CountSearch(expr);
        }

        /// <summary>
        /// Same decode-then-delegate path as ClientSearch, but it goes to ExtendedSearch on the
        /// logic.
        /// </summary>
        public List<ClientDTO> ClientExtendedSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateClientLogic();

            return logic.ExtendedSearch(expr, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Count partner of ClientExtendedSearch, with the same decoding of whereClause.
        /// </summary>
        public int ClientCountExtendedSearch(string whereClause)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateClientLogic();

            return logic.CountExtendedSearch(expr);
        }


        /// <summary>
        /// Only whereClause is URL-decoded. fields, separator and sortField reach MiniSearch
        /// exactly as received, and the result is not paged.
        /// </summary>
        public List<MiniDTO<int>> ClientMiniSearch(string whereClause, string fields, string separator, string sortField)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateClientLogic();

            return logic.MiniSearch(expr, fields, separator, sortField);
        }
        #endregion

        #region Corporate Group

        public int CorporateGroupCreate(CorporateGroupDTO corporateGroup)
        {
            var logic = CreateCorporateGroupLogic();

            return logic.Create(corporateGroup);
        }


        /// <summary>
        /// As with ClientUpdate, the parsed id only validates the route value; the DTO alone goes
        /// to Update.
        /// </summary>
        public void CorporateGroupUpdate(string id, CorporateGroupDTO corporateGroup)
        {
            var logic = CreateCorporateGroupLogic();

            ServiceHelper.ParseIntId(id);

            logic.Update(corporateGroup);
        }


        /// <summary>
        /// The true flag marks the corporate-group side of the shared ClientGroupBLL.
        /// </summary>
        public void CorporateGroupDelete(string id)
        {
            var logic = CreateCorporateGroupLogic();

            logic.Delete(ServiceHelper.ParseIntId(id), true);
        }


        /// <summary>
        /// GetAll and CountGetAll both pass true, so the list and its total cover the same
        /// corporate-group set.
        /// </summary>
        public List<CorporateGroupDTO> CorporateGroupGetAll(string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateCorporateGroupLogic();

            return logic.GetAll(true, sortField, pageNumber, pageSize);
        }

        public int CorporateGroupCountGetAll()
        {
            var logic = CreateCorporateGroupLogic();

            return logic.CountGetAll(true);
        }


        /// <summary>
        /// The route id is the parent group's id. It is parsed to int, and a malformed value fails
        /// with code 1024 before the query runs.
        /// </summary>
        public List<CorporateGroupDTO> CorporateGroupGetByParentGroup(string id, string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateCorporateGroupLogic();

            return logic.GetByParentGroup(ServiceHelper.ParseIntId(id), true, sortField, pageNumber, pageSize);
        }

        public int CorporateGroupCountGetByParentGroup(string id)
        {
            var logic = CreateCorporateGroupLogic();

            return logic.CountGetByParentGroup(ServiceHelper.ParseIntId(id), true);
        }


        public CorporateGroupDTO CorporateGroupGetById(string id)
        {
            var logic = CreateCorporateGroupLogic();

            return logic.GetById(ServiceHelper.ParseIntId(id));
        }



        /// <summary>
        /// Decodes whereClause, then searches with the corporate-group flag set to true.
        /// </summary>
        public List<CorporateGroupDTO> CorporateGroupSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateCorporateGroupLogic();

            return logic.Search(expr, true, sortField, pageNumber, pageSize);
        }

        public int CorporateGroupCountSearch(string whereClause)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateCorporateGroupLogic();

            return logic.CountSearch(expr, true);
        }

        #endregion

        #region Company

        public int CompanyCreate(CompanyDTO company)
        {
            var logic = CreateCompanyLogic();

            return logic.Create(company);
        }


        /// <summary>
        /// The parsed id only validates the route value; the company DTO alone reaches Update.
        /// </summary>
        public void CompanyUpdate(string id, CompanyDTO company)
        {
            var logic = CreateCompanyLogic();

            ServiceHelper.ParseIntId(id);

            logic.Update(company);
        }


        /// <summary>
        /// The same Delete as CorporateGroupDelete, but with false, which selects the company side
        /// of ClientGroupBLL.
        /// </summary>
        public void CompanyDelete(string id)
        {
            var logic = CreateCompanyLogic();

            logic.Delete(ServiceHelper.ParseIntId(id), false);
        }

        /// <summary>
        /// false here and in CompanyCountGetAll keeps the page and its total on companies.
        /// </summary>
        public List<CompanyDTO> CompanyGetAll(string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateCompanyLogic();

            return logic.GetAll(false, sortField, pageNumber, pageSize);
        }

        public int CompanyCountGetAll()
        {
            var logic = CreateCompanyLogic();

            return logic.CountGetAll(false);
        }


        /// <summary>
        /// Lists companies under the parent group given by the route id, with the company flag
        /// false.
        /// </summary>
        public List<CompanyDTO> CompanyGetByParentGroup(string id, string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateCompanyLogic();

            return logic.GetByParentGroup(ServiceHelper.ParseIntId(id), false, sortField, pageNumber, pageSize);
        }

        public int CompanyCountGetByParentGroup(string id)
        {
            var logic = CreateCompanyLogic();

            return logic.CountGetByParentGroup(ServiceHelper.ParseIntId(id), false);
        }


        public CompanyDTO CompanyGetById(string id)
        {
            var logic = CreateCompanyLogic();

            return logic.GetById(ServiceHelper.ParseIntId(id));
        }



        /// <summary>
        /// Search for companies: whereClause is URL-decoded and the flag is false.
        /// </summary>
        public List<CompanyDTO> CompanySearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateCompanyLogic();

            return logic.Search(expr, false, sortField, pageNumber, pageSize);
        }

        public int CompanyCountSearch(string whereClause)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateCompanyLogic();

            return logic.CountSearch(expr, false);
        }

        #endregion

        #region Location

        public int LocationCreate(LocationDTO location)
        {
            var logic = CreateLocationLogic();

            return logic.Create(location);
        }


        /// <summary>
        /// The parsed id is discarded; the location DTO alone decides what Update changes.
        /// </summary>
        public void LocationUpdate(string id, LocationDTO location)
        {
            var logic = CreateLocationLogic();

            ServiceHelper.ParseIntId(id);

            logic.Update(location);
        }


        public void LocationDelete(string id)
        {
            var logic = CreateLocationLogic();

            logic.Delete(ServiceHelper.ParseIntId(id));
        }

        public List<LocationDTO> LocationGetAll(string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateLocationLogic();

            return logic.GetAll(sortField, pageNumber, pageSize);
        }

        public int LocationCountGetAll()
        {
            var logic = CreateLocationLogic();

            return logic.CountGetAll();
        }


        /// <summary>
        /// The route id is the company's id. It is converted to int and used to filter locations,
        /// with paging passed through.
        /// </summary>
        public List<LocationDTO> LocationGetByCompany(string id, string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateLocationLogic();

            return logic.GetByCompany(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Count partner of LocationGetByCompany, taking the same company id.
        /// </summary>
        public int LocationCountGetByCompany(string id)
        {
            var logic = CreateLocationLogic();

            return logic.CountGetByCompany(ServiceHelper.ParseIntId(id));
        }


        public LocationDTO LocationGetById(string id)
        {
            var logic = CreateLocationLogic();

            return logic.GetById(ServiceHelper.ParseIntId(id));
        }



        /// <summary>
        /// URL-decodes whereClause before the location search. LocationCountSearch decodes the same
        /// way, so their results line up.
        /// </summary>
        public List<LocationDTO> LocationSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateLocationLogic();

            return logic.Search(expr, sortField, pageNumber, pageSize);
        }

        public int LocationCountSearch(string whereClause)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateLocationLogic();

            return logic.CountSearch(expr);
        }

        #endregion

        #region Department

        public int DepartmentCreate(DepartmentDTO department)
        {
            var logic = CreateDepartmentLogic();

            return logic.Create(department);
        }


        /// <summary>
        /// The id is only validated; DepartmentUpdate hands the DTO alone to the logic.
        /// </summary>
        public void DepartmentUpdate(string id, DepartmentDTO department)
        {
            var logic = CreateDepartmentLogic();

            ServiceHelper.ParseIntId(id);

            logic.Update(department);
        }


        public void DepartmentDelete(string id)
        {
            var logic = CreateDepartmentLogic();

            logic.Delete(ServiceHelper.ParseIntId(id));
        }

        public List<DepartmentDTO> DepartmentGetAll(string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateDepartmentLogic();

            return logic.GetAll(sortField, pageNumber, pageSize);
        }

        public int DepartmentCountGetAll()
        {
            var logic = CreateDepartmentLogic();

            return logic.CountGetAll();
        }


        /// <summary>
        /// The route id is the location's id. It filters departments and is parsed to int first.
        /// </summary>
        public List<DepartmentDTO> DepartmentGetByLocation(string id, string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateDepartmentLogic();

            return logic.GetByLocation(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }

        public int DepartmentCountGetByLocation(string id)
        {
            var logic = CreateDepartmentLogic();

            return logic.CountGetByLocation(ServiceHelper.ParseIntId(id));
        }


        public DepartmentDTO DepartmentGetById(string id)
        {
            var logic = CreateDepartmentLogic();

            return logic.GetById(ServiceHelper.ParseIntId(id));
        }
        #endregion

        #region Social Network 

        public int SocialNetworkCreate(SocialNetworkDTO socialNetwork)
        {
            var logic = CreateSocialNetworkLogic();

            return logic.Create(socialNetwork);
        }


        /// <summary>
        /// Validates the id, then updates using only the social network DTO.
        /// </summary>
        public void SocialNetworkUpdate(string id, SocialNetworkDTO socialNetwork)
        {
            var logic = CreateSocialNetworkLogic();

            ServiceHelper.ParseIntId(id);

            logic.Update(socialNetwork);
        }


        public void SocialNetworkDelete(string id)
        {
            var logic = CreateSocialNetworkLogic();

            var socialNetworkId = ServiceHelper.ParseIntId(id);

            logic.Delete(socialNetworkId);
        }


        /// <summary>
        /// clientId arrives already typed as int, so there is no ParseIntId step and no code 1024
        /// error here; conversion of the raw value happens before this method is entered.
        /// </summary>
        public List<SocialNetworkDTO> SocialNetworkGetAll(int clientId, string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateSocialNetworkLogic();

            return logic.GetAll(clientId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Takes the same int clientId as SocialNetworkGetAll, so a page and its total refer to one
        /// client.
        /// </summary>
        public int SocialNetworkCountGetAll(int clientId)
        {
            var logic = CreateSocialNetworkLogic();

            return logic.CountGetAll(clientId);
        }

        public SocialNetworkDTO SocialNetworkGetById(string id)
        {
            var logic = CreateSocialNetworkLogic();

            var socialNetworkId = ServiceHelper.ParseIntId(id);

            return logic.GetById(socialNetworkId);
        }

        #endregion

        #region SystemGroup

        public int SystemGroupCreate(ClientSystemGroupDTO systemGroup)
        {
            var logic = CreateSystemGroupLogic();

            return logic.Create(systemGroup);
        }


        /// <summary>
        /// The parsed id is discarded; the system-group DTO alone goes to Update.
        /// </summary>
        public void SystemGroupUpdate(string id, ClientSystemGroupDTO systemGroup)
        {
            var logic = CreateSystemGroupLogic();

            ServiceHelper.ParseIntId(id);

            logic.Update(systemGroup);
        }


        public void SystemGroupDelete(string id)
        {
            var logic = CreateSystemGroupLogic();

            var systemGroupId = ServiceHelper.ParseIntId(id);

            logic.Delete(systemGroupId);
        }


        /// <summary>
        /// Returns the whole set without paging or sorting parameters.
        /// </summary>
        public List<ClientSystemGroupDTO> SystemGroupGetAll()
        {
            var logic = CreateSystemGroupLogic();

            return logic.GetAll();
        }

        public ClientSystemGroupDTO SystemGroupGetById(string id)
        {
            var logic = CreateSystemGroupLogic();

            var systemGroupId = ServiceHelper.ParseIntId(id);

            return logic.GetById(systemGroupId);
        }


        /// <summary>
        /// URL-decodes whereClause. Unlike the other searches it has no paging and no count
        /// partner, so the full matching set comes back sorted by sortField.
        /// </summary>
        public List<ClientSystemGroupDTO> SystemGroupSearch(string whereClause, string sortField)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateSystemGroupLogic();

            return logic.Search(expr, sortField);
        }
        #endregion

        #region BusinessOpportunity

        public List<BusinessOpportunityDTO> BusinessOpportunitySearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateBusinessOpportunityLogic();

            return logic.Search(expr, sortField, pageNumber, pageSize);
        }

        public int BusinessOpportunityCountSearch(string whereClause)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateBusinessOpportunityLogic();

            return logic.CountSearch(expr);
        }

        /// <summary>
        /// The filter arrives as a structured ContactChartDTO rather than a string, so nothing is
        /// decoded; it is passed to the logic as is, along with the paging values.
        /// </summary>
        public List<BusinessOpportunityDTO> BusinessOpportunityGetByClientSystemGroup(ContactChartDTO filter, string sortField, int pageNumber, int pageSize)
        {
            var logic = CreateBusinessOpportunityLogic();

            return logic.GetByClientSystemGroup(filter, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Needs the same ContactChartDTO as BusinessOpportunityGetByClientSystemGroup for its
        /// total to match the pages.
        /// </summary>
        public int BusinessOpportunityCountGetByClientSystemGroup(ContactChartDTO filter)
        {
            var logic = CreateBusinessOpportunityLogic();

            return logic.CountGetByClientSystemGroup(filter);
        }
        #endregion

        #region BusinessOpportunityProfit
        /// <summary>
        /// Follows the shared search pattern: decode whereClause, create a new profit logic object,
        /// and pass sort and paging through.
        /// </summary>
        public List<BusinessOpportunityProfitDTO> BusinessOpportunityProfitSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateBusinessOpportunityProfitLogic();

            return logic.Search(expr, sortField, pageNumber, pageSize);
        }
        
        /// <summary>
        /// Count partner of BusinessOpportunityProfitSearch; send the same encoded clause to both.
        /// </summary>
        public int BusinessOpportunityProfitCountSearch(string whereClause)
        {
            var expr = HttpUtility.UrlDecode(whereClause);
            var logic = CreateBusinessOpportunityProfitLogic();

            return logic.CountSearch(expr);
        }
        #endregion

    }
}
