using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Apps
{
    /// <summary>
    /// A user allowed to use the application with this Id.
    /// </summary>
    [DataContract]
    public class AppsUserDTO : DTOBase<int>
    {
        [DataMember]
        public string User { get; set; }
    }
}
