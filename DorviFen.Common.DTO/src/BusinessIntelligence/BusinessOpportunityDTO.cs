/*
 * Carries one business opportunity with its client reference and lists of planned revenue and
 * expense entries; the report row BusinessOpportunityContactsDTO carries single totals instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Client;

namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// A business opportunity with a client; Revenues and Expenses are its planned profits of kind 1
    /// and -1.
    /// </summary>
    [DataContract]
    public class BusinessOpportunityDTO : DTOBase<int>
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public byte? Status { get; set; }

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

        [DataMember]
        public string Remarks { get; set; }

        /// <summary>
        /// Nullable here, while the report row's ClientId is a plain int.
        /// </summary>
        [DataMember]
        public int? ClientId { get; set; }

        /// <summary>
        /// No lazy getter, unlike PositionIds in ApplicationDTO, so either list is null when not
        /// sent and callers must check.
        /// </summary>
        [DataMember]
        public List<BusinessOpportunityProfitDTO> Revenues { get; set; }

        [DataMember]
        public List<BusinessOpportunityProfitDTO> Expenses { get; set; }
    }
}
