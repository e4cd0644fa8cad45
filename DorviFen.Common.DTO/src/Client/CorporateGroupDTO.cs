/*
 * A corporate group record: a ClientGroupDTOBase whose IsGroup is always true.
 */
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Client
{
    [DataContract]
    public class CorporateGroupDTO : ClientGroupDTOBase
    {
        public override bool IsGroup
        {
            get { return true; }
        }
    }
}
