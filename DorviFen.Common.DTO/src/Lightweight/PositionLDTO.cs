/*
 * Carries a position together with the name, group, company, department and location of its main
 * client contact as one flat data contract on DTOBase<int>. CopyToPositionDTO is the way back to a
 * full PositionDTO. It writes each listed property onto the caller's object, nulls included, and
 * does nothing else.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// A position with its main client contact. Its property names are PositionDTO's, because the
    /// lightweight mapping is written with PositionDTO names. CreatedBy is the owner (BEARBEITER), ClientId
    /// the main client contact (KDNR).
    /// </summary>
    [DataContract]
    public class PositionLDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string JobTitle { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public string JobDescription { get; set; }

        [DataMember]
        public string MustHaveSkills { get; set; }

        [DataMember]
        public string NiceToHaveSkills { get; set; }

        [DataMember]
        public int? Type { get; set; }

        /// <summary>
        /// Begin and End are strings, unlike the DateTime? DateDue. They are copied as they are and
        /// never parsed.
        /// </summary>
        [DataMember]
        public string Begin { get; set; }

        [DataMember]
        public string End { get; set; }

        [DataMember]
        public DateTime? DateDue { get; set; }

        [DataMember]
        public string JobLocation { get; set; }

        [DataMember]
        public bool? DisplayJobMarket { get; set; }

        /// <summary>
        /// This is the only client id the position carries, and CopyToPositionDTO writes it to two
        /// targets.
        /// </summary>
        [DataMember]
        public int? ClientId { get; set; }

        [DataMember]
        public string ClientGroup { get; set; }

        [DataMember]
        public string ClientCompany { get; set; }

        [DataMember]
        public string ClientDepartment { get; set; }

        [DataMember]
        public string ClientTitle { get; set; }

        [DataMember]
        public string ClientSalutation { get; set; }

        [DataMember]
        public string ClientFunction { get; set; }

        [DataMember]
        public string ClientLastName { get; set; }

        [DataMember]
        public string ClientFirstName { get; set; }

        /// <summary>
        /// These ids identify the contact's group, company, location and department. They are
        /// copied alongside the matching names, and nothing checks that each id and name belong
        /// together.
        /// </summary>
        [DataMember]
        public int? ClientGroupId { get; set; }

        [DataMember]
        public int? ClientCompanyId { get; set; }

        [DataMember]
        public int? ClientLocationId { get; set; }

        [DataMember]
        public int? ClientDepartmentId { get; set; }

        [DataMember]
        public string LocationCity { get; set; }

        [DataMember]
        public string LocationCountry { get; set; }

        /// <summary>
        /// Copies the fields onto a full position, CreatedBy also as its User and ClientId also as its
        /// MainClientContact.
        /// </summary>
        public void CopyToPositionDTO(PositionDTO dto)
        {
            // dto must not be null. Every assignment overwrites its target, so a null here clears
            // the value already on dto.
            dto.Id = Id;
            dto.CreationDate = CreationDate;
            dto.ChangeDate = ChangeDate;
            dto.CreatedBy = CreatedBy;
            // Example: CreatedBy "abc" sets both dto.CreatedBy and dto.User to "abc", and a null
            // CreatedBy clears both.
            dto.User = CreatedBy;
            dto.JobTitle = JobTitle;
            dto.Status = Status;
            dto.JobDescription = JobDescription;
            dto.MustHaveSkills = MustHaveSkills;
            dto.NiceToHaveSkills = NiceToHaveSkills;
            dto.Type = Type;
            dto.Begin = Begin;
            dto.End = End;
            dto.DateDue = DateDue;
            dto.JobLocation = JobLocation;
            dto.DisplayJobMarket = DisplayJobMarket;
            dto.ClientId = ClientId;
            // Example: ClientId 42 sets both dto.ClientId and dto.MainClientContact to 42, and
            // null clears both. Keep these two lines together if either changes.
            dto.MainClientContact = ClientId;
            dto.ClientGroup = ClientGroup;
            dto.ClientCompany = ClientCompany;
            dto.ClientDepartment = ClientDepartment;
            dto.ClientTitle = ClientTitle;
            dto.ClientSalutation = ClientSalutation;
            dto.ClientFunction = ClientFunction;
            dto.ClientLastName = ClientLastName;
            dto.ClientFirstName = ClientFirstName;
            dto.ClientGroupId = ClientGroupId;
            dto.ClientCompanyId = ClientCompanyId;
            dto.ClientLocationId = ClientLocationId;
            dto.ClientDepartmentId = ClientDepartmentId;
            dto.LocationCity = LocationCity;
            dto.LocationCountry = LocationCountry;
        }
    }
}
