/*
 * Handles the business logic for social network entries that belong to a client, with every rights
 * check made against the "KUNDEN" rights table. Each public method requires an authenticated
 * principal and first checks a functional right. Where the entry carries a client id, it also
 * checks a data or view right for that client. It then builds a new SocialNetworkDAO from the
 * current user's database information. Writes pass that DAO a positional object array built by the
 * Convert helpers, and reads turn the returned IDataReader into DTOs through the base-class
 * readers. Delete goes through GetById first, so deleting also needs the read right and the view
 * right for the entry's client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Resources;
using System.Security.Permissions;
using DorviFen.Common.DTO.Client;

namespace DorviFen.Server.BusinessLogic.Client
{
    public class SocialNetworkBLL : BLLBase, ISocialNetworkBLL
    {
        #region "Constants"

        /// <summary>
        /// Rights table name passed to every functional, data and view right check in this class.
        /// </summary>
        private static readonly string RightsTable = "KUNDEN";
        
        #endregion "Constants"

        #region Property to column mapping

        /// <summary>
        /// Maps the DTO's Id property to the LNR column.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
            new Dictionary<string, string>
            {
                {"Id", "LNR"}
            };

        /// <summary>
        /// Maps the remaining DTO properties to columns, so a sortField such as "Name" can be
        /// turned into SN_NAME.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>
            {
                {"ClientId", "NR"}
                , {"ReferencedNetworkId", "SN_ID"}
                , {"Name", "SN_NAME"}
                , {"URL", "SN_URL"}
                , {"Comments", "SN_NOTE"}
                , {"Add", "SN_ADD"}
                , {"IX", "SN_IX"}
            };

        #endregion

        public SocialNetworkBLL()
        {
            // Fills the base-class map list that the single-argument MapPropertyToColumn in GetAll
            // uses, covering both Id and the ordinary properties.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #region Convert

        private List<object> ConvertDTOToCommonRecord(SocialNetworkDTO socialNetwork)
        {
            // The DAO reads these values by position, in the order ReferencedNetworkId, Name, URL,
            // Comments, Add, IX, ClientId, so reordering them would shift every column.
            List<object> socialNetworkParams =
                new List<object>
                    {
                        socialNetwork.ReferencedNetworkId
                        , socialNetwork.Name
                        , socialNetwork.URL
                        , socialNetwork.Comments
                        , socialNetwork.Add
                        , socialNetwork.IX
                        , socialNetwork.ClientId
                    };
            return socialNetworkParams;
        }

        private object[] ConvertDTOToCreateRecord(SocialNetworkDTO socialNetwork)
        {
            List<object> socialNetwprkParams = ConvertDTOToCommonRecord(socialNetwork);
            return socialNetwprkParams.ToArray();
        }

        private object[] ConvertDTOToUpdateRecord(SocialNetworkDTO socialNetwork)
        {
            List<object> socialNetworkParams = ConvertDTOToCommonRecord(socialNetwork);
            // Update arrays carry Id at index 0 and then the seven common values, for eight
            // entries, while create arrays have seven.
            socialNetworkParams.Insert(0, socialNetwork.Id);
            return socialNetworkParams.ToArray();
        }

        #endregion

        #region Public methods

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(SocialNetworkDTO socialNetwork)
        {
            //create check rights
            CheckFunctionalRightWithException(RightsTable,
                FunctionalRightsEnum.AddSocialNetworkItem);
            ISocialNetworkDAO socialNetworkDAO =
                new SocialNetworkDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            var result =
                socialNetworkDAO.Create(ConvertDTOToCreateRecord(socialNetwork));
            // DBNull from the DAO becomes -1; any other value is converted, so a returned 42 gives
            // 42.
            return result == DBNull.Value ? -1 : Convert.ToInt32(result);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(SocialNetworkDTO socialNetwork)
        {
            //check exists
            if (socialNetwork.ClientId != null)
            {
                CheckDataRightById(RightsTable, socialNetwork.ClientId.Value,
                    DataRightsEnum.Update, null);
            }
            CheckFunctionalRightWithException(RightsTable,
                 FunctionalRightsEnum.ManageSocialNetworkItems);
            ISocialNetworkDAO socialNetworkDAO =
                new SocialNetworkDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            socialNetworkDAO.Update(ConvertDTOToUpdateRecord(socialNetwork));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int socialNetworkId)
        {
            // Loads the stored row so that the rights check uses the client the row really belongs
            // to, not one supplied by the caller; GetById also enforces the read and view rights.
            SocialNetworkDTO socialNetwork =
                GetById(socialNetworkId);
            if (socialNetwork.ClientId != null)
            {
                CheckDataRightById(RightsTable, socialNetwork.ClientId.Value,
                    DataRightsEnum.Delete, null);
            }
            CheckFunctionalRightWithException(RightsTable,
                FunctionalRightsEnum.DeleteSocialNetworkItem);
            ISocialNetworkDAO socialNetworkDAO =
                new SocialNetworkDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            socialNetworkDAO.Delete(socialNetworkId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<SocialNetworkDTO> GetAll(
            int socialNetworkId, string sortField, int pageNumber, int pageSize)
        {
            CheckFunctionalRightWithException(RightsTable,
                FunctionalRightsEnum.GetSocialNetworkItemsbyClient);
            // Translates the sort property name to a column name before it reaches the DAO.
            string mappedSortField = MapPropertyToColumn(sortField);

            ISocialNetworkDAO socialNetworkDAO =
                new SocialNetworkDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<SocialNetworkDTO> result;
            // The reader is disposed before the rights filtering runs, so that filtering works
            // only on the materialised list.
            using (IDataReader reader =
                socialNetworkDAO.GetAll(
                    socialNetworkId, mappedSortField, pageNumber, pageSize))
            {
                result =
                    ReadDTOList<SocialNetworkDTO, int>(reader);
            }

            // The list is passed by ref so the view-right check can replace it, keyed on each
            // item's ClientId property.
            CheckViewRightList<SocialNetworkDTO>(RightsTable, ref result, "ClientId");

            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int socialNetworkId)
        {
            CheckFunctionalRightWithException(RightsTable,
                FunctionalRightsEnum.GetSocialNetworkItemsbyClient);
            ISocialNetworkDAO socialNetworkDAO =
                new SocialNetworkDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The count comes straight from the DAO, without the per-client view check that GetAll
            // applies to its list.
            return (int)(socialNetworkDAO.CountGetAll(socialNetworkId));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public SocialNetworkDTO GetById(int socialNetworkId)
        {
            CheckFunctionalRightWithException(RightsTable,
                FunctionalRightsEnum.GetSocialNetworkItemsbyClient);
            ISocialNetworkDAO socialNetworkDAO =
                new SocialNetworkDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = socialNetworkDAO.GetById(socialNetworkId))
            {
                SocialNetworkDTO result =
                    ReadDTO<SocialNetworkDTO, int>(reader);

                // The view right is checked after the row has been read, and only when the row has
                // a client.
                if (result.ClientId != null)
                {
                    CheckViewRight(RightsTable, result.ClientId.Value);
                }
                return result;
            }            
        }

        #endregion
    }
}
