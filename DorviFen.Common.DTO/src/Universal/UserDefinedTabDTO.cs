using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Universal
{
    /// <summary>
    /// A tab of user-defined fields; ModuleName is MA, KD, AF or PRVT.
    /// </summary>
    [DataContract]
    public class UserDefinedTabDTO : DTOBase<int>
    {
        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public int TabIndex { get; set; }

        [DataMember]
        public string TabName { get; set; }

        [DataMember]
        public string TabDescription { get; set; }
    }
}
