/*
 * Business logic for contract records, where each public method opens a ContractDAO bound to the
 * caller's database information and name. Create and Update flatten a ContractDTO into a
 * positional value array, and the read methods turn DAO result sets back into DTOs. Create,
 * Update, Delete and GetById run rights checks against RightsTable before the DAO is created,
 * while the list, search and count methods run none here. Sort fields pass through
 * MapPropertyToColumn and where clauses through ConvertWhereClause before reaching the DAO. The
 * constructor loads the base class's mapping fields with this class's dictionaries. MiniSearch
 * reuses the DAO search with one unbounded page and reduces the DTOs to MiniDTO entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DorviFen.Common.DTO;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.BusinessLogic.Universal;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Server.BusinessLogic.Helper;
using System.Security.Permissions;

namespace DorviFen.Server.BusinessLogic.Contract
{
    /// <summary>
    /// Derives from CustomFieldsBLLBase, and on Create and Update the DTO's CustomFields travel to
    /// the DAO as their own argument, next to the positional record.
    /// </summary>
    public class ContractBLL : CustomFieldsBLLBase, IContractBLL
    {
        #region Static Fields

        /// <summary>
        /// Rights-table key used by every rights check in this class (functional, data and view),
        /// so changing it moves all contract permission lookups to another entry.
        /// </summary>
        private static readonly string RightsTable = "PROJEKTE";

        #endregion

        #region Property to column name mapping dictionaries

        /// <summary>
        /// Maps Id to its key column. GetPropertyName only inspects the lambda as an expression
        /// tree, so no ContractDTO is ever constructed, and renaming the property changes the key
        /// at compile time instead of leaving a stale string.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping= new Dictionary <string, string>()
        {
            {ReflectionUtility.GetPropertyName(()=>new ContractDTO().Id), "PRVTNR"},
        };

        /// <summary>
        /// Maps every other persisted ContractDTO property to its column. Its 48 entries are in the
        /// same order as the values ConvertDTOToCommonRecord builds, so a new column is best added
        /// at the matching place in both.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().CandidateAssignedToProjectId), "PRMANR" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ProjectManager), "PRANSPRECH" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().Type), "VTTYP" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().BeginClient), "VTBEGINN" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().EndClient), "VTENDE" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().BeginCandidate), "VTMABEGINN" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().EndCandidate), "VTMAENDE" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ReturnedByClient), "VTKD" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ReturnedByCandidate), "VTMA" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().Comments), "VTBEMERKUNGEN" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().OrderId), "VTBESTELLNR" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ContractTitleClient), "VTBEZKD" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ContractTitleCandidate), "VTBEZMA" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().Commission), "VTPROVISION" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().CommissionUser), "VTPROVEMPFAENGER" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().Complete), "VTVOLLSTAENDIG" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().DuplicateTimesheet), "VTMAVERSAND" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().PurchasePriceNet), "MAEKPREIS" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().PurchasePricePrint), "DruckMAEKPREIS" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().SalesPriceNet), "MAVKPREIS" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().TotalHoursClient), "STDGESAMT" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().TotalHoursCandidate), "STDMAGESAMT" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().TotalHoursCandidatePrint), "DruckSTDMAGESAMT" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().TotalHoursComments), "STDBEMERKUNG" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().RoundTotalHours), "STDRUNDEN" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().TotalHoursTimesheet), "STDNACHWEIS" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().InvoiceCopies), "RECHKOPIEN" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().InvoiceAddress), "RECHANSCHRIFT" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().InvoiceText), "RECHTEXT" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().DueDateClient), "RECHZAHLZIELEKD" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().DueDateCandidate), "RECHZAHLZIELEMA" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().InvoiceContact), "RECHANSPRPARTNER" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().SentToCandidate), "VTANMA" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().SentToCandidateDate), "VTANMADATUM" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ReceivedFromClient), "VTVONKD" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ReceivedFromClientDate), "VTVONKDDATUM" }, 
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().Location), "VTORT" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().JobDescription), "VTINHALT" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().PriceComments), "PRICENOTE" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().RefNumber), "REFNUMBER" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().TimesheetType), "TTYPETIME" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().TimesheetPeriod), "TTYPETIMETIME" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().PurchasePriceGross), "MAEKPREIS_B" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().SalesPriceGross), "MAVKPREIS_B" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().Type2), "VTART" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().PositionReference), "AFMA_LNR" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().ActivityType), "LEISTUNGSART" },
            { ReflectionUtility.GetPropertyName(() => new ContractDTO().Category), "BERATERKATEGORIE" },
        };

        #endregion

        #region DTO to Table mapping dictionary

        /// <summary>
        /// Maps the DTO type name to its table name; the constructor hands it to the base class as
        /// m_tableMappingDictionary.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>
        {
            { typeof(ContractDTO).Name, "PRVT" },
        };

        #endregion

        #region Constructor and initialization

        /// <summary>
        /// Adds the base dictionary first and the contract-specific one second. The list holds
        /// references to the shared static dictionaries, so any change to them reaches every
        /// ContractBLL instance.
        /// </summary>
        public ContractBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
            m_tableMappingDictionary = DTOToTableMapping;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the 48-value record, one value per PropertyToColumnMapping entry and in the same
        /// order, without Id. The list carries no column names, so position alone decides where
        /// each value goes. Inserting a field out of place shifts every later value by one slot.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(ContractDTO contract)
        {
            List<object> result = new List<object>
            {
                contract.CandidateAssignedToProjectId, // PRMANR
                contract.ProjectManager, // PRANSPRECH
                contract.Type, // VTTYP
                contract.BeginClient, // VTBEGINN
                contract.EndClient, // VTENDE
                contract.BeginCandidate, // VTMABEGINN
                contract.EndCandidate, // VTMAENDE
                contract.ReturnedByClient, // VTKD
                contract.ReturnedByCandidate, // VTMA
                contract.Comments, // VTBEMERKUNGEN
                contract.OrderId, // VTBESTELLNR
                contract.ContractTitleClient, // VTBEZKD
                contract.ContractTitleCandidate, // VTBEZMA
                contract.Commission, // VTPROVISION
                contract.CommissionUser, // VTPROVEMPFAENGER

                contract.Complete, // VTVOLLSTAENDIG,
                contract.DuplicateTimesheet, // VTMAVERSAND

                contract.PurchasePriceNet, // MAEKPREIS
                contract.PurchasePricePrint, // DruckMAEKPREIS
                contract.SalesPriceNet, // MAVKPREIS

                contract.TotalHoursClient, // STDGESAMT
                contract.TotalHoursCandidate, // STDMAGESAMT
                contract.TotalHoursCandidatePrint, // DruckSTDMAGESAMT
                contract.TotalHoursComments, // STDBEMERKUNG
                contract.RoundTotalHours, // STDRUNDEN
                contract.TotalHoursTimesheet, // STDNACHWEIS

                contract.InvoiceCopies, // RECHKOPIEN
                contract.InvoiceAddress, // RECHANSCHRIFT
                contract.InvoiceText, // RECHTEXT
                contract.DueDateClient, // RECHZAHLZIELEKD
                contract.DueDateCandidate, // RECHZAHLZIELEMA
                contract.InvoiceContact, // RECHANSPRPARTNER

                contract.SentToCandidate, // VTANMA
                contract.SentToCandidateDate, // VTANMADATUM
                contract.ReceivedFromClient, // VTVONKD
                contract.ReceivedFromClientDate, // VTVONKDDATUM

                contract.Location, // VTORT
                contract.JobDescription, // VTINHALT
                contract.PriceComments, // PRICENOTE
                contract.RefNumber, // REFNUMBER
                contract.TimesheetType, // TTYPETIME
                contract.TimesheetPeriod, // TTYPETIMETIME
                contract.PurchasePriceGross, // MAEKPREIS_B
                contract.SalesPriceGross, // MAVKPREIS_B
                contract.Type2, // VTART
                contract.PositionReference, // AFMA_LNR
                contract.ActivityType, // LEISTUNGSART
                contract.Category, // BERATERKATEGORIE
            };


            return result;
        }

        /// <summary>
        /// The create record is the common record unchanged: 48 values and no Id, because the new
        /// contract's Id is what Create gets back from the DAO.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(ContractDTO contract)
        {
            List<object> list = ConvertDTOToCommonRecord(contract);

            return list.ToArray();
        }

        /// <summary>
        /// The update record is the common record with Id added at the front.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(ContractDTO contract)
        {
            List<object> list = ConvertDTOToCommonRecord(contract);
            // Index 0 becomes Id, which moves the 48 common values to indexes 1 to 48 for 49
            // values in all; for example, PRMANR's value moves from index 0 to 1.
            list.Insert(0, contract.Id);

            return list.ToArray();
        }

        #endregion

        #region IContractBLL Members

        /// <summary>
        /// Create contract.
        /// </summary>
        /// <param name="contract">Contract data to be created.</param>
        /// <returns>Id of created contract.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int Create(ContractDTO contract)
        {
            // Check functional right
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

            // A new DAO is built per call from the current identity's database information and
            // name, so the database target follows whoever is calling. This line is only reached
            // after the functional-right check has returned.
            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(),
                CurrentUserIdentity.Name);

            object result = contractDAO.Create(ConvertDTOToCreateRecord(contract),
                contract.CustomFields);

            // A DBNull from the DAO becomes the sentinel -1 instead of a conversion error. Any
            // other value is converted with Convert.ToInt32; for example, a boxed decimal 1234
            // becomes 1234.
            return (result is DBNull) ? -1 : Convert.ToInt32(result);
        }

        /// <summary>
        /// Update contract.
        /// </summary>
        /// <param name="contract">Contract data to be updated.</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Update(ContractDTO contract)
        {
            // Check data right
            CheckDataRightById(RightsTable, contract.Id, DataRightsEnum.Modify, contract.CommissionUser);

            // Check functional right
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Modify);

            // Both checks run before the DAO exists, with the data right first. The data check
            // gets CommissionUser as its last argument, where Delete passes null.
            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(),
                CurrentUserIdentity.Name);
            // The 49-value update record and the custom fields are passed as separate arguments.
            contractDAO.Update(ConvertDTOToUpdateRecord(contract), contract.CustomFields);
        }

        /// <summary>
        /// Delete contract.
        /// </summary>
        /// <param name="contractId">Identifier of contract.</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Delete(int contractId)
        {
            // Check data right
            CheckDataRightById(RightsTable, contractId, DataRightsEnum.Delete, null);

            // Check functional right
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            // This point is reached only after both the data-right and the functional-right checks
            // return; if either throws, no DAO is created and nothing is deleted.
            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(),
                CurrentUserIdentity.Name);
            contractDAO.Delete(contractId);
        }

        /// <summary>
        /// Get all contracts.
        /// </summary>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of contracts data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ContractDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // The incoming sort field is a property name and goes through the mapping before the
            // DAO uses it.
            string mappedSortField = MapPropertyToColumn(sortField);

            IContractDAO contractDAO =
                new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<ContractDTO> result;
            // The using block disposes the reader once ReadDTOList has filled a concrete List, so
            // the returned contracts no longer depend on the open reader.
            using (IDataReader reader = contractDAO.GetAll(mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<ContractDTO, int>(reader);
            }

            return result;
        }

        /// <summary>
        /// Count all contracts.
        /// </summary>
        /// <returns>Number of contracts.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetAll()
        {
            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // The DAO returns an object that is unboxed to int. That cast succeeds only when the
            // boxed value is exactly an int, so a long or decimal count would throw
            // InvalidCastException here.
            return (int)contractDAO.CountGetAll();
        }

        /// <summary>
        /// Get the contract by its identifier.
        /// </summary>
        /// <param name="contractId">Identifier of contract.</param>
        /// <returns>Contract data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public ContractDTO GetById(int contractId)
        {
            // The view-right check runs before the DAO is created and the row is read.
            CheckViewRight(RightsTable, contractId);

            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), 
                CurrentUserIdentity.Name);

            using (IDataReader reader = contractDAO.GetById(contractId))
            {
                // Returning inside the using block still disposes the reader, after ReadDTO has
                // built the single contract.
                return ReadDTO<ContractDTO, int>(reader);
            }
        }

        /// <summary>
        /// Search by specific criteria.
        /// </summary>
        /// <param name="whereClause">SQL where clause value.</param>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of contracts data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ContractDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            string mappedSortField = MapPropertyToColumn(sortField);

            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<ContractDTO> result;
            // CountSearch converts its clause the same way, so passing one clause to both calls
            // gives a page and a total that describe the same filter.
            string convertedWhereClause = ConvertWhereClause(whereClause);
            using (IDataReader reader = contractDAO.Search(convertedWhereClause, mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<ContractDTO, int>(reader);
            }

            return result;
        }

        /// <summary>
        /// Count search.
        /// </summary>
        /// <param name="whereClause">SQL where clause value.</param>
        /// <returns>Number of contracts.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountSearch(string whereClause)
        {
            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // The same conversion as in Search, so the count matches that method's filter.
            string convertedWhereClause = ConvertWhereClause(whereClause);

            return (int)contractDAO.CountSearch(convertedWhereClause);
        }

        /// <summary>
        /// Get contracts by candidate assigned to project's identifier.
        /// </summary>
        /// <param name="candidateAssignedToProjectId">Identifier of candidate assigned to project.</param>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of contracts data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ContractDTO> GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortField, 
            int pageNumber, int pageSize)
        {
            // Sort mapping as in GetAll; the paging arguments pass straight to the DAO.
            string mappedSortField = MapPropertyToColumn(sortField);

            IContractDAO contractDAO =
                new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<ContractDTO> result;
            // The DAO filters by the candidate-to-project id; no rights filtering is applied to
            // the returned contracts here.
            using (IDataReader reader = contractDAO.GetByCandidateAssignedToProject(candidateAssignedToProjectId, mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<ContractDTO, int>(reader);
            }

            return result;
        }

        /// <summary>
        /// Count contracts by candidate assigned to project's identifier.
        /// </summary>
        /// <param name="candidateAssignedToProjectId">Identifier of candidate assigned to project.</param>
        /// <returns>Number of contracts.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId)
        {
            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // Same unboxing rule as CountGetAll: the DAO result must be a boxed int.
            return (int)contractDAO.CountGetByCandidateAssignedToProject(candidateAssignedToProjectId);
        }

        /// <summary>
        /// Mini search.
        /// </summary>
        /// <param name="whereClause">SQL where clause value.</param>
        /// <param name="fields">Specified fields.</param>
        /// <param name="separator">Field separator.</param>
        /// <param name="sortField">Field name sorted by.</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<MiniDTO<int>> MiniSearch(string whereClause, string fields, string separator, string sortField)
        {
            string mappedSortField = MapPropertyToColumn(sortField);

            IContractDAO contractDAO = new ContractDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<ContractDTO> result;
            string convertedWhereClause = ConvertWhereClause(whereClause);
            // Page 1 with int.MaxValue as the page size asks the DAO for every match in one page,
            // so MiniSearch has no paging of its own.
            using (IDataReader reader = contractDAO.Search(convertedWhereClause, mappedSortField, 1, int.MaxValue))
            {
                result = ReadDTOList<ContractDTO, int>(reader);
            }

            // Each full ContractDTO is reduced to a MiniDTO<int> built from the requested fields
            // and separator; the full DTOs are read first and then dropped.
            return ConvertToListMiniDTO<ContractDTO, int>(result, fields, separator);
        }
        #endregion
    }
}
