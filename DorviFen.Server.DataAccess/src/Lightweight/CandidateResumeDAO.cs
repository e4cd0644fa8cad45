/*
 * Reads [dbo].[MA] rows together with the CV column from [dbo].[MACV]. A left outer join on NR
 * keeps MA rows that have no MACV row, with CV null. Rows come from the composite-key paging
 * procedure and counts from the plain count procedure, both called with m_user and the constant 2.
 */
using System;
using System.Data;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.DataAccess.Lightweight
{
	public class CandidateResumeDAO : DAOBase, ICandidateResumeDAO
	{
		private static readonly string Tables = "[dbo].[MA] LEFT OUTER JOIN [dbo].[MACV] ON [MA].[NR] = [MACV].[NR]";
		/// <summary>
		/// The join on NR brings in both tables, so only MA's columns and the single CV column are
		/// selected.
		/// </summary>
		private static readonly string Fields = "MA.*, MACV.CV";
        private static readonly string Group = string.Empty;
		private string m_connectionString;
		private string m_user;

        public CandidateResumeDAO(string connectionString, string user)
		{
			m_connectionString = connectionString;
			m_user = user;
		}

		public IDataReader GetById(int candidateId)
		{
            // Qualified with MA because NR exists in both joined tables, and a bare NR would be
            // ambiguous. Example: 12 gives "MA.NR = 12".
            string whereClause = String.Format("MA.NR = {0}", candidateId);

            int modifiedCount = 0;

            // Asks for page 1 with page size 1 and passes "NR" in the slot where Search passes its
            // sort column.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				new object[] { 
				                Tables,				                
                                "NR",
                                1,
                                1,
				                Fields, 
				                whereClause,
				                Group,
				                m_user,
                                2,
				                modifiedCount
				                });
		}

		public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize)
		{
            int modifiedCount = 0;
			// This procedure takes no separate primary-key argument, so the sort column follows
			// the table text directly.
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				new object[] { 
				                Tables,				                
				                sortColumn,
				                pageNumber,
				                pageSize,
				                Fields, 
                                 whereClause,
                                 Group,
                                 m_user,
                                 2,
                                 modifiedCount
				                });
		}

		public object CountSearch(string whereClause)
		{
			// Uses the same table and filter text as Search, but through the plain count
			// procedure.
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				new object[] { 
				                Tables, 
                                 Fields, 
                                 whereClause,
                                 Group,
                                 m_user,
                                 2
				                });
		}
	}
}
