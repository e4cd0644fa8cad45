using System.Runtime.Serialization;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Common.DTO.Base
{
    /// <summary>
    /// Base of the DTOs that every module shares (contacts, documents, reminders).
    /// </summary>
    [DataContract]
    public abstract class UniversalDTOBase : DTOBase<int>
    {
        [DataMember]
        public DorviFenModule Module { get; set; }
    }
}
