/*
 * Carries one publication of a candidate across the data contract. Every property is a DataMember,
 * CandidateId ties the record to its candidate, and Id, inherited from DTOBase<int>, identifies
 * the publication itself.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// A publication of a candidate.
    /// </summary>
    [DataContract]
    public class CandidatePublicationDTO : DTOBase<int>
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
        /// A plain int rather than int?, so an unset value is sent as 0 and not as null.
        /// </summary>
        [DataMember]
        public int CandidateId { get; set; }

        [DataMember]
        public DateTime? PublishDate { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
