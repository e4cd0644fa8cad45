/*
 * Extends PositionAssignedCandidateDTO with the candidate's name, phone and email fields and a few
 * of the position's values. Because it is itself a PositionAssignedCandidateDTO, CopyToDTO copies
 * the inherited assignment fields onto a separate instance. That instance can be a plain base
 * object or another instance of this type. The Candidate* and Position* extras are left out.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// A candidate assigned to a position, with the candidate's contact data and the position's state.
    /// </summary>
    [DataContract]
    public class PositionAssignedCandidateLDTO : PositionAssignedCandidateDTO
    {
        [DataMember]
        public string CandidateSalutation { get; set; }

        [DataMember]
        public string CandidateFirstName { get; set; }

        [DataMember]
        public string CandidateLastName { get; set; }

        [DataMember]
        public string CandidateTitle { get; set; }

        [DataMember]
        public string CandidateTelPrivate { get; set; }

        [DataMember]
        public string CandidateTelWork { get; set; }

        [DataMember]
        public string CandidateTelFax { get; set; }

        [DataMember]
        public string CandidateTelCell { get; set; }

        [DataMember]
        public string CandidateTelProject { get; set; }

        [DataMember]
        public string CandidateEmailOne { get; set; }

        [DataMember]
        public string CandidateEmailTwo { get; set; }

        [DataMember]
        public string CandidateEmailThree { get; set; }

        /// <summary>
        /// The Position* values describe the position this assignment belongs to. CopyToDTO does
        /// not copy them.
        /// </summary>
        [DataMember]
        public int? PositionStatus { get; set; }

        [DataMember]
        public DateTime? PositionCreationDate { get; set; }

        [DataMember]
        public DateTime? PositionDateDue { get; set; }

        [DataMember]
        public string PositionUser { get; set; }

        [DataMember]
        public int? PositionMainClientContact { get; set; }

        /// <summary>
        /// Copies the assignment's own fields onto a full assigned candidate; the candidate's and the
        /// position's fields are not part of it.
        /// </summary>
        public void CopyToDTO(PositionAssignedCandidateDTO dto)
        {
            // dto must not be null. Each line overwrites its target even with null. The list is
            // kept by hand, so a property added to PositionAssignedCandidateDTO is not copied
            // until a line is added here, and nothing warns about a gap.
            dto.Id = Id;
            dto.PositionId = PositionId;
            dto.CandidateId = CandidateId;
            dto.ActionCall = ActionCall;
            dto.ActionWrite = ActionWrite;
            dto.ActionCalled = ActionCalled;
            // Most actions here come as a flag with By and Date companions (Called, Letter, Fax,
            // Email, Resume and later Offered, Presented, Interested and others). Each triple is
            // copied together.
            dto.ActionCalledBy = ActionCalledBy;
            dto.ActionCalledDate = ActionCalledDate;
            dto.ActionLetter = ActionLetter;
            dto.ActionLetterBy = ActionLetterBy;
            dto.ActionLetterDate = ActionLetterDate;
            dto.ActionFax = ActionFax;
            dto.ActionFaxBy = ActionFaxBy;
            dto.ActionFaxDate = ActionFaxDate;
            dto.ActionEmail = ActionEmail;
            dto.ActionEmailBy = ActionEmailBy;
            dto.ActionEmailDate = ActionEmailDate;
            dto.ActionResume = ActionResume;
            dto.ActionResumeBy = ActionResumeBy;
            dto.ActionResumeDate = ActionResumeDate;
            dto.Offered = Offered;
            dto.OfferedBy = OfferedBy;
            dto.OfferedDate = OfferedDate;
            // Offered prices travel with their own currency strings. Amounts and currencies are
            // copied separately and not converted.
            dto.OfferedPurchasePrice = OfferedPurchasePrice;
            dto.OfferedPurchasePriceCurrency = OfferedPurchasePriceCurrency;
            dto.OfferedSalesPrice = OfferedSalesPrice;
            dto.OfferedSalesPriceCurrency = OfferedSalesPriceCurrency;
            dto.Presented = Presented;
            dto.PresentedBy = PresentedBy;
            dto.PresentedDate = PresentedDate;
            // InterviewedLocation and InterviewLocation (at the end) are two different properties,
            // and both are copied.
            dto.InterviewedLocation = InterviewedLocation;
            dto.Rejected = Rejected;
            dto.Accepted = Accepted;
            dto.NotAvailable = NotAvailable;
            dto.NotMatching = NotMatching;
            dto.NoInterest = NoInterest;
            dto.Comments = Comments;
            dto.Interested = Interested;
            dto.InterestedBy = InterestedBy;
            dto.InterestedDate = InterestedDate;
            dto.SMSSent = SMSSent;
            dto.SMSSentBy = SMSSentBy;
            dto.SMSSentDate = SMSSentDate;
            dto.ApplicationSource = ApplicationSource;
            dto.ActionSmartCV = ActionSmartCV;
            dto.ActionSmartCVBy = ActionSmartCVBy;
            dto.ActionSmartCVDate = ActionSmartCVDate;
            dto.PartnerId = PartnerId;
            dto.PartnerRefId = PartnerRefId;
            dto.ClientRemarks = ClientRemarks;
            // Prices and profit figures are copied exactly as stored. Nothing here computes Profit
            // or the percentages from the prices.
            dto.PurchasePriceHour = PurchasePriceHour;
            dto.PurchasePriceDay = PurchasePriceDay;
            dto.SalesPriceHour = SalesPriceHour;
            dto.SalesPriceDay = SalesPriceDay;
            dto.CC = CC;
            dto.Profit = Profit;
            dto.ProfitPercent = ProfitPercent;
            dto.ProfitHour = ProfitHour;
            dto.ProfitHourPercent = ProfitHourPercent;
            dto.ProfitDay = ProfitDay;
            dto.ProfitDayPercent = ProfitDayPercent;
            dto.RealStartDate = RealStartDate;
            dto.Ranking = Ranking;
            dto.RankingSkills = RankingSkills;
            dto.InterestClient = InterestClient;
            dto.InterestClientBy = InterestClientBy;
            dto.InterestClientDate = InterestClientDate;
            dto.InterestPartner = InterestPartner;
            dto.InterestPartnerBy = InterestPartnerBy;
            dto.InterestPartnerDate = InterestPartnerDate;
            dto.OfferedPurchaseFixedGrossPrice = OfferedPurchaseFixedGrossPrice;
            dto.OfferedSalesFixedGrossPrice = OfferedSalesFixedGrossPrice;
            dto.OfferedPurchaseHourGrossPrice = OfferedPurchaseHourGrossPrice;
            dto.OfferedPurchaseDayGrossPrice = OfferedPurchaseDayGrossPrice;
            dto.OfferedSalesHourGrossPrice = OfferedSalesHourGrossPrice;
            dto.OfferedSalesDayGrossPrice = OfferedSalesDayGrossPrice;
            dto.ServiceType = ServiceType;
            dto.ServiceCategory = ServiceCategory;
            // SyncPrices is copied as a value only; this method does not sync any prices.
            dto.SyncPrices = SyncPrices;
            dto.Interview = Interview;
            dto.InterviewBy = InterviewBy;
            dto.InterviewDate = InterviewDate;
            dto.InterviewLocation = InterviewLocation;
        }
    }
}
