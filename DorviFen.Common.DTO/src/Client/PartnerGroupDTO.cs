using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Client
{
    /// <summary>
    /// A partner group (table KDPARTNERGROUPS).
    /// </summary>
    [DataContract]
    public class PartnerGroupDTO : DTOBase<int>
    {
    }
}
