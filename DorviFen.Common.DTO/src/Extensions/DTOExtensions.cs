using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace DorviFen.Common.DTO.Extensions
{
    public static class DTOExtensions
    {
        /// <summary>
        /// The date as an invariant SQL literal body (yyyy-MM-dd HH:mm:ss.fff), to be put in quotes.
        /// </summary>
        public static string ToSqlFormat(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value's [Description], or its name when it has none.
        /// </summary>
        public static string ToDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description == null ? value.ToString() : description.Description;
        }
    }
}
