/*
 * Reads user groups: all groups, the groups of one user, or one group by id. Each goes through a
 * new GroupDAO built from the current user's database information, and the base reader helpers
 * turn the rows into GroupDTO objects. Beyond the authenticated-principal demand on each method,
 * the shown methods call no rights checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;

using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.DataAccess.System;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.BusinessLogic.System
{
    public class GroupBLL : BLLBase, IGroupBLL
    {
        /// <summary>
        /// Maps Id to the key column GR_ID. It is kept separate from the data columns, and the
        /// constructor registers both dictionaries.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
            {
                {
                    "Id", 
                    "GR_ID"
                }
            };
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
            {
                {
                    "Name", 
                    "GR_NAME"
                },
                {
                    "Note", 
                    "GR_NOTE"
                }
            };

        /// <summary>
        /// Ties GroupDTO to the table SYSGROUPS; the constructor assigns it to
        /// m_tableMappingDictionary.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>
            {
                {
                    "GroupDTO", 
                    "SYSGROUPS"
                }
            };

        public GroupBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping,
                                    };
            m_tableMappingDictionary = DTOToTableMapping;
        }

        /// <summary>
        /// The PrincipalPermission demand rejects unauthenticated callers. The reader is disposed
        /// when the using block ends, after ReadDTOList has built the list.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<GroupDTO> GetAll()
        {

            IGroupDAO iGroupDAO = new GroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<GroupDTO> groupList;
            using (var reader = iGroupDAO.GetAll())
            {
                groupList = ReadDTOList<GroupDTO, int>(reader);
            }
            return groupList;
        }

        /// <summary>
        /// Get all groups for this user
        /// </summary>
        /// <param name="user">user whose groups are read from the data base</param>
        /// <returns>the groups of the user</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<GroupDTO> GetByUser(string user)
        {
            IGroupDAO iGroupDAO = new GroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<GroupDTO> groupList;
            // The user string is passed to the DAO unchanged.
            using (var reader = iGroupDAO.GetByUser(user))
            {
                groupList = ReadDTOList<GroupDTO, int>(reader);
            }
            return groupList;
        }

        /// <summary>
        /// Gets the group with the given id.
        /// </summary> 
        /// <param name="groupId">id of the group read from the data base</param>
        /// <returns>the group</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public GroupDTO GetById(int groupId)
        {

            IGroupDAO iGroupDAO = new GroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (var reader = iGroupDAO.GetById(groupId))
            {
                // Returning from inside the using block still disposes the reader once ReadDTO has
                // produced the group.
                return ReadDTO<GroupDTO, int>(reader);
            }

        }
      
    }
}
