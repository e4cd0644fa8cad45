/*
 * Business logic for records that assign a candidate to a project, with methods to create, update,
 * delete, page through, filter and count them. Each public method opens a new
 * CandidateAssignedToProjectDAO from the current user's database information and passes data
 * through it. Writes turn the DTO into a positional object array. Reads map property names to
 * column names first, then turn the returned IDataReader into DTOs. The constructor must run
 * before any of this, because it stores the mapping dictionaries in inherited fields that are
 * shared by the helpers called here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorviFen.Common.DTO.Contract;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using System.Security.Permissions;
using DorviFen.Common.DTO.Client;

namespace DorviFen.Server.BusinessLogic.Contract
{
    public class CandidateAssignedToProjectBLL : BLLBase, ICandidateAssignedToProjectBLL
    {
        /// <summary>
        /// Rights table passed to CheckFunctionalRightWithException. Only Create, Update and Delete
        /// check it; the read and count methods rely on the authentication demand alone.
        /// </summary>
        private static readonly string RightsTable = "PROJEKTE";

        #region Property to column mapping

        /// <summary>
        /// The key column is kept apart from the other columns; the constructor registers it as the
        /// first mapping dictionary.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
            new Dictionary<string, string>
            {
                {"Id", "PRMANR"}
            };

        /// <summary>
        /// The entries follow the same order as the values in ConvertDTOToCommonRecord. If you add
        /// or move a property, change both places and the DAO's parameter order together.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>
            {
                {"Position", "POSITION"}
                ,{"Description", "TAETIGKEIT"}
                ,{"Comments", "BEMERKUNGEN"}
                ,{"ProjectPhone", "PRTELEFON"}
                ,{"ProjectEmail", "PREMAIL"}
                ,{"ProjectFax", "PRFAX"}
                ,{"ProjectId", "PRNR"}
                ,{"CandidateId", "MANR"}
            };

        /// <summary>
        /// The key comes from typeof(...).Name, so it still matches if the DTO class is renamed.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping =
            new Dictionary<string, string>
            {
                {typeof(CandidateAssignedToProjectDTO).Name, "PRMA"}                
            };

        #endregion Property to column mapping

        public CandidateAssignedToProjectBLL()
        {
            // The base mapping is added before the specific one, so Id is looked up alongside the
            // other properties.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
            // Links the DTO type name to table "PRMA" for the inherited helpers.
            m_tableMappingDictionary = DTOToTableMapping;
        }

        #region Convert

        /// <summary>
        /// Builds the values in a fixed positional order: Position, Description, Comments,
        /// ProjectPhone, ProjectEmail, ProjectFax, ProjectId, CandidateId. No names travel with
        /// them, so the DAO reads each value by its index.
        /// </summary>
        private List<Object> ConvertDTOToCommonRecord(
            CandidateAssignedToProjectDTO candidateAssignedToProject)
        {
            List<Object> resultParam =
                new List<object>
                    {
                        candidateAssignedToProject.Position
                        ,candidateAssignedToProject.Description
                        ,candidateAssignedToProject.Comments
                        ,candidateAssignedToProject.ProjectPhone
                        ,candidateAssignedToProject.ProjectEmail
                        ,candidateAssignedToProject.ProjectFax
                        ,candidateAssignedToProject.ProjectId
                        ,candidateAssignedToProject.CandidateId
                    };

            return resultParam;
        }

        private object[] ConvertDTOToCreateRecord(
            CandidateAssignedToProjectDTO candidateAssignedToProject)
        {
            List<Object> resultParams =
                this.ConvertDTOToCommonRecord(candidateAssignedToProject);

            // Create sends the eight common values unchanged. The new Id comes back from the DAO
            // and is not sent.
            return resultParams.ToArray();
        }

        private object[] ConvertDTOToUpdateRecord(
            CandidateAssignedToProjectDTO candidateAssignedToProject)
        {
            List<Object> resultParams =
                this.ConvertDTOToCommonRecord(candidateAssignedToProject);

            // Update puts the Id at index 0 and shifts the rest. For example, Id 7 gives [7,
            // Position, ..., CandidateId], nine values in all.
            resultParams.Insert(0, candidateAssignedToProject.Id);
            return resultParams.ToArray();
        }

        #endregion Convert

        #region Public Methods

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidateAssignedToProjectDTO candidateAssignedToProject)
        {
            // The right is checked before the DAO is created or any record is converted.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

            ICandidateAssignedToProjectDAO candidateAssignedToProjects =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            object result = candidateAssignedToProjects.Create(
                ConvertDTOToCreateRecord(candidateAssignedToProject));

            // If the DAO returns DBNull, the result is -1. Any other value goes through
            // Convert.ToInt32, so a decimal 42 becomes 42 and a plain null becomes 0.
            return result == DBNull.Value ? -1 : Convert.ToInt32(result);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidateAssignedToProjectDTO candidateAssignedToProject)
        {
            // Update is guarded by FunctionalRightsEnum.Update. There is no per-record data-right
            // check here.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            ICandidateAssignedToProjectDAO candidateAssignedToProjects =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            candidateAssignedToProjects.Update(
                ConvertDTOToUpdateRecord(candidateAssignedToProject));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int candidateAssignedToProjectId)
        {
            // Only the functional right is checked; the DAO gets just the Id to delete.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            ICandidateAssignedToProjectDAO candidateAssignedToProjects =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            candidateAssignedToProjects.Delete(candidateAssignedToProjectId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateAssignedToProjectDTO> GetAll(
            string sortField, int pageNumber, int pageSize)
        {
            // The caller passes a DTO property name, and it is translated to a column before it
            // reaches the DAO. Paging values are passed on as they are.
            string mappedSortField = MapPropertyToColumn(sortField);

            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            List<CandidateAssignedToProjectDTO> result;
            // The using block disposes the reader once the whole list has been read into memory.
            using (IDataReader reader =
                candidateAssignedToProject.GetAll(
                mappedSortField, pageNumber, pageSize))
            {
                result =
                    ReadDTOList<CandidateAssignedToProjectDTO, int>(reader);
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            // The DAO's count is cast to int, so callers can work out page counts from the GetAll
            // pages.
            return (int)(candidateAssignedToProject.CountGetAll());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateAssignedToProjectDTO GetById(
            int candidateAssignedToProjectId)
        {
            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());

            // The DTO is built before Dispose runs, so the return inside the using block hands
            // back a complete object while the reader is still closed.
            using (IDataReader reader =
                 candidateAssignedToProject.GetById(candidateAssignedToProjectId))
            {
                return
                    ReadDTO<CandidateAssignedToProjectDTO, int>(reader);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateAssignedToProjectDTO> GetByProject(
            int projectId, string sortField, int pageNumber, int pageSize)
        {
            // Pages the assignments that belong to one project. It uses the same sort mapping and
            // reader handling as GetAll.
            string mappedSortField = MapPropertyToColumn(sortField);

            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            List<CandidateAssignedToProjectDTO> result;
            using (IDataReader reader =
                candidateAssignedToProject.GetByProject(
                projectId, mappedSortField, pageNumber, pageSize))
            {
                result =
                    ReadDTOList<CandidateAssignedToProjectDTO, int>(reader);
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByProject(int projectId)
        {
            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            // Count that goes with GetByProject, used for its paging.
            return (int)(candidateAssignedToProject.CountGetByProject(projectId));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateAssignedToProjectDTO> GetByCandidate(
            int candidateId, string sortField, int pageNumber, int pageSize)
        {
            // The same pattern as GetByProject, but filtered by candidate instead of project.
            string mappedSortField = MapPropertyToColumn(sortField);

            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            List<CandidateAssignedToProjectDTO> result;
            using (IDataReader reader =
                candidateAssignedToProject.GetByCandidate(
                candidateId, mappedSortField, pageNumber, pageSize))
            {
                result =
                    ReadDTOList<CandidateAssignedToProjectDTO, int>(reader);
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCandidate(int candidateId)
        {
            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            return (int)(candidateAssignedToProject.CountGetByCandidate(candidateId));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateAssignedToProjectDTO> Search(
            string whereClause, string sortField, int pageNumber, int pageSize)
        {
            string mappedSortField = MapPropertyToColumn(sortField);

            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());
            List<CandidateAssignedToProjectDTO> result;

            // The filter is written in DTO property names and converted to column names before the
            // DAO receives it.
            string mappedWhereClause = ConvertWhereClause(whereClause);

            using (IDataReader reader =
                candidateAssignedToProject.Search(
                mappedWhereClause, mappedSortField, pageNumber, pageSize))
            {
                result =
                    ReadDTOList<CandidateAssignedToProjectDTO, int>(reader);
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            ICandidateAssignedToProjectDAO candidateAssignedToProject =
                new CandidateAssignedToProjectDAO(
                    this.CurrentUserIdentity.DatabaseInformation.ToString());

            // Uses the same ConvertWhereClause translation as Search, so the count covers exactly
            // the rows that Search pages through.
            string mappedWhereClause = ConvertWhereClause(whereClause);
            return (int)(candidateAssignedToProject.CountSearch(mappedWhereClause));
        }

        #endregion Public methods
    }
}
