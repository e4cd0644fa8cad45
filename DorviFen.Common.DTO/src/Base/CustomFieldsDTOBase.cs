using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Common.DTO.Base
{
    /// <summary>
    /// Base of the DTOs that carry user-defined fields. The list is never null, also when the
    /// serializer made the object without running a constructor.
    /// </summary>
    [DataContract]
    public abstract class CustomFieldsDTOBase<T> : DTOBase<T>
    {
        private List<UserDefinedFieldValueDTO> m_customFields;

        [DataMember]
        public List<UserDefinedFieldValueDTO> CustomFields
        {
            get { return m_customFields ?? (m_customFields = new List<UserDefinedFieldValueDTO>()); }
            set { m_customFields = value; }
        }
    }
}
