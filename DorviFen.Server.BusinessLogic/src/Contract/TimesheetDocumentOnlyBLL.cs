/*
 * Handles timesheet document records. Every public business method first requires the Timesheet
 * functional right on PROJEKTE, then builds a new DAO from the current user's database
 * information. Writes turn a DTO into a positional array of twelve values; updates add the Id in
 * front, and no user name is appended. CreateForMonth chains Create with TimesheetBLL: it writes
 * the document, then one timesheet per calendar day keyed to the new document id. Reads map the
 * sort property to a column and read the reader into DTOs, and only
 * GetByCandidateAssignedToProject filters its result by view rights.
 */
using System.Collections.Generic;
using System.Data;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Common.DTO;
using System.Security.Permissions;
using System;

namespace DorviFen.Server.BusinessLogic.Contract
{
    /// <summary>
    /// This is the Bll class for the TimesheetDocumentOnly Entity
    /// </summary>
    public class TimesheetDocumentOnlyBLL : BLLBase, ITimesheetDocumentOnlyBLL
    {
        #region DynamicQueryConstants

        /// <summary>
        /// Static and readonly, so every instance checks timesheet rights against this one table
        /// name.
        /// </summary>
        private static readonly string RightsTable = "PROJEKTE";

        #region BaseMapping
        /// <summary>
        /// TNR is the document key, kept apart from the entity columns and registered first.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                                  {
                                                                                      {"Id", "TNR"},
                                                                                  };
        #endregion

        #region PropertyToColumnMapping
        /// <summary>
        /// Entity columns, such as Week to TWEAK, TotalHours to TSUM0 and
        /// CandidateAssignedToProjectId to PRMANR.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                           {
                                                                               {"CandidateAssignedToProjectId", "PRMANR"},
                                                                               {"Status", "TSTATUS"},
                                                                               {"Type", "TTYPE"},
                                                                               {"ModifiedWeb", "TLASTEDITWEB"},
                                                                               {"ModifiedSIP", "TLASTEDITSIP"},
                                                                               {"UserSIP", "TUSERSIP"},
                                                                               {"Week", "TWEAK"},
                                                                               {"Month", "TMONTH"},
                                                                               {"Year", "TYEAR"},
                                                                               {"Attachment", "TATTACH"},
                                                                               {"TimesheetType", "TTYPETIME"},
                                                                               {"TotalHours", "TSUM0"},                                                                             
                                                                           };
        #endregion

        #region DTO to Table mapping
        /// <summary>
        /// Pairs the DTO type name with its table name. The constructor hands it to the inherited
        /// table mapping, and nothing in this class reads it directly.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>
                                                                                  {
                                                                                      {"TimesheetDocumentOnlyDTO", "PRVT_TIMESHEETS"}                                                                                     
                                                                                  };
        #endregion

        #endregion

        /// <summary>
        /// Creation of Timesheet Document Only mapping
        /// </summary>
        public TimesheetDocumentOnlyBLL()
        {
            // Same base-then-entity order as the other business classes. The list is per instance
            // but holds the shared static dictionaries.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);

            // The static dictionary itself is assigned, not a copy, so every instance refers to
            // the same object.
            m_tableMappingDictionary = DTOToTableMapping;
        }

        #region Conversion mehtods

        /// <summary>
        /// Converts an DTO for the TimesheetDocumentOnlyBLL entity to a default Record.
        /// </summary>
        /// <param name="timesheetDocumentOnly">The TimesheetDocumentOnlyDTO to convert.</param>
        /// <returns>The converted default Record containing all values from the TimesheetDocumentOnlyDTO.</returns>
        private List<object> ConvertDTOToCommonRecord(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            // Fixed order of the twelve values that both write records start from. Position alone
            // identifies each value, so reordering here sends values to the wrong slots.
            // ModifiedWeb, ModifiedSIP and UserSIP come from the DTO as the caller set them, not
            // from the current identity.
            return new List<object>
                          {
                              timesheetDocumentOnly.CandidateAssignedToProjectId, 
                              timesheetDocumentOnly.Status,
                              timesheetDocumentOnly.Type,
                              timesheetDocumentOnly.ModifiedWeb,
                              timesheetDocumentOnly.ModifiedSIP,
                              timesheetDocumentOnly.UserSIP,
                              timesheetDocumentOnly.Week,
                              timesheetDocumentOnly.Month,
                              timesheetDocumentOnly.Year,
                              timesheetDocumentOnly.Attachment,
                              timesheetDocumentOnly.TimesheetType,
                              timesheetDocumentOnly.TotalHours
                          };
        }

        /// <summary>
        /// Converts an DTO for the TimesheetDocumentOnlyBLL entity to a Create Record.
        /// </summary>
        /// <param name="timesheetDocumentOnly">The TimesheetDocumentOnlyDTO to convert.</param>
        /// <returns>The converted Create Record containing all values from the TimesheetDocumentOnlyDTO.</returns>
        private object[] ConvertDTOToCreateRecord(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            // The create record is the common list unchanged: twelve values, with no Id and no
            // user name.
            List<object> recordList = ConvertDTOToCommonRecord(timesheetDocumentOnly);

            return recordList.ToArray();
        }

        /// <summary>
        /// Converts an DTO for the TimesheetDocumentOnlyBLL entity to a Update Record.
        /// </summary>
        /// <param name="timesheetDocumentOnly">The TimesheetDocumentOnlyDTO to convert.</param>
        /// <returns>The converted Update Record containing all values from the TimesheetDocumentOnlyDTO.</returns>
        private object[] ConvertDTOToUpdateRecord(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            List<object> recordList = ConvertDTOToCommonRecord(timesheetDocumentOnly);

            // The Id at index 0 shifts the twelve common values one place right, so the update
            // array has thirteen entries with the key first.
            recordList.Insert(0, timesheetDocumentOnly.Id);

            return recordList.ToArray();
        }
        #endregion

        #region Business methods

        /// <summary>
        /// Creates a new TimesheetDocumentOnly with the provided values.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            // Only the functional right is checked; no data right on the assignment is checked
            // before the insert.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            object createdId = timesheetDocumentOnlyDAO.Create(ConvertDTOToCreateRecord(timesheetDocumentOnly));

            // DBNull from the DAO becomes -1, and any other value goes through Convert.ToInt32.
            // CreateForMonth passes this value on unchanged as the document id of every day it
            // writes.
            int id = (createdId is DBNull ? -1 : Convert.ToInt32(createdId));

            return id;

        }

        /// <summary>
        /// Creates a new TimesheetDocumentOnly for the provided candidate, project and all days in the month, with the provided values.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CreateForMonth(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            // This check repeats inside Create, and running it first means a refused caller gets
            // no document. The document is written before Year and Month are read with .Value, so
            // a null Year or Month throws InvalidOperationException after the document row exists.
            // DaysInMonth throws ArgumentOutOfRangeException for a month outside 1 to 12 at the
            // same point. Nothing in this method removes the document or earlier days if a later
            // step throws.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            // First create TimeSheetDocumentOnly
            int timesheetDocumentOnlyId = Create(timesheetDocumentOnly);

            // Find number of days in the month
            int days = DateTime.DaysInMonth(timesheetDocumentOnly.Year.Value , timesheetDocumentOnly.Month.Value);

            // Create a TimesheetBLL
            ITimesheetBLL timesheetBLL = new TimesheetBLL();

            // Create all timesheets for each day
            for (int i=1;i<=days;i++)
            {
                // One new DTO per day. For a leap-year February, DaysInMonth gives 29, so the loop
                // writes days 1 through 29, all tied to the same document.
                TimesheetDTO newTimesheetDTO = new TimesheetDTO();

                // Each day's key is composite: the new document id plus the year, month and day
                // set below.
                newTimesheetDTO.Id.TimesheetDocumentOnlyId = timesheetDocumentOnlyId;
                newTimesheetDTO.Id.Year = timesheetDocumentOnly.Year.Value;
                newTimesheetDTO.Id.Month = timesheetDocumentOnly.Month.Value;
                // The loop counter never exceeds 31, so the cast to byte cannot overflow.
                newTimesheetDTO.Id.Day = (byte)i;

                // Days are written one call at a time, in day order. A 31-day month makes 31 calls
                // after the document insert.
                timesheetBLL.Create(newTimesheetDTO);
            }

            // Returns the id Create produced, including -1 in the DBNull case, after all daily
            // rows are written.
            return timesheetDocumentOnlyId;

        }

        /// <summary>
        /// Updates a TimesheetDocumentOnly with the provided values.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            // Only the functional right is checked. The row to change is chosen by the Id at the
            // head of the update array.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            timesheetDocumentOnlyDAO.Update(ConvertDTOToUpdateRecord(timesheetDocumentOnly));

        }

        /// <summary>
        /// Deletes a TimesheetDocumentOnly.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int timesheetDocumentOnlyId)
        {
            // Deletes by id without loading the record, so no data-level right ties the id to the
            // caller; only the functional right applies.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            timesheetDocumentOnlyDAO.Delete(timesheetDocumentOnlyId);

        }

        /// <summary>
        /// Retrieve all TimesheetDocumentOnly.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<TimesheetDocumentOnlyDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            // The sort property becomes a column name; pageNumber and pageSize go to the DAO
            // unchanged.
            string sortColumn = MapPropertyToColumn(sortField);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            List<TimesheetDocumentOnlyDTO> timesheetDocumentOnlyDTOs;
            // The whole result is read into the list before the using block disposes the reader.
            using (IDataReader dataReader = timesheetDocumentOnlyDAO.GetAll(sortColumn, pageNumber, pageSize))
            {
                timesheetDocumentOnlyDTOs = ReadDTOList<TimesheetDocumentOnlyDTO, Int32>(dataReader);
            }
            return timesheetDocumentOnlyDTOs;
        }

        /// <summary>
        /// Counts all TimesheetDocumentOnly.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // Counts with no filter beyond the functional right, matching GetAll, which applies no
            // view filter either.
            return (int)timesheetDocumentOnlyDAO.CountGetAll();

        }

        /// <summary>
        /// Retrieve all TimesheetDocumentOnly for a project and candidate and a month period
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<TimesheetDocumentOnlyDTO> GetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month, string sortField, int pageNumber, int pageSize)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            // Same pattern as GetAll, but the DAO narrows by project, candidate, year and month.
            // The result is not passed through a view-right filter.
            string sortColumn = MapPropertyToColumn(sortField);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            List<TimesheetDocumentOnlyDTO> timesheetDocumentOnlyDTOs;
            using (IDataReader dataReader = timesheetDocumentOnlyDAO.GetByProjectAndCandidateAndMonthDate(projectId, candidateId, year, month, sortColumn, pageNumber, pageSize))
            {
                timesheetDocumentOnlyDTOs = ReadDTOList<TimesheetDocumentOnlyDTO, Int32>(dataReader);
            }
            return timesheetDocumentOnlyDTOs;
        }

        /// <summary>
        /// Counts all TimesheetDocumentOnly for a project and candidate and a month period
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // Takes the same four filter values as the matching Get method, without sort or paging
            // arguments.
            return (int)timesheetDocumentOnlyDAO.CountGetByProjectAndCandidateAndMonthDate(projectId, candidateId, year, month);

        }

        /// <summary>
        /// Retrieve a single TimesheetDocumentOnly.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public TimesheetDocumentOnlyDTO GetById(int timesheetDocumentOnlyId)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());


            // The DTO is returned from inside the using block. The reader is disposed after
            // ReadDTO finishes, when control leaves the block.
            using (IDataReader dataReader = timesheetDocumentOnlyDAO.GetById(timesheetDocumentOnlyId))
            {
                return ReadDTO<TimesheetDocumentOnlyDTO, Int32>(dataReader);
            }
        }

        /// <summary>
        /// Retrieve all TimesheetDocumentOnly for a CandidateAssignedToProject.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<TimesheetDocumentOnlyDTO> GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortField, int pageNumber, int pageSize)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            // The sort property is mapped before the DAO call; the assignment id and paging values
            // pass through unchanged.
            string sortColumn = MapPropertyToColumn(sortField);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            List<TimesheetDocumentOnlyDTO> candidateAssignedToProjectDTOs;
            using (IDataReader dataReader = timesheetDocumentOnlyDAO.GetByCandidateAssignedToProject(candidateAssignedToProjectId, sortColumn, pageNumber, pageSize))
            {
                candidateAssignedToProjectDTOs = ReadDTOList<TimesheetDocumentOnlyDTO, Int32>(dataReader);
            }

            // The view filter here keys on "Id", each document's own id, not on a candidate id. It
            // runs on the single page the DAO returned, and the list is passed by ref, so it may
            // be replaced.
            CheckViewRightList(RightsTable, ref candidateAssignedToProjectDTOs, "Id");

            return candidateAssignedToProjectDTOs;
        }

        /// <summary>
        /// Counts all TimesheetDocumentOnly for a CandidateAssignedToProject.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Timesheet);

            ITimesheetDocumentOnlyDAO timesheetDocumentOnlyDAO = new TimesheetDocumentOnlyDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // Counts without the view filter that GetByCandidateAssignedToProject applies, so it
            // covers what the DAO returns for the assignment before any rights filtering.
            return (int)timesheetDocumentOnlyDAO.CountGetByCandidateAssignedToProject(candidateAssignedToProjectId);

        }

        #endregion
    }
}
