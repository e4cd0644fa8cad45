/*
 * Carries one education entry of a candidate: its period as separate nullable month and year
 * numbers, its title, institution and degree, and creation and change stamps.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// An education of a candidate.
    /// </summary>
    [DataContract]
    public class CandidateEducationDTO : DTOBase<int>
    {
        [DataMember]
        public int CandidateId { get; set; }

        /// <summary>
        /// Independent ints with no range or order check, so a year alone passes through as sent;
        /// unlike CandidateExperienceDTO there is no ongoing flag.
        /// </summary>
        [DataMember]
        public int? FromMonth { get; set; }

        [DataMember]
        public int? FromYear { get; set; }

        [DataMember]
        public int? ToMonth { get; set; }

        [DataMember]
        public int? ToYear { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Institution { get; set; }

        [DataMember]
        public string Degree { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string LastEditor { get; set; }
    }
}
