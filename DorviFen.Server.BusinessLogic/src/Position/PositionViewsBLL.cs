/*
 * Manages view-count records that belong to positions: create, update, delete, paged listing,
 * counting and single reads through PositionViewsDAO. Rights are checked against ANFRAGEN using
 * the record's PositionId, not its own id, so access to a view record follows access to its
 * position. Writes pack the DTO into an object array in a fixed order. Update and delete first
 * load the stored record to find which position it belongs to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Common.DTO.Position;
using DorviFen.Server.DataAccess.Position;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.DataAccess.Position.Interface;

namespace DorviFen.Server.BusinessLogic.Position
{
    public class PositionViewsBLL : BLLBase, IPositionViewsBLL
    {
        private static readonly string RightsTable = "ANFRAGEN";

        #region Mapping

        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { "Id", "id" },
        };

        /// <summary>
        /// Source is stored in the Src column; the other names match their columns.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { "PositionId", "PositionId" },
            { "Source", "Src" },
            { "ViewCount", "ViewCount" },
        };
        #endregion //Mapping
        public PositionViewsBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #region Create,Update
        /// <summary>
        /// This helper method converts the given dto to an object array for the create processes.
        /// </summary>
        /// <param name="dto">The given dto from which to extract the data</param>
        /// <returns>The corresponding object array in correct order</returns>
        private List<object> ConvertDTOToCommonRecord(PositionViewsDTO dto)
        {
            // Create and update both build on this order of PositionId, Source, ViewCount, so
            // reordering it shifts every value they pass to the DAO.
            List<object> result = new List<object>()
            {
                dto.PositionId, 
                dto.Source, 
                dto.ViewCount 
            };
                return result;
        }

        /// <summary>
        /// This helper method converts the given dto to an object array for the create processes.
        /// </summary>
        /// <param name="dto">The given dto from which to extract the data</param>
        /// <returns>The corresponding object array in correct order</returns>
        private object[] ConvertDTOToCreateRecord(PositionViewsDTO dto)
        {
            List<object> result = ConvertDTOToCommonRecord(dto);
            return result.ToArray();
        }

        /// <summary>
        /// This helper method converts the given dto to an object array for the update processes.
        /// </summary>
        /// <param name="dto">The given dto from which to extract the data</param>
        /// <returns>The corresponding object array in correct order</returns>
        private object[] ConvertDTOToUpdateRecord(PositionViewsDTO dto)
        {
            List<object> result = ConvertDTOToCommonRecord(dto);
            // Id goes in front, giving Id, PositionId, Source, ViewCount for updates.
            result.Insert(0, dto.Id);
            return result.ToArray();
        }
        #endregion //Create,Update

        #region Public methods
        #region access roles
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(PositionViewsDTO dto)
        {
            // Creating needs edit right on the target position and the Insert functional right on
            // ANFRAGEN.
            CheckDataRightById(RightsTable, dto.PositionId, DataRightsEnum.Edit);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Insert);
            IPositionViewsDAO dao = new PositionViewsDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            object result = dao.Create(ConvertDTOToCreateRecord(dto));
            // A DBNull result from the DAO is returned as -1; any other value is converted to the
            // new id.
            int id = result is DBNull ? -1 : Convert.ToInt32(result);
            return id;
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)] 
        public void Update(PositionViewsDTO dto)
        {
            // Loading through GetById also applies the view right to the stored record before any
            // edit check.
            PositionViewsDTO existing = this.GetById(dto.Id);
            CheckDataRightById(RightsTable, existing.PositionId, DataRightsEnum.Edit);
            // Edit right is needed on both the stored and the requested position, so moving a
            // record from position 3 to position 5 needs edit right on both 3 and 5.
            CheckDataRightById(RightsTable, dto.PositionId, DataRightsEnum.Edit);
            // Updates check the Insert functional right, as Create and Delete do.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Insert);
            IPositionViewsDAO dao = new PositionViewsDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            dao.Update(ConvertDTOToUpdateRecord(dto));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionViewsId)
        {
            // The record is read first because the rights check needs its PositionId, which the
            // caller does not pass.
            PositionViewsDTO dto = this.GetById(positionViewsId);
            CheckDataRightById(RightsTable, dto.PositionId, DataRightsEnum.Edit); 
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Insert);
            IPositionViewsDAO dao = new PositionViewsDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            dao.Delete(positionViewsId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionViewsDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            string realSortField = MapPropertyToColumn(sortField);
            IPositionViewsDAO dao = new PositionViewsDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionViewsDTO> result;
            // Rows are selected by positionId, with the sort field mapped through the
            // dictionaries, so sorting on Source sorts on Src.
            using (IDataReader reader = dao.GetAll(positionId, realSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionViewsDTO, int>(reader);
            }
            // View rights are applied to each entry by PositionId after the page is read; the list
            // is passed by ref, so the check may replace it.
            CheckViewRightList(RightsTable, ref result, "PositionId");
            return result;
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)] 
        public int CountGetAll(int positionId)
        {
            IPositionViewsDAO dao = new PositionViewsDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Counts the position's rows without any rights check.
            return (int)dao.CountGetAll(positionId);
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]     
        public PositionViewsDTO GetById(int id)
        {
            IPositionViewsDAO dao = new PositionViewsDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            using (IDataReader reader = dao.GetById(id))
            {
                PositionViewsDTO dto = ReadDTO<PositionViewsDTO, int>(reader);
                // The view right depends on the PositionId of the row just read, so it can only be
                // checked after loading; the reader is disposed when the method returns from
                // inside the using block.
                CheckViewRight(RightsTable, dto.PositionId);
                return dto;
            }
        }
        #endregion //access roles
        #endregion //Public methods
    }
}
