/*
 * Carries one association membership of a candidate, linked through CandidateId, with its creation
 * and change stamps.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// A membership of a candidate in an association.
    /// </summary>
    [DataContract]
    public class CandidateAssociationDTO : DTOBase<int>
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
        /// Non-nullable, so a membership sent without it gets 0, which fails the positive rule
        /// DTOBase applies to ids.
        /// </summary>
        [DataMember]
        public int CandidateId { get; set; }

        /// <summary>
        /// Only a start date is carried; there is no end date member.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public string AssociationName { get; set; }

        [DataMember]
        public string Position { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
