/*
 * Reads entries of the skill system list, with a country argument on every query. Each method
 * opens a SysListsSkillsDAO on the current user's database. It reads the returned reader into
 * SysListsSkillsDTO objects with string as the key type and disposes the reader when the block
 * ends. GetById and GetByName also return lists, not a single DTO.
 */
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.DataAccess.System;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.BusinessLogic.System
{
	/// <summary>
	///     Implements the SysListsSkillsBLL class
	/// </summary>
	public class SysListsSkillsBLL : BLLBase, ISysListsSkillsBLL
	{
		#region "Constructors"
		/// <summary>
		///     Default constructor
		/// </summary>
		public SysListsSkillsBLL()
		{
			// Id maps to GRSKILL_ID through the first dictionary, and the remaining properties
			// through the second.
			m_mapDictionaries = new List<Dictionary<string, string>>();
			m_mapDictionaries.Add(PropertyToColumnBaseMapping);
			m_mapDictionaries.Add(PropertyToColumnMapping);
		}
		#endregion

		#region "Static/Const & declares"
		public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
		{
			{"Id", "GRSKILL_ID"}
		};

		public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
		{
			{"SkillName", "SKILL"},
			{"Description", "DESCR"},
			{"Country", "LZ"},
			{"SkillGroupIdName", "SKILLGROUPIDNAME"},
			{"SkillFolderName", "SKILLFOLDERNAME"}
		};
		#endregion

		#region "Retrieve methods"

		/// <summary>
		///     Retrieves a list of objects
		/// </summary>
		/// <param name="country">country</param> 
		/// <returns>a list of SysListsSkillsDTO</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<SysListsSkillsDTO> GetAll(string country)
		{
			ISysListsSkillsDAO ISysListsSkillsDAO = new SysListsSkillsDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			List<SysListsSkillsDTO> result;
			using (IDataReader schema = ISysListsSkillsDAO.GetAll(country))
			{
				// The second type argument is string, the same type as the id taken by GetById.
				result = ReadDTOList<SysListsSkillsDTO, string>(schema);
			}
			return result;
		}

		#endregion

		#region "Retrieve methods"

		/// <summary>
		///     Retrieves a list of objects
		/// </summary>
		/// <param name="id">id</param> 
		/// <param name="country">country</param> 
		/// <returns>a list of SysListsSkillsDTO</returns>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<SysListsSkillsDTO> GetById(string id, string country)
		{
			ISysListsSkillsDAO ISysListsSkillsDAO = new SysListsSkillsDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			List<SysListsSkillsDTO> result;
			// Even a lookup by id yields a list, built from whatever rows the DAO returns for that
			// id and country.
			using (IDataReader schema = ISysListsSkillsDAO.GetById(id, country))
			{
				result = ReadDTOList<SysListsSkillsDTO, string>(schema);
			}
			return result;
		}

		#endregion

        #region "Retrieve methods"

        /// <summary>
        ///     Retrieves a list of objects
        /// </summary>
        /// <param name="name">name</param> 
        /// <param name="country">country</param> 
        /// <returns>a list of SysListsSkillsDTO</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<SysListsSkillsDTO> GetByName(string country, string name)
        {
            ISysListsSkillsDAO ISysListsSkillsDAO = new SysListsSkillsDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            List<SysListsSkillsDTO> result;
            using (IDataReader schema = ISysListsSkillsDAO.GetByName(country, name))
            {
                result = ReadDTOList<SysListsSkillsDTO, string>(schema);
            }
            return result;
        }

        #endregion
	}
}
