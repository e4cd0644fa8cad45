/*
 * One social network entry of a client, holding a name and a URL. ClientId and ReferencedNetworkId
 * are optional links by id.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    [DataContract]
    public class SocialNetworkDTO : DTOBase<int>
    {
        [DataMember]
        public int? ClientId { get; set; }

        [DataMember]
        public int? ReferencedNetworkId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public string Add { get; set; }

        [DataMember]
        public int? IX { get; set; }
    }
}
