using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// The filter of the lead report: the users, the period, and the contact types counted as phone
    /// calls, e-mails, mails and visits.
    /// </summary>
    [DataContract]
    public class LeadReportDataDTO
    {
        [DataMember]
        public List<string> Users { get; set; }

        [DataMember]
        public DateTime PeriodFrom { get; set; }

        [DataMember]
        public DateTime PeriodTo { get; set; }

        [DataMember]
        public List<string> PhoneCalls { get; set; }

        [DataMember]
        public List<string> EMails { get; set; }

        [DataMember]
        public List<string> Mails { get; set; }

        [DataMember]
        public List<string> Visits { get; set; }
    }
}
