/*
 * Carries one position record as a data contract, inheriting its int key and further members from
 * CustomFieldsDTOBase<int>; the serializer writes those inherited members before these. The
 * members here hold descriptive texts, dates, volume figures and the columns joined in from the
 * position's client and location. The one member with logic is OtherClientContacts, whose getter
 * creates its list lazily, so callers and the serializer never see null there. Every other member
 * is a plain auto-property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Position
{
    /// <summary>
    /// A position (table AF). CreatedBy, ClientId and the Client*/Location* properties are the names the
    /// lightweight position reads its joined columns with.
    /// </summary>
    [DataContract]
    public class PositionDTO : CustomFieldsDTOBase<int>
    {
        /// <summary>
        /// Accessed only through the property; reading this field directly can yield null.
        /// </summary>
        private List<int> m_otherClientContacts;

        /// <summary>
        /// Ids of the other client contacts of the position. Never null, also when the serializer made
        /// the object without running a constructor.
        /// </summary>
        [DataMember]
        public List<int> OtherClientContacts
        {
            // A null field is replaced by a new empty list, which is kept, so later gets return
            // the same instance and changes made to it stay on the DTO. Example: after
            // OtherClientContacts = null, Count is 0 and the list serializes as empty, not nil.
            get { return m_otherClientContacts ?? (m_otherClientContacts = new List<int>()); }
            // Stores the caller's list as it is, null included; the caller and the DTO then share
            // that list.
            set { m_otherClientContacts = value; }
        }

        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string JobTitle { get; set; }

        [DataMember]
        public int? MainClientContact { get; set; }

        [DataMember]
        public int? AmountNeeded { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public bool? DisplayJobMarket { get; set; }

        [DataMember]
        public string JobDescription { get; set; }

        [DataMember]
        public string MustHaveSkills { get; set; }

        [DataMember]
        public string NiceToHaveSkills { get; set; }

        [DataMember]
        public string OtherRemarks { get; set; }

        /// <summary>
        /// Begin and End are free strings, not DateTime values like DateDue, so nothing here parses
        /// or orders them.
        /// </summary>
        [DataMember]
        public string Begin { get; set; }

        [DataMember]
        public string End { get; set; }

        [DataMember]
        public string JobLocation { get; set; }

        [DataMember]
        public string Suggestions { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string Profile { get; set; }

        /// <summary>
        /// JobDescription, JobDescriptionRTF and JobDescriptionHTML are three independent members;
        /// setting one does not update the others.
        /// </summary>
        [DataMember]
        public string JobDescriptionRTF { get; set; }

        [DataMember]
        public string JobDescriptionHTML { get; set; }

        [DataMember]
        public string Stage { get; set; }

        [DataMember]
        public DateTime? DateDue { get; set; }

        [DataMember]
        public string StatusC { get; set; }

        [DataMember]
        public string JobTitleInternal { get; set; }

        /// <summary>
        /// Volume, VolumeDays and VolumeHours are separate nullable figures, and VolumeCurrency is
        /// only a string beside Volume; none is derived from another here.
        /// </summary>
        [DataMember]
        public decimal? Volume { get; set; }

        [DataMember]
        public string VolumeCurrency { get; set; }

        [DataMember]
        public int? OrgProfile { get; set; }

        [DataMember]
        public string PriceNote { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public decimal? VolumeDays { get; set; }

        [DataMember]
        public DateTime? OutDT { get; set; }

        [DataMember]
        public decimal? VolumeHours { get; set; }

        [DataMember]
        public bool? HasApplications { get; set; }

        /// <summary>
        /// Unlike OtherClientContacts, this list has no lazy getter and reads as null when it was
        /// not set or not received.
        /// </summary>
        [DataMember]
        public List<string> TypeStr { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public int? ClientId { get; set; }

        [DataMember]
        public string ClientGroup { get; set; }

        [DataMember]
        public string ClientCompany { get; set; }

        [DataMember]
        public string ClientDepartment { get; set; }

        [DataMember]
        public string ClientTitle { get; set; }

        [DataMember]
        public string ClientSalutation { get; set; }

        [DataMember]
        public string ClientFunction { get; set; }

        [DataMember]
        public string ClientLastName { get; set; }

        [DataMember]
        public string ClientFirstName { get; set; }

        [DataMember]
        public int? ClientGroupId { get; set; }

        [DataMember]
        public int? ClientCompanyId { get; set; }

        [DataMember]
        public int? ClientLocationId { get; set; }

        [DataMember]
        public int? ClientDepartmentId { get; set; }

        [DataMember]
        public string LocationCity { get; set; }

        [DataMember]
        public string LocationCountry { get; set; }
    }
}
