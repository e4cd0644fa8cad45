/*
 * Serves the candidates linked to a position offer in their lightweight form. Writes are delegated
 * to a new Position.PositionOfferCandidateBLL on each call. Reads use the lightweight
 * PositionOfferCandidateDAO, opened with only the current user's database string. Sort fields are
 * mapped through the remarks mapping, the candidate name fields and, per call, the composite-key
 * mapping. After the base conversion, each record has its two key columns copied into the DTO's
 * Id.
 */
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.BusinessLogic.Lightweight
{
    /// <summary>
    /// Lightweight offer candidates: reads use the lightweight DAO, which adds the candidate's
    /// name to each link; writes go through the position offer candidate BLL.
    /// </summary>
    public class PositionOfferCandidateBLL : BLLBase, IPositionOfferCandidateBLL
    {
        /// <summary>
        /// PropertyToColumn Mapping contains the candidate fields the lightweight DAO adds.
        /// </summary>
        public static readonly Dictionary<string, string> CandidatePropertyToColumnMapping = new Dictionary<string, string>
        {
            {"CandidateTitle", "TITEL"},
            {"CandidateSalutation", "ANREDE"},
            {"CandidateLastName", "NACHNAME"},
            {"CandidateFirstName", "VORNAME"}
        };

        public PositionOfferCandidateBLL()
        {
            // The composite key mapping is left out here; MapPropertyToColumn adds it to a copy on
            // each call.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(Position.PositionOfferCandidateBLL.PropertyToColumnMapping);
            m_mapDictionaries.Add(CandidatePropertyToColumnMapping);
        }

        /// <summary>
        /// Names the base overload cannot map come back in unmappedPropertiesNames, and any such
        /// name makes the call throw DorviFenAPIWrongArgumentException with NoMapForProperty. For
        /// example, "Id.CandidateId" is found in CompositeIdToColumnMapping and gives OFF_MANR, and
        /// the trailing comma is trimmed by RemoveLastComma.
        /// </summary>
        protected override string MapPropertyToColumn(string propertiesNames)
        {
            // The copy keeps the shared m_mapDictionaries free of the key mapping, so repeated
            // calls do not keep adding it.
            var mapDictionaries = new List<Dictionary<string, string>>(m_mapDictionaries);
            mapDictionaries.Add(Position.PositionOfferCandidateBLL.CompositeIdToColumnMapping);
            string unmappedPropertiesNames;
            string result = base.MapPropertyToColumn(propertiesNames, mapDictionaries, out unmappedPropertiesNames);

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

        /// <summary>
        /// Reads the mapped columns and the two key columns of one row
        /// </summary>
        protected override T ConvertRecordToDTO<T, U>(IDataReader dataReader)
        {
            // The base conversion fills the mapped fields. OFF_NO and OFF_MANR are then cast
            // directly to int into the composite Id, so both columns must be present and non-null
            // in every row, or the cast throws.
            T dto = base.ConvertRecordToDTO<T, U>(dataReader);
            PositionOfferCandidateLDTO offerCandidate = dto as PositionOfferCandidateLDTO;
            offerCandidate.Id.PositionOfferId = (int)dataReader["OFF_NO"];
            offerCandidate.Id.CandidateId = (int)dataReader["OFF_MANR"];
            return dto;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Create(PositionOfferCandidateLDTO dto)
        {
            // All three writes pass the lightweight DTO straight to the position BLL, which does
            // the rights check and the record building.
            new Position.PositionOfferCandidateBLL().Create(dto);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionOfferCandidateLDTO dto)
        {
            new Position.PositionOfferCandidateBLL().Update(dto);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionOfferId, int candidateId)
        {
            new Position.PositionOfferCandidateBLL().Delete(positionOfferId, candidateId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionOfferCandidateLDTO> GetAll(int positionOfferId, string sortField, int pageNumber, int pageSize)
        {
            // Mapping the sort field can throw for an unknown name before the DAO is created.
            string sortColumn = MapPropertyToColumn(sortField);

            IPositionOfferCandidateDAO dao = new DataAccess.Lightweight.PositionOfferCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader reader = dao.GetAll(positionOfferId, sortColumn, pageNumber, pageSize))
            {
                // The key type is the composite Identificator of offer id and candidate id.
                // Returning inside the using block disposes the reader once the list is built.
                return ReadDTOList<PositionOfferCandidateLDTO, PositionOfferCandidateLDTO.Identificator>(reader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionOfferId)
        {
            IPositionOfferCandidateDAO dao = new DataAccess.Lightweight.PositionOfferCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The result is cast to int, like the other count methods.
            return (int)dao.CountGetAll(positionOfferId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public PositionOfferCandidateLDTO GetById(int positionOfferId, int candidateId)
        {
            IPositionOfferCandidateDAO dao = new DataAccess.Lightweight.PositionOfferCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader reader = dao.GetById(positionOfferId, candidateId))
            {
                // The composite Id of the returned DTO is filled by the ConvertRecordToDTO
                // override above.
                return ReadDTO<PositionOfferCandidateLDTO, PositionOfferCandidateLDTO.Identificator>(reader);
            }
        }
    }
}
