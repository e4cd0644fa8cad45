/*
 * Carries one offer made for a position as a data contract keyed by the int Id of DTOBase<int>:
 * the position and client it belongs to, its status and dates, the message text and its sending
 * details. PositionOfferLDTO extends it with client fields.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Position
{
    /// <summary>
    /// An offer sent for a position (table AFANGB).
    /// </summary>
    [DataContract]
    public class PositionOfferDTO : DTOBase<int>
    {
        /// <summary>
        /// Non-nullable, so it reads as 0 when absent, while ClientId stays null.
        /// </summary>
        [DataMember]
        public int PositionId { get; set; }

        [DataMember]
        public int? ClientId { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public string Man { get; set; }

        [DataMember]
        public string Stage { get; set; }

        [DataMember]
        public DateTime? DateStart { get; set; }

        [DataMember]
        public DateTime? DateEnd { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string CandidateDescription { get; set; }

        /// <summary>
        /// Sent, DateSent and UserSent are set independently; a true Sent does not mean the other
        /// two are filled.
        /// </summary>
        [DataMember]
        public bool? Sent { get; set; }

        [DataMember]
        public DateTime? DateSent { get; set; }

        [DataMember]
        public string UserSent { get; set; }

        [DataMember]
        public string Attachment { get; set; }

        [DataMember]
        public string To { get; set; }

        [DataMember]
        public string CC { get; set; }
    }
}
