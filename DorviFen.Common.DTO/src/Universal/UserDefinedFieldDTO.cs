/*
 * Describes the definition of one user-defined field as a data contract with an int id from
 * DTOBase. It holds the field's column, its type and value range, its default value, its system
 * list and tab, and the coordinates and sizes given for the field and its label.
 */
using System.Runtime.Serialization;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Common.DTO.Universal
{
    /// <summary>
    /// A user-defined field: ColumnName is its column in the module's table, ColumnType one of VARCHAR,
    /// TEXT, DATE TIME, FLOAT, INTEGER, BOOLEAN, LIST.
    /// </summary>
    [DataContract]
    public class UserDefinedFieldDTO : DTOBase<int>
    {
        /// <summary>
        /// Not nullable, unlike the layout members below, so a missing index comes through as 0.
        /// </summary>
        [DataMember]
        public int ColumnIndex { get; set; }

        [DataMember]
        public string ColumnName { get; set; }

        [DataMember]
        public string ColumnDisplayName { get; set; }

        [DataMember]
        public string ColumnType { get; set; }

        /// <summary>
        /// Min and max are nullable decimals, so a bound that was never given stays null instead of
        /// becoming 0.
        /// </summary>
        [DataMember]
        public decimal? ColumnTypeMin { get; set; }

        [DataMember]
        public decimal? ColumnTypeMax { get; set; }

        [DataMember]
        public int? ColumnXYLeft { get; set; }

        [DataMember]
        public int? ColumnXYTop { get; set; }

        [DataMember]
        public int? ColumnWidth { get; set; }

        [DataMember]
        public int? ColumnHeight { get; set; }

        [DataMember]
        public string ColumnDefaultValue { get; set; }

        [DataMember]
        public int? ColumnLabelXYLeft { get; set; }

        [DataMember]
        public int? ColumnLabelXYTop { get; set; }

        [DataMember]
        public int? ColumnLabelWidth { get; set; }

        [DataMember]
        public int? ColumnLabelHeight { get; set; }

        [DataMember]
        public string ColumnSysList { get; set; }

        [DataMember]
        public int? TabId { get; set; }
    }
}
