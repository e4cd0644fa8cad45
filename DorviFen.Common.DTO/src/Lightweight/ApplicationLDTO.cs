/*
 * Carries one application together with its candidate's name, phone and email fields as a flat
 * data contract on DTOBase<int>, whose Id it uses. CopyToDTO moves the application's own values
 * onto an ApplicationDTO that the caller supplies. It leaves the Candidate* contact fields behind,
 * so the full object gets none of them from this class.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Application;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// An application with the contact data of its candidate.
    /// </summary>
    [DataContract]
    public class ApplicationLDTO : DTOBase<int>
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

        /// <summary>
        /// CandidateId is the only link to the candidate that CopyToDTO carries across.
        /// </summary>
        [DataMember]
        public int? CandidateId { get; set; }

        [DataMember]
        public int? ConfirmationMailId { get; set; }

        [DataMember]
        public string Rights { get; set; }

        /// <summary>
        /// From here down, the Candidate* fields are for display only. No method in this class
        /// copies them anywhere.
        /// </summary>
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
        /// Copies the application's own fields onto a full application; the candidate's fields are not
        /// part of it.
        /// </summary>
        public void CopyToDTO(ApplicationDTO dto)
        {
            // dto must not be null. Each line overwrites its target even with null, so values
            // already on dto are replaced, not merged. A property added to this class or to
            // ApplicationDTO is carried across only once a line is added here, and the compiler
            // does not flag a missing one.
            dto.Id = Id;
            dto.EntryDate = EntryDate;
            dto.Type = Type;
            dto.Priority = Priority;
            dto.Remarks = Remarks;
            dto.IsConfirmed = IsConfirmed;
            dto.ConfirmedDate = ConfirmedDate;
            dto.User = User;
            dto.Status = Status;
            dto.WaitDate = WaitDate;
            dto.Language = Language;
            dto.ShowAllProjects = ShowAllProjects;
            dto.ProjectList = ProjectList;
            dto.CountryCode = CountryCode;
            dto.ApplicationSource = ApplicationSource;
            dto.CandidateId = CandidateId;
            dto.ConfirmationMailId = ConfirmationMailId;
            dto.Rights = Rights;
        }
    }
}
