/*
 * Declares read-only business opportunity queries: a where-clause search and a lookup by client
 * system group, each paged with a matching count.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.BusinessIntelligence;


namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    public interface IBusinessOpportunityBLL
    {
        List<BusinessOpportunityDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int                       CountSearch(string whereClause);

        /// <summary>
        /// The filter is a ContactChartDTO, the same type the business intelligence chart methods
        /// take.
        /// </summary>
        List<BusinessOpportunityDTO> GetByClientSystemGroup(ContactChartDTO filter, string sortField, int pageNumber, int pageSize);
        int CountGetByClientSystemGroup(ContactChartDTO filter);
    }
}
