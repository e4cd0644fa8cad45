/*
 * Carries one reminder's data across the service boundary as a data contract, adding its own
 * members to those inherited from UniversalDTOBase. Every member here is a nullable value type or
 * a string, so a sender can leave any of them out and the receiver sees null.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Universal
{
    /// <summary>
    /// A reminder (task) of a candidate, client or position; ParentId is that record's id. PositionId
    /// belongs to candidate and client reminders.
    /// </summary>
    [DataContract]
    public class ReminderDTO : UniversalDTOBase
    {
        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public DateTime? Reminder { get; set; }

        [DataMember]
        public string EntryId { get; set; }

        /// <summary>
        /// Nullable, so a flag that was never set arrives as null rather than false.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }

        [DataMember]
        public string LinkedUsers { get; set; }

        [DataMember]
        public string StoreId { get; set; }

        [DataMember]
        public int? ParentId { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public int? PositionId { get; set; }
    }
}
