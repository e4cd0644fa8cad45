using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// An offer of a position with the data of the client it was sent to.
    /// </summary>
    [DataContract]
    public class PositionOfferLDTO : DTOBase<int>
    {
        [DataMember]
        public int PositionId { get; set; }

        [DataMember]
        public int? ClientId { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public string Man { get; set; }

        [DataMember]
        public string Stage { get; set; }

        [DataMember]
        public DateTime? DateStart { get; set; }

        [DataMember]
        public DateTime? DateEnd { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string CandidateDescription { get; set; }

        [DataMember]
        public bool? Sent { get; set; }

        [DataMember]
        public DateTime? DateSent { get; set; }

        [DataMember]
        public string UserSent { get; set; }

        [DataMember]
        public string Attachment { get; set; }

        [DataMember]
        public string To { get; set; }

        [DataMember]
        public string CC { get; set; }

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
