using System.Runtime.Serialization;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// A partner (client) assigned to a position, with the client's contact data. User is the owner of
    /// the assignment, ClientUser the owner of the client.
    /// </summary>
    [DataContract]
    public class PositionAssignedPartnerLDTO : PositionAssignedPartnerDTO
    {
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
