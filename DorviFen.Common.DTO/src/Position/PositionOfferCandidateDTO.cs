using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Position
{
    /// <summary>
    /// A candidate of a position offer (table AFANGB_MA).
    /// </summary>
    [DataContract]
    public class PositionOfferCandidateDTO : DTOBase<PositionOfferCandidateDTO.Identificator>
    {
        /// <summary>
        /// Key of an offer candidate: the offer (OFF_NO) and the candidate (OFF_MANR).
        /// </summary>
        [DataContract]
        public class Identificator
        {
            [DataMember]
            public int PositionOfferId { get; set; }

            [DataMember]
            public int CandidateId { get; set; }
        }

        /// <summary>
        /// Never null, also when the serializer made the object without running a constructor.
        /// </summary>
        public override Identificator Id
        {
            get { return base.Id ?? (base.Id = new Identificator()); }
            set { base.Id = value; }
        }

        public override bool IsValidId
        {
            get { return Id.PositionOfferId > 0 && Id.CandidateId > 0; }
        }

        public override void SetInvalidId()
        {
            Id = new Identificator();
        }

        [DataMember]
        public string Remarks { get; set; }
    }
}
