/*
 * One row of the business opportunities contacts report: an opportunity's own fields, its client's
 * names, and the contact counts for it, as a flat type not derived from DTOBase.
 */
using System;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// A business opportunity with the counts of its client's contacts, all and in the period and of
    /// each kind.
    /// </summary>
    [DataContract]
    public class BusinessOpportunityContactsDTO
    {
        /// <summary>
        /// A plain int, not a DTOBase id, so there is no IsValidId or SetInvalidId here.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public byte? Status { get; set; }

        [DataMember]
        public string StatusDescription { get; set; }

        [DataMember]
        public string Stage { get; set; }

        [DataMember]
        public int? Probability { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Non-nullable, unlike ClientCompanyId, so a missing value arrives as 0.
        /// </summary>
        [DataMember]
        public int ClientId { get; set; }

        [DataMember]
        public int? ClientCompanyId { get; set; }

        [DataMember]
        public string ClientCompanyName { get; set; }

        [DataMember]
        public string ClientLastName { get; set; }

        [DataMember]
        public string ClientFirstName { get; set; }

        /// <summary>
        /// Single planned totals, where BusinessOpportunityDTO carries lists of revenues and
        /// expenses; 0 when absent.
        /// </summary>
        [DataMember]
        public double PlannedRevenue { get; set; }

        [DataMember]
        public double PlannedExpenses { get; set; }

        /// <summary>
        /// Counts are non-nullable, so a kind with no contacts reads 0; the six kind counts line up
        /// by name with the contact-type fields of BusinessOpportunityContactsDataDTO.
        /// </summary>
        [DataMember]
        public int ContactsAllCount { get; set; }

        [DataMember]
        public int ContactsPeriodCount { get; set; }

        [DataMember]
        public int InfoSentCount { get; set; }

        [DataMember]
        public int DemoScheduledCount { get; set; }

        [DataMember]
        public int DemoCompletedCount { get; set; }

        [DataMember]
        public int ProposalSentCount { get; set; }

        [DataMember]
        public int ProposalLostCount { get; set; }

        [DataMember]
        public int ProposalWonCount { get; set; }
    }
}
