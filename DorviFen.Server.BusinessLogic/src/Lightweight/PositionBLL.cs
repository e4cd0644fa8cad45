/*
 * A lightweight position service. Writes go through the full Position.PositionBLL, translating
 * PositionLDTO to PositionDTO. Reads query the lightweight PositionDAO directly, bound to the
 * caller's database information and name, and build PositionLDTO lists. Every list read is then
 * passed through CheckViewRightList against RightsTable, while the count methods return the DAO's
 * totals with no such step. The time-window queries turn an hour count into a cutoff before now.
 * The MapPropertyToColumn override prefixes certain column names with a table alias, but the list
 * methods call base.MapPropertyToColumn directly and so sort by the unprefixed names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Common.DTO.Position;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Helper;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.BusinessLogic.Position;
using DorviFen.Server.DataAccess.Lightweight;
using DorviFen.Server.DataAccess.Lightweight.Interface;
using System.Security.Permissions;

namespace DorviFen.Server.BusinessLogic.Lightweight
{
    /// <summary>
    /// Its interface shares the name IPositionBLL with Position.Interface.IPositionBLL, and the
    /// class shares its name with Position.PositionBLL. The write methods below therefore spell out
    /// the Position-qualified names to reach the full service.
    /// </summary>
    public class PositionBLL : BLLBase, IPositionBLL
    {
        #region Constructors and finalizer

        /// <summary>
        /// Registers the base dictionary before the position-specific one, the same order
        /// ContractBLL uses.
        /// </summary>
        public PositionBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        /// <summary>
        /// Qualifies the bare column name that the base mapping returns with a table alias.
        /// </summary>
        protected override string MapPropertyToColumn(string propertiesNames)
        {
            // The base mapping yields a bare column name, which the patterns below then rewrite.
            string result = base.MapPropertyToColumn(propertiesNames);

            // specific for position we had to remove in respect to some mapping conflicts
            result = Regex.Replace(result, @"^(?<user>BEARBEITER)$", @"AF.${user}");
            // Each pattern is anchored with ^ and $, so only a result that is exactly the name is
            // rewritten. For example, 'NR' becomes 'AF.NR', while 'NR DESC' or a list such as
            // 'NR,POS' passes through unchanged.
            result = Regex.Replace(result, @"^(?<id>NR)$", @"AF.${id}");
            result = Regex.Replace(result, @"^(?<column>ORT|AENDDATUM)$", @"AF.${column}");
            // Client hierarchy ids get the KD prefix; for example, 'CO_ID' becomes 'KD.CO_ID'.
            result = Regex.Replace(result, @"^(?<column>GROUP_ID|CO_ID|LOC_ID|DEP_ID)$", @"KD.${column}");
            // LOCORT is replaced whole rather than prefixed and becomes 'loc.ORT', while a plain
            // ORT became 'AF.ORT' above. Every output contains a dot, so no later pattern can
            // match an earlier rewrite, and the order of these lines does not change the result.
            result = Regex.Replace(result, @"^LOCORT$", @"loc.ORT");

            return result;
        }

        #endregion

        #region IPositionBLL

        /// <summary>
        /// Create position.
        /// </summary>
        /// <param name="dto">Position data to be created.</param>
        /// <returns>Id of created position.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int Create(PositionLDTO dto)
        {
            // Create goes through the full position service, not the lightweight DAO.
            Position.Interface.IPositionBLL positionBLL = new Position.PositionBLL();

            PositionDTO position = new PositionDTO();
            // The lightweight values are copied onto a fresh PositionDTO, so any property
            // CopyToPositionDTO does not set keeps PositionDTO's default on create.
            dto.CopyToPositionDTO(position);

            // Returns the full service's Create result unchanged.
            int result = positionBLL.Create(position);

            return result;
        }

        /// <summary>
        /// Update position.
        /// </summary>
        /// <param name="dto">Position data to be updated.</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Update(PositionLDTO dto)
        {
            Position.Interface.IPositionBLL positionBLL = new Position.PositionBLL();

            // The stored record is fetched first and then overwritten with the lightweight values.
            // Properties that CopyToPositionDTO leaves alone are written back with their current
            // stored values instead of defaults.
            PositionDTO position = positionBLL.GetById(dto.Id);

            dto.CopyToPositionDTO(position);

            positionBLL.Update(position);
        }

        /// <summary>
        /// Delete position.
        /// </summary>
        /// <param name="positionId">Identifier of position to be deleted.</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public void Delete(int positionId)
        {
            Position.Interface.IPositionBLL positionBLL = new Position.PositionBLL();

            // Delete is fully handed to the full position service.
            positionBLL.Delete(positionId);
        }

        /// <summary>
        /// Get all positions.
        /// </summary>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of positions data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<PositionLDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // Writing base. calls the inherited mapping, not this class's override, so the sort
            // column reaching the DAO is not alias-prefixed.
            string mappedSortField = base.MapPropertyToColumn(sortField);

            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<PositionLDTO> result;
            using (IDataReader reader = positionDAO.GetAll(mappedSortField, pageNumber, pageSize))
            {
                // ReadDTOList fills a concrete list before the reader is disposed, so the
                // filtering below works on data already in memory.
                result = ReadDTOList<PositionLDTO, int>(reader);
            }

            // Check data right
            CheckViewRightList(RightsTable, ref result, ReflectionUtility.GetPropertyName(() => result[0].Id));

            // The list has passed CheckViewRightList, which takes it by ref and so may return a
            // different list. The Id name comes from an expression tree, so result[0] is never
            // evaluated, and an empty list does not throw.
            return result;
        }

        /// <summary>
        /// Count all positions.
        /// </summary>
        /// <returns>Number of positions.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetAll()
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // The total comes straight from the DAO with no view-right step, unlike GetAll's list.
            // The unboxing cast requires a boxed int.
            return (int)positionDAO.CountGetAll();
        }

        /// <summary>
        /// Get the position by its identifier.
        /// </summary>
        /// <param name="id">Identifier of position.</param>
        /// <returns>Position data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public PositionLDTO GetById(int id)
        {
            // The view-right check runs before the DAO is created and the row is read.
            CheckViewRight(RightsTable, id);

            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            using (IDataReader reader = positionDAO.GetById(id))
            {
                // Returning inside using still disposes the reader after ReadDTO builds the single
                // position.
                return ReadDTO<PositionLDTO, int>(reader);
            }
        }

        /// <summary>
        /// Get positions by client's identifier.
        /// </summary>
        /// <param name="clientId">Client's identifier.</param>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of positions data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<PositionLDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize)
        {
            string mappedSortField = base.MapPropertyToColumn(sortField);

            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<PositionLDTO> result;
            // The DAO filters by client id and applies paging; the same view-right step as in
            // GetAll follows.
            using (IDataReader reader = positionDAO.GetByClient(clientId, mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionLDTO, int>(reader);
            }

            // Check data right
            CheckViewRightList(RightsTable, ref result, ReflectionUtility.GetPropertyName(() => result[0].Id));

            // Returned after the view-right step has run on the client's positions.
            return result;
        }

        /// <summary>
        /// Count positions by client's identifier.
        /// </summary>
        /// <param name="clientId">Client's identifier.</param>
        /// <returns>Number of positions.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetByClient(int clientId)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // The per-client total comes from the DAO without the view-right step applied to
            // GetByClient.
            return (int)positionDAO.CountGetByClient(clientId);
        }

        /// <summary>
        /// Search by specific criteria.
        /// </summary>
        /// <param name="whereClause">SQL where clause value.</param>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of positions data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<PositionLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            string mappedSortField = base.MapPropertyToColumn(sortField);

            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<PositionLDTO> result;
            string convertedWhereClause = ConvertWhereClause(whereClause);
            // The where clause is converted first, the same way CountSearch converts it, so both
            // calls see the same filter.
            using (IDataReader reader = positionDAO.Search(convertedWhereClause, mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionLDTO, int>(reader);
            }

            // Check data right
            CheckViewRightList(RightsTable, ref result, ReflectionUtility.GetPropertyName(() => result[0].Id));

            return result;
        }

        /// <summary>
        /// Count search.
        /// </summary>
        /// <param name="whereClause">SQL where clause value.</param>
        /// <returns>Number of positions.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountSearch(string whereClause)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            string convertedWhereClause = ConvertWhereClause(whereClause);

            // A raw DAO total for the converted clause, with no view-right step.
            return (int)positionDAO.CountSearch(convertedWhereClause);
        }

        /// <summary>
        /// Get newly assigned positions.
        /// </summary>
        /// <param name="startTime">Number of hours.</param>
        /// <param name="user">User step.</param>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of positions data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<PositionLDTO> GetNewlyAssigned(int startTime, string user, string sortField, int pageNumber, int pageSize)
        {
            string mappedSortField = base.MapPropertyToColumn(sortField);

            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            List<PositionLDTO> result;
            // startTime is a count of hours. With 24, the DAO receives the local time 24 hours
            // before now as the cutoff, and a negative value puts the cutoff in the future.
            using (IDataReader reader = positionDAO.GetNewlyAssigned(DateTime.Now.AddHours(-startTime),
                    user, mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionLDTO, int>(reader);
            }

            // Check data right
            CheckViewRightList(RightsTable, ref result, ReflectionUtility.GetPropertyName(() => result[0].Id));

            // Returned after the view-right step, like the other list reads.
            return result;
        }

        /// <summary>
        /// Count newly assigned positions.
        /// </summary>
        /// <param name="startTime">Number of hours.</param>
        /// <param name="user">User step.</param>
        /// <returns>Number of positions.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetNewlyAssigned(int startTime, string user)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // This method computes its cutoff from DateTime.Now on its own, so a count and a list
            // request made moments apart use slightly different cutoffs.
            return (int)positionDAO.CountGetNewlyAssigned(DateTime.Now.AddHours(-startTime), user);
        }

        /// <summary>
        /// Get positions by user step.
        /// </summary>
        /// <param name="startTime">Number of hours.</param>
        /// <param name="user">User step.</param>
        /// <param name="sortField">Field name sorted by.</param>
        /// <param name="pageNumber">Number of page.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of positions data.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public List<PositionLDTO> GetCritical(int? startTime, string user, string sortField, int pageNumber, int pageSize)
        {
            string mappedSortField = base.MapPropertyToColumn(sortField);

            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // A null startTime sends null to the DAO instead of a cutoff; for example, 48 gives
            // now minus 48 hours.
            DateTime? time = startTime == null ? null : (DateTime?)DateTime.Now.AddHours(-startTime.Value);

            List<PositionLDTO> result;
            using (IDataReader reader = positionDAO.GetCritical(time, user, mappedSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionLDTO, int>(reader);
            }

            // Check data right
            CheckViewRightList(RightsTable, ref result, ReflectionUtility.GetPropertyName(() => result[0].Id));

            // Returned after the view-right step, like the other list reads.
            return result;
        }

        /// <summary>
        /// Count positions by user step.
        /// </summary>
        /// <param name="startTime">Number of hours.</param>
        /// <param name="user">User step.</param>
        /// <returns>Number of positions.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
		public int CountGetCritical(int? startTime, string user)
        {
            IPositionDAO positionDAO = new PositionDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);

            // Same cutoff rule as GetCritical, computed from DateTime.Now at this call.
            DateTime? time = startTime == null ? null : (DateTime?)DateTime.Now.AddHours(-startTime.Value);

            return (int)positionDAO.CountGetCritical(time, user);
        }

        #endregion

        #region Constants

        /// <summary>
        /// The rights-table key for each view-right check in this class. As a static readonly field
        /// it is set before any instance method runs, even though it is declared last.
        /// </summary>
        private static readonly string RightsTable = "ANFRAGEN";

        #endregion

        #region Property to column name mapping dictionary

        /// <summary>
        /// Id, CreatedBy and ChangeDate map to NR, BEARBEITER and AENDDATUM, three of the names the
        /// MapPropertyToColumn override prefixes with AF. The keys are PositionDTO property names.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().Id), "NR" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().CreatedBy), "BEARBEITER" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().CreationDate), "EINGANG_D" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ChangeDate), "AENDDATUM" },
        };

        /// <summary>
        /// JobLocation's ORT and the client ids GROUP_ID, CO_ID, LOC_ID and DEP_ID are names the
        /// override prefixes. LocationCity maps to LOCORT, which the override turns into 'loc.ORT'.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().JobTitle), "POS" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().Status), "STATUS" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().JobDescription), "TAETIGKEIT" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().MustHaveSkills), "DVUMFELD" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().NiceToHaveSkills), "DVUMFELDNICE" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().Type), "ART" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().Begin), "BEGINN" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().End), "DAUER" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().DateDue), "AF_ENDDATE" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().JobLocation), "ORT" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().DisplayJobMarket), "INTERNET" },

            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientId), "KDNR" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientGroup), "KONZERN" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientCompany), "FIRMA" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientDepartment), "ABTEILUNG" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientTitle), "TITEL" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientSalutation), "ANREDE" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientFunction), "FUNKTION" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientLastName), "NACHNAME" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientFirstName), "VORNAME" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientGroupId), "GROUP_ID" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientCompanyId), "CO_ID" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientLocationId), "LOC_ID" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().ClientDepartmentId), "DEP_ID" },

            { ReflectionUtility.GetPropertyName(() => new PositionDTO().LocationCity), "LOCORT" },
            { ReflectionUtility.GetPropertyName(() => new PositionDTO().LocationCountry), "LAND" },
        };

        #endregion

        #region DTO to Table mapping dictionary

        /// <summary>
        /// Maps DTO type names to short table aliases; 'loc' is the same alias the
        /// MapPropertyToColumn override writes for LOCORT.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>
        {
            { typeof(PositionDTO).Name, "pos" },
            { typeof(CorporateGroupDTO).Name, "grp" },
            { typeof(CompanyDTO).Name, "comp" },
            { typeof(LocationDTO).Name, "loc" },
            { typeof(DepartmentDTO).Name, "dep" },
        };

        #endregion
    }
}
