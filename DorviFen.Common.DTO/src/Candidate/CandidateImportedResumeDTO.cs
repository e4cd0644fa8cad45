using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// The text extracted from a candidate's imported CV; Id is the candidate's id.
    /// </summary>
    [DataContract]
    public class CandidateImportedResumeDTO : DTOBase<int>
    {
        [DataMember]
        public string CVText { get; set; }

        [DataMember]
        public string DocumentKey { get; set; }

        [DataMember]
        public string OriginalPath { get; set; }

        [DataMember]
        public byte[] OriginalContent { get; set; }
    }
}
