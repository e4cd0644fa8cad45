/*
 * Reads and writes position rows in the AF table, keyed by AF.NR, and manages which client
 * contacts are attached to a position. Writes and single-row reads call dedicated Positions
 * procedures, and the Create and Update overloads with user-defined field values add a second
 * generated command against AF and NR. GetAll and Search use the shared paging and count
 * procedures with the stored user and the Position right module, while the by-client list and
 * SearchWithApplications call procedures of their own with different value orders. Contacts are
 * linked one pair at a time, and the other contacts of several positions come from one
 * comma-separated id list.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Enums;
using DorviFen.Server.DataAccess.Position.Interface;
using DorviFen.Server.DataAccess.Universal.Interface;
using DorviFen.Server.DataAccess.Universal;
using System.Data.SqlClient;

namespace DorviFen.Server.DataAccess.Position
{
    public class PositionDAO : DAOBase,IPositionDAO
    {
        /// <summary>
        /// Set once by the constructor and passed to DatabaseCustomConnection in every method.
        /// </summary>
        string m_connectionString;
        /// <summary>
        /// Sent with paged queries, the by-client queries and SearchWithApplications.
        /// </summary>
        string m_user;

        /// <summary>
        /// The schema-qualified name is only used by the paging and count procedures; the
        /// custom-field writes pass the bare names AF and NR instead.
        /// </summary>
        private static readonly string Tables = "[dbo].[AF]";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;

        private static readonly string PrimaryKey = "AF.NR";
               
        public PositionDAO(string connectionString, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
        }
        
        #region Add / Update / Delete

        /// <summary>
        /// Create a new entity (Position).
        /// </summary>
        /// <param name="position">Array of parameter values</param>
        public object Create(object[] position)
        {
            // Values must follow the insert procedure's parameter order; the scalar result is
            // returned unconverted and read as the id by the overload below.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspPositionsInsert", position);
        }

        public object Create(object[] entity, List<UserDefinedFieldValueDTO> customFields)
        {
            object id = Create(entity);
            // DBNull maps to -1 and null maps to 0 through Convert.ToInt32, so both skip the
            // custom-field write. Example: a result of 12 gives 12, and the write runs if field
            // values were supplied.
            int rootEntityId = (id is DBNull ? -1 : Convert.ToInt32(id));

            // Runs only with a positive id and at least one field value. customFields is read only
            // after the id check passes, so a null list throws only when the id was valid.
            if (!(rootEntityId <= 0 || customFields.Count <= 0))
            {
                ISqlGenerator sqlGenerator = new SqlGenerator();
                // A fresh command lets the generator add its parameters to this command's
                // collection while it returns the command text.
                SqlCommand sqlCommand = new SqlCommand();

                // Table and key are the literals AF and NR, not the Tables and PrimaryKey fields.
                sqlCommand.CommandText = sqlGenerator.GenerateCustomFieldUpdate("AF", "NR", rootEntityId, customFields, sqlCommand.Parameters);
                DatabaseCustomConnection(m_connectionString).ExecuteNonQuery(sqlCommand);
            }

            // The raw scalar is returned whether or not the custom fields were written.
            return id;
        }


        /// <summary>
        /// Update an existing entity (Position).
        /// </summary>
        /// <param name="entity">Array of parameter values</param>
        public void Update(object[] entity)
        {
            // Positional values in the update procedure's order; the overload below expects the
            // position id at index 0.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionsUpdate", entity);
        }

        public void Update(object[] entity, List<UserDefinedFieldValueDTO> customFields)
        {
            // The row update runs first, even with no custom fields, and the field write follows
            // as a separate command.
            Update(entity);

            if (customFields.Count > 0)
            {
                // Unboxing cast: element 0 must be a boxed int, so a boxed long or a string throws
                // InvalidCastException and null throws NullReferenceException. The id is not
                // checked for being positive here.
                int rootEntityId = (int)entity[0];

                ISqlGenerator sqlGenerator = new SqlGenerator();
                SqlCommand sqlCommand = new SqlCommand();

                sqlCommand.CommandText = sqlGenerator.GenerateCustomFieldUpdate("AF", "NR", rootEntityId, customFields, sqlCommand.Parameters);
                DatabaseCustomConnection(m_connectionString).ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Delete a specific entity (Position).
        /// </summary>
        /// <param name="entityId">Entity id to delete</param>
        public void Delete(int entityId)
        {
            // Only the id is sent to the delete procedure.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionsDelete", new object[] { entityId });
        }

        #endregion

        #region Query

        /// <summary>
        /// Return all entities (Position) with paging support.
        /// </summary>
        /// <param name="sortColumn">Sorting field column</param> 
        /// <param name="pageNumber">Pagging page number</param> 
        /// <param name="pageSize">Pagging page size</param> 
        /// <returns>IDataReader</returns>

        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            // An empty clause is the only difference from Search.
            string whereClause = string.Empty;
            // Sent as 0 and not read back; the total comes from CountGetAll.
            int totalRows = 0;

            // Eleven positional values in the paging procedure's order, with the right module
            // fixed to Position rather than held in a field.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] { Tables,
                                                                                    PrimaryKey,
                                                                                    sortColumn,
                                                                                    pageNumber,
                                                                                    pageSize,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int) RightModule.Position,
                                                                                    totalRows
                                                                                 });
        }

        public IDataReader GetOtherClientContacts(int[] positionsId)
        {
            StringBuilder positionsSB = new StringBuilder();

            // Example: {3, 7, 9} becomes "3,7,9", since a comma follows every id except the last.
            // A null array throws on Length.
            for (int i = 0; i < positionsId.Length; i++)
            {
                positionsSB.Append(positionsId[i] + (i < positionsId.Length - 1 ? "," : string.Empty));
            }

            // An empty array returns null without touching the database, so callers must check the
            // reader for null.
            if (positionsId.Length > 0)
                return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspPositionsGetOtherClientContacts", new object[] { positionsSB.ToString() });
            else
                return null;
        }

        public void AddClientContact(int positionId, int clientId)
        {
            // positionId goes before clientId, and DeleteClientContact sends the same pair in the
            // same order.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionsClientContactInsert", new object[] { positionId, clientId });
        }

        public void DeleteClientContact(int positionId, int clientId)
        {
            // Removes one position-contact pair, identified by both ids.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspPositionsClientContactDelete", new object[] { positionId, clientId });
        }

        /// <summary>
        /// Returns count for GetAll Method
        /// </summary>
        public object CountGetAll()
        {
            string whereClause = string.Empty;
            // Six values for the count procedure with the same empty clause, user and Position
            // module as GetAll.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)RightModule.Position
                                                                                 });
        }

        /// <summary>
        /// Returns a specific entity (Position).
        /// </summary>
        /// <param name="entityId">Id</param>
        /// <returns>IDataReader</returns>
        public IDataReader GetById(int entityId)
        {
            // Single-row read by id; no user or right module is sent.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspPositionsGetById", new object[] { entityId });
        }

        /// <summary>
        /// Returns the entities (Position) of a specific client.
        /// </summary>
        /// <param name="entityId">Client Id</param>
        /// <param name="sortColumn">Sorting field column</param>
        /// <param name="pageNumber">Pagging page number</param>
        /// <param name="pageSize">Pagging page size</param>
        /// <returns></returns>
        public IDataReader GetByClient(int entityId, string sortColumn, int pageNumber, int pageSize)
        {            
            // Calls a procedure of its own, taking client id, sort column, page number, page size
            // and user in that order. No table, key, where clause or right module is sent.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspPositionsGetByClient",
                                                                    new object[] { entityId, 
                                                                                    sortColumn, 
                                                                                    pageNumber, 
                                                                                    pageSize,
                                                                                    m_user
                                                                                 });
        }

        /// <summary>
        /// Count by client
        /// </summary>
        public object CountGetByClient(int entityId)
        {
            // Sends only the client id and the user, the non-paging values of GetByClient.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspPositionsCountGetByClient",
                                                                    new object[] { entityId,
                                                                                    m_user
                                                                                });
        }

        /// <summary>
        /// Return all entities (Position) matching the where clause with paging support.
        /// </summary>
        /// <param name="whereClause">Complete where clause</param>        
        /// <param name="sortColumn">Sorting field column</param> 
        /// <param name="pageNumber">Pagging page number</param> 
        /// <param name="pageSize">Pagging page size</param> 
        /// <returns>IDataReader</returns>

        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            // Sent as 0 and not read back; the total comes from CountSearch.
            int totalRows = 0;

            // whereClause is forwarded unchanged, so the caller writes it against AF columns
            // without the WHERE keyword and quotes any values itself.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] { Tables,
                                                                                    PrimaryKey,
                                                                                    sortColumn,
                                                                                    pageNumber,
                                                                                    pageSize,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)RightModule.Position,
                                                                                    totalRows
                                                                                 });
        }

        public IDataReader SearchWithApplications(int candidateId, string Fields, string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            // The Fields parameter hides the static Fields field inside this method, so the
            // caller's column list is sent instead of "*".
            int totalRows = 0;

            // Values go in this procedure's own order: candidate id, page number, page size,
            // fields, where clause, sort column, user and totalRows, with no table, key or right
            // module.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspPositionsSearchWithApplications",
                                                                    new object[] {  candidateId,
                                                                                    pageNumber, 
                                                                                    pageSize, 
                                                                                    Fields, 
                                                                                    whereClause,
                                                                                    sortColumn,
                                                                                    m_user,
                                                                                    totalRows
                                                                                });
        }


        /// <summary>
        /// Returns count for Search Method
        /// </summary> 
        public object CountSearch(string whereClause)
        {   
            // Pass the same text that was given to Search so the total matches the pages; here the
            // static Fields value "*" is sent.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)RightModule.Position
                                                                                 });
        }

        #endregion

    }
}
