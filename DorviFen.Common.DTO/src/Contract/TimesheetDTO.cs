using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Contract
{
    /// <summary>
    /// One day of a timesheet (table PRVT_TIMESHEET_DET).
    /// </summary>
    [DataContract]
    public class TimesheetDTO : DTOBase<TimesheetDTO.Identificator>
    {
        /// <summary>
        /// Key of a timesheet day: the timesheet (TNR), year, month and day.
        /// </summary>
        [DataContract]
        public class Identificator
        {
            [DataMember]
            public int TimesheetDocumentOnlyId { get; set; }

            [DataMember]
            public int Year { get; set; }

            [DataMember]
            public int Month { get; set; }

            [DataMember]
            public int Day { get; set; }
        }

        /// <summary>
        /// Never null, also when the serializer made the object without running a constructor.
        /// </summary>
        public override Identificator Id
        {
            get { return base.Id ?? (base.Id = new Identificator()); }
            set { base.Id = value; }
        }

        public override bool IsValidId
        {
            get { return Id.TimesheetDocumentOnlyId > 0 && Id.Year > 0 && Id.Month > 0 && Id.Day > 0; }
        }

        public override void SetInvalidId()
        {
            Id = new Identificator();
        }

        [DataMember]
        public string ActionCode { get; set; }

        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public DateTime? From { get; set; }

        [DataMember]
        public DateTime? To { get; set; }

        [DataMember]
        public decimal? Break { get; set; }

        [DataMember]
        public int? Total { get; set; }

        [DataMember]
        public string Manager { get; set; }

        [DataMember]
        public bool? CK0 { get; set; }

        [DataMember]
        public bool? CK1 { get; set; }

        [DataMember]
        public string Notes { get; set; }
    }
}
