using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Apps;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Apps.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Apps;
using DorviFen.Server.DataAccess.Apps.Interface;

namespace DorviFen.Server.BusinessLogic.Apps
{
    /// <summary>
    /// This is the BLL implementation class for the AppsUsers
    /// </summary>
    /// <remarks>Not Review.</remarks>
    public class AppsUserBLL : BLLBase, IAppsUserBLL
    {
        public AppsUserBLL()
        {
            // Both static mappings are initialized before any instance constructor runs, so
            // neither entry is null here. The base mapping is listed before the type-specific one.
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping
                                    };
        }
     
        #region Data persistence methods

        /// <summary>
        /// Data converter from Data Transfer Object to Data Access Object's DataRow type.
        /// </summary>
        /// <param name="app">Data Transfer Object</param>
        /// <returns>n/a</returns>
        /// <remarks>Common method shared by all type of record operations be carried out on DB side.</remarks>
        private List<object> ConvertDTOToCommonRecord(AppsUserDTO app)
        {
            // This holds the fields shared by create and update. Update puts Id in front of them,
            // so any field added here shifts after the key.
            var record = new List<object>
                             {
                                 app.User
                             };
            return record;
        }

        /// <summary>
        /// Data converter from Data Transfer Object to Data Access Object's DataRow type.
        /// </summary>
        /// <param name="app">Data Transfer Object</param>
        /// <returns>n/a</returns>
        /// <remarks>The APPS_ID is an identity column in the database and will be automatically generated, 
        /// therefore it is not used for any DB creation.</remarks>         
        private object[] ConvertDTOToCreateRecord(AppsUserDTO app)
        {
            // Create records leave out Id because the database generates it, so only the common
            // fields are sent.
            var dtoList = ConvertDTOToCommonRecord(app);
            return dtoList.ToArray();
        }

        /// <summary>
        /// Data converter from Data Transfer Object to Data Access Object's DataRow type.
        /// </summary>
        /// <param name="app">Data Transfer Object</param>
        /// <returns>n/a</returns>
        /// <remarks>The APPS_ID is the key column in the database to identify the record</remarks>
        private object[] ConvertDTOToUpdateRecord(AppsUserDTO app)
        {
            var dtoList = ConvertDTOToCommonRecord(app);
            // The key goes first, so an update record is [Id, User] while a create record is just
            // [User]. For example, Id 7 with User "x" gives [7, "x"].
            dtoList.Insert(0, app.Id);
            return dtoList.ToArray();
        }

        #endregion Data persistence methods

        #region Data extraction methods

        /// <summary>
        /// Retrieves a specific Apps (user) in the database without  any direct involvement from the Data Access Layer.
        /// </summary>
        /// <param name="appId">ID of the apps user (of type AppsUser) to be retrieved.</param>
        /// <param name="user">name of the apps user (of type AppsUser) to be retrieved.</param>
        /// <returns>A single apps user found in the database (of type AppsUser)</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public AppsUserDTO GetByIdAndUser(int appId, string user)
        {
            // A new DAO is built on every call from the current identity's database information
            // and name. The attribute above only lets authenticated callers reach this.
            IAppsUserDAO daoInstance = new AppsUserDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            AppsUserDTO value;
            using (IDataReader row = daoInstance.GetByIdAndUser(appId, user))
            {
                // The row has to be read inside the using block, because the reader is disposed
                // when the block ends, even if reading throws.
                value = ReadDTO<AppsUserDTO, int>(row);
            }
            return value;
        }

        #endregion Data extraction methods

        #region Property 2 Column Mapping Dictionary
        
        
        /// <summary>
        /// Mapping of properties to columns to be used when converting columns or providing sort columns to the 
        /// DAO functions.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
            new Dictionary<string, string>
            {
                {"Id", "APPS_ID"}
            };

        /// <summary>
        /// Mapping of properties to columns to be used when converting columns or providing sort columns to the 
        /// DAO functions.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>
            {
                {"User", "APPS_USER"}
            };

        #endregion
    }
}
