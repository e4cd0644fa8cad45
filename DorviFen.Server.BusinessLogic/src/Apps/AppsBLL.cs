using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Apps;
using DorviFen.Server.BusinessLogic.Apps.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.Apps;
using DorviFen.Server.DataAccess.Apps.Interface;

namespace DorviFen.Server.BusinessLogic.Apps
{
    /// <summary>
    /// Handles the usage of DorviFen for iPad and iPhone
    /// </summary>
    public class AppsBLL : BLLBase, IAppsBLL
    {
        #region class-level members
        /// <summary>
        /// Database columns for app standard properties
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
            {
                { "Id", "APPS_ID" }
            };

        /// <summary>
        /// Database columns for app specific properties
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
            {
                { "Identificator", "APPS_IDF" },
                { "Name", "APPS_NAME" },
                { "MinimumVersion", "APPS_MINVERS" },
                { "Note", "APPS_NOTE" }
            };
        #endregion

        /// <summary>
        ///     Constructor
        /// </summary>
        public AppsBLL()
        {
            // standard mapping
            m_mapDictionaries = new List<Dictionary<string, string>>();
            // The key property sits in its own dictionary. The create record carries no Id, and
            // the update record adds it at the front.
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        #region conversion methods
        /// <summary>
        ///     Convert an app DTO into a database record for Create()/Update()
        /// </summary>
        /// <param name="app">App to convert</param>
        /// <returns>database record for creation/updation of an app</returns>
        private List<object> ConvertDTOToCommonRecord(AppsDTO app)
        {
            // Values are positional. This order, not the entry order of PropertyToColumnMapping,
            // is what the DAO receives, so a new field must be placed with that in mind.
            List<object> recordCreate = new List<object>()
			{
				app.Identificator,
				app.MinimumVersion,
                app.Name,
				app.Note
			};

            return recordCreate;
        } // ConvertDTOToCommonRecord

        /// <summary>
        ///  Convert an app DTO into a database record for Create()
        /// </summary>
        /// <param name="app">App to convert</param>
        /// <returns>database record for creation of an app</returns>
        private object[] ConvertDTOToCreateRecord(AppsDTO app)
        {
            List<object> recordCreate = ConvertDTOToCommonRecord(app);

            return recordCreate.ToArray();
        } // ConvertDTOToCreateRecord

        /// <summary>
        ///     Convert an app DTO into a database record for Update()
        /// </summary>
        /// <param name="app">App to convert</param>
        /// <returns>database record for updation of an app</returns>
        private object[] ConvertDTOToUpdateRecord(AppsDTO app)
        {
            List<object> recordUpdate = ConvertDTOToCommonRecord(app);
            // The Id goes to index 0, so the update record holds 5 values: Id followed by the 4
            // common ones.
            recordUpdate.Insert(0, app.Id);

            return recordUpdate.ToArray();
        } // ConvertDTOToUpdateRecord
        #endregion

        #region IAppsBLL interface

        /// <summary>
        ///  Loads a apps from the database
        /// </summary>
        /// <param name="identificator">Identificator of the apps to be loaded</param>
        /// <returns>The apps</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public AppsDTO GetByIdentificator(string identificator)
        {
            // No rights check is made beyond the authentication demand.
            IAppsDAO appsDao = new AppsDAO(
                CurrentUserIdentity.DatabaseInformation.ToString(),
                CurrentUserIdentity.Name);
            AppsDTO app;

            using (IDataReader dataReader = appsDao.GetByIdentificator(identificator))
            {
                // The reader is disposed when the using block ends, so the DTO has to be fully
                // read inside it.
                app = ReadDTO<AppsDTO, int>(dataReader);
            }

            return app;
        } // GetByIdentificator
        #endregion

    } // class AppsBLL
} // namespace DorviFen.Server.BusinessLogic.Apps
