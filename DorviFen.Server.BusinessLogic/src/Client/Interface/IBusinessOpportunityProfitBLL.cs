/*
 * Read-only contract: profit rows are only searched by a where clause with sort and paging.
 */
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Common.DTO.Client;


namespace DorviFen.Server.BusinessLogic.Client.Interface
{
    /// <summary>
    /// Interface methods handling data over BusinessOpportunityProfit table.
    /// </summary>
    public interface IBusinessOpportunityProfitBLL
    {
        List<BusinessOpportunityProfitDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        /// <summary>
        /// Takes the same where clause as Search, without sort or paging.
        /// </summary>
        int                             CountSearch(string whereClause);
    }
}
