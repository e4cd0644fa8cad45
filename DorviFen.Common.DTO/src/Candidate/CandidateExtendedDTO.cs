/*
 * Holds a candidate with everything CandidateDTO carries plus contract kinds, status, categories,
 * price and salary ranges, contact flags and further personal data, all as data members. The copy
 * constructor lifts a CandidateDTO into this type by assigning each inherited member by hand and
 * leaves every member declared here at its default, so a basic record can be widened and then
 * filled in.
 */
using System;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// A candidate with all its data.
    /// </summary>
    [DataContract]
    public class CandidateExtendedDTO : CandidateDTO
    {
        /// <summary>
        /// Declaring the copy constructor removes the implicit parameterless one, so this empty
        /// constructor keeps new CandidateExtendedDTO() working.
        /// </summary>
        public CandidateExtendedDTO()
        {
        }

        /// <summary>
        /// A candidate with the basic data (and the user-defined fields) of the given one.
        /// </summary>
        public CandidateExtendedDTO(CandidateDTO candidate)
        {
            // The candidate must not be null, or the first member read throws a
            // NullReferenceException; members are copied in the order they are declared on
            // CandidateDTO, which makes a missing one easier to spot.
            Id = candidate.Id;
            CreationDate = candidate.CreationDate;
            ChangeDate = candidate.ChangeDate;
            CreatedBy = candidate.CreatedBy;
            LastEditor = candidate.LastEditor;
            User = candidate.User;
            Company = candidate.Company;
            Partner = candidate.Partner;
            Salutation = candidate.Salutation;
            Title = candidate.Title;
            Gender = candidate.Gender;
            Lastname = candidate.Lastname;
            Middlename = candidate.Middlename;
            Firstname = candidate.Firstname;
            AdrType = candidate.AdrType;
            StreetOne = candidate.StreetOne;
            StreetTwo = candidate.StreetTwo;
            State = candidate.State;
            Country = candidate.Country;
            Zip = candidate.Zip;
            City = candidate.City;
            TelPrivate = candidate.TelPrivate;
            TelWork = candidate.TelWork;
            TelFax = candidate.TelFax;
            TelCell = candidate.TelCell;
            TelProject = candidate.TelProject;
            EmailOne = candidate.EmailOne;
            EmailTwo = candidate.EmailTwo;
            EmailThree = candidate.EmailThree;
            Homepage = candidate.Homepage;
            ContactType = candidate.ContactType;
            Nationality = candidate.Nationality;
            MotherTongue = candidate.MotherTongue;
            ForeignLanguage = candidate.ForeignLanguage;
            Availability = candidate.Availability;
            Skills = candidate.Skills;
            SkillsList = candidate.SkillsList;
            SoftSkills = candidate.SoftSkills;
            // Copies the reference, so both objects share one list and a field added through
            // either shows in both; reading candidate.CustomFields also creates an empty list on
            // it if it had none.
            CustomFields = candidate.CustomFields;
        }

        /// <summary>
        /// The members from here on are not set by the copy constructor and keep their defaults:
        /// null, or 0 for ExperienceSince.
        /// </summary>
        [DataMember]
        public string PersonalImpression { get; set; }

        [DataMember]
        public string Remarks { get; set; }

        [DataMember]
        public string InitialContact { get; set; }

        [DataMember]
        public DateTime? InitialContactDate { get; set; }

        /// <summary>
        /// Nullable flags, so each one has three states: true, false, or not sent.
        /// </summary>
        [DataMember]
        public bool? BasicContract { get; set; }

        [DataMember]
        public bool? PartTime { get; set; }

        [DataMember]
        public bool? FullTime { get; set; }

        [DataMember]
        public bool? Freelancer { get; set; }

        [DataMember]
        public bool? Employee { get; set; }

        [DataMember]
        public bool? InternShip { get; set; }

        [DataMember]
        public bool? Relocation { get; set; }

        /// <summary>
        /// Status is a nullable int here, where ApplicationDTO uses a byte; StatusDef further down
        /// is a separate nullable int.
        /// </summary>
        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public string StatusRemarks { get; set; }

        [DataMember]
        public string ContractUser { get; set; }

        /// <summary>
        /// Non-nullable, unlike the other numbers in this type, so an omitted value is 0 rather
        /// than null.
        /// </summary>
        [DataMember]
        public int ExperienceSince { get; set; }

        [DataMember]
        public string Industries { get; set; }

        [DataMember]
        public string Activities { get; set; }

        [DataMember]
        public string Specialization { get; set; }

        /// <summary>
        /// Five fixed name and percent pairs; each percent is a nullable int and nothing here ties
        /// it to its name or checks the total.
        /// </summary>
        [DataMember]
        public string Category1 { get; set; }

        [DataMember]
        public int? Category1Percent { get; set; }

        [DataMember]
        public string Category2 { get; set; }

        [DataMember]
        public int? Category2Percent { get; set; }

        [DataMember]
        public string Category3 { get; set; }

        [DataMember]
        public int? Category3Percent { get; set; }

        [DataMember]
        public string Category4 { get; set; }

        [DataMember]
        public int? Category4Percent { get; set; }

        [DataMember]
        public string Category5 { get; set; }

        [DataMember]
        public int? Category5Percent { get; set; }

        /// <summary>
        /// A range as two nullable decimals and a currency string; this type does not check that
        /// From is at most To, and the daily and yearly ranges follow the same shape.
        /// </summary>
        [DataMember]
        public decimal? HourlyPriceFrom { get; set; }

        [DataMember]
        public decimal? HourlyPriceTo { get; set; }

        [DataMember]
        public string HourlyPriceCurrency { get; set; }

        [DataMember]
        public decimal? DailyPriceFrom { get; set; }

        [DataMember]
        public decimal? DailyPriceTo { get; set; }

        [DataMember]
        public string DailyPriceCurrency { get; set; }

        /// <summary>
        /// ProjectLocation and ProjectLocations further down are separate strings.
        /// </summary>
        [DataMember]
        public string ProjectLocation { get; set; }

        [DataMember]
        public bool? EMailContact { get; set; }

        [DataMember]
        public bool? PostalContact { get; set; }

        /// <summary>
        /// A row of nullable flags, each independent of the others.
        /// </summary>
        [DataMember]
        public bool? SkillsAssigned { get; set; }

        [DataMember]
        public bool? ResumeEntered { get; set; }

        [DataMember]
        public bool? ResumeChecked { get; set; }

        [DataMember]
        public bool? Interview { get; set; }

        [DataMember]
        public bool? CategoryAssigned { get; set; }

        [DataMember]
        public bool? AvailabilitySet { get; set; }

        [DataMember]
        public DateTime? DateOfContract { get; set; }

        [DataMember]
        public int? PaymentDueInDays { get; set; }

        [DataMember]
        public string OtherRemarks { get; set; }

        [DataMember]
        public string PartnerRefId { get; set; }

        [DataMember]
        public DateTime? DateOfBirth { get; set; }

        [DataMember]
        public decimal? YearlySalaryFrom { get; set; }

        [DataMember]
        public decimal? YearlySalaryTo { get; set; }

        [DataMember]
        public string YearlySalaryCurrency { get; set; }

        [DataMember]
        public string ProjectLocations { get; set; }

        /// <summary>
        /// PartnerId is a nullable number beside the inherited Partner string and PartnerRefId;
        /// nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public int? PartnerId { get; set; }

        [DataMember]
        public int? ApNo { get; set; }

        [DataMember]
        public bool? TemporaryWorker { get; set; }

        [DataMember]
        public string WorkStatus { get; set; }

        [DataMember]
        public string DriverLicense { get; set; }

        [DataMember]
        public string CareerLevel { get; set; }

        [DataMember]
        public string Profession { get; set; }

        [DataMember]
        public string JobTitle { get; set; }

        [DataMember]
        public string MaRefId { get; set; }

        [DataMember]
        public int? StatusDef { get; set; }

        [DataMember]
        public bool? InternalResource { get; set; }

        [DataMember]
        public string GLocation { get; set; }

        [DataMember]
        public string FStatus { get; set; }

        [DataMember]
        public bool? Block { get; set; }

        [DataMember]
        public string Lz { get; set; }

        [DataMember]
        public string Summary { get; set; }

        /// <summary>
        /// PartTimePercent is a nullable int separate from the PartTime flag above.
        /// </summary>
        [DataMember]
        public int? PartTimePercent { get; set; }

        /// <summary>
        /// A nullable date; null when not sent.
        /// </summary>
        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public string WorkedAtLocation { get; set; }
    }
}
