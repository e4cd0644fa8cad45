using System.Runtime.Serialization;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// A candidate of a position offer, with the candidate's name.
    /// </summary>
    [DataContract]
    public class PositionOfferCandidateLDTO : PositionOfferCandidateDTO
    {
        [DataMember]
        public string CandidateTitle { get; set; }

        [DataMember]
        public string CandidateSalutation { get; set; }

        [DataMember]
        public string CandidateLastName { get; set; }

        [DataMember]
        public string CandidateFirstName { get; set; }
    }
}
