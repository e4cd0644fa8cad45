using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    /// <summary>
    /// A partner group (table KDPARTNERGROUPS) with the ids of its clients.
    /// </summary>
    [DataContract]
    public class PartnerGroupDTO : DTOBase<int>
    {
        private List<int> m_clientIds;

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<int> ClientIds
        {
            get { return m_clientIds ?? (m_clientIds = new List<int>()); }
            set { m_clientIds = value; }
        }
    }
}
