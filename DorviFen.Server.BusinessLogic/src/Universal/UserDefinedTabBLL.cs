using System.Collections.Generic;
using System.Data;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.BusinessLogic.Universal
{
    /// <summary>
    /// Handles the usage of UserDefinedTabDTO objects
    /// </summary>
    public class UserDefinedTabBLL : BLLBase, IUserDefinedTabBLL
    {
        #region class-level variables
        /// <summary>
        /// Database columns for userDefinedData standard properties
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
            {
                { "Id", "ID" },
            };

        /// <summary>
        /// Database columns for userDefinedData specific properties
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
            {
				{ "ModuleName", "MODULE_NAME"},   
				{ "TabIndex", "TAB_INDEX"}, 
                { "TabName", "TAB_NAME"},
                { "TabDescription", "TAB_DESCRIPTION"}
            };

        /// <summary>
        /// Mapping of modules to their module names in the database
        /// </summary>
        private static readonly Dictionary<DorviFenModule, string> ModuleToModuleNameMappings = new Dictionary<DorviFenModule, string>()
        {
            { DorviFenModule.Candidate, "MA" },
            { DorviFenModule.Client, "KD" },
            { DorviFenModule.Position, "AF" },
            { DorviFenModule.Contract, "PRVT" }
        };
        #endregion

        /// <summary>
        ///     Constructor
        /// </summary>
        public UserDefinedTabBLL()
        {
            // standard mapping
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        } // UserDefinedTabBLL

        #region conversion methods

        private string MapModuleToModuleName(DorviFenModule module)
        {
            if (ModuleToModuleNameMappings.ContainsKey(module))
            {
                return ModuleToModuleNameMappings[module];
            }
            else
            {
                throw new DorviFenAPINotSupportedException(
                    5001,
                    string.Format(Resources.Messages.ModuleNotSupportedMessageFormat, module.ToString(), "UserDefinedTab"));
            }
        } // MapModuleToModuleName

        #endregion

        #region IUserDefinedTabBLL interface

        /// <summary>
        /// Gets all tab captions
        /// </summary>
        /// <returns>returns all UserDefinedTabDTO</returns>
        public List<UserDefinedTabDTO> GetAll()
        {
            IUserDefinedTabDAO userDefinedTabDao = new UserDefinedTabDAO(
                CurrentUserIdentity.DatabaseInformation.ToString());
            List<UserDefinedTabDTO> userDefinedTabList;

            using (IDataReader dataReader = userDefinedTabDao.GetAll())
            {
                userDefinedTabList = ReadDTOList<UserDefinedTabDTO, int>(dataReader);
            }

            return userDefinedTabList;
        } // GetAll

        /// <summary>
        /// Gets filtered tab captions
        /// </summary>
        /// <param name="module">The module for witch the tabs will be returned</param>
        /// <returns>returns UserDefinedTabDTO filttered by module</returns>
        public List<UserDefinedTabDTO> GetByModule(DorviFenModule module)
        {
            string moduleName = MapModuleToModuleName(module);

            IUserDefinedTabDAO userDefinedTabDao = new UserDefinedTabDAO(
                CurrentUserIdentity.DatabaseInformation.ToString());
            List<UserDefinedTabDTO> userDefinedTabList;

            using (IDataReader dataReader = userDefinedTabDao.GetByModule(moduleName))
            {
                userDefinedTabList = ReadDTOList<UserDefinedTabDTO, int>(dataReader);
            }

            return userDefinedTabList;
        } // GetByModule

        /// <summary>
        /// Gets filtered tab captions
        /// </summary>
        /// <param name="tabName">The name of the tabs to be returned</param>
        /// <returns>returns UserDefinedTabDTO filttered by tabName</returns>
        public List<UserDefinedTabDTO> GetByName(string tabName)
        {
            IUserDefinedTabDAO userDefinedTabDao = new UserDefinedTabDAO(
                CurrentUserIdentity.DatabaseInformation.ToString());
            List<UserDefinedTabDTO> userDefinedTabList;

            using (IDataReader dataReader = userDefinedTabDao.GetByName(tabName))
            {
                userDefinedTabList = ReadDTOList<UserDefinedTabDTO, int>(dataReader);
            }

            return userDefinedTabList;
        } // GetByName

        #endregion
    } // class UserDefinedTabBLL
} // namespace DorviFen.Server.BusinessLogic.Universal
