using System.Collections.Generic;
using System.ServiceModel;
using System.ComponentModel;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.BusinessIntelligence;

namespace DorviFen.Server.Service.Contracts
{
    /// <summary>
    /// Contract interface for business intelligence service
    /// </summary>
    [ServiceContract]
    public interface IBusinessIntelligenceService
    {
        /// <summary>
        /// Gets contacts for weekly contact chart
        /// </summary>
        /// <param name="contactData">Data object with parameters</param>
        /// <returns>List of chart points</returns>
        [Description("Gets contacts for weekly contact chart.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Contacts/Weekly", Method = "POST")]
        List<ChartDoublePointDTO> GetWeeklyContactsChart(ContactChartDTO contactData);

        /// <summary>
        /// Gets contacts for daily contact chart
        /// </summary>
        /// <param name="contactData">Data object with parameters</param>
        /// <returns>List of chart points</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "Contacts/Daily", Method = "POST")]
        [Description("Gets contacts for daily contact chart.")]
        List<ChartDoublePointDTO> GetDailyContactsChart(ContactChartDTO contactData);

        /// <summary>
        /// Gets contacts for monthly contact chart
        /// </summary>
        /// <param name="contactData">Data object with parameters</param>
        /// <returns>List of chart points</returns>
        [Description("Gets contacts for monthly contact chart.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Contacts/Monthly", Method = "POST")]
        List<ChartDoublePointDTO> GetMonthlyContactsChart(ContactChartDTO contactData);

        /// <summary>
        /// Gets opportunities stages for the chart
        /// </summary>
        /// <param name="opportunitiesData">Data object with parameters</param>
        /// <returns>List of stages</returns>
        [Description("Gets opportunities stages for the chart.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Client/Opportunities/Stages", Method = "POST")]
        List<ChartDoublePointDTO> GetOpportunitiesStages(ContactChartDTO opportunitiesData);

        /// <summary>
        /// Gets lead report
        /// </summary>
        /// <param name="leadData">Data object with parameters</param>
        /// <returns>List of lead report rows</returns>
        [Description("Gets lead report.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Client/LeadReport", Method = "POST")]
        List<LeadReportRowDTO> GetLeadReport(LeadReportDataDTO leadData);

        /// <summary>
        /// Gets business opportunities contacts
        /// </summary>
        /// <param name="data">Data object with parameters</param>
        /// <returns>List with business opportuntities contacts</returns>
        [Description("Gets business opportunities contacts.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Client/BusinessOpportunitiesContacts", Method = "POST")]
        List<BusinessOpportunityContactsDTO> GetBusinessOpportunitiesContacts(BusinessOpportunityContactsDataDTO data);
    }
}
