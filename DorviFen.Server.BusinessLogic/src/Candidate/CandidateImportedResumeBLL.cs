/*
 * Stores resume text extracted from imported files in the MAIMPORT table and reads it back, with
 * create, update, delete, paged listing, count and lookup by Id. Each public method checks rights
 * through the base class against a rights table chosen by the constructor flag. It then builds a
 * new DAO from the current user's database information and that same flag. Readers from the DAO
 * are turned into DTOs by the base helpers, and CVText has characters not valid in XML stripped
 * before it is returned. ImportResume extracts text from an uploaded document, creates or updates
 * the resume row keyed by the document's ParentId, then creates the document record if it has no
 * valid Id.
 */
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
	/// The IsSmartCV flag is fixed at construction and passed to every DAO created here, so one
	/// instance works on a single variant for its whole life.
	/// </summary>
	public class CandidateImportedResumeBLL : BLLBase, ICandidateImportedResumeBLL
	{
		#region Fieldss

		/// <summary>
		/// Whether the resumes are SmartCV imports.
		/// </summary>
		private readonly bool IsSmartCV;

		/// <summary>
		/// Table name for data and functional rights.
		/// </summary>
		private readonly string RightsTable = "MITARBEITER";

		/// <summary>
		/// PropertyToColumn Mapping contains the key field from table MAIMPORT.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
			new Dictionary<string, string>
				{
					{"Id", "NR"}
				};

		/// <summary>
		/// PropertyToColumn Mapping contains all table fields from table MAIMPORT.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnMapping =
			new Dictionary<string, string>
				{
					{"CVText", "TXT"}, {"DocumentKey", "DOCKEY"},
					{"OriginalPath", "ORIG"},
					{"OriginalContent", "ORIGCONTENT"},
				};
		/// <summary>
		/// Maps the DTO class name to MAIMPORT and is handed to the base class as its table mapping
		/// in the constructor.
		/// </summary>
		public static readonly Dictionary<string, string> DTOToTableMapping =
			new Dictionary<string, string>
				{
					{"CandidateImportedResumeDTO", "MAIMPORT"},
				};

		#endregion Fieldss

		#region Constructors

		/// <summary>
		/// Constructor of CandidateImportedResumeBLL.
		/// </summary>
		public CandidateImportedResumeBLL(bool isSmartCV)
		{
          IsSmartCV = isSmartCV;

          // RightsTable is readonly, but a constructor may still overwrite its initializer, so the
          // flag decides which table every rights check in this class uses.
          if (isSmartCV)
          {
            RightsTable = "SMARTCV";
          }
               
			// Both property-to-column maps are registered with the base class for property-name
			// lookups, such as translating sortField in GetAll.
			m_mapDictionaries = new List<Dictionary<string, string>>();
			m_mapDictionaries.Add(PropertyToColumnBaseMapping);
			m_mapDictionaries.Add(PropertyToColumnMapping);
			m_tableMappingDictionary = DTOToTableMapping;
		}

		#endregion Constructors

		#region Converter

		/// <summary>
		/// Converts a CandidateImportedResumeDTO into a list of objects that contains the mapped candidateImportedResume customer data.
		/// </summary>
		/// <param name="candidateImportedResume">CandidateImportedResume DTO.</param>
		/// <returns>List of objects.</returns>
		private List<object> ConvertDTOToCommonRecord(CandidateImportedResumeDTO candidateImportedResume)
		{
			// The DAO gets this as a positional array in the order NR, TXT, DOCKEY, ORIG,
			// ORIGCONTENT, so reordering it changes which value each position carries.
			return new List<object>
				{
					candidateImportedResume.Id,
					candidateImportedResume.CVText,
					candidateImportedResume.DocumentKey,
					candidateImportedResume.OriginalPath,
					candidateImportedResume.OriginalContent
				};
		}

		/// <summary>
		/// Converts a CandidateImportedResumeDTO into an object-array for creating.
		/// </summary>
		/// <param name="candidateImportedResume">CandidateImportedResume DTO.</param>
		/// <returns>Object-array.</returns>
		private object[] ConvertDTOToCreateRecord(CandidateImportedResumeDTO candidateImportedResume)
		{
			// Create and update records are built the same way, so both start with Id.
			var candidateImportedResumeRecord = ConvertDTOToCommonRecord(candidateImportedResume);
			return candidateImportedResumeRecord.ToArray();
		}

		/// <summary>
		/// Converts a CandidateImportedResumeDTO into an object-array for updating.
		/// </summary>
		/// <param name="candidateImportedResume">CandidateImportedResume DTO.</param>
		/// <returns>Object-array.</returns>
		private object[] ConvertDTOToUpdateRecord(CandidateImportedResumeDTO candidateImportedResume)
		{
			var candidateImportedResumeRecord = ConvertDTOToCommonRecord(candidateImportedResume);
			return candidateImportedResumeRecord.ToArray();
		}

		#endregion Converter

		#region Create

		/// <summary>
		/// Create a CandidateImportedResume.
		/// </summary>
		/// <param name="candidateImportedResume">CandidateImportedResume to add.</param>
		/// <returns>CandidateImportedResume Id.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int Create(CandidateImportedResumeDTO candidateImportedResume)
		{
			// Only the functional right is checked here, while Update and Delete also check the
			// data right on the row Id.
			CheckFunctionalRightWithException(
				RightsTable,
				FunctionalRightsEnum.Create);

			ICandidateImportedResumeDAO candidateImportedResumeDAO = new CandidateImportedResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
			object o = candidateImportedResumeDAO.Create(ConvertDTOToCreateRecord(candidateImportedResume));
			// A DBNull result becomes -1; anything else goes through Convert.ToInt32, so a decimal
			// 42 gives 42 and a plain null gives 0.
			int result = o is DBNull ? -1 : Convert.ToInt32(o);

			return result;
		}

		#endregion Create

		#region Update

		/// <summary>
		/// Update a CandidateImportedResume.
		/// </summary>
		/// <param name="candidateImportedResume">CandidateImportedResume to update.</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Update(CandidateImportedResumeDTO candidateImportedResume)
		{
			// The data right on this row is checked before the functional right, so both must pass
			// before the DAO is created.
			CheckDataRightById(RightsTable, candidateImportedResume.Id, DataRightsEnum.Update);
			// Update requires the Update functional right.
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

			ICandidateImportedResumeDAO candidateImportedResumeDAO = new CandidateImportedResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
			candidateImportedResumeDAO.Update(ConvertDTOToUpdateRecord(candidateImportedResume));
		}
		#endregion

		#region Delete

		/// <summary>
		/// Delete a CandidateImportedResume.
		/// </summary>
		/// <param name="candidateImportedResumeId">CandidateImportedResume Id to delete.</param>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Delete(int candidateImportedResumeId)
		{
			// Delete makes the same two checks as Update, data right first, but with the Delete
			// rights.
			CheckDataRightById(RightsTable, candidateImportedResumeId, DataRightsEnum.Delete);
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);
			ICandidateImportedResumeDAO candidateImportedResumeDAO = new CandidateImportedResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
			candidateImportedResumeDAO.Delete(candidateImportedResumeId);
		}
		#endregion Delete

		#region GetAll

		/// <summary>
		/// Get all CandidateImportedResumes.
		/// </summary>
		/// <param name="sortField">Sort Field.</param>
		/// <param name="pageNumber">Page nummer.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>List with CandidateImportedResumes.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<CandidateImportedResumeDTO> GetAll(string sortField, int pageNumber, int pageSize)
		{
			// The sort property name is translated through the registered maps; for example
			// "CVText" becomes "TXT".
			string sortFieldColumn = MapPropertyToColumn(sortField);
			ICandidateImportedResumeDAO candidateImportedResumeDAO = new CandidateImportedResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
			List<CandidateImportedResumeDTO> list;
			using (IDataReader reader = candidateImportedResumeDAO.GetAll(sortFieldColumn, pageNumber, pageSize))
			{
				list = ReadDTOList<CandidateImportedResumeDTO, int>(reader);
			}
			// The list is passed by ref so the view-right check can change or replace it after
			// reading, and only what remains gets its text stripped below.
			CheckViewRightList(RightsTable, ref list);
			foreach (var dto in list)
			{
				// Null or empty text is left as is; other text is stripped of characters not valid
				// in XML.
				if (!string.IsNullOrEmpty(dto.CVText))
					dto.CVText = StringUtility.StripNonValidXMLCharacters(dto.CVText);
			}
			return list;
		}

		/// <summary>
		/// Count all CandidateImportedResumes.
		/// </summary>
		/// <returns>The number of CandidateImportedResumes.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetAll()
		{
			ICandidateImportedResumeDAO candidateImportedResumeDAO = new CandidateImportedResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
			// The DAO count is cast straight to int, and no view-right filtering is applied here,
			// unlike GetAll.
			return (int)candidateImportedResumeDAO.CountGetAll();
		}

		#endregion GetAll

		#region GetById

		/// <summary>
		/// Get CandidateImportedResume by Id.
		/// </summary>
		/// <param name="candidateImportedResumeId">CandidateImportedResume Id.</param>
		/// <returns>CandidateImportedResume.</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public CandidateImportedResumeDTO GetById(int candidateImportedResumeId)
		{
			// The view right is checked before any read, so this throws or stops before the DAO is
			// created when the check does not pass.
			CheckViewRight(RightsTable, candidateImportedResumeId);
			ICandidateImportedResumeDAO candidateImportedResumeDAO = new CandidateImportedResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
			CandidateImportedResumeDTO candidateImportedResume;
			using (IDataReader reader = candidateImportedResumeDAO.GetById(candidateImportedResumeId))
			{
				candidateImportedResume = ReadDTO<CandidateImportedResumeDTO, int>(reader);
			}
			// ReadDTO may give null when no row matches, so the text is only stripped on a real
			// DTO.
			if (candidateImportedResume != null && !string.IsNullOrEmpty(candidateImportedResume.CVText))
				candidateImportedResume.CVText = StringUtility.StripNonValidXMLCharacters(candidateImportedResume.CVText);
			return candidateImportedResume;
		}
		#endregion GetById
		#region ImportResume
		/// <summary>
		/// Returns the document Id: the new one when the document is created here, otherwise
		/// file.Id as given.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int ImportResume(DocumentDTO file)
		{
			CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.ImportFiles);
			// GetById applies its own view-right check on ParentId as part of every import.
			CandidateImportedResumeDTO candidateImportedResume = GetById(file.ParentId);
			// A missing row or a DTO whose Id is not valid sends the record down the Create path
			// below.
			bool isNew = (candidateImportedResume == null) || !candidateImportedResume.IsValidId;

			string contentString = string.Empty;

			try
			{
				var extractor = new FileExtractor();
				// A NotSupportedException from extraction becomes a not-supported API error; any
				// other failure is dumped and rethrown as a wrong-argument error with the same
				// code.
				contentString = extractor.ExtractText(file);
			}
			catch (NotSupportedException)
			{
				throw new DorviFenAPINotSupportedException(4009, Messages.ImportErrorNotSupportedMessage);
			}
			catch (Exception ex)
			{
				DebugUtility.DumpException(ex);
				throw new DorviFenAPIWrongArgumentException(4009, Messages.ImportErrorOtherMessage);
			}
			// The key is the file name followed directly by a timestamp in yyyy/MM/dd hh:mm:ss
			// with 12-hour hours. OriginalPath and OriginalContent stay null in the record passed
			// on.
			candidateImportedResume = new CandidateImportedResumeDTO { Id = file.ParentId, DocumentKey = file.FileName + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss"), CVText = contentString };
			if (isNew)
			{
				// Create's returned Id is discarded, since the record already carries ParentId as
				// its Id. Both paths run the full rights checks of Create or Update again.
				Create(candidateImportedResume);
			}
			else
			{
				Update(candidateImportedResume);
			}
            // Only a document without a valid Id is saved, with its Module set from the flag; an
            // existing document is not written again.
            if (!file.IsValidId)
            {
                IDocumentBLL documentBLL = new DocumentBLL();
                file.Module = IsSmartCV ? DorviFenModule.SmartCV : DorviFenModule.Candidate;
                return documentBLL.Create(file);
            }
            return file.Id;
		}
		#endregion
	}
}
