/*
 * Carries one portal user's login, profile and links to candidate records as a data contract keyed
 * by the int Id of DTOBase<int>.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// A user of the SmartCV portal.
    /// </summary>
    [DataContract]
    public class SmartCVUserDTO : DTOBase<int>
    {
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Password, SecurityAnswer and ResetToken are data members like the rest, so their
        /// contents go out wherever this object is serialized.
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public int? CandidateId { get; set; }

        [DataMember]
        public int? SmartCVCandidateId { get; set; }

        [DataMember]
        public DateTime? LastLogin { get; set; }

        [DataMember]
        public string SecurityQuestion { get; set; }

        [DataMember]
        public string SecurityAnswer { get; set; }

        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string Lastname { get; set; }

        [DataMember]
        public string Firstname { get; set; }

        [DataMember]
        public int? SpaceUsed { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        /// <summary>
        /// A plain int, so unlike the nullable members it reads as 0 when absent; nothing here
        /// limits it to the range 0 to 100.
        /// </summary>
        [DataMember]
        public int FillPercent { get; set; }

        [DataMember]
        public string ResetToken { get; set; }
    }
}
