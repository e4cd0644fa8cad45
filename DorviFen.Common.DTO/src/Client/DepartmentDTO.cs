/*
 * A department with a name, linked to a location through the optional LocationId.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    [DataContract]
    public class DepartmentDTO : DTOBase<int>
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int? LocationId { get; set; }
    }
}
