/*
 * Declares a generator that returns update SQL text for one row's user-defined field values, given
 * the table, id column, id value and a SqlParameterCollection.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DorviFen.Server.DataAccess.Universal.Interface
{
    using DorviFen.Common.DTO.Universal;


    public interface ISqlGenerator
    {
        string GenerateCustomFieldUpdate(string tableName, string idColumnName, object idValue, List<UserDefinedFieldValueDTO> customFields, SqlParameterCollection parameters);
    }
}
