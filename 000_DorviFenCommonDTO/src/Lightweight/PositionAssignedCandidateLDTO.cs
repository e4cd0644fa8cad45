using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// A candidate assigned to a position, with the candidate's contact data and the position's state.
    /// </summary>
    [DataContract]
    public class PositionAssignedCandidateLDTO : DTOBase<int>
    {
        [DataMember]
        public int PositionId { get; set; }

        [DataMember]
        public int? CandidateId { get; set; }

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

        [DataMember]
        public string PartnerId { get; set; }

        [DataMember]
        public string PartnerRefId { get; set; }

        [DataMember]
        public string ClientRemarks { get; set; }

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

        [DataMember]
        public DateTime? RealStartDate { get; set; }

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
            dto.Id = Id;
            dto.PositionId = PositionId;
            dto.CandidateId = CandidateId;
            dto.ActionCall = ActionCall;
            dto.ActionWrite = ActionWrite;
            dto.ActionCalled = ActionCalled;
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
            dto.OfferedPurchasePrice = OfferedPurchasePrice;
            dto.OfferedPurchasePriceCurrency = OfferedPurchasePriceCurrency;
            dto.OfferedSalesPrice = OfferedSalesPrice;
            dto.OfferedSalesPriceCurrency = OfferedSalesPriceCurrency;
            dto.Presented = Presented;
            dto.PresentedBy = PresentedBy;
            dto.PresentedDate = PresentedDate;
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
            dto.SyncPrices = SyncPrices;
            dto.Interview = Interview;
            dto.InterviewBy = InterviewBy;
            dto.InterviewDate = InterviewDate;
            dto.InterviewLocation = InterviewLocation;
        }
    }
}
