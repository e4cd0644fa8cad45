/*
 * Carries the hours booked on one contract in one month. ContractId, Month and Year locate the
 * row, Hours holds the amount, and a status, a charge date and three nullable print flags travel
 * with it.
 */
using System;
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Contract
{
    /// <summary>
    /// The hours of a contract in one month (table PRSTD).
    /// </summary>
    [DataContract]
    public class TableOfHoursDTO : DTOBase<int>
    {
        [DataMember]
        public int? ContractId { get; set; }

        /// <summary>
        /// Month and Year are int?, and nothing here limits Month to 1 through 12.
        /// </summary>
        [DataMember]
        public int? Month { get; set; }

        [DataMember]
        public int? Year { get; set; }

        [DataMember]
        public decimal? Hours { get; set; }

        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public DateTime? DateCharged { get; set; }

        [DataMember]
        public bool? HoursPrint { get; set; }

        [DataMember]
        public bool? HourlyRateSPrint { get; set; }

        [DataMember]
        public bool? HourlyRatePPrint { get; set; }
    }
}
