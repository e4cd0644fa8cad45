/*
 * Handles create, read, update, delete and count for hours-table records that belong to contracts.
 * DTOs are turned into positional object arrays for a TableOfHoursDAO, and data readers are turned
 * back into DTOs. Each public method builds a new DAO from the current user's database
 * information. Write methods check rights against the "PROJEKTE" rights table before calling the
 * DAO, and list reads pass their results through CheckViewRightList on the ContractId property.
 * Update and Delete call GetById first, so its view check also runs before their own checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;

namespace DorviFen.Server.BusinessLogic.Contract
{
    public class TableOfHoursBLL : BLLBase, ITableOfHoursBLL
    {
        public TableOfHoursBLL()
        {
            // Hands the static Id mapping and the property mapping to the base class, along with
            // the DTO-to-table mapping on the next line, for use by MapPropertyToColumn and the
            // reader helpers.
            m_mapDictionaries = new List<Dictionary<string, string>>{
                    PropertyToColumnBaseMapping,
                    PropertyToColumnMapping
                };
            m_tableMappingDictionary = DTOToTableMapping;
        }



        /// <summary>
        /// The position of each value matters because the DAO gets a plain array. The nine values
        /// are in the same order as PropertyToColumnMapping, from ContractId first to
        /// HourlyRatePPrint last.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(TableOfHoursDTO tableOfHours)
        {

            var commonRecord = new List<object>
                                   {
                                {tableOfHours.ContractId}, 
                                {tableOfHours.Month}, 
                                {tableOfHours.Year}, 
                                {tableOfHours.Hours}, 
                                {tableOfHours.Status}, 
                                {tableOfHours.DateCharged}, 
                                {tableOfHours.HoursPrint}, 
                                {tableOfHours.HourlyRateSPrint}, 
                                {tableOfHours.HourlyRatePPrint}
                            };
            return commonRecord;
        }

        /// <summary>
        /// Creates have no Id, so the record is just the nine common values.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(TableOfHoursDTO tableOfHours)
        {
            var commonRecord = ConvertDTOToCommonRecord(tableOfHours);
            return commonRecord.ToArray();
        }

        /// <summary>
        /// Puts Id at index 0, ahead of the nine common values, which gives a ten-element array for
        /// the DAO's update.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(TableOfHoursDTO tableOfHours)
        {
            var commonRecord = ConvertDTOToCommonRecord(tableOfHours);
            commonRecord.Insert(0, tableOfHours.Id);
            return commonRecord.ToArray();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(TableOfHoursDTO tableOfHours)
        {
            // Only the functional Create right is checked here. The target contract gets no
            // data-right check.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            object res = tableOfHoursDAO.Create(ConvertDTOToCreateRecord(tableOfHours));
            // A DBNull result is turned into -1. Any other value goes through Convert.ToInt32, so
            // a boxed 42 of any numeric type gives 42.
            int newTableOfHoursId = (res is DBNull) ? -1 : Convert.ToInt32(res);
            return newTableOfHoursId;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(TableOfHoursDTO tableOfHours)
        {
            // Reads the stored row first, which also runs GetById's view-right check on its
            // contract, so the checks below can use the contract the row currently belongs to.
            TableOfHoursDTO storedTableOfHours = GetById(tableOfHours.Id);
            // Both the stored and the incoming contract ids are checked. Moving a record from
            // contract 5 to contract 7 therefore needs update rights on both. A null ContractId
            // skips its check.
            if (storedTableOfHours.ContractId != null) CheckDataRightById(RightsTable, (int)storedTableOfHours.ContractId, DataRightsEnum.Update);
            if (tableOfHours.ContractId != null) CheckDataRightById(RightsTable, (int)tableOfHours.ContractId, DataRightsEnum.Update);

            // The functional Update right is checked only after the data-right checks on the
            // contracts.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);
            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            tableOfHoursDAO.Update(ConvertDTOToUpdateRecord(tableOfHours));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int tableOfHoursId)
        {
            // Loading the record gives its ContractId for the delete data-right check, and
            // GetById's view check runs first.
            TableOfHoursDTO tableOfHours = GetById(tableOfHoursId);
            if (tableOfHours.ContractId != null) CheckDataRightById(RightsTable, (int)tableOfHours.ContractId, DataRightsEnum.Delete);

            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);
            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            tableOfHoursDAO.Delete(tableOfHoursId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<TableOfHoursDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // The client sends a DTO property name such as "Month", and it is turned into a column
            // name ("MONAT") before it reaches the DAO.
            string sortColumnName = MapPropertyToColumn(sortField);
            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<TableOfHoursDTO> tableOfHours;
            using (IDataReader reader = tableOfHoursDAO.GetAll(sortColumnName, pageNumber, pageSize))
            {
                // The reader is fully read into the list and disposed before any rights filtering
                // is done.
                tableOfHours = ReadDTOList<TableOfHoursDTO, int>(reader);
            }

            // The list is passed by ref, so CheckViewRightList can replace it. The list returned
            // is whatever that call leaves behind.
            CheckViewRightList(RightsTable,ref tableOfHours,"ContractId");

            return tableOfHours;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            
            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // Unlike GetAll, no view-right check is applied, so this count covers rows without
            // regard to the caller's contract rights.
            return (int)tableOfHoursDAO.CountGetAll();
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public TableOfHoursDTO GetById(int tableOfHoursId)
        {
            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader reader = tableOfHoursDAO.GetById(tableOfHoursId))
            {
                // ReadDTO maps the reader's current row into a DTO.
                TableOfHoursDTO tableOfHours = ReadDTO<TableOfHoursDTO, int>(reader);
                // A record with no ContractId skips the view check and is returned as it is.
                if (tableOfHours.ContractId != null) CheckViewRight(RightsTable, (int)(tableOfHours.ContractId));
                return tableOfHours;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<TableOfHoursDTO> GetByContract(int contractId, string sortField, int pageNumber, int pageSize)
        {
            // The sort field is mapped the same way as in GetAll. The contract filter goes
            // straight to the DAO.
            string sortColumnName = MapPropertyToColumn(sortField);
            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<TableOfHoursDTO> tableOfHoursList;
            using (IDataReader reader = tableOfHoursDAO.GetByContract(contractId, sortColumnName, pageNumber, pageSize))
            {
                tableOfHoursList = ReadDTOList<TableOfHoursDTO, int>(reader);
            }

            // The same view-right filtering by ContractId as in GetAll is applied to this
            // contract's page.
            CheckViewRightList(RightsTable, ref tableOfHoursList, "ContractId");

            return tableOfHoursList;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByContract(int contractId)
        {
            ITableOfHoursDAO tableOfHoursDAO = new TableOfHoursDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // No rights check is made, so the count can differ from the number of rows
            // GetByContract returns after filtering.
            return (int)tableOfHoursDAO.CountGetByContract(contractId);
        }



        /// <summary>
        /// Every rights check in this class uses this rights table, so hours records share the
        /// rights of their parent entries.
        /// </summary>
        private static readonly string RightsTable = "PROJEKTE";

       /// <summary>
       /// Maps the DTO's Id property to its key column.
       /// </summary>
       public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>() { { "Id", "STDNR" } };
       /// <summary>
       /// Property names map to column names here, in the same order as the values built by
       /// ConvertDTOToCommonRecord.
       /// </summary>
       public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                         {
                                                                             {"ContractId", "PRVTNR"},
                                                                             {"Month", "MONAT"},
                                                                             {"Year", "JAHR"},
                                                                             {"Hours", "STUNDEN"},
                                                                             {"Status", "STATUS"},
                                                                             {"DateCharged", "DATUMABRECHNUNG"},
                                                                             {"HoursPrint", "DruckAnzStunden"},
                                                                             {"HourlyRateSPrint", "DruckStundensatz"},
                                                                             {"HourlyRatePPrint", "DruckStundensatzEK"}                                                                                                   
                                                                         };
       /// <summary>
       /// Connects the DTO type name to the table it is stored in.
       /// </summary>
       public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>{
                                                                {"TableOfHoursDTO", "PRSTD"}
                                                              };
    }
}
