using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    /// <summary>
    /// A revenue (Kind 1) or an expense (Kind -1) of a business opportunity.
    /// </summary>
    [DataContract]
    public class BusinessOpportunityProfitDTO : DTOBase<int>
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public int BusinessOpportunityId { get; set; }

        [DataMember]
        public int Kind { get; set; }
    }
}
