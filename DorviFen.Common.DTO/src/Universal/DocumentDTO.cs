using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Universal
{
    /// <summary>
    /// A file of a candidate, client, position, contract or application; ParentId is that record's id.
    /// FileCreationDate and FileAge are MS-DOS date/times (see DateTimeToDosFileTime), File the content.
    /// </summary>
    [DataContract]
    public class DocumentDTO : UniversalDTOBase
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string FileKeyWords { get; set; }

        [DataMember]
        public int? FileCreationDate { get; set; }

        [DataMember]
        public string SubPath { get; set; }

        [DataMember]
        public int? FileAttribute { get; set; }

        [DataMember]
        public int? FileAge { get; set; }

        [DataMember]
        public string FileComment { get; set; }

        [DataMember]
        public int FileLenght { get; set; }

        [DataMember]
        public string FileTitle { get; set; }

        [DataMember]
        public bool? FileDeleted { get; set; }

        [DataMember]
        public string FileDeletedBy { get; set; }

        [DataMember]
        public bool FileInUse { get; set; }

        [DataMember]
        public string FileInUseBy { get; set; }

        [DataMember]
        public int ParentId { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string LastEditor { get; set; }

        [DataMember]
        public byte[] File { get; set; }

        /// <summary>
        /// The MS-DOS date/time of the value: the date in the high 16 bits ((year - 1980) &lt;&lt; 9 |
        /// month &lt;&lt; 5 | day), the time in the low 16 bits (hour &lt;&lt; 11 | minute &lt;&lt; 5 | second / 2).
        /// </summary>
        public static int DateTimeToDosFileTime(DateTime value)
        {
            int date = ((value.Year - 1980) << 9) | (value.Month << 5) | value.Day;
            int time = (value.Hour << 11) | (value.Minute << 5) | (value.Second / 2);
            return unchecked((int)(((uint)date << 16) | (uint)time));
        }

        /// <summary>
        /// The date/time held by an MS-DOS date/time (see DateTimeToDosFileTime).
        /// </summary>
        public static DateTime DosFileTimeToDateTime(int value)
        {
            uint bits = unchecked((uint)value);
            int date = (int)(bits >> 16);
            int time = (int)(bits & 0xFFFF);
            return new DateTime(1980 + (date >> 9), (date >> 5) & 0x0F, date & 0x1F,
                time >> 11, (time >> 5) & 0x3F, (time & 0x1F) * 2);
        }
    }
}
