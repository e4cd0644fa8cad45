/*
 * Business logic for a candidate's education entries. Every call creates its own DAO from the
 * current user's database information and the SmartCV flag, and all rights checks use the rights
 * table that flag selects. Writes turn the DTO into positional value arrays before handing them to
 * the DAO. Reads turn a data reader into DTOs and then check view rights against each entry's
 * candidate. Update and Delete first load the stored entry through GetById, so its view check runs
 * before their own edit or delete checks.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Base;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.DataAccess.Candidate.Interface;
namespace DorviFen.Server.BusinessLogic.Candidate
{
	/// <summary>
	/// An instance is bound to one SmartCV mode for its whole lifetime, because the flag and the
	/// rights table are fixed in the constructor.
	/// </summary>
	public class CandidateEducationBLL : BLLBase, ICandidateEducationBLL
	{

        #region Property to Column Mapping

        /// <summary>
        /// Keys are DTO property names and values are database column names. The constructor
        /// registers this table and the next one in m_mapDictionaries, base columns first.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { "Id", "LNR" },
            { "CreationDate", "ERFDATUM" },
            { "ChangeDate", "AENDDATUM" },
            { "CreatedBy", "CREATOR" },
            { "LastEditor", "LAST_EDITOR" }
        };

        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { "CandidateId", "NR" },
            { "FromMonth", "VON_M" },
            { "FromYear", "VON_J" },
            { "ToMonth","BIS_M" },
            { "ToYear","BIS_J" },
            { "Title", "AUSBILDUNG" },
            { "Institution","SCHULE" },
            { "Degree","ABSCHLUSS" },
            { "Description","BESCHREIBUNG" }
        };

        #endregion Property to Column Mapping

         #region CandidateEducationBLL Constructor

        /// <summary>
        /// Passed to every CandidateEducationDAO this class creates, so reads and writes use the
        /// same mode as the rights checks.
        /// </summary>
        private readonly bool IsSmartCV;
        /// <summary>
        /// Defaults to MITARBEITER; the constructor swaps it for SMARTCV when isSmartCV is true.
        /// Every rights check in the class passes this value.
        /// </summary>
        private readonly string RightsTable = "MITARBEITER";

        public CandidateEducationBLL(bool isSmartCV)
        {
            IsSmartCV = isSmartCV;
            if (isSmartCV)
            {
                RightsTable = "SMARTCV";
            }
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #endregion CandidateEducationBLL Constructor
		
        #region Helper Functions For Create & Update

        /// <summary>
        /// The DAO receives plain positional values, so this order matters: the eight education
        /// fields come first and CandidateId comes last, nine values in all.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(CandidateEducationDTO education)
        {
            return new List<object>()
                        {
                            education.FromMonth,
                            education.FromYear,
                            education.ToMonth,
                            education.ToYear,
                            education.Title,
                            education.Institution,
                            education.Degree,
                            education.Description,
                            education.CandidateId
                        };
        }

        /// <summary>
        /// Create record: the nine common values followed by the current user's name, ten values in
        /// all.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(CandidateEducationDTO education)
        {
            List<object> result = ConvertDTOToCommonRecord(education);
            result.Add(CurrentUserIdentity.Name);
            return result.ToArray();
        }

        /// <summary>
        /// Update record: the Id first, then the nine common values, then the user name, eleven
        /// values in all. Compared with the create record, every common value sits one position
        /// further right.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(CandidateEducationDTO education)
        {
            List<object> result = ConvertDTOToCommonRecord(education);
            result.Insert(0, education.Id);
            result.Add(CurrentUserIdentity.Name);
            return result.ToArray();
        }

        #endregion Helper Functions For Create & Update

        #region CandidateEducationDAO Methods

        #region Create
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidateEducationDTO education)
        {
            // Create checks only the functional Update right. Unlike Update and Delete, it checks
            // no data right for education.CandidateId.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            ICandidateEducationDAO dao = new CandidateEducationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            object newId = dao.Create(ConvertDTOToCreateRecord(education));
            // A DBNull id from the DAO becomes -1. Any other value is converted to int; for
            // example, a boxed decimal 42 gives 42.
            int result = newId is DBNull ? -1 : Convert.ToInt32(newId);

            return result;
        }
        #endregion
        #region Update
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidateEducationDTO education)
        {
            // Loads the stored entry first. GetById runs CheckViewRight on the stored entry's
            // candidate before any of the edit checks below.
            CandidateEducationDTO storedEducation = GetById(education.Id);

            CheckDataRightById(RightsTable, storedEducation.CandidateId, DataRightsEnum.Edit, null);
            // Moving an entry to another candidate needs the Edit right on both the old and the
            // new candidate. When the candidate is unchanged, a single check is enough.
            if (storedEducation.CandidateId != education.CandidateId)
            {
                CheckDataRightById(RightsTable, education.CandidateId, DataRightsEnum.Edit, null);
            }
            // The functional right is checked only after the data rights have passed, and before
            // the DAO is created.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            ICandidateEducationDAO dao = new CandidateEducationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            dao.Update(ConvertDTOToUpdateRecord(education));
        }
        #endregion
        #region Delete
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int educationId)
        {
            // Delete runs three checks before the DAO is called, in this order: the view right
            // through GetById, the Delete data right on the owning candidate, and the functional
            // Delete right.
            CandidateEducationDTO candidateEducation = GetById(educationId);

            CheckDataRightById(RightsTable, candidateEducation.CandidateId, DataRightsEnum.Delete, null);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            ICandidateEducationDAO dao = new CandidateEducationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            dao.Delete(educationId);
        }
        #endregion
        #region GetAll
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateEducationDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            string columnSortName = MapPropertyToColumn(sortField);

            ICandidateEducationDAO dao = new CandidateEducationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            List<CandidateEducationDTO> result;
            using (global::System.Data.IDataReader reader = dao.GetAll(candidateId, columnSortName, pageNumber, pageSize))
            {
                result = ReadDTOList<CandidateEducationDTO, int>(reader);
            }
            // The rights check runs after the page has been read, against each entry's
            // CandidateId. Because result is passed by ref, the list returned can differ from what
            // the reader produced.
            this.CheckViewRightList<CandidateEducationDTO>(RightsTable, ref result, "CandidateId");
            return result;
        }
        #endregion
        #region CountGetAll
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int candidateId)
        {
            ICandidateEducationDAO dao = new CandidateEducationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // This is an unboxing cast, so it succeeds only when the DAO returns a boxed Int32; a
            // long or a decimal would throw InvalidCastException.
            return (int)dao.CountGetAll(candidateId);
        }
        #endregion
        #region GetById
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateEducationDTO GetById(int educationId)
        {
            ICandidateEducationDAO dao = new CandidateEducationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            // The using block disposes the reader whether the method returns the DTO or the view
            // check throws.
            using (global::System.Data.IDataReader reader = dao.GetById(educationId))
            {
                CandidateEducationDTO result = ReadDTO<CandidateEducationDTO, int>(reader);
                
                // The view right is checked against the candidate of the loaded entry, so Update
                // and Delete get this check through their GetById call.
                CheckViewRight(RightsTable, result.CandidateId);

                return result;
            }

        }
        
		#endregion

        #endregion CandidateEducationDAO Methods
	}
}
