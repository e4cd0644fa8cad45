/*
 * Carries a user's name, contact details, organisation profile id and active flag as a data
 * contract keyed by the string Id of DTOBase<string>; UserExtendedDTO builds on it.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// A user of the system; Id is the user name.
    /// </summary>
    [DataContract]
    public class UserDTO : DTOBase<string>
    {
        [DataMember]
        public string Salutation { get; set; }

        [DataMember]
        public string Lastname { get; set; }

        [DataMember]
        public string Firstname { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Same type as the int Id of SysOrgProfileDTO; null when no profile is set.
        /// </summary>
        [DataMember]
        public int? OrgProfileId { get; set; }

        [DataMember]
        public string ApplicationEmail { get; set; }

        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// Nullable, so null is distinct from false; this class sets no default.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Function { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string Mobile { get; set; }

        [DataMember]
        public string UserAlias { get; set; }
    }
}
