using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using DorviFen.Common.DTO;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Server.DataAccess.Base;

namespace DorviFen.Server.BusinessLogic.Candidate
{
    /// <summary>
    /// Business logic for a candidate's photo. Each public method demands an authenticated
    /// principal, checks rights against RightsTable, then creates a new DAO on the current user's
    /// database.
    /// </summary>
    public class CandidatePhotoBLL : BLLBase, ICandidatePhotoBLL
    {
        #region Variables
        // Rights table name
        private readonly string RightsTable = "MITARBEITER";

        /// <summary>
        /// Passed to every DAO so the data access uses the same mode as the rights table chosen in
        /// the constructor.
        /// </summary>
        private readonly bool IsSmartCV;
        #endregion

        // Initiate the mapper dictionaries for this BLL

        #region PropertyToColumn mapping dictionaries

        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string> {
            { "Id", "MANR" },            // ID
            { "CreationDate",   "ERFDATUM" },
            { "ChangeDate", "AENDDATUM" },
            { "CreatedBy",  "CREATOR" },
            { "LastEditor", "LAST_EDITOR" }
        };

        /// <summary>
        /// Photo maps to FOTO. The photo's Id maps to MANR through the base mapping, so a photo is
        /// keyed by the candidate's id.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string> {
            { "Photo", "FOTO" }
        };
        #endregion


        #region Constructors

        public CandidatePhotoBLL(bool isSmartCV)
        {
            IsSmartCV = isSmartCV;
            if (isSmartCV)
            {
                // In SmartCV mode every rights check runs against SMARTCV instead of MITARBEITER.
                this.RightsTable = "SMARTCV";
            }
            
            // Both maps are kept together, so the base columns and FOTO are mapped in one lookup
            // list.
            m_mapDictionaries = new List<Dictionary<string, string>>
            {
                PropertyToColumnBaseMapping,
                PropertyToColumnMapping
            };
        }
        #endregion

        #region Converter private functions
        /// <summary>
        /// Convert DTO to list of common parameters for create or update photo
        /// </summary>
        private List<Object> ConvertDTOToCommonRecord(CandidatePhotoDTO photo)
        {
            // The DAO receives these values as a positional array, so the order Id, Photo, current
            // user name must stay as it is.
            return new List<Object>
            {
                photo.Id,
                photo.Photo,
                CurrentUserIdentity.Name
            };
        }

        /// <summary>
        /// Convert DTO to an array of objects for send to DAO for creating new photo
        /// </summary>
        private object[] ConvertDTOToCreateRecord(CandidatePhotoDTO photo)
        {
            List<Object> converted = ConvertDTOToCommonRecord(photo);

            // Create sends exactly the same three values as update.
            return converted.ToArray();
        }

        /// <summary>
        /// Convert DTO to an array of objects for send to DAO for updating photo
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(CandidatePhotoDTO photo)
        {
            List<Object> converted = ConvertDTOToCommonRecord(photo);

            return converted.ToArray();
        }
        #endregion

        #region ICandidatePhotoBLL methods
        /// <summary>
        /// Create a new Photo
        /// </summary>
        /// <param name="photo">The data for the new creation of a photo</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Create(CandidatePhotoDTO photo)
        {
            // Security check
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

            // Create photoDAO instance
            ICandidatePhotoDAO dao = new CandidatePhotoDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // If no error occurs then call the create method in photoDAO instance
            dao.Create(ConvertDTOToCreateRecord(photo));
        }

        /// <summary>
        /// Update a Photo
        /// </summary>
        /// <param name="photo">The photo to be updated</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidatePhotoDTO photo)
        {
            // Security check
            CheckDataRightById(RightsTable, photo.Id, DataRightsEnum.Update, null);
            // Both checks run before any DAO is created, so nothing reaches the database if a
            // check throws.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Edit);

            // Create photoDAO instance
            ICandidatePhotoDAO dao = new CandidatePhotoDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // If no error occurs then call the update method in photoDAO instance
            dao.Update(ConvertDTOToUpdateRecord(photo));
        }

        /// <summary>
        /// Delete a Photo using photoId
        /// </summary>
        /// <param name="photoId">The Id of the photo should be deleted</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(Int32 photoId)
        {
            // Security check
            CheckDataRightById(RightsTable, photoId, DataRightsEnum.Delete, null);
            // Deleting needs the functional Delete right, not Edit.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            // Create photoDAO instance
            ICandidatePhotoDAO dao = new CandidatePhotoDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // If no error occurs and no constraint exists then call the Delete method of photoDAO
            dao.Delete(photoId);
        }

        /// <summary>
        /// Get photo by id
        /// </summary>
        /// <param name="photoId">The Id of the photo to be retrieved </param>
        /// <returns>The DTO of the photo to be retrieved</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidatePhotoDTO GetById(Int32 photoId)
        {
            // Data right check
            CheckViewRight(RightsTable, photoId);

            // Create photoDAO instance
            ICandidatePhotoDAO dao = new CandidatePhotoDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            // If no error occurs then call the method to read the DTO from the table
            using (IDataReader reader = dao.GetById(photoId))
            {
                // The reader is disposed by the using block once the DTO has been read.
                return ReadDTO<CandidatePhotoDTO, Int32>(reader);
            }
        }
        #endregion

    }
}
