/*
 * Business logic for client records: public methods demand an authenticated principal, build a
 * fresh ClientDAO per call from the current user's database information and name, and turn DTOs
 * into positional object arrays for writes and data readers back into DTOs for reads. Writes run
 * in a fixed order: rights checks, then a group hierarchy check, then the DAO call, then an action
 * log entry. Delete refuses while positions, position offers or assigned partners still reference
 * the client, and removes the client's documents before the row itself. Search-style methods
 * translate property names to column names through the mapping dictionaries the constructor hands
 * to the inherited fields. CreateLeads chains Create with a per-user system group that it finds or
 * creates on first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Security.Permissions;
using DorviFen.Common.DTO;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.BusinessLogic.Position;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.BusinessLogic.Universal;
using DorviFen.Server.BusinessLogic.System;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Server.DataAccess.Client;

namespace DorviFen.Server.BusinessLogic.Client
{
    /// <summary>
    /// Inherits from CustomFieldsBLLBase; Create and Update send client.CustomFields to the DAO
    /// next to the positional record.
    /// </summary>
    public class ClientBLL : CustomFieldsBLLBase, IClientBLL
    {
        #region Variables
        /// <summary>
        /// Every rights check in this class uses this name; being static readonly, it is shared by
        /// all instances and cannot change after type initialization.
        /// </summary>
        private static readonly string RightsTable = "KUNDEN";
        #endregion

        // Initiate the mapper dictionaries for this BLL
        #region PropertyToColumn mapping dictionaries

        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string> {
            { "Id", "NR" },            // Id
            { "CreationDate",   "ERFDATUM" },
            { "ChangeDate", "AENDDATUM" }
        };
        /// <summary>
        /// Maps ClientDTO property names to column names. This list and ConvertDTOToCommonRecord
        /// are kept separately, so adding a property here does not add it to the values written by
        /// Create or Update, and the reverse.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string> {
            { "User", "BEARBEITER" },
            { "Type", "TYP" },
            { "Group", "KONZERN" },
            { "Company", "FIRMA" },
            { "Department", "ABTEILUNG" },
            { "Room", "RAUM" },
            { "Salutation", "ANREDE" },
            { "Title", "TITEL" },
            { "Function", "FUNKTION" },
            { "Lastname", "NACHNAME" },
            { "Middlename", "MIDDLENAME" },
            { "Firstname", "VORNAME" },
            { "Phone", "TELEFON" },
            { "Fax", "TELEFAX" },
            { "Fax2", "TELEFAX2" },
            { "Cell", "TELMOBIL" },
            { "PhoneOther", "TELSONST" },
            { "PhoneExtension", "TELEFON_EXT" },
            { "FaxExtension", "TELEFAX_EXT" },
            { "EmailPref", "EMAIL_PREF" },
            { "Email", "EMAIL" },
            { "Email2", "EMAIL2" },
            { "Email3", "EMAIL3" },
            { "SendOffer", "OFFERTENVERSAND" },
            { "InitialContact", "KONTAKTURSPRUNG" },
            { "Comment", "BEMERK" },
            { "Category1", "KAT1" },
            { "CategoryPercent1", "KAT1P" },
            { "Category2", "KAT2" },
            { "CategoryPercent2", "KAT2P" },
            { "Category3", "KAT3" },
            { "CategoryPercent3", "KAT3P" },
            { "Category4", "KAT4" },
            { "CategoryPercent4", "KAT4P" },
            { "Category5", "KAT5" },
            { "CategoryPercent5", "KAT5P" },
            { "DueDate", "ZAHLUNGSZIEL" },
            { "Prof", "PROF" },
            { "Status", "STATUS_DEF" },
            { "Birthday",  "GEBURTSDATUM" },
            { "Remarks", "HINT" },
            { "Blocked", "BLOCK" },
            { "CountryCode", "LZ" },
            { "GroupId", "GROUP_ID" },
            { "CompanyId", "CO_ID" },
            { "LocationId", "LOC_ID" },
            { "DepartmentId", "DEP_ID" }
        };
        #endregion

        #region DTO mapping dictionaries
        /// <summary>
        /// Keys are DTO type names; the same keys are used for m_otherDTOMapDictionaries in the
        /// constructor.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string> {
            { "ClientDTO", "KD" },
            { "LocationDTO", "KD_LOC" },
            { "DepartmentDTO", "KD_DEP" },
            { "ClientSystemGroupDTO", "KDGRUPPEN" }
        };
        #endregion

        #region Constructors

        /// <summary>
        /// Fills the inherited mapping fields for every new instance; all public methods rely on
        /// them being set.
        /// </summary>
        public ClientBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>> 
            { 
                PropertyToColumnBaseMapping,
                PropertyToColumnMapping
            };
            // The table mapping refers to the shared static dictionary rather than a copy.
            m_tableMappingDictionary = DTOToTableMapping;

            // Dictionary.Add throws on a duplicate key, so each DTO name may be registered only
            // once; m_otherDTOMapDictionaries must already exist when the constructor runs.
            m_otherDTOMapDictionaries.Add(
                "LocationDTO",
                new List<Dictionary<string, string>> 
                { 
                    LocationBLL.PropertyToColumnBaseMapping,
                    LocationBLL.PropertyToColumnMapping
                });

            // Department mappings come from DepartmentBLL's public static dictionaries, in the
            // same base-then-specific order.
            m_otherDTOMapDictionaries.Add(
                "DepartmentDTO",
                new List<Dictionary<string, string>> 
                { 
                    DepartmentBLL.PropertyToColumnBaseMapping,
                    DepartmentBLL.PropertyToColumnMapping
                });

            m_otherDTOMapDictionaries.Add(
                "ClientSystemGroupDTO",
                new List<Dictionary<string, string>> 
                { 
                    ClientSystemGroupBLL.PropertyToColumnBaseMapping,
                    ClientSystemGroupBLL.PropertyToColumnMapping
                });
        }
        #endregion

        #region Converter private functions
        /// <summary>
        /// Convert DTO to list of common parameters for create or update record
        /// </summary>
        private List<Object> ConvertDTOToCommonRecord(ClientDTO client)
        {
            // The DAO gets these values by position only, so their order must match what
            // ClientDAO.Create and Update expect. There are 41 values and no Id.
            return new List<Object>
            {
                client.User,
                client.Type,
                client.Room,
                client.Salutation,
                client.Title,
                client.Function,
                client.Lastname,
                client.Middlename,
                client.Firstname,
                client.Fax2,
                client.Cell,
                client.PhoneOther,
                client.PhoneExtension,
                client.FaxExtension,
                client.EmailPref,
                client.Email2,
                client.Email3,
                client.SendOffer,
                client.InitialContact,
                client.Comment,
                client.Category1,
                client.CategoryPercent1,
                client.Category2,
                client.CategoryPercent2,
                client.Category3,
                client.CategoryPercent3,
                client.Category4,
                client.CategoryPercent4,
                client.Category5,
                client.CategoryPercent5,
                client.DueDate,
                client.Prof,
                client.Status,
                client.Birthday,
                client.Remarks,
                client.Blocked,
                client.CountryCode,
                client.GroupId,
                client.CompanyId,
                client.LocationId,
                client.DepartmentId
            };
        }

        /// <summary>
        /// Convert DTO to an array of objects for send to DAO for creating new client
        /// </summary>
        private object[] ConvertDTOToCreateRecord(ClientDTO client)
        {
            // Create sends the 41 common values unchanged, since the new Id comes back from the
            // DAO.
            List<Object> converted = ConvertDTOToCommonRecord(client);

            return converted.ToArray();
        }

        /// <summary>
        /// Convert DTO to an array of objects for send to DAO for updating client
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(ClientDTO client)
        {
            List<Object> converted = ConvertDTOToCommonRecord(client);
            // Putting Id in front shifts every other value by one: the update array has 42
            // entries, with Id at index 0 and User at index 1.
            converted.Insert(0, client.Id);

            return converted.ToArray();
        }

        /// <summary>
        /// Creates where-string for SystemGroup parameters
        /// </summary>
        /// <param name="groupName">Name of SystemGroup</param>
        /// <param name="users">List of users (or null)</param>
        private string CreateSystemGroupWhere(string groupName, List<string> users)
        {
            StringBuilder sb = new StringBuilder();
            // Only single quotes are escaped, so % and _ in the group name still act as LIKE
            // wildcards. Example: "Team's" becomes LIKE 'Team''s'. A null name becomes '', which
            // matches only empty names.
            sb.Append(String.Format("[KDGRUPPEN].[BEZ] LIKE '{0}'", EscapeSqlValue(groupName)));
            // A null or empty user list adds no user filter, so every group with a matching name
            // counts.
            if (users != null && users.Count > 0)
            {
                // Joining with "','" and wrapping the result in '{0}' quotes each name. Example:
                // ["u1", "u'2"] gives IN ('u1','u''2').
                string usersString = String.Join("','", users.Select(u => EscapeSqlValue(u)));
                sb.Append(String.Format(" AND ([KDGRUPPEN].[BEARBEITER] IN ('{0}'))", usersString));
            }

            // The result already uses column names, so callers pass it to the DAO without
            // ConvertWhereClause.
            return sb.ToString();
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Null turns into an empty string, and each ' turns into ''.
            return value == null ? String.Empty : value.Replace("'", "''");
        }
        #endregion

        #region IClientBLL methods
        /// <summary>
        /// Create a new Client
        /// </summary>
        /// <param name="client">The data for the new creation of a Client</param>
        /// <returns>Newly created Id for Client</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 Create(ClientDTO client)
        {
            // Security check
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

            // The hierarchy check comes before any DAO write, so a rejected combination throws
            // 1004 and nothing is stored.
            if (!IsGroupHierarchyValid(client.GroupId, client.CompanyId, client.LocationId, client.DepartmentId))
            {
                throw new DorviFenAPIApplicationException(1004, Messages.ClientsWrongGroupHierarchyMessage);
            }

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // If no error occurs then call the create method in ClientDAO instance
            // And return the newly created Client Id
            Object retId = dao.Create(ConvertDTOToCreateRecord(client), client.CustomFields);
            // DBNull from the DAO gives -1, which is then logged and returned as the Id. A null
            // reference would give 0 through Convert.ToInt32.
            Int32 id = (retId is DBNull ? -1 : Convert.ToInt32(retId));

            // Logging
            Logging.WriteActionToLog(Logging.LogDefinitionID.Client, Logging.LogTransactionType.Insert, id);

            // The Id is returned only after the log entry has been written.
            return id;
        }

        /// <summary>
        /// Creates a client through Create, with all its checks and logging, and adds it to the
        /// current user's new-leads system group, creating that group the first time. The client is
        /// already stored when the group steps run, so an exception there leaves it without the
        /// group link.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CreateLeads(ClientDTO client)
        {
            int id = Create(client);

            IClientSystemGroupBLL csBll = new ClientSystemGroupBLL();

            const string NEW_LEADS_GROUP_IDENTIFIER = "New Leads - ";
            // The query uses DTO property names (User, Type), not column names, and is handed to
            // ClientSystemGroupBLL.Search together with the "Id" sort field.
            string clientSystemGroupQuery = String.Format("User = '{0}' AND Type = {1}", CurrentUserIdentity.Name, (int)GroupType.NewLeads);
            List<ClientSystemGroupDTO> csList = csBll.Search(clientSystemGroupQuery, "Id");

            ClientSystemGroupDTO csGroup;

            // With no matching group, one is created. Example: for user "u1" its name is "New
            // Leads - u1".
            if (csList.Count == 0)
            {
                csGroup = new ClientSystemGroupDTO { 
                    User = CurrentUserIdentity.Name,
                    Type = (int?)GroupType.NewLeads,
                    Name = NEW_LEADS_GROUP_IDENTIFIER + CurrentUserIdentity.Name
                };
                // The new Id is stored on the DTO so the AddToSystemGroup call below can use it.
                csGroup.Id = csBll.Create(csGroup);
            }
            else
            {
                // When several groups match, the first row of the Id-sorted search is used.
                csGroup = csList[0];
            }

            // Runs on this instance, with the single group Id wrapped in a list.
            AddToSystemGroup(id, new List<Int32>{ csGroup.Id });

            return id;
        }

        /// <summary>
        /// Update a Client
        /// </summary>
        /// <param name="client">The name of Client should be updated</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(ClientDTO client)
        {
            // Security check
            CheckDataRightById(RightsTable, client.Id, DataRightsEnum.Update, client.User);
            // The data right (given client.User) and the functional right are both checked before
            // the hierarchy check and the write.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

            // Same hierarchy rule as Create, applied to the incoming values before they are
            // written.
            if (!IsGroupHierarchyValid(client.GroupId, client.CompanyId, client.LocationId, client.DepartmentId))
            {
                throw new DorviFenAPIApplicationException(1004, Messages.ClientsWrongGroupHierarchyMessage);
            }

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // If no error occurs then call the update method in ClientDAO instance
            dao.Update(ConvertDTOToUpdateRecord(client), client.CustomFields);

            // Logging
            Logging.WriteActionToLog(Logging.LogDefinitionID.Client, Logging.LogTransactionType.Update, client.Id);
        }

        /// <summary>
        /// Delete a Client using clientId
        /// </summary>
        /// <param name="clientId">The Id of the client should be deleted</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(Int32 clientId)
        {
            // Security check
            CheckDataRightById(RightsTable, clientId, DataRightsEnum.Delete, null);
            // Both rights checks run before any reference count, so an unauthorized call never
            // reads related data.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            // Check if Client is assigned (Position, Offer, Assigned partner)
            IPositionBLL bllPosition = new PositionBLL();
            // References are checked in this order: positions, position offers, assigned partners.
            // The first one with a count above zero throws 1007 with 1, 2 or 3 in the message, and
            // nothing is deleted.
            Int32 countCheck1 = bllPosition.CountGetByClient(clientId);
            if (countCheck1 > 0)
            {
                throw new DorviFenAPIApplicationException(1007, String.Format(Messages.ClientDeleteErrorIsAssignedMessageFormat, 1));
            }

            IPositionOfferBLL positionOfferBLL = new PositionOfferBLL();
            Int32 countCheck2 = positionOfferBLL.CountGetByClient(clientId);
            if (countCheck2 > 0)
            {
                throw new DorviFenAPIApplicationException(1007, String.Format(Messages.ClientDeleteErrorIsAssignedMessageFormat, 2));
            }

            IPositionAssignedPartnerBLL positionAssignedPartnerBLL = new PositionAssignedPartnerBLL();
            Int32 countCheck4 = positionAssignedPartnerBLL.CountGetByClient(clientId);
            if (countCheck4 > 0)
            {
                throw new DorviFenAPIApplicationException(1007, String.Format(Messages.ClientDeleteErrorIsAssignedMessageFormat, 3));
            }

            // Documents are deleted before the client row, so a failure in dao.Delete after this
            // step leaves the client without its documents.
            IDocumentBLL documentBll = new DocumentBLL();
            documentBll.DeleteAllByParent(DorviFenModule.Client, clientId);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // If no error occurs and no constraint exists then call the Delete method of ClientDAO
            dao.Delete(clientId);

            // Logging
            Logging.WriteActionToLog(Logging.LogDefinitionID.Client, Logging.LogTransactionType.Delete, clientId);
        }

        /// <summary>
        /// Gets Clients
        /// </summary>
        /// <param name="sortField">Field for sorting the result</param>
        /// <param name="pageNumber">As which page should the rows be returned</param>
        /// <param name="pageSize">How many rows a page should contains</param>
        /// <returns>Found Clients</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientDTO> GetAll(string sortField, Int32 pageNumber, Int32 pageSize)
        {
            // The sort field is given as a property name and must map to a column before it
            // reaches the DAO.
            string sortFieldColumn = MapPropertyToColumn(sortField);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // The reader is disposed when the using block ends, so ReadDTOList has to build the
            // whole list before returning.
            using (IDataReader reader = dao.GetAll(sortFieldColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ClientDTO, Int32>(reader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountGetAll()
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // If CountGetAll returns an object, this cast unboxes it and works only for a boxed
            // Int32.
            return (Int32)dao.CountGetAll();
        }

        /// <summary>
        /// Get Clients by SystemGroup
        /// </summary>
        /// <param name="groupName">SystemGroup name</param>
        /// <param name="users">List of users</param>
        /// <param name="sortField">Field for sorting the result</param>
        /// <param name="pageNumber">As which page should the rows be returned</param>
        /// <param name="pageSize">How many rows a page should contains</param>
        /// <returns>Found Clients</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientDTO> GetBySystemGroup(string groupName, List<string> users, string sortField, Int32 pageNumber, Int32 pageSize)
        {
            // Unlike Search, this where string goes to the DAO without ConvertWhereClause, because
            // it already names [KDGRUPPEN] columns.
            string whereString = CreateSystemGroupWhere(groupName, users);
            string sortFieldColumn = MapPropertyToColumn(sortField);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // Uses ExtendedSearch rather than Search to run the system-group filter.
            using (IDataReader reader = dao.ExtendedSearch(whereString, sortFieldColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ClientDTO, Int32>(reader);
            }
        }

        /// <summary>
        /// Count the results of the search for Clients by SystemGroup
        /// </summary>
        /// <param name="groupName">SystemGroup name</param>
        /// <param name="users">List of users</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountGetBySystemGroup(string groupName, List<string> users)
        {
            // Builds the same where string as GetBySystemGroup, so the count matches that list
            // query without paging.
            string whereString = CreateSystemGroupWhere(groupName, users);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            return (Int32)dao.CountExtendedSearch(whereString);
        }

        /// <summary>
        /// Get Client by id
        /// </summary>
        /// <param name="clientId">The Id of the client to be retrieved </param>
        /// <returns>The DTO of the client be retrieved</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public ClientDTO GetById(Int32 clientId)
        {
            // Data right check
            CheckViewRight(RightsTable, clientId);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // The view right for this Id is checked first; the reader is disposed once a single
            // DTO has been read.
            using (IDataReader reader = dao.GetById(clientId))
            {
                return ReadDTO<ClientDTO, Int32>(reader);
            }
        }

        /// <summary>
        /// Search in Clients
        /// </summary>
        /// <param name="whereClause">Where clause containing all rules for the search</param>
        /// <param name="sortField">Field for sorting the result</param>
        /// <param name="pageNumber">As which page should the rows be returned</param>
        /// <param name="pageSize">How many rows a page should contains</param>
        /// <returns>Found Clients</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientDTO> Search(string whereClause, string sortField, Int32 pageNumber, Int32 pageSize)
        {
            // Sort field and where clause are both converted from property names to column names
            // before the DAO call.
            string sortFieldColumn = MapPropertyToColumn(sortField);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            using (IDataReader reader = dao.Search(ConvertWhereClause(whereClause), sortFieldColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ClientDTO, Int32>(reader);
            }
        }

        /// <summary>
        /// Converts the where clause the same way as Search, so the count matches that result
        /// without sorting or paging.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountSearch(string whereClause)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            return (Int32)dao.CountSearch(ConvertWhereClause(whereClause));
        }

        /// <summary>
        /// Same as Search except that it calls the DAO's ExtendedSearch.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientDTO> ExtendedSearch(string whereClause, string sortField, Int32 pageNumber, Int32 pageSize)
        {
            string sortFieldColumn = MapPropertyToColumn(sortField);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            using (IDataReader reader = dao.ExtendedSearch(ConvertWhereClause(whereClause), sortFieldColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ClientDTO, Int32>(reader);
            }
        }

        /// <summary>
        /// Counterpart to ExtendedSearch, using the same where conversion.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountExtendedSearch(string whereClause)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            return (Int32)dao.CountExtendedSearch(ConvertWhereClause(whereClause));
        }

        /// <summary>
        /// Loads every match as one page (page 1, size Int32.MaxValue), then reduces each client to
        /// a MiniDTO made from the chosen fields joined by the separator.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<MiniDTO<int>> MiniSearch(String whereClause, String fields, String separator, String sortField)
        {
            string sortFieldColumn = MapPropertyToColumn(sortField);

            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List< ClientDTO> data;
            // Int32.MaxValue as page size returns all rows in a single page.
            using (IDataReader reader = dao.Search(ConvertWhereClause(whereClause), sortFieldColumn, 1, Int32.MaxValue))
            {
                data = ReadDTOList<ClientDTO, Int32>(reader);
            }
            // The conversion runs after the reader is disposed, working only on the list already
            // read.
            return ConvertToListMiniDTO<ClientDTO, Int32>(data, fields, separator);
        }

        /// <summary>
        /// Asks the DAO whether the four nullable ids form a valid hierarchy. Create and Update
        /// call it before writing, and it can also be called on its own.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Boolean IsGroupHierarchyValid(int? groupId, int? companyId, int? locationId, int? departmentId)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            
            Object retVal = dao.IsGroupHierarchyValid(groupId, companyId, locationId, departmentId);

            // Convert.ToBoolean returns false for a null reference and true for any non-zero
            // number.
            return Convert.ToBoolean(retVal);
        }

        /// <summary>
        /// This and the next three counts each pass one nullable hierarchy id to the DAO unchanged.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountGetByCorporateGroup(int? groupId)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            return (Int32)dao.CountGetByCorporateGroup(groupId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountGetByCompany(int? companyId)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // Same pattern as CountGetByCorporateGroup, one level down.
            return (Int32)dao.CountGetByCompany(companyId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountGetByLocation(int? locationId)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // Same pattern for the location level.
            return (Int32)dao.CountGetByLocation(locationId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 CountGetByDepartment(int? departmentId)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // Same pattern for the department level.
            return (Int32)dao.CountGetByDepartment(departmentId);
        }

        /// <summary>
        /// Makes one DAO call per group with no batching. An empty list does nothing, a null list
        /// throws when the loop starts, and a failure part way through keeps the links already
        /// added.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void AddToSystemGroup(Int32 clientId, List<Int32> groupIds)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // Groups are added in list order.
            foreach(Int32 groupId in groupIds)
            {
                dao.AddToSystemGroup(clientId, groupId);
            }
        }

        /// <summary>
        /// Mirrors AddToSystemGroup: one DAO call per group, and removals already done stay done if
        /// a later one fails.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void RemoveFromSystemGroup(Int32 clientId, List<Int32> groupIds)
        {
            // Create ClientDAO instance
            IClientDAO dao = new ClientDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            foreach (Int32 groupId in groupIds)
            {
                dao.RemoveFromSystemGroup(clientId, groupId);
            }

        }

        #endregion
    }
}
