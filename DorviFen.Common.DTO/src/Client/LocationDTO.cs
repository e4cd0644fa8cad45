/*
 * Carries one address of a company across the data contract: street lines, zip, city, state,
 * country and contact channels, with CompanyId pointing to the company.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    /// <summary>
    /// A location of a company (table KD_LOC); Comments is the location's name.
    /// </summary>
    [DataContract]
    public class LocationDTO : DTOBase<int>
    {
        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string Street2 { get; set; }

        [DataMember]
        public string Zip { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Country is free text here, whereas ClientDTO carries a CountryCode.
        /// </summary>
        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Homepage { get; set; }

        /// <summary>
        /// Nullable, so a location can be sent without any company.
        /// </summary>
        [DataMember]
        public int? CompanyId { get; set; }

        [DataMember]
        public string Remarks { get; set; }
    }
}
