using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// The filter of the business opportunities contacts report: the users' opportunities of the
    /// clients in the system group, with the contact type counted for each kind.
    /// </summary>
    [DataContract]
    public class BusinessOpportunityContactsDataDTO
    {
        [DataMember]
        public List<string> Users { get; set; }

        [DataMember]
        public DateTime PeriodFrom { get; set; }

        [DataMember]
        public DateTime PeriodTo { get; set; }

        [DataMember]
        public string ClientSystemGroup { get; set; }

        [DataMember]
        public List<string> ContactType { get; set; }

        [DataMember]
        public string InfoSent { get; set; }

        [DataMember]
        public string DemoScheduled { get; set; }

        [DataMember]
        public string DemoCompleted { get; set; }

        [DataMember]
        public string ProposalSent { get; set; }

        [DataMember]
        public string ProposalLost { get; set; }

        [DataMember]
        public string ProposalWon { get; set; }
    }
}
