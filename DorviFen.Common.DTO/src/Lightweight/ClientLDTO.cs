/*
 * Flattens a business contact and the address of its location into one data contract on
 * DTOBase<int>. Two methods split it back apart. CopyToDTO puts the contact's fields onto a
 * ClientDTO, and CopyToLocationDTO puts the Location* fields plus CompanyId onto a LocationDTO;
 * the caller supplies both targets. LocationId goes only to the client, and the location's own Id
 * is never set here, so the caller must set it to join the two.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Client;

namespace DorviFen.Common.DTO.Lightweight
{
    /// <summary>
    /// A business contact with the data of its location. CreatedBy is the owner (BEARBEITER).
    /// </summary>
    [DataContract]
    public class ClientLDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        /// <summary>
        /// CopyToDTO writes this to ClientDTO.User. No CreatedBy is set on the full client.
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Department { get; set; }

        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Function { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string Fax2 { get; set; }

        [DataMember]
        public string Cell { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string PhoneOther { get; set; }

        [DataMember]
        public string PhoneExtension { get; set; }

        [DataMember]
        public string FaxExtension { get; set; }

        [DataMember]
        public string EmailPref { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Email2 { get; set; }

        [DataMember]
        public string Email3 { get; set; }

        [DataMember]
        public int? GroupId { get; set; }

        [DataMember]
        public int? CompanyId { get; set; }

        [DataMember]
        public int? LocationId { get; set; }

        [DataMember]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// CopyToLocationDTO stores this in LocationDTO.Comments.
        /// </summary>
        [DataMember]
        public string LocationName { get; set; }

        [DataMember]
        public string LocationStreet { get; set; }

        [DataMember]
        public string LocationStreet2 { get; set; }

        [DataMember]
        public string LocationZip { get; set; }

        [DataMember]
        public string LocationCity { get; set; }

        [DataMember]
        public string LocationState { get; set; }

        [DataMember]
        public string LocationCountry { get; set; }

        [DataMember]
        public string LocationPhone { get; set; }

        [DataMember]
        public string LocationFax { get; set; }

        [DataMember]
        public string LocationEmail { get; set; }

        /// <summary>
        /// Copies the contact's fields onto a full client; CreatedBy is its User.
        /// </summary>
        public void CopyToDTO(ClientDTO dto)
        {
            // dto must not be null. Each line overwrites its target even with null. The Location*
            // address fields are not copied here but in CopyToLocationDTO.
            dto.Id = Id;
            dto.CreationDate = CreationDate;
            dto.ChangeDate = ChangeDate;
            dto.User = CreatedBy;
            dto.Type = Type;
            dto.Group = Group;
            dto.Company = Company;
            dto.Department = Department;
            dto.Salutation = Salutation;
            dto.Title = Title;
            dto.Function = Function;
            // The target names are cased differently (Lastname, Middlename, Firstname), so a
            // rename on either side has to be matched here by hand.
            dto.Lastname = LastName;
            dto.Middlename = MiddleName;
            dto.Firstname = FirstName;
            dto.Fax = Fax;
            dto.Fax2 = Fax2;
            dto.Cell = Cell;
            dto.Phone = Phone;
            dto.PhoneOther = PhoneOther;
            dto.PhoneExtension = PhoneExtension;
            dto.FaxExtension = FaxExtension;
            dto.EmailPref = EmailPref;
            dto.Email = Email;
            dto.Email2 = Email2;
            dto.Email3 = Email3;
            dto.GroupId = GroupId;
            dto.CompanyId = CompanyId;
            dto.LocationId = LocationId;
            dto.DepartmentId = DepartmentId;
        }

        /// <summary>
        /// Copies the Location* fields and the company onto a location; its Id is left as it is.
        /// </summary>
        public void CopyToLocationDTO(LocationDTO location)
        {
            // location must not be null. Each line overwrites, nulls included, and location.Id
            // keeps whatever value it had.
            location.Comments = LocationName;
            location.Street = LocationStreet;
            location.Street2 = LocationStreet2;
            location.Zip = LocationZip;
            location.City = LocationCity;
            location.State = LocationState;
            location.Country = LocationCountry;
            location.Phone = LocationPhone;
            location.Fax = LocationFax;
            location.Email = LocationEmail;
            // CopyToDTO also writes this same CompanyId to the client, so the client and location
            // built from one instance share the company.
            location.CompanyId = CompanyId;
        }
    }
}
