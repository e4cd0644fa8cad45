/*
 * Reads and writes user records for the SYSBEARB table through a data-access object, converting
 * between table rows and user DTOs. The constructor registers the base and basic
 * property-to-column dictionaries and the DTO-to-table mapping with the base class, and the sorted
 * queries pass their sort field through MapPropertyToColumn before it reaches the DAO. Writes
 * flatten a UserExtendedDTO into a positional object array, and reads turn the DAO's data reader
 * into DTOs through the inherited ReadDTO and ReadDTOList helpers. Each DAO-backed method opens
 * its own UserDAO from the current identity's database information, and every public method
 * demands an authenticated principal.
 */
using DorviFen.Common.Converters;
using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.DataAccess.System;
using DorviFen.Server.DataAccess.System.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;

namespace DorviFen.Server.BusinessLogic.System
{
    /// <summary>
    /// Update to TA_27.03.2013
    /// Creates and contains properties of business
    /// logic class <c>IUserBLL</c>
    /// </summary>
    public class UserBLL : BLLBase, IUserBLL
    {
        /// <summary>
        /// Maps the base DTO properties to table columns
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { "Id", "BEARBEITER" }
        };

        /// <summary>
        /// Maps the basic user properties to table columns
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBasicMapping = new Dictionary<string, string>()
        {
            { "Salutation", "ANREDE" }, { "Lastname", "NACHNAME" }, { "Firstname", "VORNAME" }, { "Comment", "BEMERKUNG" },
            { "Email", "EMAIL" }, { "OrgProfileId", "ORGPROFIL" }, { "ApplicationEmail", "APEMAIL" }, { "Phone", "TELEFON" },
            { "IsActive", "R_ACTIVE" }, { "Title", "TITLE" }, { "Function", "FUNCT" }, { "Fax", "FAX" }, { "Mobile", "MOBIL" },
            { "UserAlias", "BEARBEITER_ALIAS" }
        };

        /// <summary>
        /// Maps the extended user properties to table columns
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnExtendedMapping = new Dictionary<string, string>()
        {
            { "IsAdmin", "R_ADMIN" }, { "IsTasksModuleEnabled", "R_AUFGABEN" }, { "IsCandidateModuleEnabled", "R_MITARBEITER" },
            { "IsClientModuleEnabled", "R_KUNDEN" }, { "IsPositionModuleEnabled", "R_ANFRAGEN" }, { "IsOfferModuleEnabled", "R_OFFERTEN" },
            { "IsProjectModuleEnabled", "R_PROJEKTE" }, { "IsDocumentModuleEnabled", "R_DOKUMENTE" }, { "IsApplicationsModuleEnabled", "R_BEWERBUNGEN" },
            { "IsNewsletterModuleEnabled", "R_NEWSLETTER" }, { "IsArchiveEnabled", "R_ARCHIVE" }, { "IsExportItEnabled", "R_EXPORTIT" },
            { "IsMGReportsModuleEnabled", "R_MGREPORT" }, { "IsJobMarketModuleEnabled", "R_STELLENMARKT" }, { "IsSMSModuleEnabled", "R_SMS" },
            { "IsSmartCVModuleEnabled", "R_SMARTCV" }, { "IsBusinessReportModuleEnabled", "R_BUSINESSREPORTS" },
            { "IsCandidateSynchronizeEnabled", "R_SYNC_MA" }, { "IsClientSynchronizeEnabled", "R_SYNC_KD" }, { "IsReminderSynchronizeEnabled", "R_SYNC_WV" },
            { "ListenOnlineUpdate", "LISTENONLINEUPDATE" }, { "OutlookSyncDate", "OutlookSyncDate" }, { "SynchronizeProfile", "SYNC_PROFILE" },
            { "SynchronizeStore", "SYNC_STORE" }, { "IsTapiEnabled", "R_TAPI" }, { "IsPoratlsModuleEnabled", "R_PORTALS" }, { "DataPolicyId", "POL_ID" },
            { "TasksFunctionalRights", "RI_AUFGABEN" }, { "ApplicationsFunctionalRights", "RI_BEWERBUNGEN" }, { "CandidatesFunctionalRights", "RI_MITARBEITER" },
            { "SmartCVFunctionalRights", "RI_SMARTCV" }, { "ClientsFunctionalRights", "RI_KUNDEN" }, { "PositionsFunctionalRights", "RI_ANFRAGEN" },
            { "OffersFunctionalRights", "RI_OFFERTEN" }, { "ProjectsFunctionalRights", "RI_PROJEKTE" }, { "NewsletterFunctionalRights", "RI_NEWSLETTER" },
            { "DocumentsFunctionalRights", "RI_DOKUMENTE" }, { "ReportsFunctionalRights", "RI_REPORTS" }, { "PortalsFunctionalRights", "RI_PORTALS" },
            { "IsReportsModuleEnabled", "R_REPORTS" },
            { "TasksDataRights", "RST_AUFGABEN" }, { "ApplicationsDataRights", "RST_BEWERBUNGEN" }, { "CandidatesDataRights", "RST_MITARBEITER" },
            { "SmartCVDataRights", "RST_SMARTCV" }, { "ClientsDataRights", "RST_KUNDEN" }, { "PositionsDataRights", "RST_ANFRAGEN" },
            { "OffersDataRights", "RST_OFFERTEN" }, { "ProjectsDataRights", "RST_PROJEKTE" }, { "NewsletterDataRights", "RST_NEWSLETTER" },
            { "DocumentsDataRights", "RST_DOKUMENTE" }, { "ReportsDataRights", "RST_REPORTS" }, { "PortalsDataRights", "RST_PORTALS" }
        };

        /// <summary>
        /// Maps the DTO to its table
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>()
        {
            { "UserDTO", "SYSBEARB" }
        };

        /// <summary>
        /// Update to TA_27.03.2013
        /// Creates instance of UserBLL
        /// </summary>
        public UserBLL()
        {
            // Only the base and basic dictionaries go into the lookup list used by the base class.
            // PropertyToColumnExtendedMapping is not added, so none of the rights and module flags
            // is among the registered mappings.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnBasicMapping);
            // The single entry ties the DTO type name "UserDTO" to the SYSBEARB table for the base
            // class.
            m_tableMappingDictionary = DTOToTableMapping;
        }

        /// <summary>
        /// Converts extended DTO to Common Record
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(UserExtendedDTO user)
        {
            // The DAO receives these values by position, not by name, so their order must match
            // what UserDAO expects. Moving, adding or removing an entry shifts every later value
            // into the wrong column. The list holds 67 values, the same count as the three mapping
            // dictionaries together (1 base, 14 basic, 52 extended). Its order differs from the
            // dictionaries: for example, ApplicationEmail and Phone come after ListenOnlineUpdate
            // here but sit among the basic mappings above.
            List<object> commonRecord = new List<object>()
            {
                user.Id, user.Salutation, user.Lastname, user.Firstname, user.Comment, user.Email, user.OrgProfileId,
                user.IsAdmin, user.IsTasksModuleEnabled, user.IsCandidateModuleEnabled, user.IsClientModuleEnabled, user.IsPositionModuleEnabled,
                user.IsOfferModuleEnabled, user.IsProjectModuleEnabled, user.IsDocumentModuleEnabled, user.IsApplicationsModuleEnabled,
                user.IsNewsletterModuleEnabled, user.IsArchiveEnabled, user.IsExportItEnabled, user.IsMGReportsModuleEnabled,
                user.IsJobMarketModuleEnabled, user.IsSMSModuleEnabled, user.IsSmartCVModuleEnabled, user.IsBusinessReportModuleEnabled,
                user.IsCandidateSynchronizeEnabled, user.IsClientSynchronizeEnabled, user.IsReminderSynchronizeEnabled, user.ListenOnlineUpdate,
                user.ApplicationEmail, user.Phone, user.OutlookSyncDate, user.SynchronizeProfile, user.SynchronizeStore, user.IsActive,
                user.Title, user.Function, user.Fax, user.Mobile, user.UserAlias, user.IsTapiEnabled, user.IsPoratlsModuleEnabled, user.DataPolicyId,
                user.TasksFunctionalRights, user.ApplicationsFunctionalRights, user.CandidatesFunctionalRights, user.SmartCVFunctionalRights,
                user.ClientsFunctionalRights, user.PositionsFunctionalRights, user.OffersFunctionalRights, user.ProjectsFunctionalRights,
                user.NewsletterFunctionalRights, user.DocumentsFunctionalRights, user.ReportsFunctionalRights, user.PortalsFunctionalRights,
                user.IsReportsModuleEnabled,
                user.TasksDataRights, user.ApplicationsDataRights, user.CandidatesDataRights, user.SmartCVDataRights,
                user.ClientsDataRights, user.PositionsDataRights, user.OffersDataRights, user.ProjectsDataRights,
                user.NewsletterDataRights, user.DocumentsDataRights, user.ReportsDataRights, user.PortalsDataRights
            };
            // A new list is built on every call, so callers may turn it into an array without
            // affecting other calls.
            return commonRecord;
        }

        /// <summary>
        /// Converts extended DTO to Create record
        /// </summary>
        private object[] ConvertDTOToCreateRecord(UserExtendedDTO user)
        {
            // The create record is the full common record with Id at index 0, so the caller
            // supplies the new user's Id.
            List<object> lst = ConvertDTOToCommonRecord(user);
            return lst.ToArray();
        }

        /// <summary>
        /// Converts extended DTO to Update record
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(UserExtendedDTO user)
        {
            // The update record is identical to the create record, with Id at index 0 followed by
            // the same 66 values in the same order.
            List<object> lst = ConvertDTOToCommonRecord(user);
            return lst.ToArray();
        }

        /// <summary>
        /// Creates User
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Create(UserExtendedDTO user)
        {
            // The DAO is built per call from the string form of the caller's DatabaseInformation,
            // so no DAO instance or connection state is shared between calls on this class.
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The conversion runs before the DAO call, so the DTO's property getters are all read
            // before anything is written.
            userDAO.Create(ConvertDTOToCreateRecord(user));
        }

        /// <summary>
        /// Updates User
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(UserExtendedDTO user)
        {
            // Like Create, this builds a fresh DAO from the current identity's database
            // information.
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            userDAO.Update(ConvertDTOToUpdateRecord(user));
        }

        /// <summary>
        /// Deletes User
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(string userId)
        {
            // The userId is passed through unchanged. Its form matches the string Id that GetById
            // takes and GetAllUserNames returns.
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            userDAO.Delete(userId);
        }

        /// <summary>
        /// Gets all User
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<UserDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // The caller passes a DTO property name, and MapPropertyToColumn turns it into a
            // column name for the DAO. For example, the registered basic mapping pairs "Lastname"
            // with "NACHNAME", and the base mapping pairs "Id" with "BEARBEITER".
            string SortField = MapPropertyToColumn(sortField);
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The using block disposes the reader once ReadDTOList has produced its list, so all
            // rows are read into memory before the reader closes.
            using (IDataReader recordReader = userDAO.GetAll(SortField, pageNumber, pageSize))
            {
                return ReadDTOList<UserDTO, string>(recordReader);
            }
        }

        /// <summary>
        /// Gets all of User Count
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            // This count is used with GetAll for paging. With 45 users and a page size of 20, a
            // caller needs three pages: 20, 20 and 5 rows.
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The DAO's result is cast to int, so a total above Int32.MaxValue cannot be returned
            // from this method.
            return (int)userDAO.CountGetAll();
        }

        /// <summary>
        /// Gets User by GroupId
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<UserDTO> GetByGroup(int id, string sortField, int pageNumber, int pageSize)
        {
            // The sort field is mapped the same way as in GetAll. The group id only filters the
            // rows, and the paging values are passed to the DAO unchanged.
            string SortField = MapPropertyToColumn(sortField);
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The reader is disposed after ReadDTOList returns, just as in GetAll.
            using (IDataReader recordReader = userDAO.GetByGroup(id, SortField, pageNumber, pageSize))
            {
                return ReadDTOList<UserDTO, string>(recordReader);
            }
        }

        /// <summary>
        /// Gets User by GroupId Count
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByGroup(int id)
        {
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // This count pairs with GetByGroup for the same group id, in the same way that
            // CountGetAll pairs with GetAll.
            return (int)userDAO.CountGetByGroup(id);
        }

        /// <summary>
        /// Gets User by Id
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public UserDTO GetById(string userId)
        {
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // GetById goes to the DAO directly, with no sort field and therefore no property
            // mapping.
            using (IDataReader recordReader = userDAO.GetById(userId))
            {
                // ReadDTO builds a single UserDTO from the reader, which is disposed when the
                // using block ends.
                return ReadDTO<UserDTO, string>(recordReader);
            }
        }

        /// <summary>
        /// Get all user names
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<string> GetAllUserNames()
        {
            IUserDAO userDAO = new UserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // This asks GetAll for page 1 with Int32.MaxValue as the page size, so a single page
            // can hold every user. The sort is on "Id", which the base mapping ties to the
            // BEARBEITER column. GetAll repeats the authentication demand.
            var userList = GetAll("Id", 1, Int32.MaxValue);

            // The strings returned are each user's Id, the BEARBEITER value, not the first or last
            // name. They keep the Id sort order from the query.
            return userList.Select(x => x.Id).ToList();
        }
    }
}
