/*
 * Handles create, update, delete and paged reads for project records. Every public method demands
 * an authenticated principal and builds a new ProjectDAO from the current user's database
 * information. Values go to the DAO as positional object arrays, and rows come back through the
 * inherited ReadDTO and ReadDTOList helpers. Create, Update and Delete first check a functional
 * right on the PROJEKTE rights table; the read and count methods make no rights check. Update
 * reuses the create layout with Id placed in front, so the two layouts must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Contract;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Contract
{
    public class ProjectBLL : BLLBase, IProjectBLL
    {
        /// <summary>
        /// Rights table name passed to the functional-right checks in Create, Update and Delete.
        /// </summary>
        private static readonly string RightsTable = "PROJEKTE";

        /// <summary>
        /// The key column is kept in its own dictionary, apart from the editable columns below; the
        /// constructor registers both.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"Id", "PRNR"},
                                                                               };

        /// <summary>
        /// Editable properties mapped to their columns, listed in the same order as the values in
        /// ConvertDTOToCommonRecord.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"Title", "BEZEICHNUNG"},
                                                                                   {"Description", "BESCHREIBUNG"},
                                                                                   {"Client", "KUNDE"},
                                                                                   {"CountryCode", "LZ"},
                                                                                   {"FromPos", "FROM_POS"},
                                                                               };

        /// <summary>
        /// Links the ProjectDTO type name to the table alias PR; the constructor stores it in the
        /// inherited m_tableMappingDictionary.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>
                                                                               {
                                                                                   {"ProjectDTO", "PR"},
                                                                               };
        /// <summary>
        /// Fills the inherited mapping fields, base mapping first, so they are set before any
        /// method that maps sort fields or reads DTOs runs.
        /// </summary>
        public ProjectBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
            m_tableMappingDictionary = DTOToTableMapping;
        }

        /// <summary>
        /// Builds the values shared by create and update in a fixed order: Title, Description,
        /// Client, CountryCode, FromPos. The DAO gets a plain object array, so position is the only
        /// link between a value and its column, and a reorder here moves values into other columns.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(ProjectDTO project)
        {
            return new List<object>
                       {
                           project.Title,
                           project.Description,
                           project.Client,
                           project.CountryCode,
                           project.FromPos,
                       };
        }

        /// <summary>
        /// The create record has no Id; the key comes back as the return value of dao.Create.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(ProjectDTO project)
        {
            List<object> record = ConvertDTOToCommonRecord(project);

            return record.ToArray();
        }

        /// <summary>
        /// Id goes in at index 0, so the array is [Id, Title, Description, Client, CountryCode,
        /// FromPos], six entries in all.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(ProjectDTO project)
        {
            List<object> record = ConvertDTOToCommonRecord(project);
            record.Insert(0, project.Id);

            return record.ToArray();
        }

        #region Core methods
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(ProjectDTO project)
        {
            // The right check runs before the DAO is built, so a failed check stops the call
            // before any database work.
            CheckFunctionalRightWithException(RightsTable,FunctionalRightsEnum.Create);

            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            object result = dao.Create(ConvertDTOToCreateRecord(project));

            // A DBNull result becomes -1; anything else goes through Convert.ToInt32, which also
            // turns a boxed decimal 42 into 42 and a null reference into 0.
            int id = (result is DBNull) ? -1 : Convert.ToInt32(result);
            return id;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(ProjectDTO project)
        {
            // Update checks only the functional right; there is no per-record data check.
            CheckFunctionalRightWithException(RightsTable,FunctionalRightsEnum.Update);

            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Update(ConvertDTOToUpdateRecord(project));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int projectId)
        {
            // Delete needs only the functional right and the id; the record is not loaded first.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Delete(projectId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ProjectDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // sortField is a DTO property name; it is turned into a column name before it goes to
            // the DAO.
            string sortColumn = MapPropertyToColumn(sortField);

            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The using block disposes the reader once the list is built, and also when reading
            // throws.
            using (IDataReader dataReader = dao.GetAll(sortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ProjectDTO, int>(dataReader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The count comes straight from the DAO, without any rights check.
            return (int) dao.CountGetAll();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ProjectDTO> GetByCandidate(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            // Same sort mapping as GetAll, but the rows are limited to projects of the given
            // candidate.
            string sortColumn = MapPropertyToColumn(sortField);

            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader dataReader = dao.GetByCandidate(candidateId, sortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<ProjectDTO, int>(dataReader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCandidate(int candidateId)
        {
            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int)dao.CountGetByCandidate(candidateId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public ProjectDTO GetById(int projectId)
        {
            IProjectDAO dao = new ProjectDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The reader is disposed after ReadDTO has taken the single record from it.
            using (IDataReader dataReader = dao.GetById(projectId))
            {
                return ReadDTO<ProjectDTO, int>(dataReader);
            }
        }
        #endregion
    }
}
