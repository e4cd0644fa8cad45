/*
 * Extends the position offer data contract with descriptive fields for the client whose ClientId
 * the base offer holds; the serializer writes the inherited PositionOfferDTO members first, then
 * these. The eight text fields and the four nullable ids have the same names and types as the
 * matching Client* properties of PositionDTO.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// An offer of a position with the data of the client it was sent to.
    /// </summary>
    [DataContract]
    public class PositionOfferLDTO : PositionOfferDTO
    {
        [DataMember]
        public string ClientGroup { get; set; }

        [DataMember]
        public string ClientCompany { get; set; }

        [DataMember]
        public string ClientDepartment { get; set; }

        [DataMember]
        public string ClientLastName { get; set; }

        [DataMember]
        public string ClientFirstName { get; set; }

        [DataMember]
        public string ClientSalutation { get; set; }

        [DataMember]
        public string ClientTitle { get; set; }

        [DataMember]
        public string ClientFunction { get; set; }

        [DataMember]
        public int? ClientGroupId { get; set; }

        [DataMember]
        public int? ClientCompanyId { get; set; }

        [DataMember]
        public int? ClientLocationId { get; set; }

        [DataMember]
        public int? ClientDepartmentId { get; set; }
    }
}
