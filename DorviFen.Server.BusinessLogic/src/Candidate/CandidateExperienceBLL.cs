/*
 * Serves creating, reading, updating, deleting, paging and counting of a candidate's experience
 * entries, and puts rights checks in front of a CandidateExperienceDAO that is built anew on each
 * call from the current user's database information. The constructor flag chooses two things: the
 * rights table (MITARBEITER or SMARTCV) and the mode passed to every DAO. Writes flatten the DTO
 * into positional arrays. Reads turn an IDataReader into DTOs through the base ReadDTO helpers.
 * Update and Delete load the stored entry through GetById first, so its view check comes before
 * their edit or delete checks on the owning candidate.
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
	public class CandidateExperienceBLL : BLLBase, ICandidateExperienceBLL
	{

        #region Property to Column Mapping

        /// <summary>
        /// Maps the shared id and audit properties to their column names; the constructor registers
        /// this map in m_mapDictionaries ahead of the experience-specific map.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { "Id", "LNR" },
            { "CreationDate", "ERFDATUM" },
            { "ChangeDate", "AENDDATUM" },
            { "CreatedBy", "CREATOR" },
            { "LastEditor", "LAST_EDITOR" }
        };

        /// <summary>
        /// Keys are DTO property names, in the form a caller passes as sortField to GetAll.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { "CandidateId", "NR" },
            { "FromMonth", "VON_M" },
            { "FromYear", "VON_J" },
            { "Continously", "LAUFEND" },
            { "ToMonth","BIS_M" },
            { "ToYear","BIS_J" },
            { "Activity", "TAETIGKEIT" },
            { "Description","BESCHREIBUNG" },
            { "Industry","BRANCHE" },
            { "Skills","DV" },
            { "Type","WKTYPE" },
            { "Company","WKCOMPANY" },
            { "CompanySize","WKCOMPANYSIZE" },
            { "CompanyDepartment","WKDEP" },
            { "CompanyDepartmentSize","WKDEPSIZE" },
            { "ActivitiesPrint","PR_ACTIVITIES" },
            { "DescriptionRTF","DESCR_RTF" },
            { "WkIn","WKIN" }
        };

        #endregion Property to Column Mapping

         #region CandidateExperienceBLL Constructor

        /// <summary>
        /// Set once in the constructor and passed to each DAO this class creates.
        /// </summary>
        private readonly bool IsSmartCV;
        /// <summary>
        /// The field initializer runs before the constructor body, which replaces this value with
        /// SMARTCV when the flag is set.
        /// </summary>
        private readonly string RightsTable = "MITARBEITER";

        public CandidateExperienceBLL(bool isSmartCV)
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

        #endregion CandidateExperienceBLL Constructor
		
        #region Helper Functions For Create & Update

        /// <summary>
        /// Builds the 18 values shared by create and update records. The DAO receives a plain
        /// array, so only position ties each value to its column. CandidateId comes last here, not
        /// first as in the mapping dictionary.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(CandidateExperienceDTO experience)
        {
            return new List<object>()
                        {
                            experience.FromMonth,
                            experience.FromYear,
                            experience.Continously,
                            experience.ToMonth,
                            experience.ToYear,
                            experience.Activity,
                            experience.Description,
                            experience.Industry,
                            experience.Skills,
                            experience.Type,
                            experience.Company,
                            experience.CompanySize,
                            experience.CompanyDepartment,
                            experience.CompanyDepartmentSize,
                            experience.ActivitiesPrint,
                            experience.DescriptionRTF,
                            experience.WkIn,
                            experience.CandidateId
                        };
        }

        /// <summary>
        /// Create record: the 18 common values followed by the current user's name, 19 in all, with
        /// no id because the DAO returns the new one.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(CandidateExperienceDTO experience)
        {
            List<object> result = ConvertDTOToCommonRecord(experience);
            result.Add(CurrentUserIdentity.Name);
            return result.ToArray();
        }

        /// <summary>
        /// Update record: the Id is inserted at index 0, then come the 18 common values, then the
        /// user name, 20 in all; for example, Id 7 becomes element 0 and the user name element 19.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(CandidateExperienceDTO experience)
        {
            List<object> result = ConvertDTOToCommonRecord(experience);
            result.Insert(0, experience.Id);
            result.Add(CurrentUserIdentity.Name);
            return result.ToArray();
        }

        #endregion Helper Functions For Create & Update

        #region CandidateExperienceDAO Methods

        #region Create
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidateExperienceDTO experience)
        {
            // The functional right is checked before a DAO is created or any value is sent.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            ICandidateExperienceDAO dao = new CandidateExperienceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            object newId = dao.Create(ConvertDTOToCreateRecord(experience));
            // A DBNull key gives -1; any other value goes through Convert.ToInt32, so a boxed 42
            // of another numeric type gives 42.
            int result = newId is DBNull ? -1 : Convert.ToInt32(newId);

            return result;
        }
        #endregion
        #region Update
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidateExperienceDTO experience)
        {
            // Loading through GetById also runs its view check on the stored entry, and gives the
            // candidate that owns the entry before the change.
            CandidateExperienceDTO storedExperience = GetById(experience.Id);

            CheckDataRightById(RightsTable, storedExperience.CandidateId, DataRightsEnum.Edit, null);
            // Moving an entry to another candidate needs edit rights on both candidates: stored 10
            // and incoming 12 check both 10 and 12, while equal ids check only once.
            if (storedExperience.CandidateId != experience.CandidateId)
            {
                CheckDataRightById(RightsTable, experience.CandidateId, DataRightsEnum.Edit, null);
            }
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            ICandidateExperienceDAO dao = new CandidateExperienceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // The whole record is written back, with the current user's name as the last value.
            dao.Update(ConvertDTOToUpdateRecord(experience));
        }
        #endregion
        #region Delete
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int experienceId)
        {
            // The data right is keyed by the owning candidate, not the entry id, so the entry is
            // read first to learn its CandidateId.
            CandidateExperienceDTO candidateExperience = GetById(experienceId);

            CheckDataRightById(RightsTable, candidateExperience.CandidateId, DataRightsEnum.Delete, null);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            ICandidateExperienceDAO dao = new CandidateExperienceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            dao.Delete(experienceId);
        }
        #endregion
        #region GetAll
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateExperienceDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            // sortField is turned into a column name before it reaches the DAO.
            string columnSortName = MapPropertyToColumn(sortField);

            ICandidateExperienceDAO dao = new CandidateExperienceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            List<CandidateExperienceDTO> result;
            // The reader is disposed at the end of this block, before rights filtering runs on the
            // list already read.
            using (global::System.Data.IDataReader reader = dao.GetAll(candidateId, columnSortName, pageNumber, pageSize))
            {
                result = ReadDTOList<CandidateExperienceDTO, int>(reader);
            }
            // The list is passed by ref, so whatever list the check leaves is returned.
            // "CandidateId" names the DTO property that holds each row's owning id and has to
            // match that property's name.
            this.CheckViewRightList<CandidateExperienceDTO>(RightsTable, ref result, "CandidateId");
            return result;
        }
        #endregion
        #region CountGetAll
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int candidateId)
        {
            ICandidateExperienceDAO dao = new CandidateExperienceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // No rights check or view filtering runs here, unlike GetAll; the DAO's count is cast
            // straight to int.
            return (int)dao.CountGetAll(candidateId);
        }
        #endregion
        #region GetById
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateExperienceDTO GetById(int experienceId)
        {
            ICandidateExperienceDAO dao = new CandidateExperienceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            using (global::System.Data.IDataReader reader = dao.GetById(experienceId))
            {
                CandidateExperienceDTO result = ReadDTO<CandidateExperienceDTO, int>(reader);
                
                // The view right is checked on the entry's CandidateId inside the using block, so
                // the reader is disposed both on return and if the check raises.
                CheckViewRight(RightsTable, result.CandidateId);

                return result;
            }

        }
        
		#endregion

        #endregion CandidateExperienceDAO Methods
	}
}
