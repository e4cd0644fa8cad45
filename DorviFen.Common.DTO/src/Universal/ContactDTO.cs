using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Universal
{
    /// <summary>
    /// A contact (call, mail, visit ...) of a candidate, client or position; ParentId is that record's id.
    /// PositionId and SmartMailHash belong to candidate and client contacts, Owner and OfferId to position
    /// contacts.
    /// </summary>
    [DataContract]
    public class ContactDTO : UniversalDTOBase
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string FileAttachments { get; set; }

        [DataMember]
        public bool? Private { get; set; }

        [DataMember]
        public int ParentId { get; set; }

        [DataMember]
        public int? PositionId { get; set; }

        [DataMember]
        public string SmartMailHash { get; set; }

        [DataMember]
        public string Owner { get; set; }

        [DataMember]
        public int? OfferId { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }
    }
}
