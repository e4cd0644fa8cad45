/*
 * Builds a parameterized UPDATE that sets user-defined columns on one row. For each value, and for
 * the row key, it adds a SqlParameter to the caller's collection. The returned text refers to
 * those parameters by name, so it must run on the command that owns the collection. Column types
 * come from FieldTypeToDbTypeMapping, and an unknown type throws an application exception before
 * any text is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;

using DorviFen.Common.DTO.Universal;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.DataAccess.Universal.Interface;


namespace DorviFen.Server.DataAccess.Universal
{
	public class SqlGenerator : ISqlGenerator
	{
        #region Fields

		/// <summary>
		/// Keys are matched without regard to case. "DATE TIME" contains a space, FLOAT maps to
		/// Decimal, and LIST values are stored as strings.
		/// </summary>
		public static readonly Dictionary<string, DbType> FieldTypeToDbTypeMapping = new Dictionary<string, DbType>(StringComparer.InvariantCultureIgnoreCase)
		{
			{ "VARCHAR", DbType.String },
			{ "TEXT", DbType.String },
			{ "DATE TIME", DbType.DateTime },
			{ "FLOAT", DbType.Decimal },
			{ "INTEGER", DbType.Int32 },
			{ "BOOLEAN", DbType.Boolean },
            { "LIST", DbType.String}
		};

        #endregion

        #region ISqlGenerator Members

		public string GenerateCustomFieldUpdate(
			string tableName,
			string idColumnName,
			object idValue,
			List<UserDefinedFieldValueDTO> customFields, 
            SqlParameterCollection parameters)
        {
            // An empty list returns null, so callers must not run the command in that case. A null
            // list throws here.
            if (customFields.Count == 0)
            {
                return null;
            }

            // Strips one optional table qualifier and the brackets, because the bare name is used
            // both in WHERE and as the parameter name. Example: "PRVT.PRVTNR" or "[PRVT].[PRVTNR]"
            // becomes "PRVTNR"; a name with two qualifiers does not match and stays unchanged.
            idColumnName = this.ClearIdColumnName(idColumnName);

            StringBuilder sb = new StringBuilder("UPDATE ");
            sb.Append(tableName);
            sb.Append(" SET ");

            foreach (UserDefinedFieldValueDTO field in customFields)
            {
                // Column names are bracket-quoted, while values are always sent as parameters.
                sb.Append(this.QuoteColumnName(field.ColumnName));
                sb.Append(" = ");
                string paramName = this.CreateParameter(field, parameters);
                sb.Append("@");
                sb.Append(paramName);
                sb.Append(", ");
            }
            // Drops the ", " after the last assignment; the list is non-empty here, so one is
            // always there.
            sb.Remove(sb.Length - 2, 2);

            sb.Append(" WHERE ");
            sb.Append(idColumnName);
            sb.Append(" = ");
            // no need for parameterName as this should not be modified while updating
            this.CreateParameter(idColumnName, idValue, DbType.Object, parameters);
            sb.Append("@");
            sb.Append(idColumnName);

            return sb.ToString();
        }

		#endregion

        #region Helpers

        private DbType MapFieldTypeToDbType(string fieldType)
        {
            if (FieldTypeToDbTypeMapping.ContainsKey(fieldType))
            {
                return FieldTypeToDbTypeMapping[fieldType];
            }
            else
            {
                // Error code 1027 is reported for any ColumnType missing from the mapping.
                throw new DorviFenAPIApplicationException(1027,
                   "Wrong field type. See documentation for more details.");
            }
        }
        
		private void CreateParameter(string parameterName, object value, DbType type, SqlParameterCollection parameters)
        {
            SqlParameter parameter = new SqlParameter(parameterName, value);
            // The constructor infers a type from the value, and this line then replaces it with
            // the mapped DbType.
            parameter.DbType = type;
            parameters.Add(parameter);
        }

		private string CreateParameter(UserDefinedFieldValueDTO field, SqlParameterCollection parameters)
        {
			// The name comes from the collection size before the add, so names run in sequence: an
			// empty collection yields CustomField0, then CustomField1. A collection that already
			// holds parameters starts at its current count.
			string paramName = "CustomField" + parameters.Count.ToString();
            DbType fieldType = this.MapFieldTypeToDbType(field.ColumnType);
            this.CreateParameter(
				paramName,
                (object)field.Value ?? DBNull.Value,
				fieldType,
				parameters);

			return paramName;
        }

        private string QuoteColumnName(string columnName)
        {
            // Doubles any closing bracket so the name stays one identifier. Example: "a]b" becomes
            // "[a]]b]", and null becomes "[]".
            return "[" + (columnName ?? string.Empty).Replace("]", "]]") + "]";
        }

        private string ClearIdColumnName(string idColumnName)
        {
            return Regex.Replace(idColumnName, @"^(?<table>(\[)?\w+(\])?\.)?(\[)?(?<columnName>\w+)(\])?$", "${columnName}");
        }

        #endregion
	}
}
