/*
 * Declares lookups of user defined fields: all fields of a tab, one field by tab id and column
 * index, or one field by column name alone.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Universal.Interface
{
    public interface IUserDefinedFieldBLL
    {
        List<UserDefinedFieldDTO> GetAllByTabId(int tabId);
        UserDefinedFieldDTO GetByIndex(int tabId, int columnIndex);
        UserDefinedFieldDTO GetByName(string columnName);
    }
}
