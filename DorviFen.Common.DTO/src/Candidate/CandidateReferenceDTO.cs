/*
 * Carries one reference given for a candidate across the data contract: the referee's company,
 * name and contact channels, the reference text, and whether and when it was checked. CandidateId
 * links it to the candidate, while Id, from DTOBase<int>, is the reference's own key.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// A reference of a candidate.
    /// </summary>
    [DataContract]
    public class CandidateReferenceDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string LastEditor { get; set; }

        /// <summary>
        /// A non-nullable int, so an unset value is sent as 0.
        /// </summary>
        [DataMember]
        public int CandidateId { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Firstname { get; set; }

        [DataMember]
        public string Lastname { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string EMail { get; set; }

        [DataMember]
        public string Homepage { get; set; }

        [DataMember]
        public string ReferenceText { get; set; }

        /// <summary>
        /// Nullable, so it has three states: true, false, or null when no value was given.
        /// </summary>
        [DataMember]
        public bool? ReferenceChecked { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public DateTime? ReferenceCheckDate { get; set; }

        [DataMember]
        public string Attachments { get; set; }

        /// <summary>
        /// A string here, unlike the int Type fields of the other DTOs.
        /// </summary>
        [DataMember]
        public string Type { get; set; }
    }
}
