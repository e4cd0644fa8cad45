/*
 * Returns the issued token string with its Guid id, its type and its ValidFrom to ValidTo window;
 * when these are unset, the id is Guid.Empty and both dates are default(DateTime).
 */
using System;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Token
{
    [DataContract]
    public class RequestSecurityTokenResponseDTO
    {
        [DataMember]
        public string RequestedSecurityToken { get; set; }

        [DataMember]
        public Guid TokenId { get; set; }

        [DataMember]
        public string TokenType { get; set; }

        [DataMember]
        public DateTime ValidFrom { get; set; }

        [DataMember]
        public DateTime ValidTo { get; set; }
    }
}
