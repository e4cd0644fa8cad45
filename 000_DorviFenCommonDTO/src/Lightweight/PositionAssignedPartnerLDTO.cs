using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// A partner (client) assigned to a position, with the client's contact data. User is the owner of
    /// the assignment, ClientUser the owner of the client.
    /// </summary>
    [DataContract]
    public class PositionAssignedPartnerLDTO : DTOBase<PositionAssignedPartnerLDTO.Identificator>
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

        [DataMember]
        public string ClientCompany { get; set; }

        [DataMember]
        public string ClientFunction { get; set; }

        [DataMember]
        public int? ClientCompanyId { get; set; }

        [DataMember]
        public string ClientLastName { get; set; }

        [DataMember]
        public string ClientFirstName { get; set; }

        [DataMember]
        public string ClientSalutation { get; set; }

        [DataMember]
        public string ClientTitle { get; set; }

        [DataMember]
        public string ClientPhone { get; set; }

        [DataMember]
        public string ClientCell { get; set; }

        [DataMember]
        public string ClientPhoneOther { get; set; }

        [DataMember]
        public string ClientEmail { get; set; }

        [DataMember]
        public string ClientEmail2 { get; set; }

        [DataMember]
        public string ClientEmail3 { get; set; }

        [DataMember]
        public string ClientRights { get; set; }

        [DataMember]
        public string ClientUser { get; set; }
    }
}
