/*
 * Carries one contract across the data contract and hangs off a candidate-to-project assignment
 * through CandidateAssignedToProjectId. It keeps two parallel sides, client and candidate: begin
 * and end dates, returned flags, titles and due dates appear once per side, and total hours once
 * for each side as well. Purchase and sales prices come as net and gross pairs, and the class
 * stores both values without deriving one from the other. It derives from
 * CustomFieldsDTOBase<int>, so it also carries whatever that base adds.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Contract
{
    /// <summary>
    /// A contract (table PRVT).
    /// </summary>
    [DataContract]
    public class ContractDTO : CustomFieldsDTOBase<int>
    {
        [DataMember]
        public int? CandidateAssignedToProjectId { get; set; }

        [DataMember]
        public string ProjectManager { get; set; }

        [DataMember]
        public int? Type { get; set; }

        /// <summary>
        /// The client and candidate periods are separate ranges. Nothing here checks that a begin
        /// date precedes its end or that the two sides agree.
        /// </summary>
        [DataMember]
        public DateTime? BeginClient { get; set; }

        [DataMember]
        public DateTime? EndClient { get; set; }

        [DataMember]
        public DateTime? BeginCandidate { get; set; }

        [DataMember]
        public DateTime? EndCandidate { get; set; }

        [DataMember]
        public bool? ReturnedByClient { get; set; }

        [DataMember]
        public bool? ReturnedByCandidate { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public string OrderId { get; set; }

        [DataMember]
        public string ContractTitleClient { get; set; }

        [DataMember]
        public string ContractTitleCandidate { get; set; }

        /// <summary>
        /// Commission is a bare decimal?, and this class does not fix whether it is an amount or a
        /// rate.
        /// </summary>
        [DataMember]
        public decimal? Commission { get; set; }

        [DataMember]
        public string CommissionUser { get; set; }

        [DataMember]
        public bool? Complete { get; set; }

        [DataMember]
        public bool? DuplicateTimesheet { get; set; }

        /// <summary>
        /// Net price only. PurchasePriceGross further down is set on its own, and no code here
        /// derives one from the other.
        /// </summary>
        [DataMember]
        public decimal? PurchasePriceNet { get; set; }

        [DataMember]
        public bool? PurchasePricePrint { get; set; }

        [DataMember]
        public decimal? SalesPriceNet { get; set; }

        [DataMember]
        public decimal? TotalHoursClient { get; set; }

        [DataMember]
        public decimal? TotalHoursCandidate { get; set; }

        [DataMember]
        public bool? TotalHoursCandidatePrint { get; set; }

        [DataMember]
        public string TotalHoursComments { get; set; }

        [DataMember]
        public bool? RoundTotalHours { get; set; }

        [DataMember]
        public bool? TotalHoursTimesheet { get; set; }

        [DataMember]
        public int? InvoiceCopies { get; set; }

        [DataMember]
        public string InvoiceAddress { get; set; }

        [DataMember]
        public string InvoiceText { get; set; }

        /// <summary>
        /// The due dates are ints, not DateTime values, with one for each side.
        /// </summary>
        [DataMember]
        public int? DueDateClient { get; set; }

        [DataMember]
        public int? DueDateCandidate { get; set; }

        [DataMember]
        public string InvoiceContact { get; set; }

        /// <summary>
        /// Each sent or received flag has its own nullable date. Flag and date are set separately,
        /// so one may be present without the other.
        /// </summary>
        [DataMember]
        public bool? SentToCandidate { get; set; }

        [DataMember]
        public DateTime? SentToCandidateDate { get; set; }

        [DataMember]
        public bool? ReceivedFromClient { get; set; }

        [DataMember]
        public DateTime? ReceivedFromClientDate { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public string JobDescription { get; set; }

        [DataMember]
        public string PriceComments { get; set; }

        [DataMember]
        public string RefNumber { get; set; }

        [DataMember]
        public int? TimesheetType { get; set; }

        [DataMember]
        public int? TimesheetPeriod { get; set; }

        [DataMember]
        public decimal? PurchasePriceGross { get; set; }

        [DataMember]
        public decimal? SalesPriceGross { get; set; }

        [DataMember]
        public int? Type2 { get; set; }

        [DataMember]
        public int? PositionReference { get; set; }

        [DataMember]
        public string ActivityType { get; set; }

        [DataMember]
        public string Category { get; set; }
    }
}
