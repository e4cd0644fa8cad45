using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// A saved candidate search of a position; Filter1 to Filter3 hold the criteria as XML, Type 3 is
    /// the position's automatic filter.
    /// </summary>
    [DataContract]
    public class CandidateFilterDTO : DTOBase<int>
    {
        [DataMember]
        public int PositionId { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Filter1 { get; set; }

        [DataMember]
        public string Filter2 { get; set; }

        [DataMember]
        public string Filter3 { get; set; }

        [DataMember]
        public string Profession { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string LZ { get; set; }
    }
}
