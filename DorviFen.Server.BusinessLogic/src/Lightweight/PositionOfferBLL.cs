/*
 * Serves lightweight position offers to authenticated callers. Create, update and delete are each
 * handed to a new Position.PositionOfferBLL. Reads go through the lightweight PositionOfferDAO,
 * opened with the current user's database information as a string and the user's name. Each list
 * read maps the sort property to a column, turns the reader into DTOs and applies the view right
 * on the ANFRAGEN rights table by position id. It then cleans every message with
 * StringUtility.StripNonValidXMLCharacters. The count methods query the same DAO without the
 * view-right or cleaning steps.
 */
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Helper;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.BusinessLogic.Lightweight
{
    /// <summary>
    /// Lightweight offers: reads use the lightweight DAO, which adds the client's data to each
    /// offer; writes go through the position offer BLL.
    /// </summary>
    public class PositionOfferBLL : BLLBase, IPositionOfferBLL
    {
        /// <summary>
        /// Rights table passed to CheckViewRight and CheckViewRightList;
        /// Position.PositionOfferCandidateBLL uses the same name for its functional rights.
        /// </summary>
        private static readonly string RightsTable = "ANFRAGEN";

        /// <summary>
        /// PropertyToColumn Mapping contains the client fields the lightweight DAO adds.
        /// </summary>
        public static readonly Dictionary<string, string> ClientPropertyToColumnMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"ClientGroup", "KONZERN"},
                                                                                   {"ClientCompany", "FIRMA"},
                                                                                   {"ClientDepartment", "ABTEILUNG"},
                                                                                   {"ClientLastName", "NACHNAME"},
                                                                                   {"ClientFirstName", "VORNAME"},
                                                                                   {"ClientSalutation", "ANREDE"},
                                                                                   {"ClientTitle", "TITEL"},
                                                                                   {"ClientFunction", "FUNKTION"},
                                                                                   {"ClientGroupId", "GROUP_ID"},
                                                                                   {"ClientCompanyId", "CO_ID"},
                                                                                   {"ClientLocationId", "LOC_ID"},
                                                                                   {"ClientDepartmentId", "DEP_ID"},
                                                                               };

        public PositionOfferBLL()
        {
            // Registers three mappings: the base and offer mappings of Position.PositionOfferBLL,
            // then the client columns the lightweight DAO adds. Callers can therefore sort on the
            // joined client fields, such as ClientLastName, which maps to NACHNAME.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(Position.PositionOfferBLL.PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(Position.PositionOfferBLL.PropertyToColumnMapping);
            m_mapDictionaries.Add(ClientPropertyToColumnMapping);
        }

        /// <summary>
        /// Works in place on the DTOs, so the list is not replaced. A null or empty Message is
        /// skipped, and any other message is replaced by the result of
        /// StringUtility.StripNonValidXMLCharacters.
        /// </summary>
        private void StripMessages(List<PositionOfferLDTO> list)
        {
			foreach(PositionOfferLDTO dto in list)
				if(!string.IsNullOrEmpty(dto.Message))
					dto.Message = StringUtility.StripNonValidXMLCharacters(dto.Message);
        }

        #region Core methods
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(PositionOfferLDTO dto)
        {
            // Each write builds a fresh Position.PositionOfferBLL, so whatever checks and record
            // conversion that class does apply here unchanged; the returned int is what its Create
            // returns.
            return new Position.PositionOfferBLL().Create(dto);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionOfferLDTO dto)
        {
            new Position.PositionOfferBLL().Update(dto);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionOfferId)
        {
            new Position.PositionOfferBLL().Delete(positionOfferId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionOfferLDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            // The sort property is mapped before the DAO is built, so if the mapping throws, no
            // query is sent.
            string sortColumn = MapPropertyToColumn(sortField);

            IPositionOfferDAO dao = new DataAccess.Lightweight.PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionOfferLDTO> list;
            // Disposing the reader here closes it once the DTOs are in memory, before the rights
            // check and the message cleaning run.
            using (IDataReader dataReader = dao.GetAll(positionId, sortColumn, pageNumber, pageSize))
            {
                list = ReadDTOList<PositionOfferLDTO, int>(dataReader);
            }

            // The list is passed by ref with the property name PositionId, so this call may hand
            // back a different list; StripMessages then works on whatever list comes back.
            CheckViewRightList(RightsTable, ref list, "PositionId");
            StripMessages(list);

			return list;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionId)
        {
            IPositionOfferDAO dao = new DataAccess.Lightweight.PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // The DAO's count result is cast explicitly to int.
            return (int)dao.CountGetAll(positionId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public PositionOfferLDTO GetById(int positionOfferId)
        {
            IPositionOfferDAO dao = new DataAccess.Lightweight.PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            using (IDataReader dataReader = dao.GetById(positionOfferId))
            {
                // The record must be read before the check, because the position id that
                // CheckViewRight needs comes from the DTO itself.
                PositionOfferLDTO dto = ReadDTO<PositionOfferLDTO, int>(dataReader);
                CheckViewRight(RightsTable, dto.PositionId);
				// This is the same cleaning as StripMessages, applied to the single DTO.
				if (!string.IsNullOrEmpty(dto.Message))
					dto.Message = StringUtility.StripNonValidXMLCharacters(dto.Message);
                return dto;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionOfferLDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize)
        {
            // This follows the same pipeline as GetAll, with the rows selected by client id in the
            // DAO.
            string sortColumn = MapPropertyToColumn(sortField);

            IPositionOfferDAO dao = new DataAccess.Lightweight.PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            List<PositionOfferLDTO> list;
            using (IDataReader dataReader = dao.GetByClient(clientId, sortColumn, pageNumber, pageSize))
            {
                list = ReadDTOList<PositionOfferLDTO, int>(dataReader);
            }

            CheckViewRightList(RightsTable, ref list, "PositionId");
            StripMessages(list);

			return list;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByClient(int clientId)
        {
            IPositionOfferDAO dao = new DataAccess.Lightweight.PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // The offers for the client are counted without mapping or rights steps; the result is
            // cast to int.
            return (int)dao.CountGetByClient(clientId);
        }
        #endregion
    }
}
