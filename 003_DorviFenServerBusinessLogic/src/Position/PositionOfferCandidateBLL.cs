using System;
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

        private static readonly string RightsTable = "ANFRAGEN";

        #endregion "Constants"

        #region Property to column mapping

        public static readonly Dictionary<string, string> CompositeIdToColumnMapping =
            new Dictionary<string, string>
            {
                {"Id.PositionOfferId", "OFF_NO"}
                ,{"Id.CandidateId", "OFF_MANR"}
            };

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

        private List<Object> ConvertDTOToCommonRecord(PositionOfferCandidateDTO dto)
        {
            List<Object> resultParams =
                new List<object>
                    {
                        dto.Id.PositionOfferId
                        ,dto.Id.CandidateId
                        ,dto.Remarks
                    };

            return resultParams;
        }

        private object[] ConvertDTOToCreateRecord(PositionOfferCandidateDTO dto)
        {
            List<Object> resutParams = this.ConvertDTOToCommonRecord(dto);
            return resutParams.ToArray();
        }

        private object[] ConvertDTOToUpdateRecord(PositionOfferCandidateDTO dto)
        {
            List<Object> contactParams = this.ConvertDTOToCommonRecord(dto);
            return contactParams.ToArray();
        }

        /// <summary>
        /// Reads the mapped columns and the two key columns of one row
        /// </summary>
        private PositionOfferCandidateDTO ConvertRecordToDTO(IDataReader reader)
        {
            PositionOfferCandidateDTO dto = ConvertRecordToDTO<PositionOfferCandidateDTO, PositionOfferCandidateDTO.Identificator>(reader);
            dto.Id.PositionOfferId = (int)reader["OFF_NO"];
            dto.Id.CandidateId = (int)reader["OFF_MANR"];
            return dto;
        }

        #endregion

        #region Public methods

        protected override string MapPropertyToColumn(string propertiesNames)
        {
            var mapDictionaries =
                new List<Dictionary<string, string>>();
            mapDictionaries.Add(PropertyToColumnMapping);
            mapDictionaries.Add(CompositeIdToColumnMapping);
            string unmappedPropertiesNames;
            string result = base.MapPropertyToColumn(
                propertiesNames, mapDictionaries, out unmappedPropertiesNames);

            if (string.IsNullOrEmpty(unmappedPropertiesNames))
            {
                return RemoveLastComma(result.ToString());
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
            CheckFunctionalRightWithException(
                RightsTable,
                FunctionalRightsEnum.Create);

            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Create(ConvertDTOToCreateRecord(dto));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionOfferCandidateDTO dto)
        {
            CheckFunctionalRightWithException(
                RightsTable,
                FunctionalRightsEnum.Update);

            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Update(ConvertDTOToUpdateRecord(dto));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionOfferId, int candidateId)
        {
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
            string mappedSortField = MapPropertyToColumn(sortField);

            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            List<PositionOfferCandidateDTO> result = new List<PositionOfferCandidateDTO>();

            using (IDataReader reader =
                dao.GetAll(positionOfferId, mappedSortField, pageNumber, pageSize))
            {
                while (reader.Read())
                {
                    result.Add(ConvertRecordToDTO(reader));
                }
            }

            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionOfferId)
        {
            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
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
                if (reader.Read())
                {
                    return ConvertRecordToDTO(reader);
                }

                PositionOfferCandidateDTO result = new PositionOfferCandidateDTO();
                result.SetInvalidId();
                return result;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCandidate(int candidateId)
        {
            IPositionOfferCandidateDAO dao =
                new PositionOfferCandidateDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            return (int)(dao.CountGetByCandidate(candidateId));
        }

        #endregion
    }
}
