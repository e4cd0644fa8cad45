/*
 * Reads system list entries for a given country: both public methods open a SysListsDAO on the
 * current user's database, pass the country through, and turn the resulting rows into SysListsDTOs
 * whose key type is string rather than int. The constructor registers the key mapping and the
 * IdText, Text and Country mappings.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.DataAccess.System;
using DorviFen.Server.DataAccess.System.Interface;


namespace DorviFen.Server.BusinessLogic.System
{   
    public class SysListsBLL : BLLBase, ISysListsBLL
    {   
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
        {
            {"Id", "ID"}
        };

        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
        {
            {"IdText", "IDTEXT"},
            {"Text", "TEXT"},
            {"Country", "LZ"}
        };
		
        public SysListsBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }
        
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<SysListsDTO> GetAll(string country)
        {
            ISysListsDAO sysListsDAO = new SysListsDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<SysListsDTO> result;
            using (var reader = sysListsDAO.GetAll(country))
            {
                // The string key type matches the string ids that GetById accepts.
                result = ReadDTOList<SysListsDTO, string>(reader);
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<SysListsDTO> GetById(string id, string country)
        {
            ISysListsDAO sysListsDAO = new SysListsDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<SysListsDTO> result;
            using (var reader = sysListsDAO.GetById(id, country))
            {
                result = ReadDTOList<SysListsDTO, string>(reader);
            }
            return result;
        }

    }
}
