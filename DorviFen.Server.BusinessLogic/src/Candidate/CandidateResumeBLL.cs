using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Helper;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.Converters;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.BusinessLogic.Universal;

namespace DorviFen.Server.BusinessLogic.Candidate
{
	/// <summary>
	/// Business rules for the resume text of a candidate; rights are checked against the
	/// MITARBEITER table, the same table used for the candidate.
	/// </summary>
	public class CandidateResumeBLL : BLLBase, ICandidateResumeBLL
	{
		#region Fieldss

		/// <summary>
		/// Table name for data and functional rights.
		/// </summary>
		private readonly string RightsTable = "MITARBEITER";

		/// <summary>
		/// PropertyToColumn Mapping contains the base table fields.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
			new Dictionary<string, string>
				{
					{"Id", "NR"},
					{"CreationDate", "ERFDATUM"},
					{"ChangeDate", "AENDDATUM"}, 
					{"CreatedBy", "CREATOR"},
					{"LastEditor", "LAST_EDITOR"}
				};

		/// <summary>
		/// PropertyToColumn Mapping contains the resume text field.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnMapping =
			new Dictionary<string, string>
				{
					{"CVText", "CV"}
				};

		#endregion Fieldss

		#region Constructors

		/// <summary>
		/// Constructor of CandidateResumeBLL.
		/// </summary>
		public CandidateResumeBLL()
		{
			m_mapDictionaries = new List<Dictionary<string, string>>();
			m_mapDictionaries.Add(PropertyToColumnBaseMapping);
			m_mapDictionaries.Add(PropertyToColumnMapping);
		}

		#endregion Constructors

		#region Converter

		/// <summary>
		/// Converts a CandidateResumeDTO into a list of objects that contains the mapped candidate resume customer data.
		/// </summary>
		/// <param name="resume">Candidate resume DTO.</param>
		/// <returns>List of objects.</returns>
		private List<object> ConvertDTOToCommonRecord(CandidateResumeDTO resume)
		{
			// The order of this array is the parameter order the DAO expects: the id, the resume
			// text, then the current user name recorded as the editor.
			return new List<object>
				{
					resume.Id,
					resume.CVText,
					CurrentUserIdentity.Name
				};
		}

		/// <summary>
		/// Converts a CandidateResumeDTO into an object-array for creating.
		/// </summary>
		/// <param name="resume">Candidate resume DTO.</param>
		/// <returns>Object-array.</returns>
		private object[] ConvertDTOToCreateRecord(CandidateResumeDTO resume)
		{
			var candidateResume = ConvertDTOToCommonRecord(resume);
			return candidateResume.ToArray();
		}

		/// <summary>
		/// Converts a CandidateResumeDTO into an object-array for updating.
		/// </summary>
		/// <param name="resume">Candidate resume DTO.</param>
		/// <returns>Object-array.</returns>
		private object[] ConvertDTOToUpdateRecord(CandidateResumeDTO resume)
		{
			// Update sends exactly the same record as Create, so any change to the field order
			// must suit both DAO calls.
			var candidateResume = ConvertDTOToCommonRecord(resume);
			return candidateResume.ToArray();
		}

		#endregion Converter

		#region Create

		/// <summary>
		/// Create a CandidateResume.
		/// </summary>
		/// <param name="resume">CandidateResume to add.</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Create(CandidateResumeDTO resume)
		{
			// Create checks only the functional right; unlike Update and Delete, it makes no data
			// right check by id.
			CheckFunctionalRightWithException(
				RightsTable,
				FunctionalRightsEnum.CreateResume);

			ICandidateResumeDAO resumeDAO = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			resumeDAO.Create(ConvertDTOToCreateRecord(resume));
		}
		#endregion

		#region Update

		/// <summary>
		/// Update a CandidateResume.
		/// </summary>
		/// <param name="resume">CandidateResume to update.</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Update(CandidateResumeDTO resume)
		{
			// The data right for this particular record is checked before the functional right, so
			// both must pass before anything is written.
			CheckDataRightById(RightsTable, resume.Id, DataRightsEnum.Update);
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.UpdateResume);

			ICandidateResumeDAO resumeDAO = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			resumeDAO.Update(ConvertDTOToUpdateRecord(resume));
		}
		#endregion

		#region Delete

		/// <summary>
		/// Delete a CandidateResume.
		/// </summary>
		/// <param name="resumeId">CandidateResume Id to delete.</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Delete(int resumeId)
		{
			// Delete checks only the data right, with no functional right check.
			CheckDataRightById(RightsTable, resumeId, DataRightsEnum.Delete);
			ICandidateResumeDAO resumeDAO = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			resumeDAO.Delete(resumeId);
		}
		#endregion Delete
		#region GetById

		/// <summary>
		/// Get CandidateResume by Id.
		/// </summary>
		/// <param name="resumeId">CandidateResume Id.</param>
		/// <returns>CandidateResume.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public CandidateResumeDTO GetById(int resumeId)
		{
			CheckViewRight(RightsTable, resumeId);
			ICandidateResumeDAO resumeDAO = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			CandidateResumeDTO dto = null;
			using (IDataReader reader = resumeDAO.GetById(resumeId))
			{
				dto = ReadDTO<CandidateResumeDTO, int>(reader);
			}
			return dto;
		}
		#endregion

		#region Search

		/// <summary>
		/// Search CandidateResumes.
		/// </summary>
		/// <param name="whereClause">Search string.</param>
		/// <param name="sortField">Sort Field.</param>
		/// <param name="pageNumber">Page nummer.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>List with CandidateResumes.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<CandidateResumeDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
		{
			string sortFieldColumn = MapPropertyToColumn(sortField);
			ICandidateResumeDAO resumeDAO = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			List<CandidateResumeDTO> list;
			string whereString = ConvertWhereClause(whereClause);
			using (IDataReader reader = resumeDAO.Search(whereString, sortFieldColumn,
				pageNumber, pageSize))
			{
				list = ReadDTOList<CandidateResumeDTO, int>(reader);
			}
			// The list is filtered by view rights after paging, so a page may come back shorter
			// than pageSize.
			CheckViewRightList(RightsTable, ref list);
			return list;
		}

		/// <summary>
		/// Count the found resumes.
		/// </summary>
		/// <returns>The number of found resumes.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountSearch(string whereClause)
		{
			ICandidateResumeDAO resumeDAO = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			string whereString = ConvertWhereClause(whereClause);
			// The count is not filtered by rights and can therefore exceed the number of rows the
			// user can see.
			return (int) resumeDAO.CountSearch(whereString);
		}
		#endregion

	}
}
