/*
 * Carries one action log entry as a data contract keyed by the int Id of DTOBase<int>; every
 * member is nullable, so an entry may arrive with any field missing.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// An entry of the action log.
    /// </summary>
    [DataContract]
    public class LogDTO : DTOBase<int>
    {
        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public string Table { get; set; }

        [DataMember]
        public int? AffectedID { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string IP { get; set; }

        [DataMember]
        public string Keywords { get; set; }

        [DataMember]
        public string Details { get; set; }

        /// <summary>
        /// These are two separate strings; this class neither computes nor checks them.
        /// </summary>
        [DataMember]
        public string HashD { get; set; }

        [DataMember]
        public string HashS { get; set; }
    }
}
