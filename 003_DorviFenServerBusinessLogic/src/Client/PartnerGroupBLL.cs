#region

using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;

#endregion

namespace DorviFen.Server.BusinessLogic.Client
{
    /// <summary>
    /// Partner group business logic layer
    /// </summary>
    public class PartnerGroupBLL : BLLBase, IPartnerGroupBLL
    {
        /// <summary>
        /// Base dicionary contains right names and their internal representation
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                                            {
                                                                                                {
                                                                                                    "Id",
                                                                                                    "LNR"
                                                                                                }
                                                                                            };

        /// <summary>
        /// Dicionary contains right names and their internal representation
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                                        {
                                                                                            {
                                                                                                "Name",
                                                                                                "BEZ"
                                                                                            }
                                                                                        };

        /// <summary>
        /// Registers both property-to-column maps.
        /// </summary>
        public PartnerGroupBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping
                                    };
        }

        /// <summary>
        /// Gets all partner groups with the ids of their clients
        /// </summary>
        /// <returns>List of partner groups</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PartnerGroupDTO> GetAllWithClientIds()
        {
            IPartnerGroupDAO dao = new PartnerGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<PartnerGroupDTO> result = new List<PartnerGroupDTO>();

            // One row per group and client, sorted by group: the rows of a group follow each other.
            using (IDataReader reader = dao.GetAllWithClientIds())
            {
                PartnerGroupDTO group = null;
                while (reader.Read())
                {
                    if (group == null || group.Id != (int)reader["LNR"])
                    {
                        group = ConvertRecordToDTO<PartnerGroupDTO, int>(reader);
                        result.Add(group);
                    }
                    group.ClientIds.Add((int)reader["NR"]);
                }
            }

            return result;
        }
    }
}
