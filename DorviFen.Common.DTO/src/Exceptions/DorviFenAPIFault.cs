using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Exceptions
{
    /// <summary>
    /// The error the API answers with: the error code, its message and the version of the service.
    /// </summary>
    [DataContract]
    public class DorviFenAPIFault
    {
        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Version { get; set; }
    }
}
