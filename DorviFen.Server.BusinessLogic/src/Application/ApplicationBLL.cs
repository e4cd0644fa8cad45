using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Application.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Application;
using DorviFen.Server.DataAccess.Application.Interface;
using DorviFen.Server.BusinessLogic.System;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.BusinessLogic.Universal;
using System.Security.Permissions;

namespace DorviFen.Server.BusinessLogic.Application
{
	/// <summary>
	///     Creates, Retrieves, Updates and Deletes applications
	/// </summary>
	public class ApplicationBLL : BLLBase, IApplicationBLL
	{
		#region class-level members

		/// <summary>
		///     Database table of application rights
		/// </summary>
		public static readonly string RightsTable = "BEWERBUNGEN";

		/// <summary>
		///     Database columns for application standard properties
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
            {
                { "Id", "APNO"}
            };

		/// <summary>
		///     Database columns for application specific properties
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
            {
                { "EntryDate", "APENTRYDATE"}, 
                { "Type", "APTYPE"},
                { "Priority", "APPRIO"},
                { "Remarks", "APREMARKS"},
                { "IsConfirmed", "APCONFIRMED"},
                { "ConfirmedDate", "APCONFIRMEDDATE"},
                { "User", "APUSER"},
                { "Status", "APSTATUS"},
                { "WaitDate", "APWAITDATE"},
                { "Language", "APLANG"},
                { "ShowAllProjects", "APALLPROJ"},
                { "ProjectList", "APLISTPROJ"},
                { "CountryCode", "LZ"},
                { "ApplicationSource", "APSOURCE"},
                { "CandidateId", "APMANO"},
                { "ConfirmationMailId", "APCONFIRMMAILNO"},
				{ "Rights", "RST"}
            };

		/// <summary>
		///     Mapping of DTOs to database tables
		/// </summary>
		public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>()
            {
                { "ApplicationDTO", "AP"}
            };

		/// <summary>
		///     Class definition for results of the application - position assignment database extraction
		/// </summary>
		public class ApplicationPositionEntity
		{
			/// <summary>
			///     ID of the application
			/// </summary>
			public int ApplicationId { get; set; }

			/// <summary>
			///     ID of the position
			/// </summary>
			public int PositionId { get; set; }
		}

		#endregion

		/// <summary>
		///     Constructor
		/// </summary>
		public ApplicationBLL()
		{
			// standard mapping
			m_mapDictionaries = new List<Dictionary<string, string>>();
			m_mapDictionaries.Add(PropertyToColumnBaseMapping);
			m_mapDictionaries.Add(PropertyToColumnMapping);

			// DTO to table mapping
			m_tableMappingDictionary = DTOToTableMapping;
		} // ApplicationBLL

		#region conversion methods

		/// <summary>
		///     Queries the database for assignments of positions to a list of applications
		/// </summary>
		/// <param name="applicationIds">List of application IDs to load assignments for</param>
		/// <returns></returns>
		private List<ApplicationPositionEntity> GetPositionAssignments(List<int> applicationIds)
		{
			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);

			List<ApplicationPositionEntity> positionIds = new List<ApplicationPositionEntity>();

			if (applicationIds.Count > 0)
			{
				using (IDataReader dataReader = applicationDao.GetPositionIdsForApplications(applicationIds))
				{
					while (dataReader.Read())
					{
						ApplicationPositionEntity entity = new ApplicationPositionEntity();
						entity.ApplicationId = (int)dataReader["APNO"];
						entity.PositionId = (int)dataReader["AFNO"];

						positionIds.Add(entity);
					}
				}
			}

			return positionIds;
		} // GetPositionAssignments

		/// <summary>
		///     Loads and assigns potision IDs to application DTOs
		/// </summary>
		/// <param name="applicationDtos">Application DTOs to load position IDs for</param>
		private void LoadPositionAssignments(IEnumerable<ApplicationDTO> applicationDtos)
		{
			List<int> applicationIds = applicationDtos.Select(a => a.Id).Distinct().ToList();

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);

			List<ApplicationPositionEntity> positionAssignments = GetPositionAssignments(applicationIds);

			foreach (ApplicationPositionEntity applicationPosition in positionAssignments)
			{
				ApplicationDTO application = applicationDtos.FirstOrDefault(x => x.Id == applicationPosition.ApplicationId);

				if (application != null)
				{
					if (application.PositionIds == null)
					{
						application.PositionIds = new List<int>();
					}

					application.PositionIds.Add(applicationPosition.PositionId);
				}
			}
		} // LoadPositionAssignments

		/// <summary>
		///     Updates position assignments for an application
		/// </summary>
		/// <param name="application">Application to update assignments for</param>
		private void UpdatePositionAssignments(ApplicationDTO application)
		{
			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);

			List<ApplicationPositionEntity> positionAssignments = GetPositionAssignments(
				new List<int>() { application.Id });

			IEnumerable<int> oldAssignments = positionAssignments.Select(x => x.PositionId);
			List<int> newAssignments = application.PositionIds;

			List<int> assignmentsToRemove = oldAssignments.Where(assignment => 
				!newAssignments.Contains(assignment)).ToList();

			List<int> assignmentsToAdd = newAssignments.Where(assignment =>
				!oldAssignments.Contains(assignment)).ToList();

			foreach (int positionId in assignmentsToRemove)
			{
				DeletePositionAssignment(application.Id, positionId);
			}
			foreach (int positionId in assignmentsToAdd)
			{
				AddPositionAssignment(application.Id, positionId);
			}
		} // UpdatePositionAssignments

		/// <summary>
		///     Convert an application DTO into a database record for Create()
		/// </summary>
		/// <param name="application">Applicant to convert</param>
		/// <returns>database record for creation of an applicant</returns>
		private List<object> ConvertDTOToCommonRecord(ApplicationDTO application)
		{
			List<object> recordCreate = new List<object>()
			{
				application.EntryDate,
				application.Type,
				application.Priority,
				application.Remarks,
				application.IsConfirmed,
				application.ConfirmedDate,
				application.User,
				application.Status,
				application.WaitDate,
				application.Language,
				application.ShowAllProjects,
				application.ProjectList,
				application.CountryCode,
				application.ApplicationSource,
				application.CandidateId,
				application.ConfirmationMailId,
				application.Rights
			};

			return recordCreate;
		} // ConvertDTOToCommonRecord

		/// <summary>
		///     Convert an aaplicant DTO into a database record for Create()
		/// </summary>
		/// <param name="application">Applicant to convert</param>
		/// <returns>database record for creation of an applicant</returns>
		private object[] ConvertDTOToCreateRecord(ApplicationDTO application)
		{
			List<object> recordCreate = ConvertDTOToCommonRecord(application);

			return recordCreate.ToArray();
		} // ConvertDTOToCreateRecord

		/// <summary>
		///     Convert an aaplicant DTO into a database record for Update()
		/// </summary>
		/// <param name="application">Applicant to convert</param>
		/// <returns>database record for updation of an applicant</returns>
		private object[] ConvertDTOToUpdateRecord(ApplicationDTO application)
		{
			List<object> recordUpdate = ConvertDTOToCommonRecord(application);
			recordUpdate.Insert(0, application.Id);

			return recordUpdate.ToArray();
		} // ConvertDTOToUpdateRecord

		#endregion

		#region IApplicationBLL interface

		/// <summary>
		///     Create a new application in the database
		/// </summary>
		/// <param name="application">The application to be created</param>
		/// <returns>The ID of the new application</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int Create(ApplicationDTO application)
		{
			//check for interface right function-right
            this.CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);

			object appId = applicationDao.Create(ConvertDTOToCreateRecord(application));

			int lngAppId = appId is DBNull ? -1 : Convert.ToInt32(appId);
			if (lngAppId > 0)
			{
				application.Id = lngAppId;

				UpdatePositionAssignments(application);
			}

			//Write actionlog
			Logging.WriteActionToLog(Logging.LogDefinitionID.Application,
				Logging.LogTransactionType.Insert, lngAppId);

			return lngAppId;
		} // Create

		/// <summary>
		///     Update an existing application in the database
		/// </summary>
		/// <param name="application">The application to be updated</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Update(ApplicationDTO application)
		{
			this.CheckDataRightById(RightsTable, application.Id, DataRightsEnum.Update, application.User);
			this.CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Change);

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);
			applicationDao.Update(ConvertDTOToUpdateRecord(application));

			//Write actionlog
            Logging.WriteActionToLog(Logging.LogDefinitionID.Application,
				Logging.LogTransactionType.Update, application.Id);

			UpdatePositionAssignments(application);
		} // Update

		/// <summary>
		///     Delete an existing application from the database
		/// </summary>
		/// <param name="applicationId">The ID of the application to be deleted</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Delete(int applicationId)
		{
			this.CheckDataRightById(RightsTable, applicationId, DataRightsEnum.Delete, null);
			this.CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

			IDocumentBLL documentBLL = new DocumentBLL();
			documentBLL.DeleteAllByParent(DorviFenModule.Application, applicationId);

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);
			applicationDao.Delete(applicationId);

			//Write actionlog
			Logging.WriteActionToLog(Logging.LogDefinitionID.Application,
				Logging.LogTransactionType.Delete, applicationId);
		} // Delete

		/// <summary>
		///     Loads all applications including details and position assignments from the backend
		/// </summary>
		/// <param name="sortField">The property to sort the applications by</param>
		/// <param name="pageNumber">Page number for paging, starting with 1</param>
		/// <param name="pageSize">Page size for paging</param>
		/// <returns>List of all applications</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ApplicationDTO> GetAll(string sortField, int pageNumber, int pageSize)
		{
			string sortFieldDAL = MapPropertyToColumn(sortField);

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);
			List<ApplicationDTO> applications;

			using (IDataReader dataReader = applicationDao.GetAll(sortFieldDAL, pageNumber, pageSize))
			{
				applications = ReadDTOList<ApplicationDTO, int>(dataReader);
			}

			LoadPositionAssignments(applications);

			this.CheckViewRightList(RightsTable, ref applications, "Id");

			return applications;
		} // GetAll

        /// <summary>
        ///     Counts all applications for pagination
        /// </summary>
        /// <returns>Number of all applications</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            IApplicationDAO applicationDao = new ApplicationDAO(
                CurrentUserIdentity.DatabaseInformation.ToString(),
                CurrentUserIdentity.Name);

            return (int)applicationDao.CountGetAll();
        } // CountGetAll

		/// <summary>
		///     Loads an application including details and position assignments
		///     from the backend by its ID property
		/// </summary>
		/// <param name="applicationId">The ID of the application to be loaded</param>
		/// <returns>The application with the passed ID</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public ApplicationDTO GetById(int applicationId)
		{
			this.CheckViewRight(RightsTable, applicationId);

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);
			ApplicationDTO application;

			using (IDataReader dataReader = applicationDao.GetById(applicationId))
			{
				application = ReadDTO<ApplicationDTO, int>(dataReader);
			}

			LoadPositionAssignments(new List<ApplicationDTO>() { application });

			return application;
		} // GetById

		/// <summary>
		///     Loads all applications including details and position assignments that
		///     match the passed filter
		/// </summary>
		/// <param name="whereClause">Filter string to limit result set</param>
		/// <param name="sortField">The property to sort the applications by</param>
		/// <param name="pageNumber">Page number for paging, starting with 1</param>
		/// <param name="pageSize">Page size for paging</param>
		/// <returns>List of applications matching the filter</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ApplicationDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
		{
			string sortFieldDAL = MapPropertyToColumn(sortField);

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);
			List<ApplicationDTO> applications;

			string translatedWhereClause = ConvertWhereClause(whereClause);

			using (IDataReader dataReader =
				applicationDao.Search(translatedWhereClause, sortFieldDAL, pageNumber, pageSize))
			{
				applications = ReadDTOList<ApplicationDTO, int>(dataReader);
			}

			LoadPositionAssignments(applications);

			this.CheckViewRightList(RightsTable, ref applications, "Id");

			return applications;
		} // Search

		/// <summary>
		///     Count all applications matching the filter (for pagination)
		/// </summary>
		/// <param name="whereClause">Filter string to limit result set</param>
		/// <returns>Number of applications matching the filter</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountSearch(string whereClause)
		{
			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);

			string translatedWhereClause = ConvertWhereClause(whereClause);

			return (int)applicationDao.CountSearch(translatedWhereClause);
		} // CountSearch

		/// <summary>
		///     Loads all applications including details and position assignments belonging to a candidate from the backend
		/// </summary>
		/// <param name="candidateId">The ID of the candidate to load all applications for</param>
		/// <param name="sortField">The property to sort the applications by</param>
		/// <param name="pageNumber">Page number for paging, starting with 1</param>
		/// <param name="pageSize">Page size for paging</param>
		/// <returns>List of all applications</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ApplicationDTO> GetByCandidate(int candidateId, string sortField, int pageNumber, int pageSize)
		{
			string sortFieldDAL = MapPropertyToColumn(sortField);

			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);
			List<ApplicationDTO> applications;

			using (IDataReader dataReader = applicationDao.GetByCandidate(candidateId, sortFieldDAL, pageNumber, pageSize))
			{
				applications = ReadDTOList<ApplicationDTO, int>(dataReader);
			}

			LoadPositionAssignments(applications);

			this.CheckViewRightList(RightsTable, ref applications, "Id");

			return applications;
		} // GetByCandidate

        /// <summary>
        ///     Counts all applications of a candidate for pagination
        /// </summary>
        /// <param name="candidateId">The ID of the candidate to count all applications for</param>
        /// <returns>Number of all applications of the candidate</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCandidate(int candidateId)
        {
            IApplicationDAO applicationDao = new ApplicationDAO(
                CurrentUserIdentity.DatabaseInformation.ToString(),
                CurrentUserIdentity.Name);

            return (int)applicationDao.CountGetByCandidate(candidateId);
        } // CountGetByCandidate

		/// <summary>
		///     Adds a position assignment to an application
		/// </summary>
		/// <param name="applicationId">The ID of the application to add the assignment to</param>
		/// <param name="positionId">The ID of the position to add to the application</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void AddPositionAssignment(int applicationId, int positionId)
		{
			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);

			applicationDao.AddPositionId(applicationId, positionId);
		} // AddPositionAssignment

		/// <summary>
		///     Deletes a position assignment from an application
		/// </summary>
		/// <param name="applicationId">The ID of the application to remove the assignment from</param>
		/// <param name="positionId">The ID of the position to remove from the application</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void DeletePositionAssignment(int applicationId, int positionId)
		{
			IApplicationDAO applicationDao = new ApplicationDAO(
				CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);

			applicationDao.DeletePositionId(applicationId, positionId);
		} // DeletePositionAssignment

		#endregion
	} // class ApplicationBLL
} // namespace DorviFen.Server.BusinessLogic.Application
