/*
 * Handles reminders shared by several modules. Each call carries a module, which picks two things:
 * a rights table from ModuleToRightsTable for the functional reminder rights, and a storage table
 * through the inherited MapModuleToTableName. The table name then goes to a new ReminderDAO along
 * with the ids or values. The constructor fills inherited dictionaries, including two sets of
 * column names: one for position reminders and one for the other modules. The reader helpers also
 * receive the module. Count methods run without rights checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.BusinessLogic.Universal
{
    public class ReminderBLL : UniversalBLLBase, IReminderBLL
    {
        /// <summary>
        /// Key and change-date columns kept apart from the editable columns; the constructor
        /// registers both.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"Id", "LNR"},
                                                                                   {"ChangeDate", "DATE_UPDATE"},
                                                                               };

        /// <summary>
        /// ParentId maps to the column NR, the record that owns the reminder.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"User", "BEARBEITER"},
                                                                                   {"Status", "STATUS"},
                                                                                   {"Type", "ART"},
                                                                                   {"Reminder", "DATE_REMIND"},
                                                                                   {"EntryId", "ENTRY_ID"},
                                                                                   {"Deleted", "DELETED"},
                                                                                   {"LinkedUsers", "LINK_USERS"},
                                                                                   {"StoreId", "STORE_ID"},
                                                                                   {"ParentId", "NR"},
                                                                               };

        /// <summary>
        /// Keys are module enum names as strings; lookups pass ToString or Convert.ToString of the
        /// module. A module missing here makes the indexer throw KeyNotFoundException before any
        /// DAO work.
        /// </summary>
        private readonly Dictionary<string, string> ModuleToRightsTable = new Dictionary<string, string>
            {
                {DorviFenModule.Candidate.ToString(), "MITARBEITER"},
                {DorviFenModule.Client.ToString(), "KUNDEN"},
                {DorviFenModule.Position.ToString(), "ANFRAGEN"},
                {DorviFenModule.SmartCV.ToString(), "SMARTCV"},
            };

        /// <summary>
        /// Add is called on the position and non-position dictionaries directly, so the base class
        /// must already have created them.
        /// </summary>
        public ReminderBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
            m_functionalityName = "Reminder";

            // Column names for the non-position modules. PositionId, mapped to AFWNR, exists only
            // in this set.
            m_propertyToColumnNonPositionMapping.Add("Date", "DATUM");
            m_propertyToColumnNonPositionMapping.Add("Title", "KURZ");
            m_propertyToColumnNonPositionMapping.Add("Description", "BESCHR");
            m_propertyToColumnNonPositionMapping.Add("DueDate", "DATE_END");
            m_propertyToColumnNonPositionMapping.Add("PositionId", "AFWNR");

            // The Position module stores the same four properties under other columns; for
            // example, Date is DATUM elsewhere but AUSFUEHR_D here.
            m_propertyToColumnPositionMapping.Add("Date", "AUSFUEHR_D");
            m_propertyToColumnPositionMapping.Add("Title", "TEXT");
            m_propertyToColumnPositionMapping.Add("Description", "BEMERKUNG");
            m_propertyToColumnPositionMapping.Add("DueDate", "ERL_D");

            // Storage tables are registered for three modules; SmartCV has a rights table above
            // but no entry here.
            m_moduleToTableNameMapping.Add(DorviFenModule.Candidate, "MAWV");
            m_moduleToTableNameMapping.Add(DorviFenModule.Position, "AFAUFGABEN");
            m_moduleToTableNameMapping.Add(DorviFenModule.Client, "KDWV");
        }

        #region Private methods
        /// <summary>
        /// Element 0 is the storage table name for the module, not a column value. It is followed
        /// by thirteen DTO values from Date to ParentId, fourteen entries in all.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(ReminderDTO reminder)
        {
            return new List<object>
                       {
                           MapModuleToTableName(reminder.Module),
                           reminder.Date,
                           reminder.User,
                           reminder.Title,
                           reminder.Description,
                           reminder.DueDate,
                           reminder.Status,
                           reminder.Type,
                           reminder.Reminder,
                           reminder.EntryId,
                           reminder.LinkedUsers,
                           reminder.PositionId,
                           reminder.StoreId,
                           reminder.ParentId,
                       };
        }

        /// <summary>
        /// The create record has no Id; dao.Create returns the new key.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(ReminderDTO reminder)
        {
            List<object> record = ConvertDTOToCommonRecord(reminder);

            return record.ToArray();
        }

        /// <summary>
        /// Id goes in at index 1, not 0, so the table name stays first: [table, Id, Date, ...],
        /// fifteen entries.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(ReminderDTO reminder)
        {
            List<object> record = ConvertDTOToCommonRecord(reminder);
            record.Insert(1, reminder.Id);

            return record.ToArray();
        }
        #endregion

        #region Core methods
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(ReminderDTO reminder)
        {
            // The rights table depends on the reminder's module; for example, Client leads to
            // KUNDEN, which is checked for ReminderCreate.
            CheckFunctionalRightWithException(ModuleToRightsTable[reminder.Module.ToString()],FunctionalRightsEnum.ReminderCreate);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            object result = dao.Create(ConvertDTOToCreateRecord(reminder));

            // A DBNull result becomes -1; otherwise the value is converted with Convert.ToInt32.
            int id = (result is DBNull) ? -1 : Convert.ToInt32(result);
            return id;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(ReminderDTO reminder)
        {
            // Update checks the module's ReminderUpdate right only; the record is not loaded
            // first.
            CheckFunctionalRightWithException(ModuleToRightsTable[reminder.Module.ToString()], FunctionalRightsEnum.ReminderUpdate);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Update(ConvertDTOToUpdateRecord(reminder));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(DorviFenModule module, int reminderId)
        {
            // Delete receives the module separately because there is no record to take it from;
            // the table name goes to the DAO as its own argument.
            CheckFunctionalRightWithException(ModuleToRightsTable[Convert.ToString(module)],FunctionalRightsEnum.ReminderDelete);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Delete(MapModuleToTableName(module), reminderId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ReminderDTO> GetAll(DorviFenModule module, int parentId, string sortField, int pageNumber, int pageSize)
        {
            // The view right is checked before the sort field and table are mapped, so a refused
            // call does no mapping or database work.
            CheckFunctionalRightWithException(ModuleToRightsTable[Convert.ToString(module)],FunctionalRightsEnum.ReminderView);

            string sortColumn = MapPropertyToColumn(sortField);
            string tableName = MapModuleToTableName(module);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader dataReader = dao.GetAll(tableName, parentId, sortColumn, pageNumber, pageSize))
            {
                // The module goes to the reader along with the rows.
                return ReadDTOList<ReminderDTO>(dataReader, module);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(DorviFenModule module, int parentId)
        {
            // Counting maps the table but makes no rights check.
            string tableName = MapModuleToTableName(module);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int) dao.CountGetAll(tableName, parentId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ReminderDTO> GetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate, string sortField, int pageNumber, int pageSize)
        {
            // fromDate and toDate are passed to the DAO unchanged; the query decides whether the
            // range bounds count.
            CheckFunctionalRightWithException(ModuleToRightsTable[Convert.ToString(module)],FunctionalRightsEnum.ReminderView);

            string sortColumn = MapPropertyToColumn(sortField);
            string tableName = MapModuleToTableName(module);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader dataReader = dao.GetByDate(tableName, parentId, fromDate, toDate, sortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ReminderDTO>(dataReader, module);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate)
        {
            string tableName = MapModuleToTableName(module);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int) dao.CountGetByDate(tableName, parentId, fromDate, toDate);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public ReminderDTO GetById(DorviFenModule module, int reminderId)
        {
            // A single reminder also needs the module's ReminderView right.
            CheckFunctionalRightWithException(ModuleToRightsTable[Convert.ToString(module)],FunctionalRightsEnum.ReminderView);

            string tableName = MapModuleToTableName(module);

            IReminderDAO dao = new ReminderDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader dataReader = dao.GetById(tableName, reminderId))
            {
                // The reader is disposed after ReadDTO has built the reminder for the given
                // module.
                return ReadDTO<ReminderDTO>(dataReader, module);
            }
        }
        #endregion
    }
}
