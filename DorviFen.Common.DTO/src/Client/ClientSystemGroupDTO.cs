using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    /// <summary>
    /// A system group of clients (table KDGRUPPEN); ClientId holds the ids of its clients.
    /// </summary>
    [DataContract]
    public class ClientSystemGroupDTO : DTOBase<int>
    {
        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<int> ClientId { get; set; }
    }
}
