/*
 * Business rules for timesheet entries, each row keyed by four parts: parent document id, year,
 * month and day. Every public method first demands the Edit functional right on the PROJEKTE
 * rights table. It then opens a TimesheetDAO on the current user's database and converts between
 * TimesheetDTO objects and positional record arrays or data readers. Create, Update and Delete
 * write the row first and then recompute the parent document's TotalHours for that entry's month.
 * That step goes through GetByTimesheetDocumentOnly, so the rights check runs again. Sort property
 * names are translated to column names through the static mappings, and an unknown name raises an
 * argument exception.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using Resources = DorviFen.Server.BusinessLogic.Resources;

namespace DorviFen.Server.BusinessLogic.Contract
{
	/// <summary>
	///     Implements the TimesheetBLL class
	/// </summary>
	public class TimesheetBLL : BLLBase, ITimesheetBLL
	{
        /// <summary>
        /// Rights table used by every CheckFunctionalRightWithException call in this class; every
        /// check asks for Edit, the reads included.
        /// </summary>
        private static readonly string RightsTable = "PROJEKTE";

		#region "Constructors"
		
		/// <summary>
		///     Default constructor
		/// </summary>
		public TimesheetBLL() {
			// Only the data-field mapping is registered here; the key columns are added only in
			// the MapPropertyToColumn override and are read by name in ConvertRecordToDTO.
			m_mapDictionaries = new List<Dictionary<string, string>>();
			m_mapDictionaries.Add(PropertyToColumnMapping);
			m_tableMappingDictionary = DTOToTableMapping;
		}

		#endregion
		
		#region "Static/Const & declares"
		/// <summary>
		/// Non-key DTO properties and their columns, listed in the same order as the data part of
		/// ConvertDTOToCommonRecord.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>() {
			{ "ActionCode", "TACTCODE" },
			{ "Action", "TACT" },
			{ "From", "TFROM" },
			{ "To", "TBIS" },
			{ "Break", "TPAUSE" },
			{ "Total", "TTOTAL" },
			{ "Manager", "TMANAGER" },
			{ "CK0", "TCK0" },
			{ "CK1", "TCK1" },
			{ "Notes", "TNOTE" },
		};
		/// <summary>
		/// Dotted names for the parts of the composite Id, so callers can sort by key; for example
		/// "Id.Year" maps to TYEAR. ConvertRecordToDTO reads the same four columns.
		/// </summary>
		public static readonly Dictionary<string, string> CompositeIdToColumnMapping = new Dictionary<string, string>() {
			{ "Id.TimesheetDocumentOnlyId", "TNR"},
			{ "Id.Year", "TYEAR"},
			{ "Id.Month", "TMONTH"},
			{ "Id.Day", "TDAY"},
		};
		public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>() {
			{ "TimesheetDTO", "PRVT_TIMESHEET_DET" }
		};
		#endregion
		#region "Private methods"
		/// <summary>
		/// Flattens a DTO into a positional list: the four key parts first, then the ten data
		/// fields. No names are attached, so slot order alone tells TimesheetDAO which value is
		/// which; adding or moving a field shifts every later slot.
		/// </summary>
		private List<object> ConvertDTOToCommonRecord(TimesheetDTO timesheet) {
					
			return new List<object>() { 
				timesheet.Id.TimesheetDocumentOnlyId,
				timesheet.Id.Year,
				timesheet.Id.Month,
				timesheet.Id.Day,
				timesheet.ActionCode,
				timesheet.Action,
				timesheet.From,
				timesheet.To,
				timesheet.Break,
				timesheet.Total,
				timesheet.Manager,
				timesheet.CK0,
				timesheet.CK1,
				timesheet.Notes
			 };
		}
		/// <summary>
		/// Produces the same array as ConvertDTOToUpdateRecord; both copy the common record into an
		/// array.
		/// </summary>
		private object[] ConvertDTOToCreateRecord(TimesheetDTO timesheet) {

			List<object> record = ConvertDTOToCommonRecord(timesheet);

			return record.ToArray();
		}

		private object[] ConvertDTOToUpdateRecord(TimesheetDTO timesheet) {

			List<object> record = ConvertDTOToCommonRecord(timesheet);

			return record.ToArray();
		}

		/// <summary>
		/// Map the business object properties to the right database columns
		/// </summary>
		/// <param name="propertiesNames">properties names to map (separate with comma). Ex : questionCensure,titleEnglish</param>
		/// <returns>columns names to use (separate with comma)</returns>
		protected override string MapPropertyToColumn(string propertiesNames) {
			List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

			list.Add(PropertyToColumnMapping);
			list.Add(CompositeIdToColumnMapping);

			string remainingProperties;
			// Both the data-field and the key mapping are consulted, so a sort string such as
			// "Id.Year,Total" resolves to TYEAR and TTOTAL; names neither dictionary knows are
			// returned in remainingProperties.
			string mappedColumns = base.MapPropertyToColumn(propertiesNames, list, out remainingProperties);

			// Any leftover name fails the whole call with error 4001, listing the unmatched names,
			// so a partly mapped sort string never reaches the DAO.
			if (string.IsNullOrEmpty(remainingProperties)) {
			return RemoveLastComma(mappedColumns.ToString());	
			}else {
			throw new DorviFenAPIWrongArgumentException(
				4001, 
				string.Format(Resources.Messages.MapArgumentExceptionMessageFormat, RemoveLastComma(remainingProperties))
				);
			}	
		}

		/// <summary>
		/// Reads the mapped columns and the four key columns (CompositeIdToColumnMapping) of one row
		/// </summary>
		protected override T ConvertRecordToDTO<T, U>(IDataReader dataReader) {
			// The base conversion fills the DTO, then the key parts are copied from TNR, TYEAR,
			// TMONTH and TDAY. The casts unbox, so each of these columns must hold an int; a
			// DBNull or another numeric type throws.
			T dto = base.ConvertRecordToDTO<T, U>(dataReader);
			TimesheetDTO.Identificator id = (dto as TimesheetDTO).Id;
			id.TimesheetDocumentOnlyId = (int)dataReader["TNR"];
			id.Year = (int)dataReader["TYEAR"];
			id.Month = (int)dataReader["TMONTH"];
			id.Day = (int)dataReader["TDAY"];
			return dto;
		}

        private void UpdateTimesheetDocumentOnlyTotalHours(TimesheetDTO timesheet)
        {
            // Recomputes the parent document's TotalHours as the sum of its entries in the year
            // and month of the given entry; only timesheet.Id is read. If the document id does not
            // give a valid document, nothing is changed.
            TimesheetDocumentOnlyBLL timesheetDocumentOnlyBLL = new TimesheetDocumentOnlyBLL();
            TimesheetDocumentOnlyDTO timesheetDocumentOnly = timesheetDocumentOnlyBLL.GetById(timesheet.Id.TimesheetDocumentOnlyId);
            if (timesheetDocumentOnly.IsValidId)
            {
                // Loads every entry of the document in a single page (page 1, size int.MaxValue),
                // sorted by the key names, which resolve through CompositeIdToColumnMapping.
                var savedTimesheets = GetByTimesheetDocumentOnly(timesheet.Id.TimesheetDocumentOnlyId, "Id.TimesheetDocumentOnlyId,Id.Year,Id.Month,Id.Day",1, int.MaxValue);
                // Example: entries on 3, 5 and 10 March with Total 8, null and 7, plus an April
                // entry with 6, give TotalHours 15 after a change to any March entry. Null counts
                // as 0 and other months are left out.
                timesheetDocumentOnly.TotalHours = savedTimesheets.Where(t => t.Id.Year == timesheet.Id.Year && t.Id.Month == timesheet.Id.Month).Select(t =>t.Total ?? 0).Sum();
                timesheetDocumentOnlyBLL.Update(timesheetDocumentOnly);
            }
        }
		
		#endregion

		#region "Create methods"
		/// <summary>
		/// Creates a new Timesheet
		/// </summary>
		/// <param name="timesheet">The Timesheet to create</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Create(TimesheetDTO timesheet) {
			// Throws before any database access when the user lacks Edit on PROJEKTE.
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			timesheetDAO.Create(ConvertDTOToCreateRecord(timesheet));
		    // The insert must come first so the new row's Total is part of the monthly sum read
		    // back here.
		    UpdateTimesheetDocumentOnlyTotalHours(timesheet);
		}
		#endregion	

		#region "Update methods"
		/// <summary>
		/// Updates a Timesheet
		/// </summary>
		/// <param name="timesheet">The Timesheet to update</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Update(TimesheetDTO timesheet) {
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			timesheetDAO.Update(ConvertDTOToUpdateRecord(timesheet));
            // Same order as Create: the sum is read back only after the row is written.
            UpdateTimesheetDocumentOnlyTotalHours(timesheet);
		}
		#endregion

		#region "Delete methods"
		/// <summary>
		/// Deletes a Timesheet
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Delete(int timesheetDocumentOnlyId, int year, int month, int day) {
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			timesheetDAO.Delete(timesheetDocumentOnlyId, year, month, day);
			// TotalHours of the entry's month is recomputed once the row is gone.
			TimesheetDTO timesheet = new TimesheetDTO();
			// Only the Id is filled because UpdateTimesheetDocumentOnlyTotalHours reads nothing
			// else from the DTO.
			timesheet.Id = new TimesheetDTO.Identificator { TimesheetDocumentOnlyId = timesheetDocumentOnlyId, Year = year, Month = month, Day = day };
			UpdateTimesheetDocumentOnlyTotalHours(timesheet);
		}
		#endregion
		#region "Retrieve methods"
		/// <summary>
		/// Retrieves a list of objects
		/// </summary>
		/// <returns>a list of TimesheetDTO</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<TimesheetDTO> GetAll(string sortField, int pageNumber, int pageSize) {
			// Listing, counting and reading single entries also require the Edit right; no
			// separate read right is checked.
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			// An unknown sort property throws error 4001 here, before the DAO is opened.
			string mappedSortField = MapPropertyToColumn(sortField);
			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			List<TimesheetDTO> result;
			// The reader is disposed when the block ends, after ReadDTOList has built the full
			// list from it.
			using (IDataReader schema = timesheetDAO.GetAll(mappedSortField, pageNumber, pageSize)) {
				result = ReadDTOList<TimesheetDTO, TimesheetDTO.Identificator>(schema);
			}
			return result;
		}
		#endregion
		#region "Retrieve methods"
		/// <summary>
		/// Counts all objects
		/// </summary>
		/// <returns>the number of TimesheetDTO</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetAll() {
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			// The DAO's count value is cast to int.
			return (int)timesheetDAO.CountGetAll();
		}
		#endregion

		#region "Retrieve methods"

		/// <summary>
		/// Retrieves an object TimesheetDTO
		/// </summary>
		/// <param name="timesheetDocumentOnlyId">natural key</param>
		/// <param name="year">natural key</param>
		/// <param name="month">natural key</param>
		/// <param name="day">natural key</param>
		/// <returns>TimesheetDTO</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public TimesheetDTO GetById(int timesheetDocumentOnlyId, int year, int month, int day)
		{
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			using (IDataReader schema = timesheetDAO.GetById(timesheetDocumentOnlyId, year, month, day))
			{
				// Returning inside the using block still disposes the reader, after ReadDTO has
				// read it.
				return ReadDTO<TimesheetDTO, TimesheetDTO.Identificator>(schema); 
			}
		}

		#endregion
		#region "Retrieve methods"
		/// <summary>
		/// Retrieves a list of objects
		/// </summary>
		/// <returns>a list of TimesheetDTO</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<TimesheetDTO> GetByTimesheetDocumentOnly(int timesheetDocumentOnlyId, string sortField, int pageNumber, int pageSize) {
			// Also called by UpdateTimesheetDocumentOnlyTotalHours, so this Edit check runs during
			// every Create, Update and Delete as well.
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			string mappedSortField = MapPropertyToColumn(sortField);
			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			List<TimesheetDTO> result;
			using (IDataReader schema = timesheetDAO.GetByTimesheetDocumentOnly(timesheetDocumentOnlyId, mappedSortField, pageNumber, pageSize)) {
				result = ReadDTOList<TimesheetDTO, TimesheetDTO.Identificator>(schema);
			}
			return result;
		}

		/// <summary>
		/// Counts the objects TimesheetDTO of a timesheet document
		/// </summary>
		/// <param name="timesheetDocumentOnlyId">natural key</param>
		/// <returns>the number of TimesheetDTO</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetByTimesheetDocumentOnly(int timesheetDocumentOnlyId)
		{
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

			ITimesheetDAO timesheetDAO = new TimesheetDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			return (int)timesheetDAO.CountGetByTimesheetDocumentOnly(timesheetDocumentOnlyId); 
		}
		#endregion
	}
}
