/*
 * Lightweight client service: it exposes a client as one flat ClientLDTO that also carries its
 * group, company, location and department. Reads go straight to ClientDAO, opened with the current
 * user's database information and user name, and are mapped into ClientLDTO by the base class's
 * reader helpers. Writes go through the full Client.ClientBLL. First, UpdateGroupHierarchy checks
 * the hierarchy ids, then renames or creates each named level and writes the resulting ids back
 * onto the incoming DTO. CopyToDTO then carries those ids into the ClientDTO that is stored. The
 * static maps translate DTO property names into the client table's column names for sorting and
 * filtering.
 */
using System;
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Lightweight;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Client;
using DorviFen.Server.DataAccess.Lightweight.Interface;
using DorviFen.Common.DTO.Base;
using System.Security.Permissions;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Resources;

namespace DorviFen.Server.BusinessLogic.Lightweight
{
    /// <summary>
    /// Shares its IClientBLL interface name with the full client service in
    /// DorviFen.Server.BusinessLogic.Client, so that service is always referred to with the Client.
    /// prefix here.
    /// </summary>
    public class ClientBLL : BLLBase, Interface.IClientBLL
    {
        #region Constructor

        public ClientBLL()
        {
            // Fills the inherited list of property-to-column maps with the base columns first and
            // the client-specific ones second. MapPropertyToColumn and ConvertWhereClause in
            // GetAll, Search and CountSearch are given property names, and this list is what this
            // class supplies for that translation.
            m_mapDictionaries = new List<Dictionary<string, string>>();

            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #endregion

        #region Members
        /// <summary>
        /// Table name passed to every functional, data and view right check in this class, so all
        /// client rights are judged against the same table.
        /// </summary>
        private static readonly string RightsTable = "KUNDEN";

        /// <summary>
        /// Columns shared by records in general: the key, the creation and change dates and the
        /// editing user.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
		{                
            { "Id", "NR" },
            { "CreationDate", "ERFDATUM" },
            { "ChangeDate", "AENDDATUM" },
            { "CreatedBy", "BEARBEITER" }
        };


        /// <summary>
        /// Client-specific columns. Location fields map to columns of the client row itself, so a
        /// sort or filter on LocationCity uses the ORT value stored with the client.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
		{                
            { "Type", "TYP" },
            { "Group", "KONZERN" },
            { "Company", "FIRMA" },
            { "Department", "ABTEILUNG" },
            { "Salutation", "ANREDE" },
            { "Title", "TITEL" },
            { "Function", "FUNKTION" },
            { "LastName", "NACHNAME" },
            { "MiddleName", "MIDDLENAME" },
            { "FirstName", "VORNAME" },
            { "Fax", "TELEFAX" },
            { "Fax2", "TELEFAX2" },
            { "Cell", "TELMOBIL" },         
            { "Phone", "TELEFON" },
            { "PhoneOther", "TELSONST" },
            { "PhoneExtension", "TELEFON_EXT" },
            { "FaxExtension", "TELEFAX_EXT" },
            { "EmailPref", "EMAIL_PREF" },
            { "Email", "EMAIL" },
            { "Email2", "EMAIL2" },
            { "Email3", "EMAIL3" },            
            { "GroupId", "GROUP_ID" },
            { "CompanyId", "CO_ID" },
            { "LocationId", "LOC_ID" },
            { "DepartmentId", "DEP_ID" },
            { "LocationName", "LOC_NOTE" },
            { "LocationStreet", "STRASSE" },
            { "LocationStreet2", "STRASSE2" },
            { "LocationZip", "PLZ" },
            { "LocationCity", "ORT" },
            { "LocationState", "BUNDESLAND" },
            { "LocationCountry", "LAND" },
            { "LocationPhone", "TELEFON0" },
            { "LocationFax", "TELEFAX0" },
            { "LocationEmail", "EMAIL0" }
       };
        
        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// Doubles each single quote so a user value can sit inside the quoted literals of the
        /// filter strings built in UpdateGroupHierarchy; for example O'Neil becomes O''Neil. A null
        /// value stays null, which String.Format writes as an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Resolves each level of the client's hierarchy in a fixed order: group, company,
        /// location, department. A level whose name is blank is left alone. A level with an id is
        /// loaded and renamed. A level without an id is searched for, reusing the first match or
        /// creating a new record, and the new id is written back onto the client. The order
        /// matters, because the location search needs CompanyId and the department search needs
        /// LocationId, which an earlier step may just have set.
        /// </summary>
        private void UpdateGroupHierarchy(ClientLDTO client)
        {
            Client.Interface.IClientBLL iclientBll = new Client.ClientBLL();
            IClientGroupBLL<CorporateGroupDTO> icorporateGroupBLL = new ClientGroupBLL<CorporateGroupDTO>();
            IClientGroupBLL<CompanyDTO> icompanyBLL = new ClientGroupBLL<CompanyDTO>();
            ILocationBLL ilocationBLL = new LocationBLL();
            IDepartmentBLL idepartmentBLL = new DepartmentBLL();

            // Validation runs on the ids exactly as they arrived, before any id below is filled
            // in. An inconsistent combination stops the whole write with error 1004 before
            // anything is created or changed.
            if (!iclientBll.IsGroupHierarchyValid(client.GroupId, client.CompanyId, client.LocationId, client.DepartmentId))
            {
                throw new DorviFenAPIApplicationException(1004, 
                    Messages.ClientsWrongGroupHierarchyMessage);
            }

            if (!String.IsNullOrWhiteSpace(client.Group))
            {
                // An existing id wins over searching: the referenced group is renamed to the typed
                // name, which changes it for every client pointing to it.
                if (client.GroupId != null)
                {
                    CorporateGroupDTO corporateGroup = icorporateGroupBLL.GetById(client.GroupId.Value);
                    corporateGroup.Name = client.Group;
                    icorporateGroupBLL.Update(corporateGroup);
                }
                else
                {
                    // Looks for a group whose name matches the typed name, sorted by Id and asking
                    // for page 1 with a page size of 1, so at most one candidate comes back.
                    List<CorporateGroupDTO> corporateGroupList = icorporateGroupBLL.Search(String.Format("Name LIKE '{0}'", EscapeFilterValue(client.Group)), true, "Id", 1, 1);

                    int corporateGroupID;
                    CorporateGroupDTO corporateGroup;
                    // A match is reused by id. Only when nothing matches is a new group created,
                    // and its id comes back from Create.
                    if (corporateGroupList.Count > 0)
                    {
                        corporateGroup = corporateGroupList[0];
                        corporateGroup.Name = client.Group;
                        corporateGroupID = corporateGroup.Id;                        
                    }
                    else
                    {
                        corporateGroup = new CorporateGroupDTO();
                        corporateGroup.Name = client.Group;
                        corporateGroupID = icorporateGroupBLL.Create(corporateGroup);
                    }                   
                    
                    client.GroupId = corporateGroupID;
                }                                
            }

            if (!String.IsNullOrWhiteSpace(client.Company))
            {
                if (client.CompanyId != null)
                {
                    CompanyDTO company = icompanyBLL.GetById(client.CompanyId.Value);
                    company.Name = client.Company;
                    icompanyBLL.Update(company);
                }
                else
                {
                    // Same search as for groups, but passes false where the group search passes
                    // true.
                    List<CompanyDTO> companyList = icompanyBLL.Search(String.Format("Name LIKE '{0}'", EscapeFilterValue(client.Company)), false, "Id", 1, 1);

                    int companyID;
                    CompanyDTO company;
                    if (companyList.Count > 0)
                    {
                        company = companyList[0];
                        company.Name = client.Company;
                        companyID = company.Id;
                    }
                    else
                    {
                        company = new CompanyDTO();
                        company.Name = client.Company;
                        companyID = icompanyBLL.Create(company);
                    }

                    client.CompanyId = companyID;
                }
            }

            // The location is keyed on LocationName being filled, but CopyToLocationDTO copies the
            // client's location fields as a whole onto the LocationDTO.
            if (!String.IsNullOrWhiteSpace(client.LocationName))
            {
                if (client.LocationId != null)
                {
                    LocationDTO location = ilocationBLL.GetById(client.LocationId.Value);
                    // Overwrites the stored location with the address values from the client
                    // before saving, so every client sharing this location sees the new address.
                    client.CopyToLocationDTO(location);
                    ilocationBLL.Update(location);
                }
                else
                {
                    // Without a CompanyId no search is made and a new location is always created.
                    // Otherwise the filter is limited to that company and wraps city, street and
                    // email in * wildcards, so, for example, a stored street "Main Street 5"
                    // matches a typed "Main Street".
                    List<LocationDTO> locationList = client.CompanyId == null ? new List<LocationDTO>() : ilocationBLL.Search(String.Format("CompanyId = {0} AND City LIKE '*{1}*' AND Street LIKE '*{2}*' AND Email LIKE '*{3}*'", client.CompanyId, EscapeFilterValue(client.LocationCity), EscapeFilterValue(client.LocationStreet), EscapeFilterValue(client.LocationEmail)), "Id", 1, 1);

                    int locationID = 0;
                    LocationDTO location;
                    if (locationList.Count > 0)
                    {
                        location = locationList[0];
                        client.CopyToLocationDTO(location);
                        locationID = location.Id;
                    }
                    else
                    {
                        location = new LocationDTO();
                        client.CopyToLocationDTO(location);
                        locationID = ilocationBLL.Create(location);
                    }
                    // Stored before the department step, which searches only within this location.
                    client.LocationId = locationID;
                }
            }

            if (!String.IsNullOrWhiteSpace(client.Department))
            {
                if (client.DepartmentId != null)
                {
                    DepartmentDTO dept = idepartmentBLL.GetById(client.DepartmentId.Value);
                    dept.Name = client.Department;
                    idepartmentBLL.Update(dept);
                }
                else
                {
                    // Departments are looked up by exact name within the client's location. With
                    // no LocationId the list stays empty and a new department is always created.
                    List<DepartmentDTO> deptList = client.LocationId == null ? new List<DepartmentDTO>() : idepartmentBLL.Search(String.Format("LocationId = {0} AND Name LIKE '{1}'", client.LocationId, EscapeFilterValue(client.Department)), "Id", 1, 1);

                    int deptID;
                    DepartmentDTO dept;
                    if (deptList.Count > 0)
                    {
                        dept = deptList[0];
                        dept.Name = client.Department;
                        deptID = dept.Id;
                    }
                    else
                    {
                        dept = new DepartmentDTO();
                        dept.Name = client.Department;
                        deptID = idepartmentBLL.Create(dept);
                    }

                    client.DepartmentId = deptID;
                }
            }
        }

        #endregion

        #region Create

        /// <summary>
        /// Create new client, located in it's table
        /// </summary>
        /// <param name="client">ClientDTO to create</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(ClientLDTO client)
        {
            //check functional right
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

            // Must run before CopyToDTO, so that the group, company, location and department ids
            // created here reach the ClientDTO being inserted.
            UpdateGroupHierarchy(client);

            Client.Interface.IClientBLL iclientBll = new Client.ClientBLL();
            
            // A fresh ClientDTO receives the lightweight values. The full service's Create returns
            // the new client's id, which is passed straight back to the caller.
            var clientDTO = new ClientDTO();
            client.CopyToDTO(clientDTO);

            return iclientBll.Create(clientDTO);
        }

        #endregion

        #region Update

        /// <summary>
        /// Load, update and write client, located in it's table
        /// </summary>
        /// <param name="client"></param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(ClientLDTO client)
        {
            //check data rights
            CheckDataRightById(RightsTable, client.Id, DataRightsEnum.Edit, client.CreatedBy);

            //check functional right
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

            // Same ordering rule as in Create: ids assigned during hierarchy resolution must exist
            // on the DTO before it is copied.
            UpdateGroupHierarchy(client);

            Client.Interface.IClientBLL iclientBll = new Client.ClientBLL();
            
            // Loading the stored client first means fields the lightweight DTO does not carry keep
            // their saved values, and only what CopyToDTO writes is overwritten.
            var clientDTO = iclientBll.GetById(client.Id);
            client.CopyToDTO(clientDTO);

            iclientBll.Update(clientDTO);

        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete client, located in it's table
        /// </summary>
        /// <param name="clientId"></param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int clientId)
        {            
            // Removal is delegated entirely to the full client service.
            Client.Interface.IClientBLL iclientBll = new Client.ClientBLL();            
            iclientBll.Delete(clientId);

        }

        #endregion

        #region GetAll
        /// <summary>
        /// Get list of all clients, limited only by paging criteria and optionally by read rights.
        /// </summary>
        /// <param name="sortField">Sort field</param>
        /// <param name="pageNumber">Current page (0 for all)</param>
        /// <param name="pageSize">Number of items per page (0 for all)</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientLDTO> GetAll(String sortField, int pageNumber, int pageSize)
        {
            // The caller sorts by property name, for example "LastName", which is mapped to its
            // column (NACHNAME) before reaching the DAO.
            String sortColumn = MapPropertyToColumn(sortField);

            IClientDAO iclientDao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
                        
            // The reader is disposed when the using block ends, after ReadDTOList has turned every
            // row into a ClientLDTO.
            using (var placementDr = iclientDao.GetAll(sortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ClientLDTO, int>(placementDr);
            }
        }
        #endregion

        #region CountGetAll

        /// <summary>
        /// Count all clients, limited only by read rights.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            IClientDAO iclientDao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // The DAO's count is narrowed to int.
            return (int)iclientDao.CountGetAll();

        }

        #endregion

        #region GetById
        /// <summary>
        /// Get info about client (read all properties), if user has appropriate rights(any or own) - if not - throw exception.
        /// </summary>
        /// <param name="clientId">Identificator</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public ClientLDTO GetById(int clientId)
        {                        
            //check read rights
            CheckViewRight(RightsTable, clientId);

            IClientDAO iclientDao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            
            using (var clientDr = iclientDao.GetById(clientId))
            {
                return ReadDTO<ClientLDTO, int>(clientDr);
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Search list of clients by search criteria, limited also by paging criteria and optionally by read rights.
        /// </summary>
        /// <param name="whereClause">Filter criteria</param>
        /// <param name="sortField">Order by field</param>
        /// <param name="pageNumber">Current page (0 for all)</param>
        /// <param name="pageSize">Number of items per page (0 for all)</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientLDTO> Search(String whereClause, String sortField, int pageNumber, int pageSize)
        {
            String sortColumn = MapPropertyToColumn(sortField);

            IClientDAO iclientDao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
             
            // The filter is written in property names and converted to column names before the DAO
            // builds its query. The sort field is mapped the same way as in GetAll.
            using (var placementDr = iclientDao.Search(ConvertWhereClause(whereClause), sortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ClientLDTO, int>(placementDr);
            }
        }
        #endregion

        #region CountSearch
        /// <summary>
        /// Count clients that filfull search criteria, limited read rights.
        /// </summary>
        /// <param name="whereClause">Filter criteria</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(String whereClause)
        {
            IClientDAO iclientDao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Converts the filter the same way Search does, so a count and a page request with the
            // same whereClause describe the same set of rows.
            return (int)iclientDao.CountSearch(ConvertWhereClause(whereClause));
        }
        #endregion


        #endregion
    }
}
