/*
 * Serves paged, searchable reads of client rows, each enriched with location columns, through the
 * shared paging stored procedures. Every call passes the same joined table expression, column list
 * and empty grouping, plus the user name given at construction and a fixed entity code. The list
 * and search readers each have a count method built from the same where clause, which callers use
 * to size their paging.
 */
using System;
using System.Data;
using DorviFen.Server.DataAccess.Lightweight.Interface;
using DorviFen.Server.DataAccess.Base;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DorviFen.Server.DataAccess.Lightweight {
	public class ClientDAO : DAOBase, IClientDAO {

		string m_connectionString;
		
		string m_user;
		
		public ClientDAO(string connectionString, string user) {
			m_connectionString = connectionString;
			m_user = user;
		}
		
		/// <summary>
		/// Left outer joins keep every client row even when its group, company, location or
		/// department id has no match; the unmatched joined columns come back as NULL. KD_COMPANIES
		/// is joined twice under the aliases grp and comp.
		/// </summary>
		private static readonly string Tables =
			  "[dbo].[KD] LEFT OUTER JOIN [dbo].[KD_COMPANIES] grp ON [KD].[GROUP_ID] = grp.[CO_ID] "
			+ "LEFT OUTER JOIN [dbo].[KD_COMPANIES] comp ON [KD].[CO_ID] = comp.[CO_ID] "
			+ "LEFT OUTER JOIN [dbo].[KD_LOC] loc ON [KD].[LOC_ID] = loc.[LOC_ID] "
			+ "LEFT OUTER JOIN [dbo].[KD_DEP] dep ON [KD].[DEP_ID] = dep.[DEP_ID]";
		
		/// <summary>
		/// Only KD columns and location columns are returned; the grp, comp and dep joins add no
		/// selected columns.
		/// </summary>
		private static readonly string Fields = 
			"KD.*, " 
			+ "loc.LOC_NOTE, " 
			+ " loc.STRASSE, loc.STRASSE2, loc.PLZ, " 
			+ "loc.ORT, " 
			+ "loc.BUNDESLAND, loc.LAND, loc.TELEFON0, " 
			+ "loc.TELEFAX0, loc.EMAIL0";
						
		private static readonly string Group = string.Empty;	


		/// <summary>
		/// Sorting and paging happen in the procedure; pageNumber and pageSize are forwarded
		/// unchanged.
		/// </summary>
		public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize) {
			var whereClause = String.Empty;
			var recordsPerPage = 0;

			//3=Client
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 3, recordsPerPage);
		}

		/// <summary>
		/// Returns the procedure's scalar unconverted, so callers must turn it into a number
		/// themselves.
		/// </summary>
		public object CountGetAll() {
			var whereClause = string.Empty;

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 3);
		}

		public IDataReader GetById(int clientId) {
			// clientId is an int, so concatenation yields plain digits, e.g. 42 gives KD.NR = 42.
			// The read then asks for page 1 of size 1, sorted by NR.
			var whereClause = "KD.NR = " + clientId;
			var recordsPerPage = 0;

			//3=Client
			IDataReader reader = DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, "NR", 1, 1, Fields, whereClause, Group, m_user, 3, recordsPerPage);

			return reader;
		}

		public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize) {
			var recordsPerPage = 0;

			//3=Client
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 3, recordsPerPage);
		}

		public object CountSearch(string whereClause) {

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, m_user, 3);
		}

	}
}
