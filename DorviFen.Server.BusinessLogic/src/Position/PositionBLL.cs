/*
 * Manages position records: it checks rights, turns a PositionDTO into an ordered value array for
 * PositionDAO, and fills the DTOs it reads with type names and "other client contact" ids. Create
 * and Update follow the main write with two more steps. The first syncs the contact link rows
 * against those already stored. The second rewrites the position's candidate filter, built from
 * its skill strings. Every public method builds a fresh PositionDAO from the current user's
 * database information and name, and sort fields pass through MapPropertyToColumn before reaching
 * the DAO. The constructor registers the two property-to-column dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Base;

using DorviFen.Common.Converters;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.DataAccess.Position;
using DorviFen.Server.DataAccess.Position.Interface;
using DorviFen.Common.DTO.Position;
using System.Security;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Position
{
    /// <summary>
    /// Represents position business logic
    /// </summary>
    /// <goUp>124</goUp>
    public class PositionBLL : CustomFieldsBLLBase, IPositionBLL
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PositionBLL()
        {
            // The base mapping (Id and the two dates) is added before the position-specific
            // mapping, so it sits first in the list.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }
        #endregion

        #region Convert DTO To Record (no relations)
        /// <summary>
        /// Converts the DTO to the record.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        /// <returns></returns>
        private List<object> ConvertDTOToCommonRecord(PositionDTO dto)
        {
            // Values follow the order of PropertyToColumnMapping from JobTitle to VolumeHours, and
            // the record is positional, so a new field must go in the same slot the DAO reads it
            // from. HasApplications and the base columns are left out; only
            // ConvertDTOToUpdateRecord adds Id, at the front.
            return new List<object>
            {
                dto.JobTitle,
                dto.MainClientContact,
                dto.AmountNeeded,
                dto.User,
                dto.Status,
                dto.DisplayJobMarket,
                dto.JobDescription,
                dto.MustHaveSkills,
                dto.NiceToHaveSkills,
                dto.OtherRemarks,
                dto.Begin,
                dto.End,
                dto.JobLocation,
                dto.Suggestions,
                dto.Comments,
                dto.Type,
                dto.Language,
                dto.Profile,
                dto.JobDescriptionRTF,
                dto.JobDescriptionHTML,
                dto.Stage,
                dto.DateDue,
                dto.StatusC,
                dto.JobTitleInternal,
                dto.Volume,
                dto.VolumeCurrency,
                dto.OrgProfile,
                dto.PriceNote,
                dto.CountryCode,
                dto.VolumeDays,
                dto.OutDT,
                dto.VolumeHours
            };
        }
        #endregion

        /// <summary>
        /// Get positions 'other client contact' using DAO layer
        /// </summary>
        /// <param name="positionsId"></param>
        /// <returns></returns>
        /// <goUp>124</goUp>
        private List<OtherClientContactEntity> GetOtherClientContacts(Int32[] positionsId)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            var contacts = new List<OtherClientContactEntity>();
            // An empty id array skips the database call, and the method returns an empty list.
            if (positionsId.Length > 0)
            {
                // The reader is disposed when the loop ends, before the caller does anything with
                // the returned entities.
                using (IDataReader dr = positionDAO.GetOtherClientContacts(positionsId))
                {
                    while (dr.Read())
                    {
                        var contact = new OtherClientContactEntity();
                        // AF_NR carries the position id and KD_NR the client id. The casts unbox
                        // directly, so a non-int or DBNull value throws InvalidCastException.
                        contact.PositionId = (int)dr["AF_NR"];
                        contact.ClientId = (int)dr["KD_NR"];
                        contacts.Add(contact);
                    }
                }
            }

            return contacts;
        }

        /// <summary>
        /// Loads 'other client contact' active records for position dtos list
        /// </summary>
        /// <param name="positionDtos"></param>
        /// <goUp>124</goUp>
        private void LoadOtherClientContacts(IEnumerable<PositionDTO> positionDtos)
        {
            // Distinct keeps a position id from being sent twice when the same DTO id occurs more
            // than once in the input.
            Int32[] positionsId = positionDtos.Select(p => p.Id).Distinct().ToArray();
            
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<OtherClientContactEntity> contactEntites = GetOtherClientContacts(positionsId);
            
            PositionDTO position;

            // Each link row is matched to its DTO by a linear search, so the cost grows with rows
            // times positions. With duplicate ids, only the first matching DTO receives the
            // contacts.
            foreach (var contact in contactEntites)
            {
                position = positionDtos.FirstOrDefault(x => x.Id == contact.PositionId);
                if (position != null)
                {
                    // The list is created only when a row exists, so a position without link rows
                    // keeps whatever OtherClientContacts value it already had.
                    if (position.OtherClientContacts == null)
                    {
                        position.OtherClientContacts = new List<int>();
                    }
                    position.OtherClientContacts.Add(contact.ClientId);
                }

            }
        }


        /// <summary>
        /// Modify 'other client contact' using DAO layer
        /// </summary>
        /// <param name="position"></param>
        /// <goUp>124</goUp>
        private void UpdateOtherClientContacts(PositionDTO position)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Reads the links currently stored for this one position; these are compared with the
            // ids the DTO now carries.
            List<OtherClientContactEntity> oldContacts = GetOtherClientContacts(new int[] { position.Id });
            var oldContactsId = oldContacts.Select(x => x.ClientId);
            var newContactsId = position.OtherClientContacts;
            // This is a set difference in both directions. Example: stored {5, 7} and DTO {7, 9}
            // gives delete {5} and create {9}, and 7 is left untouched.
            List<int> contactsIdToDelete = oldContactsId.Where(contact => !newContactsId.Contains(contact)).ToList();
            List<int> contactsIdToCreate = newContactsId.Where(contact => !oldContactsId.Contains(contact)).ToList();
            // All removals run before the additions. Each is a separate DAO call through the
            // public DeleteClientContact and AddClientContact methods.
            foreach (var contactIdToDelete in contactsIdToDelete)
            {
                DeleteClientContact(position.Id, contactIdToDelete);
            }
            foreach (var contactIdToCreate in contactsIdToCreate)
            {
                AddClientContact(position.Id, contactIdToCreate);
            }
        }


        /// <summary>
        /// Builds the filter XML for a comma separated list of skills
        /// </summary>
        /// <param name="skills"></param>
        /// <returns></returns>
        /// <goUp>124</goUp>
        private string GetFilterXmlForSkills(string skills)
        {
            // RemoveEmptyEntries drops only zero-length pieces. Example: "Java, ,SQL" splits into
            // "Java", " " and "SQL", and the whitespace piece is skipped below.
            var skillsArray = skills.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder("");

            // Fixed opening of the filter document. Each skill adds one S element joined with AND
            // on MA.SKILLS, and input with no usable skills still yields the bare envelope.
            sb.Append("<F><I><E>Y</E><L></L>");
            foreach (var skill in skillsArray)
            {
                if (!string.IsNullOrWhiteSpace(skill))
                {
                    sb.Append("<S><G>AND</G><N>MA.SKILLS</N><O>=</O><P>");
                    // Trim strips surrounding spaces, and SecurityElement.Escape replaces <, >, &,
                    // quotes and apostrophes with entities, so " C# & .NET" is written as "C#
                    // &amp; .NET" and cannot break the markup.
                    sb.Append(SecurityElement.Escape(skill.Trim()));
                    sb.Append("</P></S>");
                }
            }
            sb.Append("</I></F>");
            return sb.ToString();
        }

        /// <summary>
        /// Modify candidate filter
        /// </summary>
        /// <param name="position"></param>
        /// <goUp>124</goUp>
        private void UpdateCandidateFilter(PositionDTO position)
        {
            DorviFen.Server.BusinessLogic.Candidate.Interface.ICandidateFilterBLL filterBLL 
                = new DorviFen.Server.BusinessLogic.Candidate.CandidateFilterBLL();

            // Whether a filter already exists for the position is decided below by IsValidId, not
            // by a null check here.
            var filter = filterBLL.GetByPosition(position.Id);

            // A null skill string leaves the stored Filter1 unchanged. An empty string replaces it
            // with an envelope that has no conditions. The same holds for Filter2 below.
            if (position.MustHaveSkills != null)
                filter.Filter1 = GetFilterXmlForSkills(position.MustHaveSkills);

            if (position.NiceToHaveSkills != null)
                filter.Filter2 = GetFilterXmlForSkills(position.NiceToHaveSkills);
            // Type and Name are overwritten on every save, whatever values the stored filter had
            // before.
            filter.Type = 3;
            filter.Name = "Autofilter Result";  
            // The date is stamped in UTC on each create or update of the position.
            filter.Date = DateTime.UtcNow;

            // PositionId and User are set only when a new filter is created. An existing filter
            // keeps its original owner.
            if (filter.IsValidId)
            {
                filterBLL.Update(filter);
            }
            else
            {
                filter.PositionId = position.Id;
                filter.User = CurrentUserIdentity.Name;
                filterBLL.Create(filter);
            }
        }

        /// <summary>
        /// Update position types
        /// </summary>
        /// <param name="list"></param>
        /// <goUp>124</goUp>
        private void UpdatePositionTypes(List<PositionDTO> list)
        {
            // Both status lists are loaded once for the whole batch and passed down, so each
            // position does not reload them.
            DorviFen.Server.BusinessLogic.System.Interface.IStatusBLL sbll = new DorviFen.Server.BusinessLogic.System.StatusBLL();
            var slUS = sbll.GetByModule(DorviFenModule.PositionType, "US");
            var slDE = sbll.GetByModule(DorviFenModule.PositionType, "DE");

            foreach (var position in list)
            {
                UpdatePositionType(position, slUS, slDE);
            }
        }

        /// <summary>
        /// Update position type
        /// </summary>
        /// <param name="position"></param>
        /// <goUp>124</goUp>
        private void UpdatePositionType(PositionDTO position, List<DorviFen.Common.DTO.System.StatusDTO> slUS = null, List<DorviFen.Common.DTO.System.StatusDTO> slDE = null)
        {
            // This branch runs when a single position is handled (GetById), which loads the lists
            // itself.
            if (slUS == null || slDE == null)
            {
                DorviFen.Server.BusinessLogic.System.Interface.IStatusBLL sbll = new DorviFen.Server.BusinessLogic.System.StatusBLL();
                 slUS = sbll.GetByModule(DorviFenModule.PositionType, "US");
                 slDE = sbll.GetByModule(DorviFenModule.PositionType, "DE");
            }

            string tUS = "";
            string tDE = "";
            // Type is read as a bitmask; null or 0 leaves both strings empty.
            int t = position.Type ?? 0;
            if (t > 0)
            {
                // The binary digits are left-padded to slUS.Count and reversed, so index i is bit
                // i, least significant first. Example: Type 5 with four statuses gives "101", then
                // "0101", then "1010", which selects entries 0 and 2. The lists must hold at least
                // as many entries as Type has binary digits, or the padding count goes negative
                // and new string throws.
                string s = Convert.ToString(t, 2);
                        
                s = new string('0', slUS.Count - s.Length) + s;
                char[] charArray = s.ToCharArray().Reverse().ToArray();
                for(int i = 0; i < charArray.Length; i++)
                {
                    if (charArray[i] == '1')
                    {
                        // Both lists are indexed by the same bit position, so slDE must have as
                        // many entries as slUS, in matching order.
                        tDE = tDE + slDE[i].Name + ", ";
                        tUS = tUS + slUS[i].Name + ", ";
                    }
                        
                }

            }

            // TypeStr is replaced on each call, with the DE names at index 0 and the US names at
            // index 1.
            position.TypeStr = new List<string>();
            // TrimEnd removes the trailing ", " left by the loop, so "A, C, " becomes "A, C".
            position.TypeStr.Add(tDE.TrimEnd(new char[] { ',', ' ' }));
            position.TypeStr.Add(tUS.TrimEnd(new char[] { ',', ' ' }));
        }
        #region Convert DTO To Record (in create, there are no relations)
        /// <summary>
        /// Converts the DTO to the record.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        /// <returns></returns>
        private object[] ConvertDTOToCreateRecord(PositionDTO dto)
        {
            var recordList = ConvertDTOToCommonRecord(dto);
            return recordList.ToArray();
        }
        #endregion

        #region Convert DTO To Record (in update, relations without changes should have same values as in database)
        /// <summary>
        /// Converts the DTO to the record.
        /// </summary>
        /// <param name="dto">The DTO.</param>
        /// <returns></returns>
        private object[] ConvertDTOToUpdateRecord(PositionDTO dto)
        {
            var recordList = ConvertDTOToCommonRecord(dto);
            // Because Id is put at index 0, an update array is one element longer than a create
            // array, with every other value shifted by one.
            recordList.Insert(0, dto.Id);
            return recordList.ToArray();
        }
        #endregion

        #region IPositionRepository Members

        /// <summary>
        /// Creates record
        /// </summary>
        /// <param name="dto">The DTO.</param>
        /// <returns>
        /// ID of the Position record 
        /// </returns>
        /// <goUp>100.2</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(PositionDTO dto)
        {
            // Throws when the user lacks the create right, before anything is written.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            var result = positionDAO.Create(ConvertDTOToCreateRecord(dto), dto.CustomFields);
            // A DBNull result from the DAO becomes -1, which skips the follow-up steps.
            int positionId = result is DBNull ? -1 : Convert.ToInt32(result);
            if (positionId > 0)
            {
                // Id has to be set first, because the contact sync and the filter both key on
                // position.Id.
                dto.Id = positionId;
                UpdateOtherClientContacts(dto);
                UpdateCandidateFilter(dto);
                
            }
            // The log entry is written even when creation returned -1.
            System.Logging.WriteActionToLog(System.Logging.LogDefinitionID.Position, System.Logging.LogTransactionType.Insert, positionId);
            return positionId;
        }

        /// <summary>
        /// Update record (returns error if update is not legal)
        /// </summary>
        /// <param name="dto">The DTO.</param>
        /// <goUp>100.3</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionDTO dto)
        {
            // The record-level edit right, checked with the DTO's User, and then the functional
            // update right both have to pass before any write.
            CheckDataRightById(RightsTable, dto.Id, DataRightsEnum.Edit, dto.User);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            positionDAO.Update(ConvertDTOToUpdateRecord(dto), dto.CustomFields);
            // The log entry and the main update are already done before the contact sync and
            // filter run; this method does not undo them if either later step throws.
            System.Logging.WriteActionToLog(System.Logging.LogDefinitionID.Position, System.Logging.LogTransactionType.Update, dto.Id);
            UpdateOtherClientContacts(dto);
            UpdateCandidateFilter(dto);
        }

        /// <summary>
        /// Delete record by id
        /// </summary>
        /// <param name="positionId">Primary key.</param>
        /// <goUp>100.4</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionId)
        {
            CheckDataRightById(RightsTable, positionId, DataRightsEnum.Delete, null);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);
            // Documents attached to the position are deleted before the record itself. If the DAO
            // delete then fails, the documents are already gone.
            DorviFen.Server.BusinessLogic.Universal.DocumentBLL documentBLL = new DorviFen.Server.BusinessLogic.Universal.DocumentBLL();
            documentBLL.DeleteAllByParent(DorviFenModule.Position, positionId);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            positionDAO.Delete(positionId);
            System.Logging.WriteActionToLog(System.Logging.LogDefinitionID.Position, System.Logging.LogTransactionType.Delete, positionId);
        }

        /// <summary>
        /// Gets all records
        /// </summary>
        /// <returns></returns>
        /// <goUp>100.5.1</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // The DTO property name is turned into a column name before it reaches the DAO.
            string sc = MapPropertyToColumn(sortField);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionDTO> positions;
            // The reader is closed before enrichment, which opens its own readers for statuses and
            // contacts.
            using(var dr = positionDAO.GetAll(sc, pageNumber, pageSize))
            {
                positions = ReadDTOList<PositionDTO, int>(dr);
            }
            // Type names and contact ids are filled in after the page is read; the page is never
            // re-sorted.
            UpdatePositionTypes(positions);
            LoadOtherClientContacts(positions);
            return positions;
        }

        /// <summary>
        /// Gets all records
        /// </summary>
        /// <returns></returns>
        /// <goUp>100.5.4</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // The cast unboxes the DAO's result and works only if it is a boxed Int32.
            return (int)positionDAO.CountGetAll();
        }

        /// <summary>
        /// Gets the by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        /// <goUp>100.5.3.1</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public PositionDTO GetById(int id)
        {
            // The view right for this id is checked before the record is read.
            CheckViewRight(RightsTable, id);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            PositionDTO positionDTO = null;
            using(var dr = positionDAO.GetById(id))
            {
                positionDTO = ReadDTO<PositionDTO, int>(dr);
            }

            // A missing record returns null without any enrichment.
            if (positionDTO != null)
            {
                LoadOtherClientContacts(new List<PositionDTO> { positionDTO });
                // No status lists are passed, so UpdatePositionType loads both lists itself on
                // each call.
                UpdatePositionType(positionDTO);
            }

            return positionDTO;
        }

        /// <summary>
        /// Gets the by client.
        /// </summary>
        /// <param name="clientId">The client Id.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="sortField">The sort field.</param>
        /// <returns></returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize)
        {
            string sc = MapPropertyToColumn(sortField);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionDTO> positionDTO;
            // Same read-then-enrich sequence as GetAll, limited to one client's positions.
            using (var dr = positionDAO.GetByClient(clientId, sc, pageNumber, pageSize))
            {
                positionDTO = ReadDTOList<PositionDTO, int>(dr);
            }
            UpdatePositionTypes(positionDTO);
            LoadOtherClientContacts(positionDTO);
            return positionDTO;
        }

        /// <summary>
        /// Counts the get by client.
        /// </summary>
        /// <param name="clientId">The id.</param>
        /// <returns></returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByClient(int clientId)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            return (int)positionDAO.CountGetByClient(clientId);
        }

        /// <summary>
        /// Searches for the specified Positions
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="sortField">The sort field.</param>
        /// <returns></returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            string sc = MapPropertyToColumn(sortField);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionDTO> positions;
            // The caller's where clause goes through ConvertWhereClause before the DAO sees it;
            // CountSearch converts it the same way.
            string cw = ConvertWhereClause(whereClause);
            using(var dr = positionDAO.Search(cw, sc, pageNumber, pageSize))
            {
                positions = ReadDTOList<PositionDTO, int>(dr);
            }
            UpdatePositionTypes(positions);
            LoadOtherClientContacts(positions);
            return positions;
        }

        /// <summary>
        /// Counts the search.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <returns></returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            string cw = ConvertWhereClause(whereClause);
            return (int)positionDAO.CountSearch(cw);
        }

        /// <summary>
        /// Searches positions returning single values of position
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="sortField">The sort field.</param>
        /// <returns></returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<MiniDTO<int>> MiniSearch(string whereClause, string fields, string separator, string sortField)
        {
            string sc = MapPropertyToColumn(sortField);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionDTO> positions;
            string cw = ConvertWhereClause(whereClause);
            // Page 1 with int.MaxValue as page size returns every matching row in one read.
            using (var dr = positionDAO.Search(cw, sc, 1, int.MaxValue))
            {
                positions = ReadDTOList<PositionDTO, int>(dr);
            }

            // No type or contact enrichment runs here, so TypeStr and OtherClientContacts are not
            // filled before the MiniDTO conversion.
            return ConvertToListMiniDTO<PositionDTO, int>(positions, fields, separator);
        }

        /// <summary>
        /// Add positions 'other client contact' using DAO layer
        /// </summary>
        /// <param name="positionId"></param>
        /// <param name="clientId"></param>
        /// <goUp>124</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void AddClientContact(int positionId, int clientId)
        {
            IPositionDAO PositionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Inserts one link row. UpdateOtherClientContacts also calls this for each newly
            // listed client.
            PositionDAO.AddClientContact(positionId, clientId);
        }


        /// <summary>
        /// Delete positions 'other client contacts' using DAO layer
        /// </summary>
        /// <param name="positionId"></param>
        /// <param name="clientId"></param>
        /// <goUp>124</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void DeleteClientContact(int positionId, int clientId)
        {
            IPositionDAO PositionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Removes one link row. UpdateOtherClientContacts also calls this for each client that
            // is no longer listed.
            PositionDAO.DeleteClientContact(positionId, clientId);
        }

        /// <summary>
        /// Use stored procedure *_SelectByCandidateSearch. As where clause accept this : EMAIL = '...' AND NAME LIKE '%...%' ORDER BY NAME DESC
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <param name="Fields">Comma (,) separated list of fields (case-sensitive) e.g: NAME, EMAIL, PHONE. Or '*' for all fields.</param>
        /// <param name="whereClause">You can use sql compatible where clause. E.g.: EMAIL = '...' AND NAME LIKE '%...%' ORDER BY NAME DESC</param>
        /// <param name="sortColumn">The sort column.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>List of DTOs for data</returns>
        /// <goUp>100.5.2</goUp>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionDTO> SearchWithApplications(int candidateId, string Fields, string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            string sc = MapPropertyToColumn(sortColumn);
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionDTO> positions;
            string cw = ConvertWhereClause(whereClause);
            // Fields is passed to the DAO unchanged, while the sort field and where clause are
            // converted first.
            using (var dr = positionDAO.SearchWithApplications(candidateId, Fields, cw, sc, pageNumber, pageSize))
            {
                positions = ReadDTOList<PositionDTO, int>(dr);
            }
            // Only type names are filled here; OtherClientContacts is not loaded for these
            // results.
            UpdatePositionTypes(positions);
            
            return positions;
        }
        #endregion

        #region Mapping with presentation-storage layers
        /// <summary>
        /// Functional rights table
        /// </summary>
        private static readonly String RightsTable = "ANFRAGEN";

        /// <summary>
        /// Matches DTO property name to column name
        /// </summary>
        /// <goUp>100.1</goUp>
        public static readonly Dictionary<String, String> PropertyToColumnBaseMapping = new Dictionary<String, String>
        {
            { "Id", "NR"},
            { "CreationDate", "EINGANG_D"},
            { "ChangeDate", "AENDDATUM"},
        };

        /// <summary>
        /// Matches DTO property name to column name
        /// </summary>
        /// <goUp>100.1</goUp>
        public static readonly Dictionary<String, String> PropertyToColumnMapping = new Dictionary<String, String>
        {
            { "JobTitle", "POS"},
            { "MainClientContact", "KDNR"},
            { "AmountNeeded", "ANZAHL"},
            { "User", "BEARBEITER"},
            { "Status", "STATUS"},
            { "DisplayJobMarket", "INTERNET"},
            { "JobDescription", "TAETIGKEIT"},
            { "MustHaveSkills", "DVUMFELD"},
            { "NiceToHaveSkills", "DVUMFELDNICE"},
            { "OtherRemarks", "SONSTIGES"},
            { "Begin", "BEGINN"},
            { "End", "DAUER"},
            { "JobLocation", "ORT"},
            { "Suggestions", "IDEEN"},
            { "Comments", "BEMERKUNGEN"},
            { "Type", "ART"},
            { "Language", "SPRACHE"},
            { "Profile", "PROF"},
            { "JobDescriptionRTF", "TAETIGKEIT_RTF"},
            { "JobDescriptionHTML", "TAETIGKEIT_HTML"},
            { "Stage", "AF_STAGE"},
            { "DateDue", "AF_ENDDATE"},
            { "StatusC", "AF_STATUS_C"},
            { "JobTitleInternal", "AF_TITLE"},
            { "Volume", "AF_PROFIT"},
            { "VolumeCurrency", "AF_PROFITW"},
            { "OrgProfile", "AF_ORGPROFIL"},
            { "PriceNote", "AF_PRICENOTE"},
            { "CountryCode", "LZ"},
            { "VolumeDays", "VDAYS"},
            { "OutDT", "OUT_DT"},
            { "VolumeHours", "VHOURS"},
            { "HasApplications", "HasApplications"}
        };

        /// <summary>
        /// Holds one contact link row as a position id and client id pair, as read by
        /// GetOtherClientContacts.
        /// </summary>
        public class OtherClientContactEntity
        {
            public int PositionId { get; set; }
            public int ClientId { get; set; }
        }
        #endregion
    }
}
