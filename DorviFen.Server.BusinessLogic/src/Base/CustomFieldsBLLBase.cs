/*
 * Builds lists of DTOs from a data reader and attaches user-defined field values to each record.
 * ReadDTOList looks up the custom fields for the DTO type once. It then converts each row with
 * ConvertRecordToDTO, which fills the standard properties through the base class and appends one
 * value per custom field. GetCustomFields maps the DTO type to a module and gathers the fields of
 * that module's tabs in display order. ReadDTOListBase is the path that skips custom fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Universal;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Universal;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.DataAccess;
using DorviFen.Server.BusinessLogic.Resources;

namespace DorviFen.Server.BusinessLogic.Base
{
    public class CustomFieldsBLLBase: BLLBase
    {
        protected virtual T ConvertRecordToDTO<T, U>(IDataReader dataReader, List<UserDefinedFieldDTO> customFields)
            where T : CustomFieldsDTOBase<U>, new()
        {

            T result = base.ConvertRecordToDTO<T, U>(dataReader);

            // The values are appended in the same order as customFields. Every field's ColumnName
            // must therefore name a column in the current row.
            foreach (UserDefinedFieldDTO field in customFields)
            {
                UserDefinedFieldValueDTO value = new UserDefinedFieldValueDTO(field);
                var rawValue = dataReader[field.ColumnName];
                // Database nulls become plain null, so callers never see DBNull.
                value.Value = (rawValue == DBNull.Value) ? null : rawValue;

                result.CustomFields.Add(value);
            }

            return result; 
        }

        protected virtual List<T> ReadDTOList<T, U>(IDataReader dataReader)
            where T : CustomFieldsDTOBase<U>, new()
        {
            List<T> result = new List<T>();
                     
            // The field list is fetched once, before any row is read, and shared across all rows.
            // An empty reader still triggers this lookup and returns an empty list.
            List<UserDefinedFieldDTO> customFields = GetCustomFields<T>();

            while (dataReader.Read())
            {
                result.Add(ConvertRecordToDTO<T, U>(dataReader, customFields));
            }

            return result;
        }

        public static readonly Dictionary<Type, DorviFenModule> TypeToModuleMapping = new Dictionary<Type, DorviFenModule>
        {
            {typeof(CandidateDTO), DorviFenModule.Candidate},
            {typeof(CandidateExtendedDTO), DorviFenModule.Candidate},
            {typeof(PositionDTO), DorviFenModule.Position},
            {typeof(ClientDTO), DorviFenModule.Client},            
            {typeof(ContractDTO), DorviFenModule.Contract},
        };

        protected List<UserDefinedFieldDTO> GetCustomFields<T>()
        {            
            IUserDefinedTabBLL udtbll = new UserDefinedTabBLL();
            IUserDefinedFieldBLL udfbll = new UserDefinedFieldBLL();

            // The match is on the exact type only. A subclass of a mapped DTO that is not listed
            // itself is rejected with code 1002.
            if (!TypeToModuleMapping.ContainsKey(typeof (T)))
            {
                throw new DorviFenAPIApplicationException(1002,
                                                            string.Format(
                                                                Messages.CustomFieldsTypeNotSupportedMessageFormat,
                                                                typeof (T).ToString()));
            }
            DorviFenModule module = TypeToModuleMapping[typeof (T)];

            List<UserDefinedTabDTO> module_tabs = udtbll.GetByModule(module);

            // Fields are ordered by tab first, then by column within each tab. For example, tab 0
            // with columns 2 and 1, then tab 1, yields tab0-col1, tab0-col2, then tab 1's fields.
            module_tabs.Sort((a, b) => a.TabIndex.CompareTo(b.TabIndex));

            List<UserDefinedFieldDTO> candidate_fields = new List<UserDefinedFieldDTO>();

            foreach (UserDefinedTabDTO tab in module_tabs)
            {
                List<UserDefinedFieldDTO> fields = udfbll.GetAllByTabId(tab.Id);

                fields.Sort((a, b) => a.ColumnIndex.CompareTo(b.ColumnIndex));

                candidate_fields.AddRange(fields);
            }

            return candidate_fields;
        }

        protected List<T> ReadDTOListBase<T, U>(IDataReader dataReader)
            where T : CustomFieldsDTOBase<U>, new()
        {
            // This calls the base implementation directly, bypassing the override above, so no
            // custom fields are looked up or added.
            return base.ReadDTOList<T, U>(dataReader);
        }

        public CustomFieldsBLLBase() {}
    }
}
