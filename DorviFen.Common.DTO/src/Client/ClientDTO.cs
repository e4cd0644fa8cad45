/*
 * Carries one business contact across the data contract: name parts, several phone, fax and email
 * fields, five category and percentage pairs, flags such as Blocked and SendOffer, and optional
 * links by id to a group, company, location and department. It derives from
 * CustomFieldsDTOBase<int> rather than DTOBase<int>, so it also carries whatever that base adds.
 * Almost every value type is nullable, so an unset field reaches the receiver as null rather than
 * 0 or false.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    /// <summary>
    /// A business contact (table KD).
    /// </summary>
    [DataContract]
    public class ClientDTO : CustomFieldsDTOBase<int>
    {
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public int? Type { get; set; }

        /// <summary>
        /// Group and Company are text, kept beside GroupId and CompanyId. Both travel
        /// independently, and nothing here keeps the names and ids in step.
        /// </summary>
        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string Department { get; set; }

        [DataMember]
        public string Room { get; set; }

        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Function { get; set; }

        [DataMember]
        public string Lastname { get; set; }

        [DataMember]
        public string Middlename { get; set; }

        [DataMember]
        public string Firstname { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string Fax2 { get; set; }

        [DataMember]
        public string Cell { get; set; }

        [DataMember]
        public string PhoneOther { get; set; }

        [DataMember]
        public string PhoneExtension { get; set; }

        [DataMember]
        public string FaxExtension { get; set; }

        /// <summary>
        /// EmailPref is a string separate from Email, Email2 and Email3, and this class does not
        /// tie it to any one of them.
        /// </summary>
        [DataMember]
        public string EmailPref { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Email2 { get; set; }

        [DataMember]
        public string Email3 { get; set; }

        [DataMember]
        public bool? SendOffer { get; set; }

        [DataMember]
        public string InitialContact { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Category1 to Category5 each pair with the CategoryPercent field of the same number.
        /// Nothing here limits the percentages or their sum.
        /// </summary>
        [DataMember]
        public string Category1 { get; set; }

        [DataMember]
        public int? CategoryPercent1 { get; set; }

        [DataMember]
        public string Category2 { get; set; }

        [DataMember]
        public int? CategoryPercent2 { get; set; }

        [DataMember]
        public string Category3 { get; set; }

        [DataMember]
        public int? CategoryPercent3 { get; set; }

        [DataMember]
        public string Category4 { get; set; }

        [DataMember]
        public int? CategoryPercent4 { get; set; }

        [DataMember]
        public string Category5 { get; set; }

        [DataMember]
        public int? CategoryPercent5 { get; set; }

        /// <summary>
        /// DueDate is an int?, not a DateTime, so it holds a number rather than a date.
        /// </summary>
        [DataMember]
        public int? DueDate { get; set; }

        [DataMember]
        public string Prof { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public DateTime? Birthday { get; set; }

        [DataMember]
        public string Remarks { get; set; }

        [DataMember]
        public bool? Blocked { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public int? GroupId { get; set; }

        [DataMember]
        public int? CompanyId { get; set; }

        [DataMember]
        public int? LocationId { get; set; }

        [DataMember]
        public int? DepartmentId { get; set; }
    }
}
