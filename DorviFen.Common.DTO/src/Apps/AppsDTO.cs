using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Apps
{
    /// <summary>
    /// An application registered for the API; Identificator is the key the client sends.
    /// </summary>
    [DataContract]
    public class AppsDTO : DTOBase<int>
    {
        [DataMember]
        public string Identificator { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string MinimumVersion { get; set; }

        [DataMember]
        public string Note { get; set; }
    }
}
