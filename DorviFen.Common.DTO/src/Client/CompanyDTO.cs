/*
 * A company record: a ClientGroupDTOBase whose IsGroup is always false.
 */
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Client
{
    [DataContract]
    public class CompanyDTO : ClientGroupDTOBase
    {
        public override bool IsGroup
        {
            get { return false; }
        }
    }
}
