using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Position
{
    /// <summary>
    /// How often a position was viewed from one source (table AFViews).
    /// </summary>
    [DataContract]
    public class PositionViewsDTO : DTOBase<int>
    {
        [DataMember]
        public int PositionId { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public int? ViewCount { get; set; }
    }
}
