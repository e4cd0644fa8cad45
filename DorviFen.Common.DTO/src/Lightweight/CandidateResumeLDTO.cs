/*
 * Carries a candidate's resume as one data contract on DTOBase<int>. It holds audit fields,
 * contact data, languages, skills, price and salary ranges, the kinds of contract wanted, the CV
 * text and lists of education and experience entries. It has no methods, so it is plain data. Each
 * property is marked [DataMember], so the data contract serializer sends all of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Candidate;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// The resume of a candidate: personal data, conditions, education and experience.
    /// </summary>
    [DataContract]
    public class CandidateResumeLDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string LastEditor { get; set; }

        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string Zip { get; set; }

        [DataMember]
        public string TelPrivate { get; set; }

        [DataMember]
        public string TelWork { get; set; }

        [DataMember]
        public string TelFax { get; set; }

        [DataMember]
        public string TelCell { get; set; }

        [DataMember]
        public string TelProject { get; set; }

        [DataMember]
        public string EmailOne { get; set; }

        [DataMember]
        public string EmailTwo { get; set; }

        [DataMember]
        public string EmailThree { get; set; }

        [DataMember]
        public string MotherTongue { get; set; }

        [DataMember]
        public string ForeignLanguage { get; set; }

        /// <summary>
        /// Unlike the nullable fields around it, this is a plain int. A value missing from a
        /// message arrives as 0, and 0 can't be told apart from "not set".
        /// </summary>
        [DataMember]
        public int ExperienceSince { get; set; }

        [DataMember]
        public DateTime? Availability { get; set; }

        [DataMember]
        public string Skills { get; set; }

        [DataMember]
        public string SkillsList { get; set; }

        [DataMember]
        public string SoftSkills { get; set; }

        /// <summary>
        /// Each rate is a From/To pair of nullable decimals with its own currency string. No check
        /// here keeps From at or below To.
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

        [DataMember]
        public decimal? YearlySalaryFrom { get; set; }

        [DataMember]
        public decimal? YearlySalaryTo { get; set; }

        [DataMember]
        public string YearlySalaryCurrency { get; set; }

        /// <summary>
        /// Each contract kind is a separate bool?, where null means unset and differs from false.
        /// Nothing here stops several of them being true at once.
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
        public string CVText { get; set; }

        /// <summary>
        /// These lists have no initializer, so they are null, not empty, until set. Callers should
        /// check for null before iterating.
        /// </summary>
        [DataMember]
        public List<CandidateEducationDTO> Education { get; set; }

        [DataMember]
        public List<CandidateExperienceDTO> Experience { get; set; }
    }
}
