/*
 * Serves business opportunities for clients. Searches, counts and client-system-group queries all
 * check the KUNDEN_ALL functional right on "KUNDEN" before building a DAO. For list results, each
 * opportunity's revenues and expenses are then filled from a second lookup through
 * BusinessOpportunityProfitBLL. Each list method has a count partner that takes the same filter
 * and runs the same conversion or argument checks, so callers can page consistently. Sort fields
 * are DTO property names translated to columns, and free-text filters pass through
 * ConvertWhereClause before reaching the DAO.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using DorviFen.Common.DTO.BusinessIntelligence;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;

#endregion

namespace DorviFen.Server.BusinessLogic.Client
{
    /// <summary>
    /// BusinessOpportunity business logic class
    /// </summary>
    public class BusinessOpportunityBLL : BLLBase, IBusinessOpportunityBLL
    {
        /// <summary>
        /// Rights table used by every functional check in this class.
        /// </summary>
        private static readonly string RightsTable = "KUNDEN";

        /// <summary>
        /// Base dicionary contains right names and their internal representation
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                                            {
                                                                                                {
                                                                                                    "Id",
                                                                                                    "OP_ID"
                                                                                                }
                                                                                            };

        /// <summary>
        /// Dicionary contains right names and their internal representation
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                                        {
                                                                                            {
                                                                                                "Title",
                                                                                                "OP_TITLE"
                                                                                            },
                                                                                            {
                                                                                                "User",
                                                                                                "OP_MAN"
                                                                                            },
                                                                                            {
                                                                                                "Status",
                                                                                                "OP_STATUS"
                                                                                            },
                                                                                            {
                                                                                                "Stage",
                                                                                                "OP_STAGE"
                                                                                            },
                                                                                            {
                                                                                                "Probability",
                                                                                                "OP_PROB"
                                                                                            },
                                                                                            {
                                                                                                "StartDate",
                                                                                                "OP_STARTDATE"
                                                                                            },
                                                                                            {
                                                                                                "EndDate",
                                                                                                "OP_ENDDATE"
                                                                                            },
                                                                                            {
                                                                                                "DueDate",
                                                                                                "OP_MUSTDATE"
                                                                                            },
                                                                                            {
                                                                                                "Remarks",
                                                                                                "OP_NOTE"
                                                                                            },
                                                                                            {
                                                                                                "ClientId",
                                                                                                "OP_KDNR"
                                                                                            }
                                                                                        };

        /// <summary>
        /// Registers the two maps, base first, in the inherited m_mapDictionaries list.
        /// </summary>
        public BusinessOpportunityBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping
                                    };
        }

        /// <summary>
        /// Attaches profits to each opportunity using one profit search for the whole page instead
        /// of one search per opportunity. A null or empty list is left untouched.
        /// </summary>
        private void GetProfits(List<BusinessOpportunityDTO> opportunities)
        {
            //Get profits
            if (opportunities != null && opportunities.Count > 0)
            {
                // Ids are de-duplicated and joined into an IN filter. For example, ids 7, 3, 7
                // become "7,3" and the filter "BusinessOpportunityId IN (7,3)".
                List<int> ids =
                    opportunities.Select(opp => opp.Id).Distinct().ToList();
                string idsString = string.Join(",", ids);
                string filter = string.Format("BusinessOpportunityId IN ({0})", idsString);
                IBusinessOpportunityProfitBLL profitBLL = new BusinessOpportunityProfitBLL();
                // Page 1 with Int32.MaxValue as the page size asks for every matching profit in a
                // single page, sorted by Id.
                List<BusinessOpportunityProfitDTO> profits = profitBLL.Search(filter, "Id", 1, Int32.MaxValue);

                // Each opportunity gets new Revenues (Kind 1) and Expenses (Kind -1) lists, which
                // are empty when it has no profits. Profits with any other Kind go into neither
                // list. The full profit list is scanned once per opportunity.
                foreach (BusinessOpportunityDTO opp in opportunities)
                {
                    opp.Revenues = (from prof in profits
                                    where prof.BusinessOpportunityId == opp.Id && prof.Kind == 1
                                    select prof).ToList();
                    opp.Expenses = (from prof in profits
                                    where prof.BusinessOpportunityId == opp.Id && prof.Kind == -1
                                    select prof).ToList();
                }
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<BusinessOpportunityDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // The same KUNDEN_ALL right gates every public method here and is checked before any
            // DAO is built.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_ALL);

            string sortColumn = MapPropertyToColumn(sortField);

            IBusinessOpportunityDAO dao = new BusinessOpportunityDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<BusinessOpportunityDTO> ret;
            // Search and CountSearch both pass the caller's filter through ConvertWhereClause, so
            // a count taken with the same string covers the rows being paged.
            string wClause = ConvertWhereClause(whereClause);

            using (IDataReader reader = dao.Search(wClause, sortColumn, pageNumber, pageSize))
            {
                ret = ReadDTOList<BusinessOpportunityDTO, int>(reader);
            }

            // Profits are loaded after the reader's using block ends, so the opportunity query is
            // disposed before the second lookup starts.
            GetProfits(ret);

            return ret;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_ALL);

            IBusinessOpportunityDAO dao = new BusinessOpportunityDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            string wClause = ConvertWhereClause(whereClause);
            return (int) dao.CountSearch(wClause);
        }

        /// <summary>
        /// Gets business opportunities by client system group 
        /// </summary>
        /// <param name="filter">Filter for search</param>
        /// <param name="sortField">Property name by which sort is proceeded (prefixed with + or -)</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of DTO's</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<BusinessOpportunityDTO> GetByClientSystemGroup(ContactChartDTO filter, string sortField, int pageNumber, int pageSize)
        {
            // The query uses only the first contact type, so a null or empty list is rejected.
            // These argument checks run before the rights check.
            if (filter.ContactType == null || filter.ContactType.Count < 1)
            {
                throw new DorviFenAPIWrongArgumentException();
            }
            // A null Users list is rejected with the same exception.
            if (filter.Users == null || filter.Users.Count < 0)
            {
                throw new DorviFenAPIWrongArgumentException();
            }

            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_ALL);

            string sortColumn = MapPropertyToColumn(sortField);

            IBusinessOpportunityDAO dao = new BusinessOpportunityDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<BusinessOpportunityDTO> ret;
            // The DAO receives the first contact type, both period bounds, the users, the mapped
            // sort column and the paging values.
            using (IDataReader reader = dao.GetByClientSystemGroup(filter.ContactType[0], filter.PeriodFrom, filter.PeriodTo, filter.Users, sortColumn, pageNumber, pageSize))
            {
                ret = ReadDTOList<BusinessOpportunityDTO, int>(reader);
            }

            GetProfits(ret);

            return ret;
        }

        /// <summary>
        /// Count business opportunities by client system group
        /// </summary>
        /// <param name="filter">Filter for search</param>
        /// <returns>Number of records</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByClientSystemGroup(ContactChartDTO filter)
        {
            // Same argument checks as GetByClientSystemGroup, so both methods reject the same
            // filters and the count lines up with the list it pages.
            if (filter.ContactType == null || filter.ContactType.Count < 1)
            {
                throw new DorviFenAPIWrongArgumentException();
            }
            if (filter.Users == null || filter.Users.Count < 0)
            {
                throw new DorviFenAPIWrongArgumentException();
            }

            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_ALL);

            IBusinessOpportunityDAO dao = new BusinessOpportunityDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // Passes the same four filter values as the list query, without sort or paging.
            return (int) dao.CountGetByClientSystemGroup(filter.ContactType[0], filter.PeriodFrom, filter.PeriodTo, filter.Users);
        }
    }
}
