using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// An organisation profile; DataPath is its folder under the files directory.
    /// </summary>
    [DataContract]
    public class SysOrgProfileDTO : DTOBase<int>
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string ListsLocalization { get; set; }

        [DataMember]
        public string DataPath { get; set; }
    }
}
