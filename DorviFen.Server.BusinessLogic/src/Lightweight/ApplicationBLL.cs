using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.BusinessLogic.Lightweight
{
	/// <summary>
	/// Lightweight facade over the full Application.ApplicationBLL: writes go through the full
	/// business object, while reads use the lightweight DAO and filter rows by the BEWERBUNGEN view
	/// rights.
	/// </summary>
	public class ApplicationBLL : BLLBase, IApplicationBLL
	{
		#region Fieldss

		/// <summary>
		/// Table name for data and functional rights.
		/// </summary>
		public static readonly string RightsTable = "BEWERBUNGEN";

		/// <summary>
		/// PropertyToColumn Mapping contains the key field from table AP.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
			new Dictionary<string, string>
				{
					{"Id", "APNO"}
				};

		/// <summary>
		/// PropertyToColumn Mapping contains all table fields from table AP.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnMapping =
			new Dictionary<string, string>
				{
					{"EntryDate", "APENTRYDATE"},
					{"Type", "APTYPE"},
					{"Priority", "APPRIO"},
					{"Remarks", "APREMARKS"},
					{"IsConfirmed", "APCONFIRMED"},
					{"ConfirmedDate", "APCONFIRMEDDATE"},
					{"User", "APUSER"},
					{"Status", "APSTATUS"},
					{"WaitDate", "APWAITDATE"},
					{"Language", "APLANG"},
					{"ShowAllProjects", "APALLPROJ"},
					{"ProjectList", "APLISTPROJ"},
					{"CountryCode", "LZ"},
					{"ApplicationSource", "APSOURCE"},
					{"CandidateId", "APMANO"},
					{"ConfirmationMailId", "APCONFIRMMAILNO"},
					{"Rights", "RST"},
					{"CandidateSalutation", "ANREDE"},
					{"CandidateFirstName", "VORNAME"},
					{"CandidateLastName", "NACHNAME"},
					{"CandidateTitle", "TITEL"},
					{"CandidateTelPrivate", "TELPRIV"},
					{"CandidateTelWork", "TELARB"},
					{"CandidateTelFax", "TELEFAX"},
					{"CandidateTelCell", "TELMOBIL"},
					{"CandidateTelProject", "TELPROJEKT"},
					{"CandidateEmailOne", "EMAIL"},
					{"CandidateEmailTwo", "EMAIL2"},
					{"CandidateEmailThree", "EMAIL3"}
				};

		/// <summary>
		/// DTOToTable Mapping maps the DTO to table AP.
		/// </summary>
		public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>
		                                                                      	{
		                                                                      		{
		                                                                      			"ApplicationLDTO",
		                                                                      			"AP"
		                                                                      			},
		                                                                      	};

		#endregion Fieldss

		#region Constructors

		/// <summary>
		/// Constructor of ApplicationBLL.
		/// </summary>
		public ApplicationBLL()
		{
			// Both dictionaries are registered so that the base class can map sort fields and
			// search properties through either one; a property found in neither cannot be mapped
			// to a column.
			m_mapDictionaries = new List<Dictionary<string, string>>();
			m_mapDictionaries.Add(PropertyToColumnBaseMapping);
			m_mapDictionaries.Add(PropertyToColumnMapping);
			// The table mapping ties the DTO name ApplicationLDTO to table AP, which is what the
			// base class uses when it resolves a DTO to its table.
			m_tableMappingDictionary = DTOToTableMapping;
		}

		#endregion Constructors

		#region CreateUpdateDelete

		/// <summary>
		/// Create a Application .
		/// </summary>
		/// <param name="application">Application to add.</param>
		/// <returns>Application Id.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int Create(ApplicationLDTO application)
		{
			// Create makes no rights check of its own here; any such checks are left to the full
			// ApplicationBLL that it delegates to.
			var applicationBLL = new Application.ApplicationBLL();
			var applicationDTO = new ApplicationDTO();
			application.CopyToDTO(applicationDTO);
			return applicationBLL.Create(applicationDTO);
		}

		/// <summary>
		/// Update a Application.
		/// </summary>
		/// <param name="application">Application to Update.</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Update(ApplicationLDTO application)
		{
			var applicationBLL = new Application.ApplicationBLL();
			// The full record is loaded first so that CopyToDTO overwrites only the fields the
			// lightweight DTO carries, and Update writes back the remaining columns unchanged.
			var applicationDTO = applicationBLL.GetById(application.Id);
			application.CopyToDTO(applicationDTO);
			applicationBLL.Update(applicationDTO);
		}

		/// <summary>
		/// Delete a Application.
		/// </summary>
		/// <param name="applicationId">Application Id to delete.</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Delete(int applicationId)
		{
			var applicationBLL = new Application.ApplicationBLL();
			applicationBLL.Delete(applicationId);
		}
		#endregion CreateUpdateDelete

		#region GetAll

		/// <summary>
		/// Get Applications.
		/// </summary>
		/// <param name="sortField">Sort Field.</param>
		/// <param name="pageNumber">Page nummer.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>List with Applications.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ApplicationLDTO> GetAll(string sortField, int pageNumber, int pageSize)
		{
			// The property name must be translated to a database column before it reaches the DAO,
			// which expects a column name such as APENTRYDATE rather than EntryDate.
			string sortFieldColumn = MapPropertyToColumn(sortField);

			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(
					CurrentUserIdentity.DatabaseInformation.ToString(),
					CurrentUserIdentity.Name);
			List<ApplicationLDTO> list;
			// The reader is disposed as soon as the list has been read, before the rights filter
			// runs, so the connection is not held open during that check.
			using (IDataReader reader = applicationDAO.GetAll(sortFieldColumn, pageNumber, pageSize))
			{
				list = ReadDTOList<ApplicationLDTO, int>(reader);
			}
			// Rights are filtered after paging, so a page may hold fewer rows than pageSize; for
			// example, with a pageSize of 20 and 3 rows not visible, only 17 are returned.
			CheckViewRightList(RightsTable, ref list);
			return list;
		}

		/// <summary>
		/// Count the applications.
		/// </summary>
		/// <returns>The number of applications.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetAll()
		{
			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
			// The count is not filtered by view rights, so it can be higher than the number of
			// rows a user actually receives across all pages.
			return (int) applicationDAO.CountGetAll();
		}

		#endregion GetAll

		#region GetById

		/// <summary>
		/// Get Applications by id.
		/// </summary>
		/// <param name="applicationId">Application id.</param>
		/// <returns>The Application.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public ApplicationLDTO GetById(int applicationId)
		{
			// The view right is checked before the database is read, so a caller without the right
			// never has the row loaded.
			CheckViewRight(RightsTable, applicationId);
			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
			using (IDataReader reader = applicationDAO.GetById(applicationId))
			{
				return ReadDTO<ApplicationLDTO, int>(reader);
			}
		}

		#endregion GetById

		#region Search

		/// <summary>
		/// Search Applications.
		/// </summary>
		/// <param name="whereClause">Search string.</param>
		/// <param name="sortField">Sort Field.</param>
		/// <param name="pageNumber">Page nummer.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>List with Applications.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ApplicationLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
		{
			string sortFieldColumn = MapPropertyToColumn(sortField);
			IApplicationDAO applicationDAO = new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(),
				CurrentUserIdentity.Name);
			List<ApplicationLDTO> list;
			// The caller's where clause is converted by the base class before it is passed to the
			// DAO; the count below uses the same conversion so that the count and the list
			// describe the same filter.
			string whereString = ConvertWhereClause(whereClause);
			using (IDataReader reader = applicationDAO.Search(whereString, sortFieldColumn,
				pageNumber, pageSize))
			{
				list = ReadDTOList<ApplicationLDTO, int>(reader);
			}
			CheckViewRightList(RightsTable, ref list);
			return list;
		}

		/// <summary>
		/// Count the found applications.
		/// </summary>
		/// <returns>The number of found applications.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountSearch(string whereClause)
		{
			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
			string whereString = ConvertWhereClause(whereClause);
			return (int) applicationDAO.CountSearch(whereString);
		}
		#endregion Search

		#region GetByCandidate
		/// <summary>
		/// Get applications assigned to a candidate.
		/// </summary>
		/// <param name="candidateId">Candidate id.</param>
		/// <param name="sortField">Sort Field.</param>
		/// <param name="pageNumber">Page nummer.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>List with Applications.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ApplicationLDTO> GetByCandidate(int candidateId, string sortField, int pageNumber, int pageSize)
		{
			string sortFieldColumn = MapPropertyToColumn(sortField);
			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(),
				                                                   CurrentUserIdentity.Name);
			List<ApplicationLDTO> list;
			using (IDataReader reader = applicationDAO.GetByCandidate(candidateId, sortFieldColumn, pageNumber, pageSize))
			{
				list = ReadDTOList<ApplicationLDTO, int>(reader);
			}
			// The same post-paging rights filter applies here, so a page can be short even when
			// more matching rows exist.
			CheckViewRightList(RightsTable, ref list);
			return list;
		}

		/// <summary>
		/// Count the applications meeting the search criteria.
		/// </summary>
		/// <returns>The number of applicationss meeting the search criteria.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetByCandidate(int candidateId)
		{
			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
			return (int) applicationDAO.CountGetByCandidate(candidateId);
		}
		#endregion GetByCandidate
				#region GetByPosition
		/// <summary>
		/// Get applications assigned to a position.
		/// </summary>
		/// <param name="positionId">Position id.</param>
		/// <param name="sortField">Sort Field.</param>
		/// <param name="pageNumber">Page nummer.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>List with Applications.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<ApplicationLDTO> GetByPosition(int positionId, string sortField, int pageNumber, int pageSize)
		{
			string sortFieldColumn = MapPropertyToColumn(sortField);
			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(),
				                                                   CurrentUserIdentity.Name);
			List<ApplicationLDTO> list;
			using (IDataReader reader = applicationDAO.GetByPosition(positionId, sortFieldColumn, pageNumber, pageSize))
			{
				list = ReadDTOList<ApplicationLDTO, int>(reader);
			}
			CheckViewRightList(RightsTable, ref list);
			return list;
		}

		/// <summary>
		/// Count the applications meeting the search criteria.
		/// </summary>
		/// <returns>The number of applicationss meeting the search criteria.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetByPosition(int positionId)
		{
			IApplicationDAO applicationDAO =
				new DorviFen.Server.DataAccess.Lightweight.ApplicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
			return (int) applicationDAO.CountGetByPosition(positionId);
		}
		#endregion GetByPosition
	}
}
