using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Server.BusinessLogic.Resources;


namespace DorviFen.Server.BusinessLogic.Client
{
    /// <summary>
    /// This is the Business Logic Layer of the ClientGroup.
    /// </summary>
    /// <remarks>Reviewed.</remarks>
    public partial class ClientGroupBLL<T> : BLLBase, IClientGroupBLL<T> where T : ClientGroupDTOBase, new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ClientGroupBLL()
        {
            m_mapDictionaries = new List<Dictionary<string,string>> {PropertyToColumnBaseMapping, PropertyToColumnMapping};
        }
     
        #region Data persistence methods

         /// <summary>
         /// Data converter from Data Transfer Object to Data Access Object's DataRow type.
         /// </summary>
         /// <param name="dto">Data Transfer Object</param>
         /// <returns>n/a</returns>
         /// <remarks>Common method shared by all type of record operations be carried out on DB side.</remarks>
         private List<object> ConvertDTOToCommonRecord(T dto)
         {
             var record = new List<object>
                              {
                                  dto.GroupId,dto.Name, dto.Industry, dto.NumberOfEmployees, dto.Founded,
                                  dto.Revenue, dto.Comments, dto.Remarks, dto.CountryCode, dto.ParentOID,dto.IsGroup
                              };
             return record;
         }

         /// <summary>
         /// Data converter from Data Transfer Object to Data Access Object's DataRow type.
         /// </summary>
         /// <param name="dto">Data Transfer Object</param>
         /// <returns>n/a</returns>
         /// <remarks>The CO_ID is an identity column in the database and will be automatically generated, 
         /// therefore it is not used for any DB creation.</remarks>         
         private object[] ConvertDTOToCreateRecord(T dto)
         {
             var dtoList = ConvertDTOToCommonRecord(dto);
             return dtoList.ToArray();
         }

         /// <summary>
         /// Data converter from Data Transfer Object to Data Access Object's DataRow type.
         /// </summary>
         /// <param name="dto">Data Transfer Object</param>
         /// <returns>n/a</returns>
         /// <remarks>The CO_ID goes in front of the common record.</remarks>
         private object[] ConvertDTOToUpdateRecord(T dto)
         {
             var dtoList = ConvertDTOToCommonRecord(dto);
             dtoList.Insert(0, dto.Id);
             return dtoList.ToArray();
         }

        /// <summary>
        /// Creates a new client group (can be corporate group or company) in the database, without any direct involvement
        /// of instances from the Data Access Layer.
        /// </summary>
        /// <param name="dto">The instance of the newly created client group (of type T)</param>
        /// <returns>ID of the newly created client group</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(T dto)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            var id = daoInstance.Create(ConvertDTOToCreateRecord(dto));
            int result = id is DBNull ? -1 : Convert.ToInt32(id);
            return result;
        }

        /// <summary>
        /// Updates a client group (can be corporate group or company) in the database, without any direct involvement
        /// of instances from the Data Access Layer.
        /// </summary>
        /// <param name="dto">The instance of the client group (of type T) that is being updated</param>
        /// <returns>n/a</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(T dto)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            daoInstance.Update(ConvertDTOToUpdateRecord(dto));
        }

        /// <summary>
        /// Deletes a client group (can be corporate group or company) in the database, without any direct involvement
        /// of instances from the Data Access Layer.
        /// </summary>
        /// <param name="entityId">ID of the group entity (can be corporate group or company) 
        /// that is going to be deleted from the database</param>
        /// <param name="isGroup">Indication on whether the group entity is corporate group (when value is true)
        /// or a company (when value is false)</param>
        /// <returns>n/a</returns>
        /// <remarks>If the deletion entity that has either corporate group of company sub-entities, 
        /// Method would not allow and return error to client side instead.</remarks>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int entityId, bool isGroup)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);
            IClientBLL clientBLL = new ClientBLL();
            ILocationBLL locationBLL = new LocationBLL();

            if (isGroup)
            {
                var corporateGroupResults = GetByParentGroup(entityId, true, "Id",1,1);
                if (corporateGroupResults.Count > 0)
                {
                    throw new DorviFenAPIApplicationException((int)CommonErrorCodesEnum.ClientChildExistsError,
                                                                string.Format(Messages.ClientGroupDeleteErrorChildExistsMessageFormat,
                                                                              "corporate group(s)"));
                }
                var companyResults = GetByParentGroup(entityId, false, "Id",1,1);
                if (companyResults.Count > 0)
                {
                    throw new DorviFenAPIApplicationException((int)CommonErrorCodesEnum.ClientChildExistsError,
                                                                string.Format(Messages.ClientGroupDeleteErrorChildExistsMessageFormat,
                                                                              "company/companies"));
                }
                if (clientBLL.CountGetByCorporateGroup(entityId) > 0)
                {
                    throw new DorviFenAPIApplicationException((int)CommonErrorCodesEnum.ClientContactExistsError,
                                                                Messages.DeleteErrorBusinessContactExistsMessage);
                }
            }
            else
            {
                var locationResults = locationBLL.GetByCompany(entityId,"Id",1,1);
                if (locationResults.Count > 0)
                {
                    throw new DorviFenAPIApplicationException((int)CommonErrorCodesEnum.ClientChildLocationExistsError,
                                                                Messages.ClientGroupDeleteErrorChildLocationExistsMessage);
                }
                if (clientBLL.CountGetByCompany(entityId) > 0)
                {
                    throw new DorviFenAPIApplicationException((int)CommonErrorCodesEnum.ClientContactExistsError,
                                                                Messages.DeleteErrorBusinessContactExistsMessage);
                }
            }

            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            daoInstance.Delete(entityId, isGroup);
        }

        #endregion Data persistence methods

        #region Data extraction methods

        /// <summary>
        /// Static readonly string value of rights table name for current object.
        /// </summary>
        private static readonly string RightsTable = "KUNDEN";
        
        /// <summary>
        /// Retrieves the list of all client group (can be either corporate group or company depending on the 'isGroup' value),
        /// from the database without any direct involvement from the Data Access Layer.
        /// </summary>
        /// <param name="isGroup">Indication on whether the group entity is corporate group (when value is true)
        /// or a company (when value is false)</param>
        /// <returns>List of all the client groups (implementation of generic type [T: DorviFenDTO])</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<T> GetAll(bool isGroup, string sortField, int pageNumber, int pageSize)
        {
            string columnOrder = MapPropertyToColumn(sortField);
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            List<T> value;
            using (IDataReader row = daoInstance.GetAll(isGroup,columnOrder,pageNumber,pageSize))
            {
                value = ReadDTOList<T, int>(row);
            }
            return value;
        }

        /// <summary>
        /// Retrieves the count of all client groups (can be either corporate group or company depending on the 'isGroup' value),
        /// from the database without any direct involvement from the Data Access Layer.
        /// </summary>
        /// <param name="isGroup">Indication on whether the group entity is corporate group (when value is true)
        /// or a company (when value is false)</param>
        /// <returns>Number of all the client groups</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(bool isGroup)
        {
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            return (int) daoInstance.CountGetAll(isGroup);
        }

        /// <summary>
        /// Retrieves a specific client group (can be either corporate group or company) in the database without
        /// any direct involvement from the Data Access Layer.
        /// </summary>
        /// <param name="entityId">ID of the group entity (can be corporate group or company) to be retrieved.</param>
        /// <returns>A client group (implementation of generic type [T: DorviFenDTO])</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public T GetById(int entityId)
        {
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            T value = default(T);
            using (IDataReader row = daoInstance.GetById(entityId))
            {
                value = ReadDTO<T, int>(row);
            }
            return value;
        }

        /// <summary>
        /// This method is designed to retrieve list of group entity by its parent group entity.
        /// </summary>
        /// <param name="id">From where this corporate group would be retrieved.</param>
        /// <returns>List of corporate group entities.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<T> GetByParentGroup(int id, bool isGroup, string sortField, int pageNumber, int pageSize)
        {
            string columnOrder = MapPropertyToColumn(sortField);
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            List<T> value;
            using (IDataReader row = daoInstance.GetByParentGroup(id, isGroup, columnOrder, pageNumber, pageSize))
            {
                value = ReadDTOList<T, int>(row);
            }
            return value;
        }

        /// <summary>
        /// This method is designed to retrieve count of group entity by its parent group entity.
        /// </summary>
        /// <param name="id">From where this corporate group would be retrieved.</param>
        /// <returns>Number of corporate group entities.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByParentGroup(int id, bool isGroup)
        {
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            return (int) daoInstance.CountGetByParentGroup(id, isGroup);
        }


        /// <summary>
        /// This method is designed to retrieve list of group entity that meet the search criteria.
        /// </summary>
        /// <param name="whereClause">search criteria in.</param>
        /// <returns>List of corporate group entities.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<T> Search(string whereClause, bool isGroup, string sortField, int pageNumber, int pageSize)
        {
            string columnOrder = MapPropertyToColumn(sortField);
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<T> value;
            string DAOWhereClause = ConvertWhereClause(whereClause);
            using (IDataReader row = daoInstance.Search(DAOWhereClause, isGroup, columnOrder, pageNumber, pageSize))
            {
                value = ReadDTOList<T, int>(row);
            }
            return value;
        }

        /// <summary>
        /// This method is designed to count numbers of records of group entity that meet the search criteria.
        /// </summary>
        /// <param name="whereClause">search criteria in.</param>
        /// <returns>Number of corporate group entities.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause, bool isGroup)
        {
            IClientGroupDAO daoInstance = new ClientGroupDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            string DAOWhereClause = ConvertWhereClause(whereClause);
            return (int)daoInstance.CountSearch(DAOWhereClause, isGroup);
        }

        #endregion Data extraction methods

        #region Property 2 Column Mapping Dictionary
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
            new Dictionary<string, string>
            {
                {"Id", "CO_ID"},
            };

        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>
            {
                {"GroupId", "GROUP_ID"},
                {"ParentGroupName", "PARENT_GROUP_NAME"},
                {"Name", "CO_NAME"},
                {"Industry", "CO_IND"},
                {"NumberOfEmployees","CO_NOEMPLOYEES"},
                {"Founded","CO_FOUNDYEAR"},
                {"Revenue","CO_REVENUE"},
                {"Comments", "CO_NOTE"},
                {"Remarks", "CO_HINT"},
                {"CountryCode","LZ"},
                {"ParentOID", "PARENT_OID"}
            };
        #endregion
    }
}
