using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Candidate
{
    /// <summary>
    /// The photo of a candidate; Id is the candidate's id.
    /// </summary>
    [DataContract]
    public class CandidatePhotoDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string LastEditor { get; set; }

        [DataMember]
        public byte[] Photo { get; set; }
    }
}
