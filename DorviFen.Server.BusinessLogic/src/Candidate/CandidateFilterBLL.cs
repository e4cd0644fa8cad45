/*
 * Manages saved candidate filters tied to positions: creating, reading, updating, deleting,
 * paging, counting and lookup by position. Rights checks sit in front of a CandidateFilterDAO that
 * is built on each call from the current user's database information. Every data and view right
 * goes against the ANFRAGEN rights table, with the filter's PositionId as the owning id. Writes
 * flatten the DTO into positional arrays without a user name, and reads go through the base
 * ReadDTO helpers. Update and Delete load the stored filter through GetById first, so its view
 * check comes before their edit or delete checks.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Base;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.DataAccess.Candidate.Interface;
namespace DorviFen.Server.BusinessLogic.Candidate
{
	public class CandidateFilterBLL : BLLBase, ICandidateFilterBLL
	{
        #region Property to Column Mapping

        /// <summary>
        /// Holds only Id; these records carry no audit columns, in line with write arrays that
        /// append no user name.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { "Id", "LNR" }
        };

        /// <summary>
        /// Keys are DTO property names, in the form GetAll receives as sortField.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { "PositionId", "ANFRAGE" },
            { "Type", "TYP" },
            { "User", "BEARBEITER" },
            { "Name", "BEZ" },
            { "Filter1", "FILTER1" },
            { "Filter2", "FILTER2" },
            { "Filter3", "FILTER3" },
            { "Profession", "PROF" },
            { "Date", "DT" },
            { "LZ", "LZ" }
        };

        #endregion Property to Column Mapping

         #region CandidateFilterBLL Constructor

        /// <summary>
        /// The single rights table for every check in this class.
        /// </summary>
        private readonly string RightsTable = "ANFRAGEN";

        public CandidateFilterBLL()
        {            
            // The base map is registered first, then the filter-specific map.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #endregion CandidateFilterBLL Constructor
		
        #region Helper Functions For Create & Update

        /// <summary>
        /// Builds the 10 values shared by create and update; the DAO sees only their positions, so
        /// this order has to match its parameters.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(CandidateFilterDTO filter)
        {
            return new List<object>()
                        {
                            filter.PositionId,
                            filter.Type,
                            filter.User,
                            filter.Name,
                            filter.Filter1,
                            filter.Filter2,
                            filter.Filter3,
                            filter.Profession,
                            filter.Date,
                            filter.LZ
                        };
        }

        /// <summary>
        /// A create record is just the 10 common values; the DAO returns the new id.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(CandidateFilterDTO filter)
        {
            List<object> result = ConvertDTOToCommonRecord(filter);
            return result.ToArray();
        }

        /// <summary>
        /// The Id goes in at index 0 ahead of the 10 common values, 11 in all; for example, Id 3
        /// becomes element 0 and LZ element 10.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(CandidateFilterDTO filter)
        {
            List<object> result = ConvertDTOToCommonRecord(filter);
            result.Insert(0, filter.Id);
            return result.ToArray();
        }

        #endregion Helper Functions For Create & Update

        #region CandidateFilterDAO Methods

        #region Create
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidateFilterDTO filter)
        {
            // The Create functional right is checked before any DAO is built.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

            ICandidateFilterDAO dao = new CandidateFilterDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            object newId = dao.Create(ConvertDTOToCreateRecord(filter));
            // A DBNull key gives -1; any other value is converted with Convert.ToInt32.
            int result = newId is DBNull ? -1 : Convert.ToInt32(newId);

            return result;
        }
        #endregion
        #region Update
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidateFilterDTO filter)
        {
            // GetById runs the view check on the stored filter and gives the position it belongs
            // to before the change.
            CandidateFilterDTO storedFilter = GetById(filter.Id);

            CheckDataRightById(RightsTable, storedFilter.PositionId, DataRightsEnum.Edit, null);
            // Moving a filter to another position needs edit rights on both positions: stored 5
            // and incoming 8 check both, while equal ids check once.
            if (storedFilter.PositionId != filter.PositionId)
            {
                CheckDataRightById(RightsTable, filter.PositionId, DataRightsEnum.Edit, null);
            }
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            ICandidateFilterDAO dao = new CandidateFilterDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            dao.Update(ConvertDTOToUpdateRecord(filter));
        }
        #endregion
        #region Delete
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int filterId)
        {
            CandidateFilterDTO candidateFilter = GetById(filterId);

            // The delete data right is keyed by the stored filter's PositionId, not by filterId.
            CheckDataRightById(RightsTable, candidateFilter.PositionId, DataRightsEnum.Delete, null);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            ICandidateFilterDAO dao = new CandidateFilterDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            dao.Delete(filterId);
        }
        #endregion
        #region GetAll
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateFilterDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // GetAll takes no position argument; it pages over all filters, sorted by the mapped
            // column.
            string columnSortName = MapPropertyToColumn(sortField);

            ICandidateFilterDAO dao = new CandidateFilterDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<CandidateFilterDTO> result;
            // The DAO pages first and the reader is disposed before the view-right filtering
            // below, so that filtering works on one page only.
            using (global::System.Data.IDataReader reader = dao.GetAll(columnSortName, pageNumber, pageSize))
            {
                result = ReadDTOList<CandidateFilterDTO, int>(reader);
            }
            // "PositionId" names the DTO property holding each row's owning id. The list is passed
            // by ref, and whatever list the check leaves is returned.
            this.CheckViewRightList<CandidateFilterDTO>(RightsTable, ref result, "PositionId");
            return result;
        }
        #endregion
        #region CountGetAll
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            ICandidateFilterDAO dao = new CandidateFilterDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // No rights check or view filtering runs here, unlike GetAll; the DAO's count is cast
            // straight to int.
            return (int)dao.CountGetAll();
        }
        #endregion
        #region GetById
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateFilterDTO GetById(int filterId)
        {
            ICandidateFilterDAO dao = new CandidateFilterDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (global::System.Data.IDataReader reader = dao.GetById(filterId))
            {
                CandidateFilterDTO result = ReadDTO<CandidateFilterDTO, int>(reader);
                // The view right is checked on the stored PositionId before the DTO is returned.
                CheckViewRight(RightsTable, result.PositionId);
                return result;
            }
        }
        
		#endregion
        #region GetByPosition
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateFilterDTO GetByPosition(int filterId)
        {
            ICandidateFilterDAO dao = new CandidateFilterDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The argument named filterId is passed to dao.GetByPosition, not to dao.GetById.
            using (global::System.Data.IDataReader reader = dao.GetByPosition(filterId))
            {
                CandidateFilterDTO result = ReadDTO<CandidateFilterDTO, int>(reader);
                // The view right is checked only when result.IsValidId is true; otherwise the DTO
                // is returned as read, with no rights check.
                if(result.IsValidId)
                    CheckViewRight(RightsTable, result.PositionId);
                return result;
            }
        }
        
		#endregion

        #endregion CandidateFilterDAO Methods
	}
}
