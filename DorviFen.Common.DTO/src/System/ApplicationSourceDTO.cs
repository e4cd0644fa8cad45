using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// How an application reached the company; Id is the stored number (0 e-mail, 1 mail, 2 fax,
    /// 3 SmartCV, 4 consultant, 5 iPhone), Source its text.
    /// </summary>
    [DataContract]
    public class ApplicationSourceDTO : DTOBase<int>
    {
        [DataMember]
        public string Source { get; set; }
    }
}
