/*
 * Manages client locations. Create, update and delete each check their own "KUNDEN" functional
 * right and write through LocationDAO using positional object arrays built from the DTO. The read,
 * search and count methods call the DAO and map the reader to LocationDTOs. Delete refuses to
 * remove a location that still has departments or clients, asking DepartmentBLL and then ClientBLL
 * before the DAO is touched. Sort properties are mapped to columns through the registered maps,
 * search filters go through ConvertWhereClause, and each list method is paired with a count that
 * takes the same filter arguments.
 */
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
    /// Location business logic layer
    /// </summary>
    public class LocationBLL : BLLBase, ILocationBLL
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
                                                                                                    "LOC_ID"
                                                                                                }
                                                                                            };

        /// <summary>
        /// Dicionary contains right names and their internal representation
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                                        {
                                                                                            {
                                                                                                "Comments",
                                                                                                "LOC_NOTE"
                                                                                            },
                                                                                            {
                                                                                                "Street",
                                                                                                "STRASSE"
                                                                                            },
                                                                                            {
                                                                                                "Street2",
                                                                                                "STRASSE2"
                                                                                            },
                                                                                            {
                                                                                                "Zip",
                                                                                                "PLZ"
                                                                                            },
                                                                                            {
                                                                                                "City",
                                                                                                "ORT"
                                                                                            },
                                                                                            {
                                                                                                "State",
                                                                                                "BUNDESLAND"
                                                                                            },
                                                                                            {
                                                                                                "Country",
                                                                                                "LAND"
                                                                                            },
                                                                                            {
                                                                                                "Phone",
                                                                                                "TELEFON0"
                                                                                            },
                                                                                            {
                                                                                                "Fax",
                                                                                                "TELEFAX0"
                                                                                            },
                                                                                            {
                                                                                                "Email",
                                                                                                "EMAIL0"
                                                                                            },
                                                                                            {
                                                                                                "Homepage",
                                                                                                "HOMEPAGE"
                                                                                            },
                                                                                            {
                                                                                                "CompanyId",
                                                                                                "CO_ID"
                                                                                            },
                                                                                            {
                                                                                                "Remarks",
                                                                                                "LOC_HINT"
                                                                                            }
                                                                                        };

        /// <summary>
        /// Registers both maps, base first, in a new m_mapDictionaries list.
        /// </summary>
        public LocationBLL()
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
        private List<object> ConvertDTOToCommonRecord(LocationDTO dto)
        {
            // Thirteen values in a fixed order, Comments first and Remarks last. Create and update
            // both depend on this order, so any change shifts every later position in both arrays.
            return new List<object>
                       {
                           dto.Comments,
                           dto.Street,
                           dto.Street2,
                           dto.Zip,
                           dto.City,
                           dto.State,
                           dto.Country,
                           dto.Phone,
                           dto.Fax,
                           dto.Email,
                           dto.Homepage,
                           dto.CompanyId,
                           dto.Remarks
                       };
        }

        /// <summary>
        /// Converts DTO to array of objects for create user call
        /// </summary>
        /// <param name="dto">DTO to convert</param>
        /// <returns>Array of objects</returns>
        private object[] ConvertDTOToCreateRecord(LocationDTO dto)
        {
            List<object> commonRecord = ConvertDTOToCommonRecord(dto);

            // No user name is appended here, so the create array is just the 13 common values in
            // order.
            return commonRecord.ToArray();
        }

        /// <summary>
        /// Converts DTO to array of objects for update user call
        /// </summary>
        /// <param name="dto">DTO to convert</param>
        /// <returns>Array of objects</returns>
        private object[] ConvertDTOToUpdateRecord(LocationDTO dto)
        {
            List<object> commonRecord = ConvertDTOToCommonRecord(dto);

            // Putting the Id at index 0 makes a 14-element update array: the Id, then the 13
            // common values.
            commonRecord.Insert(0, dto.Id);

            return commonRecord.ToArray();
        }

        /// <summary>
        /// Creates Location
        /// </summary>
        /// <param name="location">Location to create</param>
        /// <returns>Id of created record</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(LocationDTO location)
        {
            // Create, change and delete each require their own functional right, checked before
            // the DAO is created.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_AN_LOCATION);

            var dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            var id = dao.Create(ConvertDTOToCreateRecord(location));
            // A DBNull result becomes -1. Any other value is converted to int, so a returned 12
            // gives 12.
            return (id is DBNull) ? -1 : Convert.ToInt32(id);
        }

        /// <summary>
        /// Updates Location
        /// </summary>
        /// <param name="location">Location to update</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(LocationDTO location)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_AEN_LOCATION);

            var dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            dao.Update(ConvertDTOToUpdateRecord(location));
        }

        /// <summary>
        /// Deletes Location
        /// </summary>
        /// <param name="locationId">Id of location to delete</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int locationId)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.KUNDEN_LOE_LOCATION);

            IClientBLL clientBLL = new ClientBLL();
            IDepartmentBLL departmentBLL = new DepartmentBLL();
            // Page 1 with a page size of 1 is enough, because a single department proves the
            // location still has children.
            List<DepartmentDTO> departments = departmentBLL.GetByLocation(locationId, "Id", 1, 1);
            // Departments are checked before clients, so a location with both gets error 1014 and
            // the client count is never taken.
            if (departments.Count > 0)
            {
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIApplicationException(1014,
                    Messages.LocationDeleteErrorChildDepartmentExistsMessage);
            }
            // Clients assigned to the location block deletion with error 1015. Only a count of 0
            // lets the delete go ahead.
            if (clientBLL.CountGetByLocation(locationId) > 0)
            {
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIApplicationException(1015,
                    Messages.LocationDeleteErrorClientsAssinged);
            }
            LocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // Reached only when neither departments nor clients were found for this location.
            dao.Delete(locationId);
        }

        /// <summary>
        /// Gets all locations
        /// </summary>
        /// <param name="sortField">Property name by which sort is proceeded (prefixed with + or -)</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of all locations</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<LocationDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            // sortField is a property name, optionally prefixed with + or -, mapped to its column
            // before the DAO call.
            string sortColumn = MapPropertyToColumn(sortField);

            LocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = dao.GetAll(sortColumn, pageNumber, pageSize))
            {
                // Returning inside the using block still disposes the reader after the list has
                // been built.
                return ReadDTOList<LocationDTO, int>(reader);
            }
        }

        /// <summary>
        /// Count all locations
        /// </summary>
        /// <returns>count of all locations</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            LocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // Gives the total for paging through GetAll.
            return (int) dao.CountGetAll();
        }

        /// <summary>
        /// Gets Location By Id
        /// </summary>
        /// <param name="locationId">Location Id</param>
        /// <returns>LocationDTO</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public LocationDTO GetById(int locationId)
        {
            LocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader reader = dao.GetById(locationId))
            {
                // The reader is disposed once ReadDTO has built the single DTO.
                return ReadDTO<LocationDTO, int>(reader);
            }
        }

        /// <summary>
        /// Gets Location By Company
        /// </summary>
        /// <param name="companyId">company Id</param>
        /// <param name="sortField">Property name by which sort is proceeded (prefixed with + or -)</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of locations</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<LocationDTO> GetByCompany(int companyId, string sortField, int pageNumber, int pageSize)
        {
            string sortColumn = MapPropertyToColumn(sortField);

            LocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = dao.GetByCompany(companyId, sortColumn, pageNumber, pageSize))
            {
                // Locations of one company, paged the same way as GetAll. CountGetByCompany gives
                // the matching total for the same company id.
                return ReadDTOList<LocationDTO, int>(reader);
            }
        }

        /// <summary>
        /// Count locations of company
        /// </summary>
        /// <param name="companyId">company Id</param>        
        /// <returns>count of locations</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCompany(int companyId)
        {
            LocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int) dao.CountGetByCompany(companyId);
        }

        /// <summary>
        /// Searches locations using custom filter
        /// </summary>
        /// <param name="whereClause">Custom filter</param>
        /// <param name="sortField">Property name by which sort is proceeded (prefixed with + or -)</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of locations</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<LocationDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {            
            string sortColumn = MapPropertyToColumn(sortField);

            ILocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            // The caller's filter is converted before it reaches the DAO. CountSearch converts it
            // the same way, so a count taken with the same string covers the rows being paged.
            string wClause = ConvertWhereClause(whereClause);

            using (IDataReader reader = dao.Search(wClause, sortColumn, pageNumber, pageSize))
            {
                return ReadDTOList<LocationDTO, int>(reader);
            }
        }

        /// <summary>
        /// Count locations using custom filter
        /// </summary>
        /// <param name="whereClause">Custom filter</param>
        /// <returns>count of locations</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            ILocationDAO dao = new LocationDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            string wClause = ConvertWhereClause(whereClause);
            // Same conversion as Search, so passing the same filter string gives the total for its
            // pages.
            return (int) dao.CountSearch(wClause);
        }
    }
}
