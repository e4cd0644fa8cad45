/*
 * A project with a title, a description, the client as a text name rather than an id, a country
 * code, and a nullable FromPos.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Contract
{
    /// <summary>
    /// A project (table PR).
    /// </summary>
    [DataContract]
    public class ProjectDTO : DTOBase<int>
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Client { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public int? FromPos { get; set; }
    }
}
