/*
 * Handles the link between a position offer and a candidate. The link is keyed by offer id
 * (OFF_NO) and candidate id (OFF_MANR) and carries a remarks column. Create, update and delete
 * first check the matching functional right on the ANFRAGEN rights table. They then pass the DAO
 * either a flat record or the two key values. Reads map the sort property, turn rows into DTOs and
 * fill the composite Id from the key columns. Every method opens its own DAO with the current
 * user's database string, so no DAO outlives a call.
 */
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Position;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.DataAccess.Position;
using DorviFen.Server.DataAccess.Position.Interface;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Resources;

namespace DorviFen.Server.BusinessLogic.Position
{
    public class PositionOfferCandidateBLL : BLLBase, IPositionOfferCandidateBLL
    {
        #region "Constants"

        /// <summary>
        /// Rights table checked for the Create, Update and Delete functional rights.
        /// </summary>
        private static readonly string RightsTable = "ANFRAGEN";

        #endregion "Constants"

        #region Property to column mapping

        /// <summary>
        /// Maps the composite Id's two parts to their key columns. It is kept apart from
        /// PropertyToColumnMapping, and both this class and the lightweight BLL add it only inside
        /// MapPropertyToColumn.
        /// </summary>
        public static readonly Dictionary<string, string> CompositeIdToColumnMapping =
            new Dictionary<string, string>
            {
                {"Id.PositionOfferId", "OFF_NO"}
                ,{"Id.CandidateId", "OFF_MANR"}
            };

        /// <summary>
        /// Remarks is the only non-key column; the lightweight BLL registers this mapping as well.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>
            {
                {"Remarks", "OFF_REMARKS"}
            };

        #endregion

        public PositionOfferCandidateBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #region Convert

        /// <summary>
        /// The field order is offer id, candidate id, remarks. The DAO's Create and Update both
        /// receive this array as is, so the order must match what they expect.
        /// </summary>
        private object[] ConvertDTOToRecord(PositionOfferCandidateDTO dto)
        {
            return new object[]
                {
                    dto.Id.PositionOfferId
                    ,dto.Id.CandidateId
                    ,dto.Remarks
                };
        }

        /// <summary>
        /// Reads the mapped columns and the two key columns of one row
        /// </summary>
        protected override T ConvertRecordToDTO<T, U>(IDataReader dataReader)
        {
            // The base fills the mapped fields; the key columns are then cast directly to int, so
            // a null OFF_NO or OFF_MANR makes the cast throw.
            T dto = base.ConvertRecordToDTO<T, U>(dataReader);
            PositionOfferCandidateDTO offerCandidate = dto as PositionOfferCandidateDTO;
            offerCandidate.Id.PositionOfferId = (int)dataReader["OFF_NO"];
            offerCandidate.Id.CandidateId = (int)dataReader["OFF_MANR"];
            return dto;
        }

        #endregion

        #region Public methods

        protected override string MapPropertyToColumn(string propertiesNames)
        {
            // The list is built from the two static mappings alone, not from m_mapDictionaries.
            // "Remarks" gives OFF_REMARKS, while an unknown name such as "Foo" lands in
            // unmappedPropertiesNames and the call throws DorviFenAPIWrongArgumentException.
            var mapDictionaries =
                new List<Dictionary<string, string>>();
            mapDictionaries.Add(PropertyToColumnMapping);
            mapDictionaries.Add(CompositeIdToColumnMapping);
            string unmappedPropertiesNames;
            string result = base.MapPropertyToColumn(
                propertiesNames, mapDictionaries, out unmappedPropertiesNames);

            if (string.IsNullOrEmpty(unmappedPropertiesNames))
            {
                return RemoveLastComma(result);
            }
            else
            {
                throw new DorviFenAPIWrongArgumentException(
                    ASE4001.NoMapForProperty,
                    string.Format(
                        Messages.MapArgumentExceptionMessageFormat,
                        RemoveLastComma(unmappedPropertiesNames)));
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Create(PositionOfferCandidateDTO dto)
        {
            // The right is checked before the DAO is created, so if the check throws, nothing is
            // written.
            CheckFunctionalRightWithException(
                RightsTable,
                FunctionalRightsEnum.Create);

            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Create(ConvertDTOToRecord(dto));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionOfferCandidateDTO dto)
        {
            // Update requires the Update right on the same table and writes the same record layout
            // as Create.
            CheckFunctionalRightWithException(
                RightsTable,
                FunctionalRightsEnum.Update);

            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Update(ConvertDTOToRecord(dto));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionOfferId, int candidateId)
        {
            // Delete needs only the two key values, after the Delete right passes.
            CheckFunctionalRightWithException(
                RightsTable,
                FunctionalRightsEnum.Delete);

            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Delete(positionOfferId, candidateId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionOfferCandidateDTO> GetAll(
            int positionOfferId, string sortField, int pageNumber, int pageSize)
        {
            // Reads demand authentication only; no functional right is checked here.
            string mappedSortField = MapPropertyToColumn(sortField);

            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            // Returning inside the using block disposes the reader after the list is fully read.
            using (IDataReader reader =
                dao.GetAll(positionOfferId, mappedSortField, pageNumber, pageSize))
            {
                return ReadDTOList<PositionOfferCandidateDTO, PositionOfferCandidateDTO.Identificator>(reader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionOfferId)
        {
            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            // The count from the DAO is cast to int.
            return (int)(dao.CountGetAll(positionOfferId));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public PositionOfferCandidateDTO GetById(int positionOfferId, int candidateId)
        {
            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = dao.GetById(positionOfferId, candidateId))
            {
                // The composite Id is filled by the ConvertRecordToDTO override.
                return ReadDTO<PositionOfferCandidateDTO, PositionOfferCandidateDTO.Identificator>(reader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCandidate(int candidateId)
        {
            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            // Counts the links of one candidate across all offers, cast to int.
            return (int)(dao.CountGetByCandidate(candidateId));
        }

        #endregion
    }
}
