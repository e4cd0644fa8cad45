/*
 * Carries the basic data of a candidate: creation and change stamps, names, one address, phone
 * numbers, e-mails and skills, plus the user-defined fields inherited from CustomFieldsDTOBase,
 * whose list is never null. CandidateExtendedDTO derives from it and its copy constructor assigns
 * every member here one by one, so a member added here must also be added there or it is lost in
 * that copy.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// The basic data of a candidate. Skills holds one skill a line.
    /// </summary>
    [DataContract]
    public class CandidateDTO : CustomFieldsDTOBase<int>
    {
        /// <summary>
        /// Nullable dates and plain strings, so these stay null when the sender omits them.
        /// </summary>
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string LastEditor { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Partner { get; set; }

        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public string Lastname { get; set; }

        [DataMember]
        public string Middlename { get; set; }

        [DataMember]
        public string Firstname { get; set; }

        /// <summary>
        /// A single address is carried as flat fields rather than a list.
        /// </summary>
        [DataMember]
        public string AdrType { get; set; }

        [DataMember]
        public string StreetOne { get; set; }

        [DataMember]
        public string StreetTwo { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string Zip { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string TelPrivate { get; set; }

        [DataMember]
        public string TelWork { get; set; }

        [DataMember]
        public string TelFax { get; set; }

        [DataMember]
        public string TelCell { get; set; }

        [DataMember]
        public string TelProject { get; set; }

        /// <summary>
        /// Three fixed e-mail slots; a fourth address has no member.
        /// </summary>
        [DataMember]
        public string EmailOne { get; set; }

        [DataMember]
        public string EmailTwo { get; set; }

        [DataMember]
        public string EmailThree { get; set; }

        [DataMember]
        public string Homepage { get; set; }

        [DataMember]
        public int? ContactType { get; set; }

        [DataMember]
        public string Nationality { get; set; }

        [DataMember]
        public string MotherTongue { get; set; }

        [DataMember]
        public string ForeignLanguage { get; set; }

        /// <summary>
        /// A nullable date; null means none was sent.
        /// </summary>
        [DataMember]
        public DateTime? Availability { get; set; }

        /// <summary>
        /// Skills and SkillsList are separate strings; neither is built from the other in this
        /// type.
        /// </summary>
        [DataMember]
        public string Skills { get; set; }

        [DataMember]
        public string SkillsList { get; set; }

        [DataMember]
        public string SoftSkills { get; set; }
    }
}
