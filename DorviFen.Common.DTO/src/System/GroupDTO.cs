/*
 * Carries a user group's name and note as a data contract keyed by the int Id of DTOBase<int>.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// A group of users.
    /// </summary>
    [DataContract]
    public class GroupDTO : DTOBase<int>
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Note { get; set; }
    }
}
