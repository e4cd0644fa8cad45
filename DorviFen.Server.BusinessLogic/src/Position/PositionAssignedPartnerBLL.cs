/*
 * Handles the business logic for partners assigned to a position; each record is keyed by a
 * composite id made of a position id and a client id. Rights are checked against the "ANFRAGEN"
 * table, and data and view rights are keyed on the position id. Create and Update only act when
 * dto.IsValidId is true, and otherwise return without error. Reads use the overridden
 * ConvertRecordToDTO, which fills the composite id from the NR and KDNR columns. Sorting uses the
 * overridden MapPropertyToColumn, which accepts both ordinary property names and
 * "Id.PositionId"/"Id.ClientId", and throws DorviFenAPIWrongArgumentException for any other name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using System.Linq;
using DorviFen.Common.DTO.Base;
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
    public class PositionAssignedPartnerBLL : BLLBase, IPositionAssignedPartnerBLL
    {
        #region "Constants"

        private static readonly string RightsTable = "ANFRAGEN";        

        #endregion "Constants"

        #region Property to column mapping

        /// <summary>
        /// Key mappings used only by the MapPropertyToColumn override, so that callers can sort by
        /// either part of the composite id.
        /// </summary>
        public static readonly Dictionary<string, string> CompositeIdToColumnMapping =
            new Dictionary<string, string>
            {
                {"Id.PositionId", "NR"}
                ,{"Id.ClientId", "KDNR"}
            };

        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>
            {
                {"User", "BEARBEITER"}
                ,{"Action", "AKTION"}
                ,{"Rating", "RATE"}
                ,{"Remarks", "REMARKS"}
            };

        #endregion

        public PositionAssignedPartnerBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            // Only the non-key map is registered with the base class; the composite id is filled
            // separately when each record is converted.
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #region Convert

        private List<Object> ConvertDTOToCommonRecord(PositionAssignedPartnerDTO dto)
        {
            // The positional order is PositionId, ClientId, User, Action, Rating, Remarks, so the
            // composite key always occupies the first two slots.
            List<Object> resultParams =
                new List<object>
                    {
                        dto.Id.PositionId
                        ,dto.Id.ClientId
                        ,dto.User
                        ,dto.Action
                        ,dto.Rating
                        ,dto.Remarks
                    };

            return resultParams;
        }

        private object[] ConvertDTOToCreateRecord(PositionAssignedPartnerDTO dto)
        {
            List<Object> resutParams = this.ConvertDTOToCommonRecord(dto);
            return resutParams.ToArray();
        }

        private object[] ConvertDTOToUpdateRecord(PositionAssignedPartnerDTO dto)
        {
            // Unlike a single-key update, nothing is prepended here: the key is already in the
            // first two slots of the common record.
            List<Object> contactParams = this.ConvertDTOToCommonRecord(dto);
            return contactParams.ToArray();
        }

        // The key columns are not in the map: each row's composite id is read here
        protected override T ConvertRecordToDTO<T, U>(IDataReader dataReader)
        {
            // Works only when T is PositionAssignedPartnerDTO, because the as-cast would otherwise
            // give null. NR and KDNR must hold non-null ints, or the unboxing casts throw.
            T dto = base.ConvertRecordToDTO<T, U>(dataReader);
            PositionAssignedPartnerDTO partner = dto as PositionAssignedPartnerDTO;
            partner.Id.PositionId = (int)dataReader["NR"];
            partner.Id.ClientId = (int)dataReader["KDNR"];
            return dto;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Searches both the property map and the composite-key map, so "Id.ClientId" resolves to
        /// KDNR and "Rating" to RATE.
        /// </summary>
        protected override string MapPropertyToColumn(string propertiesNames)
        {
            var mapDictionaries =
                new List<Dictionary<string, string>>();
            mapDictionaries.Add(PropertyToColumnMapping);
            mapDictionaries.Add(CompositeIdToColumnMapping);
            string unmappedPropertiesNames;
            string result = base.MapPropertyToColumn(
                propertiesNames, mapDictionaries, out unmappedPropertiesNames);

            // If even one requested name has no mapping, an exception is thrown that lists the
            // unmapped names, and nothing is returned.
            if (string.IsNullOrEmpty(unmappedPropertiesNames))
            {
                return RemoveLastComma(result.ToString());
            }
            else
            {
                throw new DorviFenAPIWrongArgumentException(
                    (int)APIExceptionEnum.ArgumentException,
                    string.Format(
                        Messages.MapArgumentExceptionMessageFormat,
                        RemoveLastComma(unmappedPropertiesNames)));
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Create(PositionAssignedPartnerDTO dto)
        {
            // An invalid id causes a silent no-op: no rights are checked and nothing is written.
            if (dto.IsValidId)
            {
                //create check rights
                CheckFunctionalRightWithException(
                    RightsTable,
                    FunctionalRightsEnum.Create);

                IPositionAssignedPartnerDAO dao =
                    new PositionAssignedPartnerDAO(
                        this.CurrentUserIdentity.DatabaseInformation.ToString());
                dao.Create(ConvertDTOToCreateRecord(dto));
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionAssignedPartnerDTO dto)
        {
            // Checks the position's data right, then requires both the Update and the Manage
            // functional rights before writing.
            if (dto.IsValidId)
            {
                //check exists
                CheckDataRightById(RightsTable,
                    dto.Id.PositionId, DataRightsEnum.Update, null);
                CheckFunctionalRightWithException(
                    RightsTable,
                    FunctionalRightsEnum.Update);
                CheckFunctionalRightWithException(
                    RightsTable,
                    FunctionalRightsEnum.Manage);

                IPositionAssignedPartnerDAO dao =
                    new PositionAssignedPartnerDAO(
                        this.CurrentUserIdentity.DatabaseInformation.ToString());
                dao.Update(ConvertDTOToUpdateRecord(dto));
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionId, int clientId)
        {
            // Loads the stored row first; GetById checks the view right on positionId before the
            // data right is checked against the stored PositionId.
            PositionAssignedPartnerDTO objDTO =
                GetById(positionId, clientId);
            CheckDataRightById(RightsTable,
                objDTO.Id.PositionId, DataRightsEnum.Delete, null);

            CheckFunctionalRightWithException(
                RightsTable,
                FunctionalRightsEnum.Delete);

            IPositionAssignedPartnerDAO dao =
                new PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Delete(positionId, clientId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionAssignedPartnerDTO> GetAll(
            int positionId, string sortField, int pageNumber, int pageSize)
        {
            // An unknown sort name throws here, before a DAO is created or the database is
            // queried.
            string mappedSortField = MapPropertyToColumn(sortField);

            IPositionAssignedPartnerDAO dao =
                new PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            List<PositionAssignedPartnerDTO> result;

            using (IDataReader reader = 
                dao.GetAll(positionId,mappedSortField, pageNumber, pageSize))
            {
                result =
                    ReadDTOList<PositionAssignedPartnerDTO, PositionAssignedPartnerDTO.Identificator>(reader);                
            }

            // Filters by the view right on each item's PositionId, taken through the selector
            // lambda rather than a property name.
            CheckViewRightList<PositionAssignedPartnerDTO, PositionAssignedPartnerDTO.Identificator>(
                RightsTable, ref result, dto => dto.Id.PositionId);                        
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionId)
        {
            // Apart from requiring authentication, this count checks no rights.
            IPositionAssignedPartnerDAO dao =
                new PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            return (int)(dao.CountGetAll(positionId));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public PositionAssignedPartnerDTO GetById(int positionId, int clientId)
        {     
            // The view right is checked against the supplied positionId before the row is read.
            CheckViewRight(RightsTable, positionId);
            IPositionAssignedPartnerDAO dao =
                new PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());                       
            PositionAssignedPartnerDTO result = null;

            using (IDataReader reader = dao.GetById(positionId, clientId))
            {
                result = ReadDTO<PositionAssignedPartnerDTO, PositionAssignedPartnerDTO.Identificator>(reader);                
            }

            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByClient(int clientId)
        {
            IPositionAssignedPartnerDAO dao =
                new PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            // Counts the assignments for a client, with no rights check beyond authentication.
            return (int)(dao.CountGetByClient(clientId));                        
        }

        #endregion
    }
}
