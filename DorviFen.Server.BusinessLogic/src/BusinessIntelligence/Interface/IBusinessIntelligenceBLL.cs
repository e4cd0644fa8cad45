using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.BusinessIntelligence.Interface;
using DorviFen.Common.DTO.BusinessIntelligence;

namespace DorviFen.Server.BusinessLogic.BusinessIntelligence.Interface
{
    /// <summary>
    /// IBusinessIntelligenceBLL.
    /// </summary>
    public interface IBusinessIntelligenceBLL
    {
        /// <summary>
        /// Gets contacts between startDAte and endDate grouped by week.
        /// </summary>
        /// <param name="contactData">input param</param>
        /// <returns>List of chart points</returns>
        List<ChartDoublePointDTO> GetWeeklyContactsChart(ContactChartDTO contactData);

        /// <summary>
        /// Gets contacts between startDAte and endDate grouped by month.
        /// </summary>
        /// <param name="contactData">input param</param>
        /// <returns>List of chart points</returns>
        List<ChartDoublePointDTO> GetMonthlyContactsChart(ContactChartDTO contactData);

        /// <summary>
        /// Gets contacts between startDAte and endDate grouped by day.
        /// </summary>
        /// <param name="contactData">input param</param>
        /// <returns>List of chart points</returns>
        List<ChartDoublePointDTO> GetDailyContactsChart(ContactChartDTO contactData);

        /// <summary>
        /// Gets opportunities between startDAte and endDate.
        /// </summary>
        /// <param name="opportunitiesData">data</param>
        /// <returns>List of DTOs</returns>
        List<ChartDoublePointDTO> GetOpportunitiesStages(ContactChartDTO opportunitiesData);

        /// <summary>
        /// Gets lead report over input filters.
        /// </summary>
        /// <param name="leadData">data</param>
        /// <returns>List of DTOs</returns>
        List<LeadReportRowDTO> GetLeadReport(LeadReportDataDTO leadData);

        /// <summary>
        /// Gets business opportunity contacts over input filters.
        /// </summary>
        /// <param name="data">data</param>
        /// <returns>List of DTOs</returns>
        List<BusinessOpportunityContactsDTO> GetBussinessOpportunityContacts(BusinessOpportunityContactsDataDTO data);
    }
}
