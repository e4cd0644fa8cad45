#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Client;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;

#endregion

namespace DorviFen.Server.BusinessLogic.Client
{
    /// <summary>
    /// Department business logic layer
    /// </summary>
    public class DepartmentBLL : BLLBase, IDepartmentBLL
    {
        /// <summary>
        /// Rights table
        /// </summary>
        private static readonly string RightsTable = "KUNDEN";

        /// <summary>
        /// Base dicionary contains right names and their internal representation
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                                            {
                                                                                                {
                                                                                                    "Id",
                                                                                                    "DEP_ID"
                                                                                                }
                                                                                            };

        /// <summary>
        /// Dicionary contains right names and their internal representation
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                                        {
                                                                                            {
                                                                                                "Name",
                                                                                                "DEP_NAME"
                                                                                            },
                                                                                            {
                                                                                                "LocationId",
                                                                                                "LOC_ID"
                                                                                            }
                                                                                        };

        /// <summary>
        /// Registers both property-to-column maps so the base class can translate DTO property
        /// names, such as a sort field, into column names.
        /// </summary>
        public DepartmentBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping
                                    };
        }

        /// <summary>
        /// Converts DTO to common record for datasource update/create operation
        /// </summary>
        /// <param name="dto">DTO to convert</param>
        /// <returns>Common record</returns>
        private List<object> ConvertDTOToCommonRecord(DepartmentDTO dto)
        {
            // The order of this list is positional and must match the parameter order of the
            // insert and update procedures.
            return new List<object>
                       {
                           dto.Name,
                           dto.LocationId
                       };
        }

        /// <summary>
        /// Converts DTO to array of objects for create call
        /// </summary>
        /// <param name="dto">DTO to convert</param>
        /// <returns>Array of objects</returns>
        private object[] ConvertDTOToCreateRecord(DepartmentDTO dto)
        {
            List<object> commonRecord = ConvertDTOToCommonRecord(dto);

            return commonRecord.ToArray();
        }

        /// <summary>
        /// Converts DTO to array of objects for update call
        /// </summary>
        /// <param name="dto">DTO to convert</param>
        /// <returns>Array of objects</returns>
        private object[] ConvertDTOToUpdateRecord(DepartmentDTO dto)
        {
            List<object> commonRecord = ConvertDTOToCommonRecord(dto);

            // The id goes in front of the common fields.
            commonRecord.Insert(0, dto.Id);

            return commonRecord.ToArray();
        }

        /// <summary>
        /// Creates Department
        /// </summary>
        /// <param name="department">Department to create</param>
        /// <returns>Id of created record</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(DepartmentDTO department)
        {
            // Departments belong to the locations of a client group and share their rights.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_AN_LOCATION);

            var dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            var id = dao.Create(ConvertDTOToCreateRecord(department));
            return (id is DBNull) ? -1 : Convert.ToInt32(id);
        }

        /// <summary>
        /// Updates Department
        /// </summary>
        /// <param name="department">Department to update</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(DepartmentDTO department)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_AEN_LOCATION);

            var dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Update(ConvertDTOToUpdateRecord(department));
        }

        /// <summary>
        /// Deletes Department
        /// </summary>
        /// <param name="departmentId">Id of department to delete</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int departmentId)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_LOE_LOCATION);

            // A department with clients assigned is refused.
            IClientBLL clientBLL = new ClientBLL();
            if (clientBLL.CountGetByDepartment(departmentId) > 0)
            {
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIApplicationException(1017,
                    Messages.DepartmentDeleteErrorClientsAssigned);
            }

            DepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Delete(departmentId);
        }

        /// <summary>
        /// Gets all departments
        /// </summary>
        /// <param name="sortColumn">Property name by which sort is proceeded</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of all departments</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<DepartmentDTO> GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string mappedSortColumn = MapPropertyToColumn(sortColumn);

            IDepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = dao.GetAll(mappedSortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<DepartmentDTO, int>(reader);
            }
        }

        /// <summary>
        /// Count all departments
        /// </summary>
        /// <returns>count of all departments</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            IDepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int) dao.CountGetAll();
        }

        /// <summary>
        /// Gets Department By Id
        /// </summary>
        /// <param name="departmentId">Department Id</param>
        /// <returns>DepartmentDTO</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public DepartmentDTO GetById(int departmentId)
        {
            IDepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader reader = dao.GetById(departmentId))
            {
                return ReadDTO<DepartmentDTO, int>(reader);
            }
        }

        /// <summary>
        /// Gets Departments By Location
        /// </summary>
        /// <param name="locationId">Location Id</param>
        /// <param name="sortColumn">Property name by which sort is proceeded</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of departments</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<DepartmentDTO> GetByLocation(int locationId, string sortColumn, int pageNumber, int pageSize)
        {
            string mappedSortColumn = MapPropertyToColumn(sortColumn);

            IDepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = dao.GetByLocation(locationId, mappedSortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<DepartmentDTO, int>(reader);
            }
        }

        /// <summary>
        /// Count departments of location
        /// </summary>
        /// <param name="locationId">Location Id</param>
        /// <returns>count of departments</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByLocation(int locationId)
        {
            IDepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int) dao.CountGetByLocation(locationId);
        }

        /// <summary>
        /// Searches departments using custom filter
        /// </summary>
        /// <param name="whereClause">Custom filter</param>
        /// <param name="sortField">Property name by which sort is proceeded</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of departments</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<DepartmentDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            string sortColumn = MapPropertyToColumn(sortField);

            IDepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            string wClause = ConvertWhereClause(whereClause);

            using (IDataReader reader = dao.Search(wClause, sortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<DepartmentDTO, int>(reader);
            }
        }

        /// <summary>
        /// Count departments using custom filter
        /// </summary>
        /// <param name="whereClause">Custom filter</param>
        /// <returns>count of departments</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            IDepartmentDAO dao = new DepartmentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            string wClause = ConvertWhereClause(whereClause);
            return (int) dao.CountSearch(wClause);
        }
    }
}
