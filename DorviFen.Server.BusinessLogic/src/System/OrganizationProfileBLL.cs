/*
 * Gives read-only access to organization profiles: GetAll opens an OrganizationProfileDAO on the
 * current user's database and turns every row the reader returns into a SysOrgProfileDTO with an
 * int key. The constructor registers the two property-to-column tables, in which the key Id maps
 * to NR rather than the LNR used by the client group and assigned candidate classes.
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
    public class OrganizationProfileBLL : BLLBase, IOrganizationProfileBLL
    {   
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
        {
            {"Id", "NR"}            
        };

        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
        {
            {"Name", "BEZ"},          
            {"City", "INET_ORT"},            
            {"ListsLocalization", "LZ"},
            {"DataPath", "DOCDATAMANPATH"}
        };
		
        public OrganizationProfileBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }
        
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<SysOrgProfileDTO> GetAll()
        {
            IOrganizationProfileDAO organizationProfileDAO = new OrganizationProfileDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<SysOrgProfileDTO> result;
            // The using block disposes the reader as soon as the list has been built.
            using (var reader = organizationProfileDAO.GetAll())
            {
                result = ReadDTOList<SysOrgProfileDTO, int>(reader);
            }

            return result;
        }
    }
}
