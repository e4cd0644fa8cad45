/*
 * Holds one user-defined field's value together with the column name and type it belongs to. The
 * second constructor copies the name and type from a field definition.
 */
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Universal
{
    /// <summary>
    /// The value of one user-defined field of a record.
    /// </summary>
    [DataContract]
    public class UserDefinedFieldValueDTO
    {
        public UserDefinedFieldValueDTO()
        {
        }

        /// <summary>
        /// field must not be null; Value is left null for the caller to set.
        /// </summary>
        public UserDefinedFieldValueDTO(UserDefinedFieldDTO field)
        {
            ColumnName = field.ColumnName;
            ColumnType = field.ColumnType;
        }

        [DataMember]
        public string ColumnName { get; set; }

        [DataMember]
        public string ColumnType { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
