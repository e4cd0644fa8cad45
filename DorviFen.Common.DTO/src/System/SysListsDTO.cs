using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// An entry of a system list; Id names the list.
    /// </summary>
    [DataContract]
    public class SysListsDTO : DTOBase<string>
    {
        [DataMember]
        public string IdText { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public string Country { get; set; }
    }
}
