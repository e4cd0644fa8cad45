/*
 * Carries the header of one month's timesheet for a candidate-to-project assignment: status, type,
 * the period as week, month and year, web and SIP modification times, and an attachment.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Contract
{
    /// <summary>
    /// A timesheet of one month (table PRVT_TIMESHEETS); TotalHours is the sum of its days' totals.
    /// </summary>
    [DataContract]
    public class TimesheetDocumentOnlyDTO : DTOBase<int>
    {
        /// <summary>
        /// Each day in TimesheetDTO points back to this record's Id through its
        /// TimesheetDocumentOnlyId.
        /// </summary>
        [DataMember]
        public int? CandidateAssignedToProjectId { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public DateTime? ModifiedWeb { get; set; }

        [DataMember]
        public DateTime? ModifiedSIP { get; set; }

        [DataMember]
        public string UserSIP { get; set; }

        [DataMember]
        public int? Week { get; set; }

        [DataMember]
        public int? Month { get; set; }

        [DataMember]
        public int? Year { get; set; }

        [DataMember]
        public string Attachment { get; set; }

        [DataMember]
        public int? TimesheetType { get; set; }

        /// <summary>
        /// The only non-nullable value here, so an unset total is sent as 0. Because it sums int
        /// day totals, it holds no fractions.
        /// </summary>
        [DataMember]
        public int TotalHours { get; set; }
    }
}
