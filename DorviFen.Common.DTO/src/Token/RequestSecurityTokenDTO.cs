/*
 * Carries the type of security token a caller asks for.
 */
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Token
{
    [DataContract]
    public class RequestSecurityTokenDTO
    {
        [DataMember]
        public string TokenType { get; set; }
    }
}
