/*
 * Serves the partners assigned to a position in lightweight form. Reads build a lightweight DAO
 * from the current user's database information and name. They turn each row into a DTO whose
 * composite id comes from the NR and KDNR columns, and they check view rights by position. Create,
 * update and delete are passed unchanged to a new Position.PositionAssignedPartnerBLL. Sort fields
 * are mapped through this class's columns plus that class's composite-id mapping, and a name
 * without a mapping raises an exception.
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
    /// Lightweight assigned partners: reads use the lightweight DAO, which adds the partner
    /// client's data to each link; writes go through the position assigned partner BLL.
    /// </summary>
    public class PositionAssignedPartnerBLL : BLLBase, IPositionAssignedPartnerBLL
    {
        #region "Constants"

        /// <summary>
        /// Rights are checked on this table using the position id, never the partner client's id.
        /// </summary>
        private static readonly string RightsTable = "ANFRAGEN";

        #endregion "Constants"

        #region Property to column mapping

        /// <summary>
        /// Covers only the non-key columns. The composite-id columns come from
        /// Position.PositionAssignedPartnerBLL.CompositeIdToColumnMapping when sort fields are
        /// mapped.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>
            {
                {"User", "AFKDPARTNER_BEARBEITER"}
                ,{"Action", "AKTION"}
                ,{"Rating", "RATE"}
                ,{"Remarks", "REMARKS"}
                ,{"ClientCompany", "FIRMA"}
                ,{"ClientFunction", "FUNKTION"}
                ,{"ClientCompanyId", "CO_ID"}
                ,{"ClientLastName", "NACHNAME"}
                ,{"ClientFirstName", "VORNAME"}
                ,{"ClientSalutation", "ANREDE"}
                ,{"ClientTitle", "TITEL"}
                ,{"ClientPhone", "TELEFON"}
                ,{"ClientCell", "TELMOBIL"}
                ,{"ClientPhoneOther", "TELSONST"}
                ,{"ClientEmail", "EMAIL"}
                ,{"ClientEmail2", "EMAIL2"}
                ,{"ClientEmail3", "EMAIL3"}
                ,{"ClientRights", "RST"}
                ,{"ClientUser", "BEARBEITER"}
            };

        #endregion

        public PositionAssignedPartnerBLL()
        {
            // Registers only this class's table. The MapPropertyToColumn override below builds its
            // own list and does not read m_mapDictionaries.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #region Convert

        /// <summary>
        /// Reads the mapped columns and the two key columns of one row
        /// </summary>
        protected override T ConvertRecordToDTO<T, U>(IDataReader dataReader)
        {
            // The base conversion fills the mapped properties, and the two id parts are then read
            // by column name. Every ReadDTO and ReadDTOList call in this class asks for
            // PositionAssignedPartnerLDTO.
            T dto = base.ConvertRecordToDTO<T, U>(dataReader);
            PositionAssignedPartnerLDTO partner = dto as PositionAssignedPartnerLDTO;
            // Unboxing casts: NR and KDNR must come back as Int32, and a DBNull value throws
            // InvalidCastException.
            partner.Id.PositionId = (int)dataReader["NR"];
            partner.Id.ClientId = (int)dataReader["KDNR"];
            return dto;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds its own dictionary list so the composite id parts can be sorted on. It returns
        /// the mapped columns only when every property name was mapped.
        /// </summary>
        protected override string MapPropertyToColumn(string propertiesNames)
        {
            var mapDictionaries =
                new List<Dictionary<string, string>>();
            mapDictionaries.Add(PropertyToColumnMapping);
            mapDictionaries.Add(Position.PositionAssignedPartnerBLL.CompositeIdToColumnMapping);
            string unmappedPropertiesNames;
            string result = base.MapPropertyToColumn(
                propertiesNames, mapDictionaries, out unmappedPropertiesNames);

            // Both the mapped result and the list of unmapped names pass through RemoveLastComma
            // before they are used.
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
        public void Create(PositionAssignedPartnerLDTO dto)
        {
            // Each write builds a fresh Position.PositionAssignedPartnerBLL and passes the
            // arguments through unchanged; this class adds only the authentication demand.
            new Position.PositionAssignedPartnerBLL().Create(dto);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionAssignedPartnerLDTO dto)
        {
            new Position.PositionAssignedPartnerBLL().Update(dto);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int partnerId, int clientId)
        {
            new Position.PositionAssignedPartnerBLL().Delete(partnerId, clientId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionAssignedPartnerLDTO> GetAll(
            int positionId, string sortField, int pageNumber, int pageSize)
        {
            // The sort field is mapped first, so an unknown property throws before any DAO is
            // created.
            string mappedSortField = MapPropertyToColumn(sortField);

            IPositionAssignedPartnerDAO dao =
                new DataAccess.Lightweight.PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString(), this.CurrentUserIdentity.Name);
            List<PositionAssignedPartnerLDTO> result;

            using (IDataReader reader =
                dao.GetAll(positionId, mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionAssignedPartnerLDTO, PositionAssignedPartnerLDTO.Identificator>(reader);
            }

            // The selector lambda checks each entry's right by its position id. Because the list
            // is passed by ref, the returned list can differ from what was read.
            CheckViewRightList<PositionAssignedPartnerLDTO, PositionAssignedPartnerLDTO.Identificator>(
                RightsTable, ref result, dto => dto.Id.PositionId);
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionId)
        {
            IPositionAssignedPartnerDAO dao =
                new DataAccess.Lightweight.PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString(), this.CurrentUserIdentity.Name);
            // Unboxing cast: it succeeds only when the DAO returns a boxed Int32.
            return (int)(dao.CountGetAll(positionId));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public PositionAssignedPartnerLDTO GetById(int positionId, int clientId)
        {
            // The view right is checked before the read and uses only the position id, so clientId
            // plays no part in the check.
            CheckViewRight(RightsTable, positionId);
            IPositionAssignedPartnerDAO dao =
                new DataAccess.Lightweight.PositionAssignedPartnerDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString(), this.CurrentUserIdentity.Name);

            using (IDataReader reader = dao.GetById(positionId, clientId))
            {
                // ReadDTO goes through the ConvertRecordToDTO override above, so both id parts are
                // taken from the NR and KDNR columns.
                return ReadDTO<PositionAssignedPartnerLDTO, PositionAssignedPartnerLDTO.Identificator>(reader);
            }
        }

        #endregion
    }
}
