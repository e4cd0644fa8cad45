/*
 * Handles offers that belong to a position. Each offer's access follows its owning position:
 * besides the functional right on ANFRAGEN, writes check a data right on the offer's PositionId,
 * and reads pass the results through view-right checks keyed on PositionId. Update loads the
 * stored offer first, so moving an offer from one position to another needs update rights on both.
 * The read methods also remove characters that are not valid in XML from Message before they
 * return. The DAO receives the current user's name as well as the database information.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Helper;
using DorviFen.Common.DTO.Position;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.DataAccess.Position;
using DorviFen.Server.DataAccess.Position.Interface;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Position
{
    public class PositionOfferBLL : BLLBase, IPositionOfferBLL
    {
        /// <summary>
        /// One rights table name serves both the functional checks and the per-position data and
        /// view checks.
        /// </summary>
        private static readonly string RightsTable = "ANFRAGEN";

        /// <summary>
        /// The key column is kept apart from the editable columns; the constructor registers both
        /// dictionaries.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"Id", "OFF_NO"},
                                                                               };

        /// <summary>
        /// Seventeen editable properties, listed in the same order as the values in
        /// ConvertDTOToCommonRecord.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"PositionId", "OFF_AFNR"},
                                                                                   {"ClientId", "OFF_KDNR"},
                                                                                   {"Title", "OFF_TITLE"},
                                                                                   {"Status", "OFF_STATUS"},
                                                                                   {"Man", "OFF_MAN"},
                                                                                   {"Stage", "OFF_STAGE"},
                                                                                   {"DateStart", "OFF_STARTDATE"},
                                                                                   {"DateEnd", "OFF_ENDDATE"},
                                                                                   {"Subject", "OFF_SUBJECT"},
                                                                                   {"Message", "OFF_MSG"},
                                                                                   {"CandidateDescription", "OFF_CA"},
                                                                                   {"Sent", "OFF_SENT"},
                                                                                   {"DateSent", "OFF_SENTDATE"},
                                                                                   {"UserSent", "OFF_SENTUSER"},
                                                                                   {"Attachment", "OFF_ATTACH"},
                                                                                   {"To", "OFF_TO"},
                                                                                   {"CC", "OFF_CC"},
                                                                               };

        /// <summary>
        /// Registers the base and editable mappings in the inherited field; unlike ProjectBLL, no
        /// DTO-to-table mapping is set.
        /// </summary>
        public PositionOfferBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        /// <summary>
        /// Builds seventeen values in a fixed order from PositionId to CC; Id is left out. The DAO
        /// reads them by position, so this order must match the column order it expects.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(PositionOfferDTO dto)
        {
			List<object> record = new List<object>	{
			                                        	dto.PositionId,
														dto.ClientId,
														dto.Title,
														dto.Status,
														dto.Man,
														dto.Stage,
														dto.DateStart,
														dto.DateEnd,
														dto.Subject,
														dto.Message,
														dto.CandidateDescription,
														dto.Sent,
														dto.DateSent,
														dto.UserSent,
														dto.Attachment,
														dto.To,
														dto.CC
			                                        };

            return record;
        }

        /// <summary>
        /// The create record has no Id; dao.Create returns the new key.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(PositionOfferDTO dto)
        {
            List<object> record = ConvertDTOToCommonRecord(dto);

            return record.ToArray();
        }

        /// <summary>
        /// Id goes in at index 0 ahead of the seventeen common values, giving eighteen entries.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(PositionOfferDTO dto)
        {
            List<object> record = ConvertDTOToCommonRecord(dto);
            record.Insert(0, dto.Id);
            return record.ToArray();
        }

        #region Core methods
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(PositionOfferDTO dto)
        {
            // Creating an offer needs the Update data right on its target position, checked before
            // the functional Create right.
            CheckDataRightById(RightsTable, dto.PositionId,DataRightsEnum.Update);
            CheckFunctionalRightWithException(RightsTable,FunctionalRightsEnum.Create);

            // The DAO also receives the current user's name, which ProjectDAO in the contract
            // layer does not get.
            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            object result = dao.Create(ConvertDTOToCreateRecord(dto));

            // A DBNull result becomes -1; otherwise the value is converted with Convert.ToInt32.
            int id = (result is DBNull) ? -1 : Convert.ToInt32(result);
            return id;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionOfferDTO dto)
        {
            // The DAO is built before any check, because the stored offer must be read to learn
            // its current position.
            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            PositionOfferDTO stored;
            using (IDataReader dataReader = dao.GetById(dto.Id))
            {
                // The reader is disposed at the end of the block, before the rights checks and the
                // update run.
                stored = ReadDTO<PositionOfferDTO, int>(dataReader);
            }

            // When the offer moves, for example from stored position 5 to position 8, Update
            // rights are checked on 5 and then on 8. When the position is unchanged, or ReadDTO
            // returned null, only the target position is checked.
            if (stored != null && stored.PositionId != dto.PositionId)
                CheckDataRightById(RightsTable, stored.PositionId,DataRightsEnum.Update);
            CheckDataRightById(RightsTable, dto.PositionId,DataRightsEnum.Update);
            // The functional right is checked last, after both data checks.
            CheckFunctionalRightWithException(RightsTable,FunctionalRightsEnum.Update);

            // The write happens only after every check has returned.
            dao.Update(ConvertDTOToUpdateRecord(dto));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionOfferId)
        {
            // Delete goes through the public GetById, which runs a view-right check on the
            // position, so deleting also needs view rights there. The Delete data right and the
            // functional right come after it.
            PositionOfferDTO dto = GetById(positionOfferId);
            CheckDataRightById(RightsTable, dto.PositionId,DataRightsEnum.Delete);
            CheckFunctionalRightWithException(RightsTable,FunctionalRightsEnum.Delete);

            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            dao.Delete(positionOfferId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionOfferDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            // sortField is a DTO property name and is mapped to a column before it reaches the
            // DAO.
            string sortColumn = MapPropertyToColumn(sortField);

            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionOfferDTO> list;
            using (IDataReader dataReader = dao.GetAll(positionId, sortColumn, pageNumber, pageSize))
            {
                // The list is built and the reader disposed before any rights filtering runs.
                list = ReadDTOList<PositionOfferDTO, int>(dataReader);
            }

            // The view check works on each item's PositionId, named by the string argument. The
            // list is passed by ref, so the helper can replace it, and the loop and return below
            // use whatever list it leaves.
            CheckViewRightList(RightsTable, ref list, "PositionId");
                
			// Cleaning runs on the DTOs in memory, after the reader is closed; a null or empty
			// Message is left as it is.
			foreach(PositionOfferDTO dto in list)
				if(!string.IsNullOrEmpty(dto.Message))
					dto.Message = StringUtility.StripNonValidXMLCharacters(dto.Message);

			return list;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionId)
        {
            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Unlike GetAll, this count passes through no view-right check.
            return (int)dao.CountGetAll(positionId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public PositionOfferDTO GetById(int id)
        {
            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            using (IDataReader dataReader = dao.GetById(id))
            {
                // The order is read, then view check on the owning position, then cleaning of
                // Message. The reader is disposed when the method returns from inside the using
                // block.
                PositionOfferDTO dto = ReadDTO<PositionOfferDTO, int>(dataReader);
                CheckViewRight(RightsTable, dto.PositionId);
				if (!string.IsNullOrEmpty(dto.Message))
					dto.Message = StringUtility.StripNonValidXMLCharacters(dto.Message);
                return dto;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionOfferDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize)
        {
            // Same steps as GetAll, with rows chosen by client instead of by position.
            string sortColumn = MapPropertyToColumn(sortField);

            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            List<PositionOfferDTO> list;
            using (IDataReader dataReader = dao.GetByClient(clientId, sortColumn, pageNumber, pageSize))
            {
                list = ReadDTOList<PositionOfferDTO, int>(dataReader);
            }

            // The same per-position view check as GetAll runs on the client's offers.
            CheckViewRightList(RightsTable, ref list, "PositionId");

			// Each remaining item has its Message cleaned the same way as in GetAll.
			foreach(PositionOfferDTO dto in list)
				if(!string.IsNullOrEmpty(dto.Message))
					dto.Message = StringUtility.StripNonValidXMLCharacters(dto.Message);

			return list;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByClient(int clientId)
        {
            IPositionOfferDAO dao = new PositionOfferDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Count by client, without any view-right check.
            return (int)dao.CountGetByClient(clientId);
        }
        #endregion
    }
}
