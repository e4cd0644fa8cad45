using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Position
{
    /// <summary>
    /// A partner (client) assigned to a position (table AFKDPARTNER).
    /// </summary>
    [DataContract]
    public class PositionAssignedPartnerDTO : DTOBase<PositionAssignedPartnerDTO.Identificator>
    {
        /// <summary>
        /// Key of an assigned partner: the position (NR) and the client (KDNR).
        /// </summary>
        [DataContract]
        public class Identificator
        {
            [DataMember]
            public int PositionId { get; set; }

            [DataMember]
            public int ClientId { get; set; }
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
            get { return Id.PositionId > 0 && Id.ClientId > 0; }
        }

        public override void SetInvalidId()
        {
            Id = new Identificator();
        }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public int? Rating { get; set; }

        [DataMember]
        public string Remarks { get; set; }
    }
}
