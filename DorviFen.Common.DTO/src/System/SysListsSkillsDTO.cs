/*
 * Carries one skill entry, with its name, description, country and group and folder names, as a
 * data contract keyed by the string Id of DTOBase<string>.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// A skill of the skill lists.
    /// </summary>
    [DataContract]
    public class SysListsSkillsDTO : DTOBase<string>
    {
        [DataMember]
        public string SkillName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string SkillGroupIdName { get; set; }

        [DataMember]
        public string SkillFolderName { get; set; }
    }
}
