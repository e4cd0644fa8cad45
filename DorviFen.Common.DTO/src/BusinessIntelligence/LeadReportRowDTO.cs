using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// A user's row of the lead report: the numbers of contacts of each kind.
    /// </summary>
    [DataContract]
    public class LeadReportRowDTO
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public int PhoneCall { get; set; }

        [DataMember]
        public int Email { get; set; }

        [DataMember]
        public int Mail { get; set; }

        [DataMember]
        public int Visit { get; set; }
    }
}
