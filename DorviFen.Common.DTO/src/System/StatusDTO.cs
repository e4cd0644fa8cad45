using System.Collections.Generic;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// A status of a module's records; Id is the status number as the records store it.
    /// </summary>
    [DataContract]
    public class StatusDTO : DTOBase<byte>
    {
        [DataMember]
        public DorviFenModule Module { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool? NoAssign { get; set; }

        [DataMember]
        public string Colour { get; set; }

        [DataMember]
        public string Style { get; set; }

        [DataMember]
        public int? Priority { get; set; }

        /// <summary>
        /// The name of the status with that id among the statuses, or an empty string when there is none.
        /// </summary>
        public static string ConvertStatusIdToDescription(byte? statusId, List<StatusDTO> statuses)
        {
            if (statusId != null && statuses != null)
            {
                foreach (StatusDTO status in statuses)
                {
                    if (status.Id == statusId.Value)
                    {
                        return status.Name ?? string.Empty;
                    }
                }
            }

            return string.Empty;
        }
    }
}
