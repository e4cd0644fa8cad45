using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Common.DTO.Universal;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.DataAccess.Client
{
    /// <summary>
    /// Client data access object.
    /// </summary>
    public class ClientDAO : DAOBase, IClientDAO
    {
        /// <summary>
        /// Connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// Name of the user that is associated with this object.
        /// </summary>
        private string m_user;

        /// <summary>
        /// Table names with aliases.
        /// </summary>
        private static readonly string Tables = "[dbo].[KD]";

        /// <summary>
        /// Fields name.
        /// </summary>
        private static readonly string Fields = "*";

        /// <summary>
        /// Group by fields.
        /// </summary>
        private static readonly string Group = string.Empty;

        /// <summary>
        /// Primary key fields.
        /// </summary>
        private static readonly string PrimaryKey = "KD.NR";

        /// <summary>
        /// Initializes a new instance of the ClientDAO class.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="user">Name of the user.</param>
        public ClientDAO(string connectionString, string user)
        {
            // The connection string is kept rather than a connection, and each call opens its own
            // database object through DatabaseCustomConnection.
            m_connectionString = connectionString;
            // The user name is passed with mode 3 to every paging and count call on KD.
            m_user = user;
        }

        /// <summary>
        /// Creates the SQL extended search clause.
        /// </summary>
        /// <param name="whereClause">Input where clause.</param>
        /// <returns>Extended search where clause.</returns>
        private string CreateExtendedSearchWhere(string whereClause)
        {
            // The caller's where clause may refer to company, location, department or group
            // columns that KD alone lacks. This method runs the clause over the joined tables,
            // collects the matching KD.NR values and returns a clause that works on KD alone.
            var searchPrivileges = 0;
            string FIELDS = "KD.NR";
            // The company join matches on GROUP_ID or CO_ID, and a client can be linked to several
            // groups. Either can yield the same client more than once.
            string TABLES = "[dbo].[KD] LEFT OUTER JOIN [dbo].[KD_COMPANIES] ON [KD].[GROUP_ID] = [KD_COMPANIES].[CO_ID] OR [KD].[CO_ID] = [KD_COMPANIES].[CO_ID] LEFT OUTER JOIN [dbo].[KD_LOC] ON [KD].[LOC_ID] = [KD_LOC].[LOC_ID] LEFT OUTER JOIN [dbo].[KD_DEP] ON [KD].[DEP_ID] = [KD_DEP].[DEP_ID] LEFT OUTER JOIN [dbo].[KDGRPLINK] ON [KD].[NR] = [KDGRPLINK].[NR] LEFT OUTER JOIN [dbo].[KDGRUPPEN] ON [KDGRUPPEN].[LNR] = [KDGRPLINK].[LNR]";
 
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Page 1 with a page size of Int32.MaxValue returns every match in a single page, with
            // NR used as the key.
            IDataReader reader = database.ExecuteReader("REST_uspUniversalPagingCompositePKGet", 
                                                        new object[] { TABLES, "NR", 1, Int32.MaxValue, FIELDS, whereClause, Group, m_user, 3, searchPrivileges });

            List<int> keys = ReadSimpleTypeList<int>(reader, "NR");

            // Duplicates from the joins are removed so each client appears once in the IN list.
            keys = keys.Distinct().ToList();

            StringBuilder extendedWhereClause = new StringBuilder("KD.NR IN (");

            // Keys [5, 9] give "KD.NR IN (5, 9)". The last key closes the parenthesis and every
            // other key is followed by ", ".
            for (int i = 0; i < keys.Count; ++i)
            {
                extendedWhereClause.Append(keys[i]);

                if (i >= keys.Count - 1)
                {
                    extendedWhereClause.Append(")");
                }
                else
                {
                    extendedWhereClause.Append(", ");
                }
            }

            // With no keys the builder holds only "KD.NR IN (", which is not valid SQL. "1 <> 1"
            // matches nothing, so the search returns no rows and the count is zero.
            return keys.Count > 0 ? extendedWhereClause.ToString() : "1 <> 1";
        }

        /// <summary>
        /// Creates a new client in the database.
        /// </summary>
        /// <param name="client">Client field values.</param>
        public object Create(object[] client)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspClientsInsert", client);
        }

        /// <summary>
        /// Creates a new client in the database.
        /// </summary>
        /// <param name="client">Client field values.</param>
        /// <param name="customFields">Custom fields to be inserted.</param>
        public object Create(object[] client, List<UserDefinedFieldValueDTO> customFields)
        {
            // Insert the client and get the client id.
            object clientId = Create(client);
            // DBNull maps to -1, and a null result converts to 0. Either value skips the custom
            // field step.
            int id = clientId is DBNull ? -1 : Convert.ToInt32(clientId);

            // Update the custom fields.
            if (id > 0 && customFields.Count > 0)
            {
                // Custom fields are written only after an insert that produced a positive id, and
                // only if the list is not empty. A null list throws before this point.
                ISqlGenerator sqlGenerator = new SqlGenerator();
                // The generator both returns the statement text and fills this command's
                // Parameters. The text and parameters must stay on the same SqlCommand.
                SqlCommand customFieldsUpdateCommand = new SqlCommand();

                customFieldsUpdateCommand.CommandText = sqlGenerator.GenerateCustomFieldUpdate(
                    "KD",
                    "NR",
                    id,
                    customFields,
                    customFieldsUpdateCommand.Parameters);

                SIPDatabase database = DatabaseCustomConnection(m_connectionString);

                // This runs as a second statement after the insert. This method opens no
                // transaction around the two, so the client row stays in place if this update
                // fails.
                database.ExecuteNonQuery(customFieldsUpdateCommand);
            }

            // Returns the raw scalar, including DBNull, not the converted id.
            return clientId;
        }

        /// <summary>
        /// Updates a client in the database.
        /// </summary>
        /// <param name="client">Client field values.</param>
        public void Update(object[] client)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            database.ExecuteNonQuery("REST_uspClientsUpdate", client);
        }

        /// <summary>
        /// Updates a client in the database.
        /// </summary>
        /// <param name="client">Client field values.</param>
        /// <param name="customFields">Custom fields to be inserted.</param>
        public void Update(object[] client, List<UserDefinedFieldValueDTO> customFields)
        {
            // Update the client.
            Update(client);

            // Update the custom fields.
            if (customFields.Count > 0)
            {
                // client[0] must be a boxed int holding the client id. Any other boxed type throws
                // InvalidCastException on unboxing.
                int clientId = (int)client[0];
                ISqlGenerator sqlGenerator = new SqlGenerator();
                SqlCommand customFieldsUpdateCommand = new SqlCommand();

                customFieldsUpdateCommand.CommandText = sqlGenerator.GenerateCustomFieldUpdate(
                    "KD",
                    "NR",
                    clientId,
                    customFields,
                    customFieldsUpdateCommand.Parameters);

                SIPDatabase database = DatabaseCustomConnection(m_connectionString);

                database.ExecuteNonQuery(customFieldsUpdateCommand);
            }
        }

        /// <summary>
        /// Deletes a client from the database.
        /// </summary>
        /// <param name="clientId">Client id.</param>
        public void Delete(int clientId)
        {
            {
                SIPDatabase database = DatabaseCustomConnection(m_connectionString);

                database.ExecuteNonQuery("REST_uspClientsDelete", clientId);
            }
        }

        /// <summary>
        /// Gets all clients from the database.
        /// </summary>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the search records.</returns>
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            string searchWhere = string.Empty;
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Uses the same user and mode 3 as CountGetAll so the pages and the total are built
            // from the same arguments.
            return database.ExecuteReader("REST_uspUniversalPagingGet",
                Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, searchWhere, Group, m_user, 3, searchPrivileges);
        }

        /// <summary>
        /// Gets all clients count from the database.
        /// </summary>
        /// <returns>Total number of clients.</returns>
        public object CountGetAll()
        {
            string searchWhere = string.Empty;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, searchWhere, Group, m_user, 3);
        }

        /// <summary>
        /// Gets client information by id.
        /// </summary>
        /// <param name="clientId">Client id.</param>
        /// <returns>Data reader that contain the clients.</returns>
        public IDataReader GetById(int clientId)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteReader("REST_uspClientsGetById", clientId);
        }

        /// <summary>
        /// Search clients in the database.
        /// </summary>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the search records.</returns>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // whereClause is inserted into the paging query as given. CountSearch must receive the
            // same text for the totals to match.
            return database.ExecuteReader("REST_uspUniversalPagingGet",
                Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 3, searchPrivileges);
        }

        /// <summary>
        /// Gets a count of all matching clients.
        /// </summary>
        /// <param name="whereClause">Search where clause.</param>
        /// <returns>Total number of clients.</returns>
        public object CountSearch(string whereClause)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, whereClause, Group, m_user, 3);
        }

        /// <summary>
        /// Extended search in the database.
        /// </summary>
        /// <param name="sortColumn">Sort column.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Data reader containing the search records.</returns>
        public IDataReader ExtendedSearch(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            // Two round trips: the key lookup, then the paging query on KD. CountExtendedSearch
            // rebuilds the key list separately, so the two can differ if data changes between the
            // calls.
            var extendedWhereClause = CreateExtendedSearchWhere(whereClause);
            var searchPrivileges = 0;
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteReader("REST_uspUniversalPagingGet",
                Tables, PrimaryKey, sortColumn, pageNumber, pageSize, Fields, extendedWhereClause, Group, m_user, 3, searchPrivileges);
        }

        /// <summary>
        /// Gets a count of all matching extended clients.
        /// </summary>
        /// <param name="whereClause">Search where clause.</param>
        /// <returns>Total number of extended clients.</returns>
        public object CountExtendedSearch(string whereClause)
        {
            // Uses the same key expansion as ExtendedSearch so the count matches the searched
            // rows.
            var extendedWhereClause = CreateExtendedSearchWhere(whereClause);
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, extendedWhereClause, Group, m_user, 3);
        }

        /// <summary>
        /// Checks whether a client's group is valid.
        /// </summary>
        /// <param name="groupId">Identifier.</param>
        /// <param name="companyId">Identifier.</param>
        /// <param name="locationId">Identifier.</param>
        /// <param name="departmentId">Identifier.</param>
        /// <returns>True if group is valid, false otherwise.</returns>
        public object IsGroupHierarchyValid(int? groupId, int? companyId, int? locationId, int? departmentId)
        {
            // Works on the underlying Enterprise Library Database so it can add named parameters
            // and read the procedure's return value.
            Database database = DatabaseCustomConnection(m_connectionString).Database;

            DbCommand command = database.GetStoredProcCommand("REST_uspClientsCheckGroupHierarchy");

            // Each id may be null. The parameter names must match the procedure's, since they are
            // bound by name, not position.
            database.AddInParameter(command, "@GroupId",        DbType.Int32,    groupId);
            database.AddInParameter(command, "@CompanyId",      DbType.Int32,    companyId);
            database.AddInParameter(command, "@LocationId",     DbType.Int32,    locationId);
            database.AddInParameter(command, "@DepartmentId",   DbType.Int32,    departmentId);
            
            // The return value is read only after ExecuteNonQuery has run, and is handed back
            // boxed for the caller to cast.
            database.AddParameter(command, "return_value", DbType.Boolean,  ParameterDirection.ReturnValue, null, DataRowVersion.Default, null);
            database.ExecuteNonQuery(command);

            return database.GetParameterValue(command, "return_value");
        }

        /// <summary>
        /// Gets the number of records that are in a particular system group.
        /// </summary>
        /// <param name="groupId">System group identifier.</param>
        /// <returns>Data reader containing information.</returns>
        public object CountGetByCorporateGroup(int? groupId)
        {
            string whereClause;

            // A null id becomes IS NULL, because "GROUP_ID = NULL" never matches in SQL. Group 7
            // gives "GROUP_ID = 7".
            if (groupId.HasValue)
            {
                // The int value is formatted straight into the clause, so it can hold only digits
                // and a minus sign.
                whereClause = string.Format("GROUP_ID = {0}", groupId.Value);
            }
            else
            {
                whereClause = "GROUP_ID IS NULL";
            }

            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, whereClause, Group, m_user, 3);
        }

        /// <summary>
        /// Gets the number of records that are in a particular company.
        /// </summary>
        /// <param name="companyId">Company identifier.</param>
        /// <returns>Data reader containing information.</returns>
        public object CountGetByCompany(int? companyId)
        {
            string whereClause;

            if (companyId.HasValue)
            {
                // Same pattern as the group count: company 3 gives "CO_ID = 3", and null gives
                // "CO_ID IS NULL".
                whereClause = string.Format("CO_ID = {0}", companyId.Value);
            }
            else
            {
                whereClause = "CO_ID IS NULL";
            }

            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, whereClause, Group, m_user, 3);
        }

        /// <summary>
        /// Gets the number of records that are in a particular location.
        /// </summary>
        /// <param name="locationId">Location identifier.</param>
        /// <returns>Data reader containing information.</returns>
        public object CountGetByLocation(int? locationId)
        {
            string whereClause;

            if (locationId.HasValue)
            {
                // Location 4 gives "LOC_ID = 4", and null gives "LOC_ID IS NULL".
                whereClause = string.Format("LOC_ID = {0}", locationId.Value);
            }
            else
            {
                whereClause = "LOC_ID IS NULL";
            }

            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, whereClause, Group, m_user, 3);
        }

        /// <summary>
        /// Gets the number of records that are in a particular department.
        /// </summary>
        /// <param name="departmentId">Department identifier.</param>
        /// <returns>Data reader containing information.</returns>
        public object CountGetByDepartment(int? departmentId)
        {
            string whereClause;

            if (departmentId.HasValue)
            {
                // Department 2 gives "DEP_ID = 2", and null gives "DEP_ID IS NULL".
                whereClause = string.Format("DEP_ID = {0}", departmentId.Value);
            }
            else
            {
                whereClause = "DEP_ID IS NULL";
            }

            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            return database.ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, whereClause, Group, m_user, 3);
        }

        /// <summary>
        /// Add the client to the system group.
        /// </summary>
        /// <param name="clientId">Client identifier.</param>
        /// <param name="groupId">System group identifier.</param>
        public void AddToSystemGroup(int clientId, int groupId)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Arguments are positional, with groupId before clientId, the reverse of this method's
            // parameters. The order must match the procedure's parameter list.
            database.ExecuteNonQuery("REST_uspClientAddToSystemGroup", groupId, clientId);
        }

        /// <summary>
        /// Remove the client from the system group.
        /// </summary>
        /// <param name="clientId">Client identifier.</param>
        /// <param name="groupId">System group identifier.</param>
        public void RemoveFromSystemGroup(int clientId, int groupId)
        {
            SIPDatabase database = DatabaseCustomConnection(m_connectionString);

            // Same positional order as AddToSystemGroup: group first, then client.
            database.ExecuteNonQuery("REST_uspClientRemoveFromSystemGroup", groupId, clientId);
        }
    }
}
