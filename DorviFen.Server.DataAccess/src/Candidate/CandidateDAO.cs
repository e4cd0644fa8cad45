/*
 * Reads and writes candidate rows in one of two variants fixed by the constructor: the default
 * table or the SmartCV table, which differ in table name, key column, procedure-name prefix and
 * the right module sent with list queries. Writes and single-row reads call procedures whose names
 * carry that prefix, while list reads go through one shared paging procedure and its count
 * procedure. Each list method pairs with a Count method that builds the identical where clause, so
 * a caller gets a page and a total from two calls. Overloads taking user-defined field values
 * follow the plain procedure with a generated command for those fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Enums;

namespace DorviFen.Server.DataAccess.Candidate
{
    /// <summary>
    /// Every database call asks DAOBase.DatabaseCustomConnection for a database object, passing the
    /// stored connection string each time; no connection object is kept in a field.
    /// </summary>
    public class CandidateDAO : DAOBase, ICandidateDAO
    {
        /// <summary>
        /// Set once by the constructor and handed to DatabaseCustomConnection in every method.
        /// </summary>
        string m_connectionString;
        /// <summary>
        /// Sent with every paged list and count query, next to the right module.
        /// </summary>
        string m_user;

        /// <summary>
        /// Stays Candiate unless the constructor switches it to SmartCV, and it is cast to int each
        /// time it is put into a procedure's value array.
        /// </summary>
        RightModule m_rightModule;

        /// <summary>
        /// Fields and Group are the same for both variants, so they can be static; "*" asks the
        /// paging procedures for every column and the group text stays empty.
        /// </summary>
        private static readonly string Fields = "*";        
        private static readonly string Group = string.Empty;

        //Table name e.g. "Candidates".
        private readonly string Tables = "[dbo].[MA]";
        /// <summary>
        /// Tables, Prefix and PrimaryKey are instance readonly fields rather than static ones
        /// because the constructor overwrites them for SmartCV; readonly still blocks any change
        /// after construction. Prefix is spliced into procedure names, so "REST_usp" + Prefix +
        /// "CandidatesInsert" becomes REST_uspCandidatesInsert by default and
        /// REST_uspSCV_CandidatesInsert for SmartCV.
        /// </summary>
        private readonly string Prefix = string.Empty;
        //Table key e.g. "Candidates.CandidateID".
        private readonly string PrimaryKey = "MA.NR";

        /// <summary>
        /// isSmartCV is read only here. The four variant values are set together, so one instance
        /// always works on a single table, prefix, key and right module, and every method below
        /// reads them from these fields.
        /// </summary>
        public CandidateDAO(string connectionString, bool isSmartCV, string user)
        {
            m_connectionString = connectionString;
            m_user = user;
            m_rightModule = RightModule.Candiate;
            if (isSmartCV)
            {
                Tables = "SCV_MA";
                Prefix = "SCV_";
                m_rightModule = RightModule.SmartCV;
                // The key is qualified with the SmartCV table name so that it names a column of
                // the table now held in Tables.
                PrimaryKey = "SCV_MA.NR";
            }
        }

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a SQL string literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Null passes through as null; once concatenated into a where clause below it turns
            // into an empty string, giving LIKE '%%'. Only quotes change: a value d'x becomes
            // d''x, while % and _ keep their LIKE meaning.
            return value == null ? null : value.Replace("'", "''");
        }

        #region Add / Update / Delete

        /// <summary>
        /// Create a new entity (Candidate).
        /// </summary>
        /// <param name="candidate">Array of parameter values</param>
        public object Create(object[] candidate)
        {
            // The array is handed over as is, so its values must follow the insert procedure's
            // parameter order. The scalar comes back unconverted, and the overload below reads it
            // as the new id.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_usp" + Prefix + "CandidatesInsert", candidate);
        }

        /// <summary>
        ///  Create new Candidate.
        /// </summary>
        public object Create(object[] candidate, List<UserDefinedFieldValueDTO> customFields)
        {
            // The plain insert always runs first; its result decides whether the custom-field
            // write can follow.
            object id = Create(candidate);
            // A DBNull result maps to -1 and a null result to 0 through Convert.ToInt32, so both
            // fail the positive-id test below. Example: a result of 57 gives rootEntityId 57.
            int rootEntityId = (id is DBNull ? -1 : Convert.ToInt32(id));

            // Runs only with a positive id and at least one field value. Count is read only after
            // the id check passes, so a null customFields list throws only when the insert
            // produced a valid id.
            if (!(rootEntityId <= 0 || customFields.Count <= 0))
            {
                ISqlGenerator sqlGenerator = new SqlGenerator();
                // A fresh command is used so that the generator can add its parameters to this
                // command's own collection while returning the matching command text.
                SqlCommand sqlCommand = new SqlCommand();

                // Table and key are the variant values, so for SmartCV the generated write targets
                // SCV_MA keyed by SCV_MA.NR.
                sqlCommand.CommandText = sqlGenerator.GenerateCustomFieldUpdate(Tables, PrimaryKey, rootEntityId, customFields, sqlCommand.Parameters);
                // This is a second round trip after the insert has already been executed.
                DatabaseCustomConnection(m_connectionString).ExecuteNonQuery(sqlCommand);
            }

            // The raw scalar is returned, so a DBNull id still reaches the caller unchanged
            // whether or not the custom fields were written.
            return id;
        }

        /// <summary>
        /// Update an existing entity (Candidate).
        /// </summary>
        /// <param name="candidate">Array of parameter values</param>
        public void Update(object[] candidate)
        {
            // Positional values for the update procedure; the overload below expects the candidate
            // id at index 0 of the same array.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesUpdate", candidate);
        }

        /// <summary>
        /// Update an existing Candidate.
        /// </summary>
        public void Update(object[] candidate, List<UserDefinedFieldValueDTO> customFields)
        {
            // The row update runs first, even when customFields is empty, and the custom-field
            // write follows as a separate command.
            Update(candidate);

            if (customFields.Count > 0)
            {
                // Unboxing cast: element 0 must be a boxed int, so a boxed long or a string there
                // throws InvalidCastException and null throws NullReferenceException. Unlike
                // Create, the id is not checked for being positive.
                int rootEntityId = (int) candidate[0];

                ISqlGenerator sqlGenerator = new SqlGenerator();
                SqlCommand sqlCommand = new SqlCommand();

                sqlCommand.CommandText = sqlGenerator.GenerateCustomFieldUpdate(Tables, PrimaryKey, rootEntityId, customFields, sqlCommand.Parameters);
                DatabaseCustomConnection(m_connectionString).ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Delete a specific entity (Candidate).
        /// </summary>
        /// <param name="candidateId">Entity id to delete</param>
        public void Delete(int candidateId)
        {
            // Only the id is sent; the procedure name follows the same prefix rule as Create and
            // Update.
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesDelete", new object[] { candidateId });
        }

        #endregion

        #region Query

        /// <summary>
        /// Return all entities
        /// </summary>
        /// <param name="sortColumn">Sorting field column</param> 
        /// <param name="pageNumber">Pagging page number</param> 
        /// <param name="pageSize">Pagging page size</param> 
        public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
        {
            // An empty where clause is the only difference from Search.
            string whereClause = string.Empty;
            // totalRows is sent as 0 and is not read back in this method; callers get the total
            // from CountGetAll.
            int totalRows = 0;

            // The eleven values carry no names, so their order alone ties them to the paging
            // procedure's parameters. Every paged method in this class sends the same order,
            // changing only the where clause.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables, 
                                                                                    PrimaryKey,
                                                                                    sortColumn, 
                                                                                    pageNumber, 
                                                                                    pageSize, 
                                                                                    Fields, 
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)m_rightModule,
                                                                                    totalRows
                                                                                }); 
        }

        /// <summary>
        /// Returns count for GetAll Method
        /// </summary>
        public object CountGetAll()
        {
            string whereClause = string.Empty;
            // The count procedure takes six values, with no key, sort column or paging values,
            // only what defines the row set.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int) m_rightModule
                                                                                });
        }

        /// <summary>
        /// Returns a specific entity (Candidate).
        /// </summary>
        /// <param name="candidateId">Id</param>
        /// <returns>IDataReader</returns>
        public IDataReader GetById(int candidateId)
        {
            // Single-row read through the prefixed procedure; no user or right module is sent with
            // it.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_usp" + Prefix + "CandidatesGetById", new object[] { candidateId });
        }

         /// <summary>
        /// Return all entities matching first and last name
        /// </summary>
        /// <param name="sortColumn">Sorting field column</param> 
        /// <param name="pageNumber">Pagging page number</param> 
        /// <param name="pageSize">Pagging page size</param> 
        public IDataReader GetByName(string firstName, string lastName, string sortColumn, int pageNumber, int pageSize)
        {
            // Example: firstName ab and lastName c'd give VORNAME LIKE '%ab%' AND NACHNAME LIKE
            // '%c''d%'. Both names are always in the clause, and an empty or null name adds LIKE
            // '%%', which any non-null column value satisfies.
            string whereClause = "VORNAME LIKE '%" + EscapeSqlLiteral(firstName) + "%' AND NACHNAME LIKE '%" + EscapeSqlLiteral(lastName) + "%'";
            // Sent as 0 and not read back; the total comes from CountGetByName.
            int totalRows = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables, 
                                                                                    PrimaryKey,
                                                                                    sortColumn, 
                                                                                    pageNumber, 
                                                                                    pageSize, 
                                                                                    Fields, 
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)m_rightModule,
                                                                                    totalRows
                                                                                });
        }

        /// <summary>
        /// Returns count for GetByName Method
        /// </summary>
        public object CountGetByName(string firstName, string lastName)
        {
            // Must build exactly the same clause as GetByName, or the total and the pages describe
            // different row sets.
            string whereClause = "VORNAME LIKE '%" + EscapeSqlLiteral(firstName) + "%' AND NACHNAME LIKE '%" + EscapeSqlLiteral(lastName) + "%'";
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int) m_rightModule
                                                                                });
        }

        /// <summary>
        /// Substring match on the BESCHAFFER column, paged with the same values as GetAll apart
        /// from the where clause. Example: partner x gives BESCHAFFER LIKE '%x%'.
        /// </summary>
        public IDataReader GetByPartner(string partner, string sortColumn, int pageNumber, int pageSize)
        {
            String whereClause = "BESCHAFFER LIKE '%" + EscapeSqlLiteral(partner) + "%'";

            int totalRows = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables, 
                                                                                    PrimaryKey,
                                                                                    sortColumn, 
                                                                                    pageNumber, 
                                                                                    pageSize, 
                                                                                    Fields, 
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)m_rightModule,
                                                                                    totalRows
                                                                                });
        }

        public object CountGetByPartner(string partner)
        {
            // Same clause as GetByPartner; change the two together so the count fits the pages.
            String whereClause = "BESCHAFFER LIKE '%" + EscapeSqlLiteral(partner) + "%'";

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int) m_rightModule
                                                                                });
        }

        public IDataReader GetByCompany(string company, string sortColumn, int pageNumber, int pageSize)
        {            
            // Substring match on FIRMA, e.g. company x gives FIRMA LIKE '%x%'; a null or empty
            // value gives LIKE '%%'.
            String whereClause = "FIRMA LIKE '%" + EscapeSqlLiteral(company) + "%'";

            int totalRows = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables, 
                                                                                    PrimaryKey,
                                                                                    sortColumn, 
                                                                                    pageNumber, 
                                                                                    pageSize, 
                                                                                    Fields, 
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)m_rightModule,
                                                                                    totalRows
                                                                                });
        }

        public object CountGetByCompany(string company)
        {                        
            // Same clause as GetByCompany; keep the two in step.
            String whereClause = "FIRMA LIKE '%" + EscapeSqlLiteral(company) + "%'";
            
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int) m_rightModule
                                                                                });
        }

        /// <summary>
        /// whereClause is sent unchanged, so quoting values inside it is up to the caller. It takes
        /// the same form as the clauses built above, without the WHERE keyword, and uses columns of
        /// the table chosen by the constructor.
        /// </summary>
        public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
        {
            int totalRows = 0;

            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
                                                                    new object[] {  Tables, 
                                                                                    PrimaryKey,
                                                                                    sortColumn, 
                                                                                    pageNumber, 
                                                                                    pageSize, 
                                                                                    Fields, 
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int)m_rightModule,
                                                                                    totalRows
                                                                                });
        }

         /// <summary>
        /// Returns count for Search Method
        /// </summary>
        public object CountSearch(string whereClause)
        {
            // Pass the same text that was given to Search so that the total matches the pages.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                                                                    new object[] { Tables,
                                                                                    Fields,
                                                                                    whereClause,
                                                                                    Group,
                                                                                    m_user,
                                                                                    (int) m_rightModule
                                                                                });
        }
        #endregion        
    }
}
