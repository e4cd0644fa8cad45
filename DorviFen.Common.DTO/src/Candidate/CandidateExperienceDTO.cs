/*
 * Carries one professional experience of a candidate: its period, the work done, the employer and
 * its department, and the same creation and change stamps as the other candidate entries.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// A professional experience of a candidate.
    /// </summary>
    [DataContract]
    public class CandidateExperienceDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string LastEditor { get; set; }

        [DataMember]
        public int CandidateId { get; set; }

        [DataMember]
        public int? FromMonth { get; set; }

        [DataMember]
        public int? FromYear { get; set; }

        /// <summary>
        /// Continously and the To fields are separate members; nothing here clears one when the
        /// other is set.
        /// </summary>
        [DataMember]
        public bool? Continously { get; set; }

        [DataMember]
        public int? ToMonth { get; set; }

        [DataMember]
        public int? ToYear { get; set; }

        [DataMember]
        public string Activity { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Industry { get; set; }

        /// <summary>
        /// Skills is a single string here too, as on CandidateDTO.
        /// </summary>
        [DataMember]
        public string Skills { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string CompanySize { get; set; }

        [DataMember]
        public string CompanyDepartment { get; set; }

        [DataMember]
        public string CompanyDepartmentSize { get; set; }

        /// <summary>
        /// ActivitiesPrint and DescriptionRTF are strings of their own beside Activity and
        /// Description; this type does not derive one from the other.
        /// </summary>
        [DataMember]
        public string ActivitiesPrint { get; set; }

        [DataMember]
        public string DescriptionRTF { get; set; }

        [DataMember]
        public string WkIn { get; set; }
    }
}
