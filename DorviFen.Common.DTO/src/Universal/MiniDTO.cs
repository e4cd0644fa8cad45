using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Universal
{
    /// <summary>
    /// An id with the requested fields of one record, joined by the caller's separator.
    /// </summary>
    [DataContract]
    public class MiniDTO<T>
    {
        [DataMember]
        public T Id { get; set; }

        [DataMember]
        public string Fields { get; set; }
    }
}
