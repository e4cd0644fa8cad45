/*
 * Serves chart and report data for business intelligence views through WCF. Each operation creates
 * a new BusinessIntelligenceBLL, passes the request DTO straight through and returns the list it
 * produces. Nothing is parsed, decoded or checked here, so any validation of dates or filters
 * happens in the business layer.
 */
using DorviFen.Server.Service.Contracts;
using System.Collections.Generic;
using DorviFen.Server.BusinessLogic.BusinessIntelligence;
using DorviFen.Server.BusinessLogic.BusinessIntelligence.Interface;
using DorviFen.Common.DTO.BusinessIntelligence;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// One instance per call and no fields besides the static route name, so calls share no state;
    /// errors go to HttpErrorHandler.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    public class BusinessIntelligenceService : IBusinessIntelligenceService
    {
        public static readonly string Route = "BusinessIntelligence";

        #region MethodFactories

        /// <summary>
        /// Returns the concrete class; callers hold it through IBusinessIntelligenceBLL.
        /// </summary>
        BusinessIntelligenceBLL CreateBusinessIntelligenceLogic()
        {
            return new BusinessIntelligenceBLL();
        }

        #endregion

        #region IBusinessIntelligenceService Members

        /// <summary>
        /// The daily, weekly and monthly charts differ only in the business method called; each
        /// returns ChartDoublePointDTO points.
        /// </summary>
        public List<ChartDoublePointDTO> GetWeeklyContactsChart(ContactChartDTO contactData)
        {
            IBusinessIntelligenceBLL logic = CreateBusinessIntelligenceLogic();
            return logic.GetWeeklyContactsChart(contactData);
        }

        public List<ChartDoublePointDTO> GetDailyContactsChart(ContactChartDTO contactData)
        {
            IBusinessIntelligenceBLL logic = CreateBusinessIntelligenceLogic();
            return logic.GetDailyContactsChart(contactData);
        }

        public List<ChartDoublePointDTO> GetMonthlyContactsChart(ContactChartDTO contactData)
        {
            IBusinessIntelligenceBLL logic = CreateBusinessIntelligenceLogic();
            return logic.GetMonthlyContactsChart(contactData);
        }

        /// <summary>
        /// Takes the same ContactChartDTO type as the contact charts.
        /// </summary>
        public List<ChartDoublePointDTO> GetOpportunitiesStages(ContactChartDTO opportunitiesData)
        {
            IBusinessIntelligenceBLL logic = CreateBusinessIntelligenceLogic();
            return logic.GetOpportunitiesStages(opportunitiesData);
        }

        public List<LeadReportRowDTO> GetLeadReport(LeadReportDataDTO leadData)
        {
            IBusinessIntelligenceBLL logic = CreateBusinessIntelligenceLogic();
            return logic.GetLeadReport(leadData);
        }

        /// <summary>
        /// Delegates to GetBussinessOpportunityContacts, whose name differs from this operation's
        /// name.
        /// </summary>
        public List<BusinessOpportunityContactsDTO> GetBusinessOpportunitiesContacts(BusinessOpportunityContactsDataDTO data)
        {
            IBusinessIntelligenceBLL logic = CreateBusinessIntelligenceLogic();
            return logic.GetBussinessOpportunityContacts(data);
        }

        #endregion
    }
}
