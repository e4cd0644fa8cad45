/*
 * Carries one application over the data contract; its scalars are nullable or strings, so a member
 * the sender leaves out stays null rather than 0 or false. The inherited int Id counts as valid
 * only when positive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Application
{
    [DataContract]
    public class ApplicationDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? EntryDate { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public int? Priority { get; set; }

        [DataMember]
        public string Remarks { get; set; }

        [DataMember]
        public bool? IsConfirmed { get; set; }

        [DataMember]
        public DateTime? ConfirmedDate { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public byte? Status { get; set; }

        [DataMember]
        public DateTime? WaitDate { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public bool? ShowAllProjects { get; set; }

        [DataMember]
        public string ProjectList { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public int? ApplicationSource { get; set; }

        [DataMember]
        public int? CandidateId { get; set; }

        [DataMember]
        public int? ConfirmationMailId { get; set; }

        [DataMember]
        public string Rights { get; set; }

        /// <summary>
        /// Null until PositionIds is first read or set; only the property touches it.
        /// </summary>
        private List<int> m_positionIds;

        /// <summary>
        /// Ids of the positions the application is for; never null, so that an application made
        /// in code or sent without the list is saved with no positions.
        /// </summary>
        [DataMember]
        public List<int> PositionIds
        {
            // Creates and stores the list on first read, so later reads return the same instance
            // and items added to it are kept.
            get { return m_positionIds ?? (m_positionIds = new List<int>()); }
            // A null set is allowed; the next read replaces it with an empty list.
            set { m_positionIds = value; }
        }
    }
}
