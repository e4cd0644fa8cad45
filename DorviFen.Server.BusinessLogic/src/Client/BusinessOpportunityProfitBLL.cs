/*
 * Serves paged searches and matching counts over business opportunity profit rows. Both methods
 * require the BusinessOpportunities functional right on the KUNDEN table, pass the caller's where
 * clause through ConvertWhereClause, and hand the result to a freshly built DAO. Search also maps
 * the sort property to a column and reads the returned rows into DTOs. The result gets no per-row
 * view filtering.
 */
using System.Collections.Generic;
using System.Data;

using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;
using System.Security.Permissions;

namespace DorviFen.Server.BusinessLogic.Client
{
    /// <summary>
    /// This is the Bll class for the BusinessOpportunityProfit Entity
    /// </summary>
    public class BusinessOpportunityProfitBLL : BLLBase, IBusinessOpportunityProfitBLL
    {
        #region DynamicQueryConstants
        
        /// <summary>
        /// Static and readonly, so every instance checks rights against the same table.
        /// </summary>
        private static readonly string RightsTable = "KUNDEN";

        #region BaseMapping
        /// <summary>
        /// PR_ID holds the key. It is kept apart from the entity map and registered first.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                                  {
                                                                                      {"Id", "PR_ID"},
                                                                                  };
        #endregion

        #region PropertyToColumnMapping
        /// <summary>
        /// Pairs each DTO property with its PR_ column, such as Value with PR_AM and
        /// BusinessOpportunityId with PR_OPID.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                           {
                                                                               {"Title", "PR_TITLE"},
                                                                               {"Type", "PR_TYP"},
                                                                               {"Value", "PR_AM"},
                                                                               {"BusinessOpportunityId", "PR_OPID"},
                                                                               {"Kind", "PR_KIND"},                                                                              
                                                                           };
        #endregion

       #endregion

        /// <summary>
        /// Creation of BusinessOpportunityProfit mapping
        /// </summary>
        public BusinessOpportunityProfitBLL()
        {
            // Each instance gets its own list, but the list holds the two shared static
            // dictionaries in base-then-entity order.
            m_mapDictionaries = new List<Dictionary<string, string>>() { PropertyToColumnBaseMapping, PropertyToColumnMapping };
        }

        #region Business methods

        /// <summary>
        /// Search BusinessOpportunityProfit.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<BusinessOpportunityProfitDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // The rights check comes before any conversion or DAO work, so nothing below runs
            // unless it returns.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.BusinessOpportunities);

            string sortColumn = MapPropertyToColumn(sortField);

            IBusinessOpportunityProfitDAO businessOpportunityProfitDAO = new BusinessOpportunityProfitDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            List<BusinessOpportunityProfitDTO> businessOpportunityProfitDTOs;

            // CountSearch converts its where clause the same way. A page and its count therefore
            // rest on the same condition when the caller passes the same whereClause to both.
            string conditionAll = ConvertWhereClause(whereClause);

            // The DTO list is built inside the using block, before the reader is disposed.
            using (IDataReader dataReader = businessOpportunityProfitDAO.Search(conditionAll, sortColumn, pageNumber, pageSize))
            {
                businessOpportunityProfitDTOs = ReadDTOList<BusinessOpportunityProfitDTO, int>(dataReader);
            }

            return businessOpportunityProfitDTOs;
        }

        /// <summary>
        /// Counts Search BusinessOpportunityProfit.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            // This is the same check Search runs, so a caller allowed to count is also allowed to
            // search.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.BusinessOpportunities);

            IBusinessOpportunityProfitDAO businessOpportunityProfitDAO = new BusinessOpportunityProfitDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // The where clause gets the same conversion as in Search, and no sort or paging values
            // are involved in the count.
            string conditionAll = ConvertWhereClause(whereClause);

            return (int)businessOpportunityProfitDAO.CountSearch(conditionAll);

        }

        #endregion
    }
}
