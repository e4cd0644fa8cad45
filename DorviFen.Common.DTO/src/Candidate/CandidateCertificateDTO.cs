/*
 * Carries one certificate of a candidate, linked through CandidateId.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// A certificate of a candidate.
    /// </summary>
    [DataContract]
    public class CandidateCertificateDTO : DTOBase<int>
    {
        /// <summary>
        /// Both a full Date and separate nullable Day, Month and Year are carried; nothing here
        /// keeps the two in step, so a partial date can be sent in the three parts alone.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Attachments { get; set; }

        [DataMember]
        public int? Day { get; set; }

        [DataMember]
        public int? Month { get; set; }

        [DataMember]
        public int? Year { get; set; }

        [DataMember]
        public DateTime? ExpireDate { get; set; }

        [DataMember]
        public int CandidateId { get; set; }
    }
}
