/*
 * Handles contact records for the Candidate, Client and Position modules, each stored in its own
 * table. Every public call needs an authenticated principal. Each call resolves the module to a
 * rights table through ModuleToRightsTable and to a data table through the base mapping, checks
 * functional rights, and then opens a new ContactDAO for the current user's database. Writes
 * flatten a ContactDTO into a positional object array. Reads go through the base reader helpers
 * and then through CheckConfidentialContactRight, which demands a right for a single foreign
 * contact or blanks foreign contacts in a list.
 */
using System.Collections.Generic;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.DataAccess.Universal;
using System.Data;
using System;
using System.Security.Permissions;
using DorviFen.Server.DataAccess.Universal.Interface;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Base;

namespace DorviFen.Server.BusinessLogic.Universal
{
    public class ContactBLL : UniversalBLLBase, IContactBLL
    {
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { "Id", "LNR" },
        };

        /// <summary>
        /// Columns present for every module; the module-specific columns are added to the
        /// base-class maps in the constructor.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { "Date", "DATUM" },
            { "User", "BEARBEITER" },
            { "Type", "ART" },
            { "Title", "KURZ" },
            { "Description", "BESCHR" },
            { "FileAttachments", "FATCH" },
            { "Private", "KPRIV" },
            { "ParentId", "NR" }
        };
        
        /// <summary>
        /// Keyed by the enum name, so the indexer throws KeyNotFoundException for any module not
        /// listed. SmartCV has an entry here but no contact table, so its calls still fail in
        /// MapModuleToTableName with error 5001.
        /// </summary>
        readonly Dictionary<string, string> ModuleToRightsTable = new Dictionary<string, string> {
            {"Candidate", "MITARBEITER"},
            {"Client", "KUNDEN"},
            {"Position", "ANFRAGEN"},
            {"SmartCV", "SMARTCV"},
        };

        public ContactBLL()
            : base()
        {
            // Both static maps are handed to the base class through m_mapDictionaries: the Id map
            // and the shared column map.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);

            m_functionalityName = "Contact";

            // Non-Position contacts read AFKNR and MSG_HASH, whereas Position contacts read OWNER
            // and OFF_ID, following the split in ConvertRecordToDTO.
            m_propertyToColumnNonPositionMapping.Add("PositionId", "AFKNR");
            m_propertyToColumnNonPositionMapping.Add("SmartMailHash", "MSG_HASH");

            m_propertyToColumnPositionMapping.Add("Owner", "OWNER");
            m_propertyToColumnPositionMapping.Add("OfferId", "OFF_ID");

            // Only these three modules have contact tables; any other module passed to
            // MapModuleToTableName throws.
            m_moduleToTableNameMapping.Add(DorviFenModule.Client, "MAKONTAKT");
            m_moduleToTableNameMapping.Add(DorviFenModule.Position, "AFKONTAKT");
            m_moduleToTableNameMapping.Add(DorviFenModule.Candidate, "KDKONTAKT");
        }

        /// <summary>
        /// The list carries values without names, so its order is the contract with ContactDAO: the
        /// table name first, then twelve values. Moving one entry shifts every later value into the
        /// wrong slot. All twelve values are sent for every module, including those read back only
        /// for Position or only for non-Position rows.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(ContactDTO contact)
        {
            return new List<object>()
            {
                MapModuleToTableName(contact.Module),
                contact.Date,
                contact.User,
                contact.Type,
                contact.Title,
                contact.Description,
                contact.PositionId,
                contact.FileAttachments,
                contact.SmartMailHash,
                contact.Private,
                contact.Owner,
                contact.OfferId,
                contact.ParentId
            };
        }

        private object[] ConvertDTOToCreateRecord(ContactDTO contact)
        {
            List<object> commonProperties = ConvertDTOToCommonRecord(contact);

            return commonProperties.ToArray();
        }

        private object[] ConvertDTOToUpdateRecord(ContactDTO contact)
        {
            List<object> commonProperties = ConvertDTOToCommonRecord(contact);
            // The Id goes to index 1, straight after the table name, which gives 14 entries:
            // table, Id, Date, User and so on.
            commonProperties.Insert(1, contact.Id);

            return commonProperties.ToArray();
        }

        private void CheckConfidentialContactRight(ContactDTO contact)
        {
            // Only the creator is exempt. Anyone else must hold READCONFIDENTIALCONTACTS, whatever
            // the contact's Private value.
            if (contact.CreatedBy != CurrentUserIdentity.Name)
            {
                CheckFunctionalRightWithException(ModuleToRightsTable[contact.Module.ToString()], FunctionalRightsEnum.READCONFIDENTIALCONTACTS);
            }
        }

        private void CheckConfidentialContactRight(List<ContactDTO> contacts, DorviFenModule module)
        {
            // The right is looked up once for the whole list instead of once per contact.
            bool hasPermission = CheckFunctionalRight(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READCONFIDENTIALCONTACTS);

            foreach (ContactDTO contact in contacts)
            {
                // Foreign contacts are blanked in place rather than removed, so the list keeps the
                // length the paged query returned. The Id is invalidated, ParentId is set to -1
                // and Date to the current time, while Module is left unchanged.
                if (contact.CreatedBy != CurrentUserIdentity.Name && !hasPermission)
                {
                    contact.SetInvalidId();
                    contact.CreatedBy = null;
                    contact.CreationDate = null;
                    contact.ChangeDate = null;
                    contact.Date = DateTime.Now;
                    contact.Description = null;
                    contact.FileAttachments = null;
                    contact.OfferId = null;
                    contact.Owner = null;
                    contact.ParentId = -1;
                    contact.PositionId = null;
                    contact.Private = null;
                    contact.SmartMailHash = null;
                    contact.Title = null;
                    contact.Type = null;
                    contact.User = null;
                }
            }
        }

        /// <summary>
        /// PrincipalPermission makes the runtime refuse unauthenticated callers before the body
        /// runs. Creating a contact needs both READ and KONTAKTHINZUFUEGEN on the module's rights
        /// table.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(ContactDTO contact)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[contact.Module.ToString()], FunctionalRightsEnum.READ);
            CheckFunctionalRightWithException(ModuleToRightsTable[contact.Module.ToString()], FunctionalRightsEnum.KONTAKTHINZUFUEGEN);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // ConvertDTOToCreateRecord resolves the table name first, so a module without a
            // contact table throws before anything reaches the DAO.
            object id = contactDAO.Create(ConvertDTOToCreateRecord(contact));

            // A DBNull id from the DAO becomes -1; any other value is converted to int.
            return (id is DBNull) ? -1 : Convert.ToInt32(id);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(ContactDTO contact)
        {
            // Updating needs READ plus KONTAKTAENDERN; the Id at index 1 of the record identifies
            // the row.
            CheckFunctionalRightWithException(ModuleToRightsTable[contact.Module.ToString()], FunctionalRightsEnum.READ);
            CheckFunctionalRightWithException(ModuleToRightsTable[contact.Module.ToString()], FunctionalRightsEnum.KONTAKTAENDERN);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            contactDAO.Update(ConvertDTOToUpdateRecord(contact));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(DorviFenModule module, int contactId)
        {
            // GetById runs first, so READKONTAKT and, for a contact the caller did not create,
            // READCONFIDENTIALCONTACTS are demanded before the delete rights are checked.
            ContactDTO dto = GetById(module, contactId);

            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READ);
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.KONTAKTLOESCHEN);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            contactDAO.Delete(MapModuleToTableName(module), contactId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ContactDTO> GetAll(DorviFenModule module, int parentId, string sortField, int pageNumber, int pageSize)
        {
            // The table is mapped before the rights check here, so an unsupported module fails
            // with error 5001 before ModuleToRightsTable is consulted.
            string sortColumn = MapPropertyToColumn(sortField);
            string tableName = MapModuleToTableName(module);

            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // The reader is disposed when the block exits, after the rows have been copied into
            // DTOs and masked.
            using (IDataReader reader = contactDAO.GetAll(module, tableName, parentId, sortColumn, pageNumber, pageSize))
            {
                List<ContactDTO> contacts = ReadDTOList<ContactDTO>(reader, module);
                CheckConfidentialContactRight(contacts, module);

                return contacts;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(DorviFenModule module, int parentId)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            string tableName = MapModuleToTableName(module);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // No confidential filtering takes place here, which matches GetAll, since GetAll
            // blanks foreign contacts instead of dropping them.
            return (int)contactDAO.CountGetAll(module, tableName, parentId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ContactDTO> GetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate, string sortField, int pageNumber, int pageSize)
        {
            string sortColumn = MapPropertyToColumn(sortField);
            string tableName = MapModuleToTableName(module);

            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Same flow as GetAll, with fromDate and toDate passed to the DAO.
            using (IDataReader reader = contactDAO.GetByDate(module, tableName, parentId, fromDate, toDate, sortColumn, pageNumber, pageSize))
            {
                List<ContactDTO> contacts = ReadDTOList<ContactDTO>(reader, module);
                CheckConfidentialContactRight(contacts, module);

                return contacts;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            string tableName = MapModuleToTableName(module);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Like CountGetAll, this count applies no confidential filtering.
            return (int)contactDAO.CountGetByDate(module, tableName, parentId, fromDate, toDate);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public ContactDTO GetById(DorviFenModule module, int contactId)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            string tableName = MapModuleToTableName(module);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            using (IDataReader reader = contactDAO.GetById(module, tableName, contactId))
            {
                // A missing id yields the invalid-id placeholder from ReadDTO, and that
                // placeholder also goes through the single-contact confidential check.
                ContactDTO dto = ReadDTO<ContactDTO>(reader, module);
                CheckConfidentialContactRight(dto);

                return dto;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ContactDTO> Search(DorviFenModule module, string whereClause, string sortField, int pageNumber, int pageSize)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            string sortColumn = MapPropertyToColumn(sortField);
            string tableName = MapModuleToTableName(module);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // The caller's where clause is converted by ConvertWhereClause before it reaches the
            // DAO; CountSearch converts its clause the same way.
            string convertedWhereClause = ConvertWhereClause(whereClause);
            using (IDataReader reader = contactDAO.Search(module, tableName, convertedWhereClause, sortColumn, pageNumber, pageSize))
            {
                List<ContactDTO> contacts = ReadDTOList<ContactDTO>(reader, module);
                CheckConfidentialContactRight(contacts, module);

                return contacts;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(DorviFenModule module, string whereClause)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            string tableName = MapModuleToTableName(module);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            string convertedWhereClause = ConvertWhereClause(whereClause);
            // The count comes from the same converted where clause and table as Search, without
            // any masking.
            return (int)contactDAO.CountSearch(module, tableName, convertedWhereClause);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<MiniDTO<int>> MiniSearch(DorviFenModule module, string whereClause, string fields, string separator, string sortField)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.READKONTAKT);

            string sortColumn = MapPropertyToColumn(sortField);
            string tableName = MapModuleToTableName(module);

            IContactDAO contactDAO = new ContactDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            string convertedWhereClause = ConvertWhereClause(whereClause);
            // Page 1 with a page size of int.MaxValue asks for every matching row in a single
            // page.
            using (IDataReader reader = contactDAO.Search(module, tableName, convertedWhereClause, sortColumn, 1, int.MaxValue))
            {
                // Uses the base class's two-type-argument reader rather than the module-aware
                // ReadDTOList overload in UniversalBLLBase.
                List<ContactDTO> contacts = ReadDTOList<ContactDTO, int>(reader);
                CheckConfidentialContactRight(contacts, module);

                // Masking is done before conversion, so blanked contacts still appear as entries
                // built from the requested fields and separator.
                return ConvertToListMiniDTO<ContactDTO, int>(contacts, fields, separator);
            }
        }
    }
}
