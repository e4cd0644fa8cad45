/*
 * Carries the assignment of one candidate to one project: the position, a description and
 * comments, and project-specific phone, email and fax. ProjectId and CandidateId are nullable
 * links, and contracts and timesheets refer back to this record through their
 * CandidateAssignedToProjectId.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Contract
{
    /// <summary>
    /// A candidate assigned to a project (table PRMA).
    /// </summary>
    [DataContract]
    public class CandidateAssignedToProjectDTO : DTOBase<int>
    {
        [DataMember]
        public string Position { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public string ProjectPhone { get; set; }

        [DataMember]
        public string ProjectEmail { get; set; }

        [DataMember]
        public string ProjectFax { get; set; }

        [DataMember]
        public int? ProjectId { get; set; }

        [DataMember]
        public int? CandidateId { get; set; }
    }
}
