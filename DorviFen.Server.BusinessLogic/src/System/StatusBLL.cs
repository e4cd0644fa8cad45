using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorviFen.Server.BusinessLogic.Base;
using System.Security.Permissions;
using DorviFen.Common.DTO.System;
using DorviFen.Server.DataAccess.System;
using System.Data;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.DataAccess.System.Interface;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Enums;
using System.Resources;
using System.Globalization;

namespace DorviFen.Server.BusinessLogic.System
{
    /// <summary>
    /// Responsible for operations on statuses.
    /// </summary>
    public class StatusBLL : BLLBase, IStatusBLL
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusBLL"/> class.
        /// </summary>
        public StatusBLL()
        {
            this.m_mapDictionaries = new List<Dictionary<string, string>>();
            this.m_mapDictionaries.Add(StatusBLL.PropertyToColumnBaseMapping);
            this.m_mapDictionaries.Add(StatusBLL.PropertyToColumnMapping);
        }

        /// <summary>
        /// The property to column base mapping
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
            new Dictionary<string, string>() 
            { 
                { "Id", "ID" }
            };

        /// <summary>
        /// The property to column mapping
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>()
            { 
                { "Module", "MODUL" }, 
                { "Name", "NAME" }, 
                { "NoAssign", "NO_ASSIGN" }, 
                { "Colour", "S_COLOR" }, 
                { "Style", "S_STYLE" }, 
                { "Priority", "PRIO" } 
            };

        /// <summary>
        /// The language to l number mapping. l1 = german, l2 = english. 
        /// </summary>
        public static readonly Dictionary<string, string> LanguageToLNumberMapping =
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase) 
            { { "DE", "L1" }, { "US", "L2" } };

        /// <summary>
        /// Converts data record to DTO.
        /// </summary>
        /// <param name="dataReader">Reader of data.</param>
        /// <returns>Status DTO object.</returns>
        protected virtual StatusDTO ConvertRecordToDTO(IDataReader dataReader, string language)
        {
            StatusDTO statusDTO = this.ConvertRecordToDTO<StatusDTO, byte>(dataReader);

            if (statusDTO != null)
            {
                statusDTO.Id = (byte)(statusDTO.Id - 1);

                // remove the language indicator (L1, L2) from the status name
                if (!string.IsNullOrWhiteSpace(statusDTO.Name))
                {
                    string[] myLines = global::System.Text.RegularExpressions.Regex.Split(statusDTO.Name, "\r\n");
                    string lNumber;
                    LanguageToLNumberMapping.TryGetValue(language, out lNumber);
                    if (!string.IsNullOrEmpty(lNumber))
                    {
                        string statusName = myLines.Where(l => l.Trim().StartsWith(lNumber)).Select(l => l.Trim().Remove(0, 3)).SingleOrDefault();
                        if (!string.IsNullOrEmpty(statusName))
                        {
                            statusDTO.Name = statusName;
                        }
                        else
                            statusDTO.Name = string.Empty;
                    }
                }
            }
            return statusDTO;
        }

        /// <summary>
        /// Reads list of DTO from data reader.
        /// </summary>
        /// <param name="dataReader">Reader of data.</param>
        /// <returns>List of status.</returns>
        protected virtual List<StatusDTO> ReadDTOList(IDataReader dataReader, string language)
        {
            List<StatusDTO> statusList = new List<StatusDTO>();

            while (dataReader.Read())
            {
                statusList.Add(this.ConvertRecordToDTO(dataReader, language));
            }

            return statusList;
        }

        /// <summary>
        /// Reads the DTO.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        /// <returns>Status DTO object.</returns>
        protected virtual StatusDTO ReadDTO(IDataReader dataReader, string language)
        {
            if (dataReader.Read())
            {
                return this.ConvertRecordToDTO(dataReader, language);
            }
            else
            {
                StatusDTO nullDTO = new StatusDTO();
                nullDTO.SetInvalidId();
                return nullDTO;
            }
        }

        /// <summary>
        /// Gets list of statuses for application module.
        /// </summary>
        /// <remarks>
        /// There are not statuses for application in statuses table in database. 
        /// Statuses are read from ApplicationStatus enum, which exists in business layer.
        /// </remarks>
        /// <returns>List of statuses.</returns>
        protected virtual List<StatusDTO> GetStatusesForApplication(string language)
        {
            Array values = Enum.GetValues(typeof(ApplicationStatus));
            List<StatusDTO> statusesList = new List<StatusDTO>();

            foreach (ApplicationStatus applicationStatus in values)
            {
                statusesList.Add(this.GetStatusForApplication(applicationStatus, language));
            }
            return statusesList;
        }

        /// <summary>
        /// Generates StatusDTO from ApplicationStatus enum.
        /// </summary>
        /// <param name="status">Application status enum.</param>
        /// <returns>StatusDTO object.</returns>
        protected virtual StatusDTO GetStatusForApplication(ApplicationStatus status, string language)
        {
            StatusDTO statusDTO = new StatusDTO();
            statusDTO.Id = (byte)status;
            statusDTO.Module = DorviFenModule.Application;

            CultureInfo culture;
            if (language.Equals("DE", StringComparison.InvariantCultureIgnoreCase))
            {
                culture = CultureInfo.GetCultureInfo("de");
            }
            else
            {
                culture = CultureInfo.GetCultureInfo("en");
            }

            ResourceManager rm = new ResourceManager(typeof(Translations));

            switch (status)
            {
                case ApplicationStatus.New:
                    statusDTO.Name = rm.GetString("ApplicationStatusNew", culture);
                    break;
                case ApplicationStatus.Addressable:
                    statusDTO.Name = rm.GetString("ApplicationStatusAddressable", culture);
                    break;
                case ApplicationStatus.InProcessing:
                    statusDTO.Name = rm.GetString("ApplicationStatusInProgress", culture);
                    break;
                case ApplicationStatus.Waiting:
                    statusDTO.Name = rm.GetString("ApplicationStatusWaiting", culture);
                    break;
                case ApplicationStatus.Completed:
                    statusDTO.Name = rm.GetString("ApplicationStatusCompleted", culture);
                    break;
                case ApplicationStatus.Abandoned:
                    statusDTO.Name = rm.GetString("ApplicationStatusAbondoned", culture);
                    break;
                case ApplicationStatus.Postponed:
                    statusDTO.Name = rm.GetString("ApplicationStatusPostponed", culture);
                    break;
                default:
                    throw new DorviFenAPIApplicationException(1008, Messages.ApplicationStatusNotExistsMessage);
            }
            return statusDTO;
        }

        /// <summary>
        /// Gets list of statuses for business opportunity module.
        /// </summary>
        /// <remarks>
        /// There are not statuses for business opportunity in statuses table in database. 
        /// Statuses are read from BusinessOpportunityStatus enum, which exists in business layer.
        /// </remarks>
        /// <returns>List of statuses.</returns>
        protected virtual List<StatusDTO> GetStatusesForBusinessOpportunity(string language)
        {
            Array values = Enum.GetValues(typeof(BusinessOpportunityStatus));
            List<StatusDTO> statusesList = new List<StatusDTO>();

            foreach (BusinessOpportunityStatus businessOpportunityStatus in values)
            {
                statusesList.Add(this.GetStatusForBusinessOpportunity(businessOpportunityStatus, language));
            }
            return statusesList;
        }

        /// <summary>
        /// Generates StatusDTO from BusinessOpportunityStatus enum.
        /// </summary>
        /// <param name="status">Business opportunity status enum.</param>
        /// <returns>StatusDTO object.</returns>
        protected virtual StatusDTO GetStatusForBusinessOpportunity(BusinessOpportunityStatus status, string language)
        {
            StatusDTO statusDTO = new StatusDTO();
            statusDTO.Id = (byte)status;
            statusDTO.Module = DorviFenModule.BusinessOpportunity;

            CultureInfo culture;
            if (language.Equals("DE", StringComparison.InvariantCultureIgnoreCase))
            {
                culture = CultureInfo.GetCultureInfo("de");
            }
            else
            {
                culture = CultureInfo.GetCultureInfo("en");
            }

            ResourceManager rm = new ResourceManager(typeof(Translations));

            switch (status)
            {
                case BusinessOpportunityStatus.Open:
                    statusDTO.Name = rm.GetString("BusinessOpportunityStatusOpen", culture);
                    break;
                case BusinessOpportunityStatus.Cancelled:
                    statusDTO.Name = rm.GetString("BusinessOpportunityStatusCancelled", culture);
                    break;
                case BusinessOpportunityStatus.Closed:
                    statusDTO.Name = rm.GetString("BusinessOpportunityStatusClosed", culture);
                    break;
                case BusinessOpportunityStatus.Lost:
                    statusDTO.Name = rm.GetString("BusinessOpportunityStatusLost", culture);
                    break;
                case BusinessOpportunityStatus.Postponed:
                    statusDTO.Name = rm.GetString("BusinessOpportunityStatusPosponed", culture);
                    break;
                case BusinessOpportunityStatus.Won:
                    statusDTO.Name = rm.GetString("BusinessOpportunityStatusWon", culture);
                    break;
                default:
                    throw new DorviFenAPIApplicationException(1028, Messages.BusinessOpportunityStatusNotExistsMessage);
            }
            return statusDTO;
        }

        /// <summary>
        /// Gets all available statuses for the module.
        /// </summary>
        /// <param name="module">Module.</param>
        /// <returns>List of statuses.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<StatusDTO> GetByModule(DorviFenModule module, string language)
        {
            if (module == DorviFenModule.Application)
            {
                return GetStatusesForApplication(language);
            }
            else if (module == DorviFenModule.BusinessOpportunity)
            {
                return GetStatusesForBusinessOpportunity(language);
            }
            else
            {
                IStatusDAO statusDAO = new StatusDAO(CurrentUserIdentity.DatabaseInformation.ToString());

                using (IDataReader reader = statusDAO.GetByModule(module))
                {
                    return this.ReadDTOList(reader, language);
                }
            }
        }

        /// <summary>
        /// Gets status with the given id and module.
        /// </summary>
        /// <param name="id">Status id.</param>
        /// <param name="module">Module.</param>
        /// <returns>Status.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public StatusDTO GetByModuleAndId(byte id, DorviFenModule module, string language)
        {
            if (module == DorviFenModule.Application)
            {
                if (!Enum.IsDefined(typeof(ApplicationStatus), id))
                {
                    throw new DorviFenAPIApplicationException(1008, Messages.ApplicationStatusNotExistsMessage);
                }
                return GetStatusForApplication((ApplicationStatus)id, language);
            }
            else if (module == DorviFenModule.BusinessOpportunity)
            {
                return GetStatusForBusinessOpportunity((BusinessOpportunityStatus)id, language);
            }
            else
            {
                IStatusDAO statusDAO = new StatusDAO(CurrentUserIdentity.DatabaseInformation.ToString());

                id++; // zero based (in dev_data 0 based have +1 on end -> it's converted in read method), for the reason of special statuses

                using (IDataReader reader = statusDAO.GetByModuleAndId(id, module))
                {
                    return this.ReadDTO(reader, language);
                }
            }
        }
    }
}
