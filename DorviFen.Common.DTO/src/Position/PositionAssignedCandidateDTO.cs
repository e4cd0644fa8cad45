/*
 * Carries one candidate's assignment to a position as a data contract keyed by the int Id of
 * DTOBase<int>: the position and candidate, the contact steps taken, offer and price figures,
 * outcome flags and interview details. Most steps come as a triplet of a nullable flag, a By
 * string and a Date. The three members of a triplet are independent, so setting a flag does not
 * fill in its user or date. Every member is nullable except PositionId, which reads as 0 when a
 * sender leaves it out.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Position
{
    /// <summary>
    /// A candidate assigned to a position (table AFMA).
    /// </summary>
    [DataContract]
    public class PositionAssignedCandidateDTO : DTOBase<int>
    {
        [DataMember]
        public int PositionId { get; set; }

        /// <summary>
        /// Nullable, unlike PositionId, so an assignment can be carried without a candidate id.
        /// </summary>
        [DataMember]
        public int? CandidateId { get; set; }

        /// <summary>
        /// Each nullable flag has three states, and null is distinct from false, so a reader that
        /// treats a missing value as "not done" has to say so explicitly.
        /// </summary>
        [DataMember]
        public bool? ActionCall { get; set; }

        [DataMember]
        public bool? ActionWrite { get; set; }

        [DataMember]
        public bool? ActionCalled { get; set; }

        [DataMember]
        public string ActionCalledBy { get; set; }

        [DataMember]
        public DateTime? ActionCalledDate { get; set; }

        [DataMember]
        public bool? ActionLetter { get; set; }

        [DataMember]
        public string ActionLetterBy { get; set; }

        [DataMember]
        public DateTime? ActionLetterDate { get; set; }

        [DataMember]
        public bool? ActionFax { get; set; }

        [DataMember]
        public string ActionFaxBy { get; set; }

        [DataMember]
        public DateTime? ActionFaxDate { get; set; }

        [DataMember]
        public bool? ActionEmail { get; set; }

        [DataMember]
        public string ActionEmailBy { get; set; }

        [DataMember]
        public DateTime? ActionEmailDate { get; set; }

        [DataMember]
        public bool? ActionResume { get; set; }

        [DataMember]
        public string ActionResumeBy { get; set; }

        [DataMember]
        public DateTime? ActionResumeDate { get; set; }

        [DataMember]
        public bool? Offered { get; set; }

        [DataMember]
        public string OfferedBy { get; set; }

        [DataMember]
        public DateTime? OfferedDate { get; set; }

        /// <summary>
        /// Each offered price travels with its own currency string; nothing here checks that the
        /// two are set together or that the purchase and sales currencies match.
        /// </summary>
        [DataMember]
        public decimal? OfferedPurchasePrice { get; set; }

        [DataMember]
        public string OfferedPurchasePriceCurrency { get; set; }

        [DataMember]
        public decimal? OfferedSalesPrice { get; set; }

        [DataMember]
        public string OfferedSalesPriceCurrency { get; set; }

        [DataMember]
        public bool? Presented { get; set; }

        [DataMember]
        public string PresentedBy { get; set; }

        [DataMember]
        public DateTime? PresentedDate { get; set; }

        /// <summary>
        /// This is a separate data member from InterviewLocation further down; a value written to
        /// one is not visible through the other.
        /// </summary>
        [DataMember]
        public string InterviewedLocation { get; set; }

        [DataMember]
        public bool? Rejected { get; set; }

        [DataMember]
        public bool? Accepted { get; set; }

        [DataMember]
        public bool? NotAvailable { get; set; }

        [DataMember]
        public bool? NotMatching { get; set; }

        [DataMember]
        public bool? NoInterest { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public bool? Interested { get; set; }

        [DataMember]
        public string InterestedBy { get; set; }

        [DataMember]
        public DateTime? InterestedDate { get; set; }

        [DataMember]
        public bool? SMSSent { get; set; }

        [DataMember]
        public string SMSSentBy { get; set; }

        [DataMember]
        public DateTime? SMSSentDate { get; set; }

        [DataMember]
        public int? ApplicationSource { get; set; }

        [DataMember]
        public bool? ActionSmartCV { get; set; }

        [DataMember]
        public string ActionSmartCVBy { get; set; }

        [DataMember]
        public DateTime? ActionSmartCVDate { get; set; }

        /// <summary>
        /// Both partner fields are strings, not ints, so they are carried as they are and never
        /// parsed here.
        /// </summary>
        [DataMember]
        public string PartnerId { get; set; }

        [DataMember]
        public string PartnerRefId { get; set; }

        [DataMember]
        public string ClientRemarks { get; set; }

        /// <summary>
        /// The hour and day rates sit beside the OfferedPurchasePrice/OfferedSalesPrice figures and
        /// the gross-price fields below; each is set and read on its own, and none is computed from
        /// another in this class.
        /// </summary>
        [DataMember]
        public decimal? PurchasePriceHour { get; set; }

        [DataMember]
        public decimal? PurchasePriceDay { get; set; }

        [DataMember]
        public decimal? SalesPriceHour { get; set; }

        [DataMember]
        public decimal? SalesPriceDay { get; set; }

        [DataMember]
        public string CC { get; set; }

        /// <summary>
        /// The profit figures are stored values, not properties computed from the prices, so a
        /// caller that changes a price must also set these if they are to stay in line.
        /// </summary>
        [DataMember]
        public decimal? Profit { get; set; }

        [DataMember]
        public decimal? ProfitPercent { get; set; }

        [DataMember]
        public decimal? ProfitHour { get; set; }

        [DataMember]
        public decimal? ProfitHourPercent { get; set; }

        [DataMember]
        public decimal? ProfitDay { get; set; }

        [DataMember]
        public decimal? ProfitDayPercent { get; set; }

        /// <summary>
        /// Null rather than a default DateTime when unset, because the type is nullable.
        /// </summary>
        [DataMember]
        public DateTime? RealStartDate { get; set; }

        /// <summary>
        /// Two separate nullable rankings; nothing here bounds their range.
        /// </summary>
        [DataMember]
        public int? Ranking { get; set; }

        [DataMember]
        public int? RankingSkills { get; set; }

        [DataMember]
        public bool? InterestClient { get; set; }

        [DataMember]
        public string InterestClientBy { get; set; }

        [DataMember]
        public DateTime? InterestClientDate { get; set; }

        [DataMember]
        public bool? InterestPartner { get; set; }

        [DataMember]
        public string InterestPartnerBy { get; set; }

        [DataMember]
        public DateTime? InterestPartnerDate { get; set; }

        [DataMember]
        public decimal? OfferedPurchaseFixedGrossPrice { get; set; }

        [DataMember]
        public decimal? OfferedSalesFixedGrossPrice { get; set; }

        [DataMember]
        public decimal? OfferedPurchaseHourGrossPrice { get; set; }

        [DataMember]
        public decimal? OfferedPurchaseDayGrossPrice { get; set; }

        [DataMember]
        public decimal? OfferedSalesHourGrossPrice { get; set; }

        [DataMember]
        public decimal? OfferedSalesDayGrossPrice { get; set; }

        [DataMember]
        public string ServiceType { get; set; }

        [DataMember]
        public string ServiceCategory { get; set; }

        /// <summary>
        /// This is a stored flag only; this class does nothing with it when prices change.
        /// </summary>
        [DataMember]
        public bool? SyncPrices { get; set; }

        [DataMember]
        public bool? Interview { get; set; }

        [DataMember]
        public string InterviewBy { get; set; }

        [DataMember]
        public DateTime? InterviewDate { get; set; }

        [DataMember]
        public string InterviewLocation { get; set; }
    }
}
