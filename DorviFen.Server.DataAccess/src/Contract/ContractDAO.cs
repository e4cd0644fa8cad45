/*
 * Reads and writes rows of [dbo].[PRVT]. Insert, update, delete and single fetch call stored
 * procedures. Paged listing, search and lookup by PRMANR call the shared paging and count
 * procedures with m_user and the constant 6. The overloads that take user-defined field values
 * first run the plain write. They then run a second UPDATE, built by SqlGenerator, that sets those
 * extra columns on the same row, matched by PRVTNR. The two statements are sent as separate calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Server.DataAccess.Universal;


namespace DorviFen.Server.DataAccess.Contract
{
	public class ContractDAO : DAOBase, IContractDAO
	{
        private static readonly string Tables = "[dbo].[PRVT]";
        private static readonly string Fields = "*";
        private static readonly string Group = string.Empty;
		/// <summary>
		/// Qualified with the table name. SqlGenerator reduces it to PRVTNR before using it in the
		/// custom-field UPDATE.
		/// </summary>
		private static readonly string PrimaryKey = "PRVT.PRVTNR";

		private string m_connectionString;
		private string m_user;

        public ContractDAO(string connectionString, string user)
		{
			m_connectionString = connectionString;
			m_user = user;
		}

		public object Create(object[] contract)
		{
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspContractInsert", contract);
		}

		public object Create(object[] contract, List<UserDefinedFieldValueDTO> customFields)
		{
            object id = Create(contract);

            int contractId = id is DBNull ? -1 : Convert.ToInt32(id);
            
            // create custom Fields
            if ((contractId <= 0) || (customFields.Count <= 0))
            {
                return id;
            }

            var generator = new SqlGenerator();
            // The generator adds its parameters to this command's own collection while it builds
            // the text. The text and parameters must therefore belong to the same command for the
            // names to resolve.
            var command = new SqlCommand();
            command.CommandText = generator.GenerateCustomFieldUpdate(
                Tables,
                PrimaryKey,
                contractId,
                customFields,
                command.Parameters);

            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery(command);
            return id;
		}

		public void Update(object[] contract)
		{
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspContractUpdate", contract);
		}

        /// <summary>
        /// Runs the stored-procedure update first, then sets the custom fields only when any are
        /// given.
        /// </summary>
        public void Update(object[] contract, List<UserDefinedFieldValueDTO> customFields)
        {
            this.Update(contract);

            if (customFields.Count > 0)
            {
                // Expects the first array element to be the key as a boxed int; any other runtime
                // type makes this cast throw before the custom fields are written.
                int contractId = (int)contract[0];

                // update custom Fields
                ISqlGenerator generator = new SqlGenerator();
                SqlCommand command = new SqlCommand();
				command.CommandText = generator.GenerateCustomFieldUpdate(
					Tables,
					PrimaryKey,
					contractId, 
					customFields,
					command.Parameters);

				DatabaseCustomConnection(m_connectionString).ExecuteNonQuery(command);
            }
        }

		public void Delete(int contractId)
		{
			DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_uspContractDelete", new object[] { contractId });
		}

		/// <summary>
		/// An empty filter asks for every row the paging procedure returns for this user and
		/// constant.
		/// </summary>
		public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize)
		{
			string whereClause = string.Empty;
			
			int modifiedCount = 0;

			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
				new object[] { 
										Tables, 
										PrimaryKey, 
										sortColumn,
										pageNumber,
										pageSize,
										Fields, 
										whereClause,
										Group,
										m_user,
                                        6,
										modifiedCount
					});
		}

		public object CountGetAll()
		{
			// Uses the same empty filter, user and constant as GetAll, so the total matches its
			// pages.
			string whereClause = string.Empty;

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				new object[] { 
										Tables, 
										Fields, 
										whereClause,
										Group,
										m_user,
										6
					});
		}

		public IDataReader GetById(int contractId)
		{
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspContractGetById",
				new object[] { contractId });
		}

		/// <summary>
		/// The caller's filter is passed as is; it must be valid SQL over PRVT columns.
		/// </summary>
		public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
		{
			int modifiedCount = 0;

			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
				new object[] { 
										Tables, 
										PrimaryKey,
										sortColumn,
										pageNumber,
										pageSize,
										Fields, 
										whereClause,
										Group,
										m_user,
										6,
										modifiedCount
					});
		}

		public object CountSearch(string whereClause)
		{
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				new object[] { 
										Tables, 
										Fields, 
										whereClause,
										Group,
										m_user,
										6
					});
		}

		/// <summary>
		/// Example: 15 gives "PRMANR = 15".
		/// </summary>
		public IDataReader GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortColumn, int pageNumber, int pageSize)
		{
			string whereClause = string.Format("PRMANR = {0}", candidateAssignedToProjectId);

			int modifiedCount = 0;
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingGet",
				new object[] { 
										Tables, 
										PrimaryKey,
										sortColumn,
										pageNumber,
										pageSize,
										Fields, 
										whereClause,
										Group,
										m_user,
										6,
										modifiedCount
					});
		}

		public object CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId)
		{
			// Uses the same filter as GetByCandidateAssignedToProject, so the count matches its
			// pages.
			string whereClause = String.Format("PRMANR = {0}", candidateAssignedToProjectId);

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				new object[] { 
										Tables, 
										Fields, 
										whereClause,
										Group,
										m_user,
										6
					});
		}
    }
}
