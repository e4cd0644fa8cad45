using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// A point of a chart.
    /// </summary>
    [DataContract]
    public class ChartDoublePointDTO
    {
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public double Value { get; set; }
    }
}
