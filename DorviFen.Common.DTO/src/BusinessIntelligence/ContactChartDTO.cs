using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// The filter of the contact charts: contacts of these users and types in the period.
    /// </summary>
    [DataContract]
    public class ContactChartDTO
    {
        [DataMember]
        public List<string> Users { get; set; }

        [DataMember]
        public List<string> ContactType { get; set; }

        [DataMember]
        public DateTime PeriodFrom { get; set; }

        [DataMember]
        public DateTime PeriodTo { get; set; }
    }
}
