/*
 * Creates, updates, deletes, lists and searches client system groups, with each public method
 * opening its own ClientSystemGroupDAO on CurrentUserIdentity.DatabaseInformation. Writes flatten
 * a ClientSystemGroupDTO into a positional object array, and reads turn a data reader into DTOs
 * through the inherited ReadDTO helpers. GetAll then runs a second query for group-to-client pairs
 * and gives each group the distinct client numbers found for it. Search passes its sort field and
 * where clause through the inherited MapPropertyToColumn and ConvertWhereClause before querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.DataAccess.Client;

namespace DorviFen.Server.BusinessLogic.Client
{
    public class ClientSystemGroupBLL : BLLBase, IClientSystemGroupBLL
    {
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
        {
            {"Id", "LNR"}
        };

        /// <summary>
        /// Non-key fields, holding the same three properties in the same order that
        /// ConvertDTOToCommonRecord packs into write records.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
        {
            {"Type", "TYP"},
            {"User", "BEARBEITER"},
            {"Name", "BEZ"}
        };

        public ClientSystemGroupBLL()
        {
            // Every instance builds a new list, but the dictionaries in it are the shared static
            // ones, so changing an entry at runtime would affect all instances.
            m_mapDictionaries = new List<Dictionary<string, string>>
            {
                PropertyToColumnBaseMapping, PropertyToColumnMapping
            };
        }

        private List<object> ConvertDTOToCommonRecord(ClientSystemGroupDTO dto)
        {
            // The values carry no column names, so position alone ties each one to its field:
            // Type, User, Name.
            var fields = new List<object>
            {
                dto.Type,
                dto.User,
                dto.Name
            };
            return fields;
        }
        private object[] ConvertDTOToCreateRecord(ClientSystemGroupDTO dto)
        {
            List<object> record = ConvertDTOToCommonRecord(dto);

            return record.ToArray<object>();
        }
        private object[] ConvertDTOToUpdateRecord(ClientSystemGroupDTO dto)
        {
            var record = ConvertDTOToCommonRecord(dto);
            // Update records put the key first, giving [Id, Type, User, Name]; create records
            // leave Id out, giving [Type, User, Name].
            record.Insert(0, dto.Id);

            return record.ToArray<object>();
        }

        /// <summary>
        /// One row of the group-to-client query: the group key read from LNR and a client number
        /// read from NR.
        /// </summary>
        public class ClientIdsEntity
        {
            public int GroupId { get; set; }
            public int ClientId { get; set; }
        }

        /// <summary>
        /// Loads every group-to-client pair in one pass, for all groups at once; the direct (int)
        /// casts throw InvalidCastException if a column comes back as DBNull or another type.
        /// </summary>
        private List<ClientIdsEntity> GetClientIds()
        {
            var clientSystemGroupDAO = new ClientSystemGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            var query = new List<ClientIdsEntity>();
            using (var reader = clientSystemGroupDAO.GetAllGroupType())
            {
                while (reader.Read())
                {
                    var idsEntity = new ClientIdsEntity
                    {
                        GroupId = (int)reader["LNR"],
                        ClientId = (int)reader["NR"]
                    };
                    query.Add(idsEntity);
                }
            }

            return query;
        }

        private void LoadClientsIds(List<ClientSystemGroupDTO> list)
        {
            List<ClientIdsEntity> query = GetClientIds();

            foreach (var clientGroup in list)
            {
                // The whole pair list is scanned once per group. Example: pairs (1,10), (1,10),
                // (1,11), (2,10) give group 1 the list [10, 11] and group 2 [10], and a group 3
                // with no pairs gets an empty list rather than null.
                clientGroup.ClientId = query.Where(clientId => clientId.GroupId == clientGroup.Id)
                                            .Select(clientId => clientId.ClientId)
                                            .Distinct()
                                            .ToList();
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public Int32 Create(ClientSystemGroupDTO fields)
        {
            var clientSystemGroupDAO = new ClientSystemGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            object id = clientSystemGroupDAO.Create(ConvertDTOToCreateRecord(fields));

            // A DBNull key becomes -1; any other value goes through Convert.ToInt32, which turns a
            // null reference into 0.
            return id is DBNull ? -1 : Convert.ToInt32(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(ClientSystemGroupDTO fields)
        {
            var clientSystemGroupDAO = new ClientSystemGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
                clientSystemGroupDAO.Update(ConvertDTOToUpdateRecord(fields));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int id)
        {
            IClientSystemGroupBLL clientSystemGroupBLL = new ClientSystemGroupBLL();
            var clientSystemGroupDAO = new ClientSystemGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            clientSystemGroupDAO.Delete(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientSystemGroupDTO> GetAll()
        {
            var clientSystemGroupDAO = new ClientSystemGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<ClientSystemGroupDTO> result;
            using (var reader = clientSystemGroupDAO.GetAll())
            {
                result = ReadDTOList<ClientSystemGroupDTO, int>(reader);
            }
            // The first reader is disposed before LoadClientsIds opens its own DAO and reader, so
            // the two queries never hold readers open at the same time.
            LoadClientsIds(result);
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public ClientSystemGroupDTO GetById(int groupId)
        {
            var clientSystemGroupDAO = new ClientSystemGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // Only GetAll calls LoadClientsIds, so ClientId is not filled here or in Search.
            using (var reader = clientSystemGroupDAO.GetById(groupId))
            {
                return ReadDTO<ClientSystemGroupDTO, int>(reader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ClientSystemGroupDTO> Search(string whereClause, string sortField)
        {
            string orderColumn = MapPropertyToColumn(sortField);
            string whereClauseResult = ConvertWhereClause(whereClause);

            var clientSystemGroupDAO = new ClientSystemGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (var reader = clientSystemGroupDAO.Search(whereClauseResult, orderColumn))
            {
                return ReadDTOList<ClientSystemGroupDTO, int>(reader);
            }
        }

    }
}
