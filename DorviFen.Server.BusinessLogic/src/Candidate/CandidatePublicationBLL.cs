/*
 * Manages candidate publication records. Each public method first runs the rights checks it needs,
 * then builds a fresh CandidatePublicationDAO from the current user's database information and the
 * SmartCV flag. Writes turn a DTO into a positional value array, and reads turn a data reader back
 * into DTOs. The constructor fixes the rights table that every check uses and registers the
 * property-to-column maps in base-then-entity order. Delete loads the stored record first, so its
 * edit right is judged on the saved CandidateId rather than on a value the caller sends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Common.DTO;
using System.Security.Permissions;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.BusinessLogic.Candidate
{
    /// <summary>
    /// DAOs are built per call and never kept, so the only fields this class declares are the
    /// SmartCV flag and the rights table, both fixed at construction.
    /// </summary>
    public class CandidatePublicationBLL : BLLBase, ICandidatePublicationBLL
    {
        #region DynamicQueryConstants



        #region BaseMapping
        /// <summary>
        /// Key and audit columns, such as Id to PUBNO. They are kept apart from the entity columns
        /// and registered first by the constructor.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                                  {
                                                                                      {"Id", "PUBNO"},
                                                                                      {"CreationDate", "ERFDATUM"},
                                                                                      {"ChangeDate", "AENDDATUM"},
                                                                                      {"CreatedBy", "CREATOR"},
                                                                                      {"LastEditor","LAST_EDITOR"},
                                                                                  };
        #endregion

        #region PropertyToColumnMapping
        /// <summary>
        /// Entity columns for a publication, such as Subject to PUBTITLE and CandidateId to
        /// PUBMANR.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                           {
                                                                               {"CandidateId", "PUBMANR"},
                                                                               {"PublishDate", "PUBDATE"},
                                                                               {"Subject", "PUBTITLE"},
                                                                               {"Link", "PUBLINK"},
                                                                               {"Description", "PUBDESCRIPTION"},

                                                                           };
        #endregion
        #endregion

        /// <summary>
        /// Handed to every DAO this class creates, so one instance always works against the data
        /// set chosen when it was built.
        /// </summary>
        private readonly bool IsSmartCV;
        /// <summary>
        /// Default rights table, which the constructor may still replace because a readonly field
        /// can be assigned there. For example, new CandidatePublicationBLL(true) checks every right
        /// against SMARTCV, and false keeps MITARBEITER.
        /// </summary>
        private readonly string RightsTable = "MITARBEITER";

        /// <summary>
        /// Creation of Candidate Publication mapping
        /// </summary>
        public CandidatePublicationBLL(bool isSmartCV)
        {
            IsSmartCV = isSmartCV;
            if (isSmartCV)
			{
				RightsTable = "SMARTCV";
			}
            // Both dictionaries are public static, so every instance adds the same two shared
            // objects to its own list.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);

        }

        #region Conversion mehtods

        /// <summary>
        /// Converts an DTO for the CandidatePublicationBLL entity to a default Record.
        /// </summary>
        /// <param name="publication">The CandidatePublicationDTO to convert.</param>
        /// <returns>The converted default Record containing all values from the CandidatePublicationDTO.</returns>
        private List<object> ConvertDTOToCommonRecord(CandidatePublicationDTO publication)
        {
            // Fixed order of the five entity values that both the create and update records start
            // from. The array carries no names, so position alone tells the values apart, and
            // reordering here moves each value into a different slot. CandidateId comes last here
            // even though it is first in the mapping.
            return new List<object>
                          {
                              publication.PublishDate,
                              publication.Subject,
                              publication.Link,
                              publication.Description,
                              publication.CandidateId
                          };
        }

        /// <summary>
        /// Converts an DTO for the CandidatePublicationBLL entity to a Create Record.
        /// </summary>
        /// <param name="publication">The CandidatePublicationDTO to convert.</param>
        /// <returns>The converted Create Record containing all values from the CandidatePublicationDTO.</returns>
        private object[] ConvertDTOToCreateRecord(CandidatePublicationDTO publication)
        {
            List<object> recordList = ConvertDTOToCommonRecord(publication);

            // The create record ends with the current user's name, giving six values: PublishDate,
            // Subject, Link, Description, CandidateId, then the user name.
            recordList.Add(CurrentUserIdentity.Name);

            return recordList.ToArray();
        }

        /// <summary>
        /// Converts an DTO for the CandidatePublicationBLL entity to a Update Record.
        /// </summary>
        /// <param name="publication">The CandidatePublicationDTO to convert.</param>
        /// <returns>The converted Update Record containing all values from the CandidatePublicationDTO.</returns>
        private object[] ConvertDTOToUpdateRecord(CandidatePublicationDTO publication)
        {
            List<object> recordList = ConvertDTOToCommonRecord(publication);

            // Inserting at index 0 shifts the five common values one place right. The update
            // record is therefore Id, the five common values, then the user name: seven values in
            // all.
            recordList.Insert(0, publication.Id);

            recordList.Add(CurrentUserIdentity.Name);

            return recordList.ToArray();
        }
        #endregion

        #region Business methods

        /// <summary>
        /// Creates a new CandidatePublication with the provided values.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidatePublicationDTO publication)
        {
            // Create checks only the candidate functional right; no data right on
            // publication.CandidateId is checked before the insert.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Candidate);

            ICandidatePublicationDAO candidatePublicationDAO =
                new CandidatePublicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            object createdId = candidatePublicationDAO.Create(ConvertDTOToCreateRecord(publication));

            // A DBNull id from the DAO becomes -1. Any other value goes through Convert.ToInt32,
            // which throws if the value is not numeric or falls outside the Int32 range.
            int id = (createdId is DBNull ? -1 : Convert.ToInt32(createdId));

            return id;
        }

        /// <summary>
        /// Updates a CandidatePublication with the provided values.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidatePublicationDTO publication)
        {
            // The edit right is checked on the CandidateId carried by the incoming DTO. Both
            // checks come before the DAO is built, so the update runs only after they return.
            CheckDataRightById(RightsTable, publication.CandidateId, DataRightsEnum.Edit);

            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Candidate);


            ICandidatePublicationDAO candidatePublicationDAO =
                new CandidatePublicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            candidatePublicationDAO.Update(ConvertDTOToUpdateRecord(publication));

        }

        /// <summary>
        /// Deletes a CandidatePublication given the ID.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int publicationId)
        {
            // GetById runs its own view check before the edit check below. The edit right is then
            // judged on the stored CandidateId, not on anything the caller passes.
            CandidatePublicationDTO oldValues = GetById(publicationId);
            CheckDataRightById(RightsTable, oldValues.CandidateId, DataRightsEnum.Edit);

            // Deleting needs the separate CandidateDelete functional right, not the Candidate
            // right that Create and Update use.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.CandidateDelete);


            ICandidatePublicationDAO candidatePublicationDAO =
                new CandidatePublicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            candidatePublicationDAO.Delete(publicationId);
        }

        /// <summary>
        /// Retrieve all CandidatePublications.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidatePublicationDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            // The sort property is translated to a column before the DAO call; the candidate id
            // and paging values pass through unchanged.
            string sortColumn = MapPropertyToColumn(sortField);

            ICandidatePublicationDAO candidatePublicationDAO =
                new CandidatePublicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            List<CandidatePublicationDTO> publicationDTOs;
            // The list is fully read before the reader is disposed, so the rights filter below
            // works on plain DTOs.
            using (IDataReader dataReader = candidatePublicationDAO.GetAll(candidateId, sortColumn, pageNumber, pageSize))
            {
                publicationDTOs = ReadDTOList<CandidatePublicationDTO, int>(dataReader);
            }

            // The list is passed by ref, so the filter may replace it. It works only on the one
            // page the DAO returned, checking each row's CandidateId.
            CheckViewRightList(RightsTable, ref publicationDTOs, "CandidateId");

            return publicationDTOs;
        }

        /// <summary>
        /// Counts All CandidatePublications.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int candidateId)
        {
            // Unlike GetAll, this count applies no rights check or view filter of its own, so it
            // counts what the DAO returns for the candidate.
            ICandidatePublicationDAO candidatePublicationDAO =
                new CandidatePublicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            return (int)candidatePublicationDAO.CountGetAll(candidateId);

        }

        /// <summary>
        /// Retrieve CandidatePublication.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidatePublicationDTO GetById(int publicationId)
        {
            ICandidatePublicationDAO candidatePublicationDAO =
                new CandidatePublicationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // The view right is checked on the loaded record's CandidateId before the DTO is
            // returned, and the reader is disposed when the return leaves the using block.
            using (IDataReader dataReader = candidatePublicationDAO.GetById(publicationId))
            {
                CandidatePublicationDTO de = ReadDTO<CandidatePublicationDTO, int>(dataReader);

                CheckViewRight(RightsTable, de.CandidateId);

                return de;
            }
        }

        #endregion
    }
}
