using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    /// <summary>
    /// Base of corporate groups and companies, which share the table KD_COMPANIES.
    /// </summary>
    [DataContract]
    public abstract class ClientGroupDTOBase : DTOBase<int>
    {
        [DataMember]
        public int? GroupId { get; set; }

        [DataMember]
        public string ParentGroupName { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Industry { get; set; }

        [DataMember]
        public int? NumberOfEmployees { get; set; }

        [DataMember]
        public int? Founded { get; set; }

        [DataMember]
        public decimal? Revenue { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public string Remarks { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public int? ParentOID { get; set; }

        /// <summary>
        /// True for a corporate group, false for a company; fixed by the type, sent to the database
        /// as CO_ISGROUP.
        /// </summary>
        public abstract bool IsGroup { get; }
    }
}
