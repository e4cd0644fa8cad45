/*
 * Reads records from per-module tables into DTOs for business classes. A subclass fills the three
 * mapping dictionaries and m_functionalityName in its constructor. MapModuleToTableName then turns
 * a module into its table name. ReadDTO and ReadDTOList walk an IDataReader and pass each row to
 * ConvertRecordToDTO, which fills the common properties through the base class and then copies the
 * module-specific columns on top.
 */
using System.Collections.Generic;
using DorviFen.Server.BusinessLogic.Resources;
using System.Data;
using DorviFen.Server.BusinessLogic.Helper;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Base
{
    public abstract class UniversalBLLBase : BLLBase
    {
        /// <summary>
        /// ConvertRecordToDTO picks the Position map for Position rows and this map for every other
        /// module; in both maps the key is the DTO property and the value is the reader column.
        /// </summary>
        protected Dictionary<string, string> m_propertyToColumnNonPositionMapping;
        protected Dictionary<string, string> m_propertyToColumnPositionMapping;
        protected Dictionary<DorviFenModule, string> m_moduleToTableNameMapping;
        protected string m_functionalityName;

        public UniversalBLLBase() : base()
        {
            m_propertyToColumnNonPositionMapping = new Dictionary<string, string>();
            m_propertyToColumnPositionMapping = new Dictionary<string, string>();
            m_moduleToTableNameMapping = new Dictionary<DorviFenModule, string>();
            m_functionalityName = string.Empty;
        }

        protected virtual string MapModuleToTableName(DorviFenModule module)
        {
            // A module that the subclass never registered raises error code 5001, with the message
            // naming both the module and m_functionalityName.
            if (!m_moduleToTableNameMapping.ContainsKey(module))
            {
                throw new DorviFenAPINotSupportedException(5001,
                    string.Format(Messages.ModuleNotSupportedMessageFormat, module.ToString(), m_functionalityName));
            }

            return m_moduleToTableNameMapping[module];
        }

        protected virtual T ConvertRecordToDTO<T>(IDataReader dataReader, DorviFenModule module) where T : UniversalDTOBase, new()
        {
            T dto = base.ConvertRecordToDTO<T, int>(dataReader);
            dto.Module = module;

            // Example: a Position row reads the columns of the Position map, while a Client or
            // Candidate row reads those of the non-Position map.
            Dictionary<string, string> mapping = module == DorviFenModule.Position ? m_propertyToColumnPositionMapping : m_propertyToColumnNonPositionMapping;

            foreach (KeyValuePair<string, string> pair in mapping)
            {
                ReflectionUtility.SetProperty<int>(dto, pair.Key, dataReader[pair.Value]);
            }

            return dto;
        }

        protected virtual T ReadDTO<T>(IDataReader dataReader, DorviFenModule module) where T : UniversalDTOBase, new()
        {
            // Only the first row is used. An empty reader yields a new DTO with an invalid id and
            // the requested module rather than null, so callers must test the id.
            if (dataReader.Read())
            {
                return ConvertRecordToDTO<T>(dataReader, module);
            }
            else
            {
                T dto = new T();
                dto.SetInvalidId();
                dto.Module = module;
                return dto;
            }
        }

        protected virtual List<T> ReadDTOList<T>(IDataReader dataReader, DorviFenModule module) where T : UniversalDTOBase, new()
        {
            List<T> dtos = new List<T>();

            // An empty reader gives an empty list, never null.
            while (dataReader.Read())
            {
                dtos.Add(ConvertRecordToDTO<T>(dataReader, module));
            }

            return dtos;
        }
    }
}
