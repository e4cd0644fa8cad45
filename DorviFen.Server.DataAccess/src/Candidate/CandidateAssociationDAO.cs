/*
 * Reads and writes candidate association rows, either in the MAAFF/MA tables or, when constructed
 * with isSmartCV set, in their SCV_-prefixed twins. The constructor picks the table set once.
 * Every method then builds stored procedure names and paging arguments from the Prefix, Tables,
 * Fields and PrimaryKey fields, so one instance never mixes the two sets. Create, Update, Delete
 * and GetById call per-entity procedures. GetAll and CountGetAll share generic paging procedures
 * with the same join, field list and candidate filter, so counts and pages agree.
 */
#region namespaces

using System;
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

#endregion

namespace DorviFen.Server.DataAccess.Candidate
{
    public class CandidateAssociationDAO : DAOBase, ICandidateAssociationDAO
    {
        /// <summary>
        /// Join used by both paging calls; only MAAFF rows whose AFFMANR matches an MA.NR are
        /// returned.
        /// </summary>
        private readonly string Tables = "dbo.MAAFF INNER JOIN dbo.MA ON MAAFF.AFFMANR = MA.NR";
        private readonly string Prefix = string.Empty;

        // Note: Never select * as there is a LOB breaking the base!
        private readonly string Fields = "MAAFF.*, MA.ERFDATUM, MA.AENDDATUM, MA.CREATOR, MA.LAST_EDITOR";
        private readonly string PrimaryKey = "MAAFF.AFFNO";
        private static readonly string Group = string.Empty;

        private string m_connectionString;

        #region constructor

        /// <summary>
        /// The readonly fields start with the MAAFF/MA values and are overwritten here only for the
        /// SCV_ variant; C# allows readonly instance fields to be assigned inside a constructor.
        /// </summary>
        public CandidateAssociationDAO(string connectionString, bool isSmartCV)
        {
            m_connectionString = connectionString;

            if (isSmartCV)
            {
                Tables = "dbo.SCV_MAAFF INNER JOIN dbo.SCV_MA ON SCV_MAAFF.AFFMANR = SCV_MA.NR";
                Prefix = "SCV_";
                Fields = "SCV_MAAFF.*, SCV_MA.ERFDATUM, SCV_MA.AENDDATUM, SCV_MA.CREATOR, SCV_MA.LAST_EDITOR";
                PrimaryKey = "SCV_MAAFF.AFFNO";
            }
        }
        #endregion


        /// <summary>
        /// Qualifies a bare column name so the sort works on the join: the four MA columns listed
        /// in Fields map to MA, and anything else maps to MAAFF. With the SCV_ prefix, "ERFDATUM"
        /// gives "SCV_MA.ERFDATUM" and "AFFNO" gives "SCV_MAAFF.AFFNO". The comparison is
        /// case-sensitive, so "erfdatum" falls through to MAAFF, and a null sortColumn throws.
        /// </summary>
        private string AddPrefixToSortColumn(string sortColumn)
        {
            if (sortColumn.Equals("ERFDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("AENDDATUM", StringComparison.InvariantCulture) ||
                sortColumn.Equals("CREATOR", StringComparison.InvariantCulture) ||
                sortColumn.Equals("LAST_EDITOR", StringComparison.InvariantCulture))
                return Prefix + "MA." + sortColumn;

            return Prefix + "MAAFF." + sortColumn;
        }

        #region ICandidateAssociationDAO

        public object Create(object[] association)
        {
            // The prefix goes inside the procedure name, e.g.
            // "REST_uspSCV_CandidatesAssociationInsert". The array supplies the procedure's
            // parameter values in order, and the scalar the procedure returns is handed back
            // unchanged.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_usp" + Prefix + "CandidatesAssociationInsert", association);
        }

        public void Update(object[] association)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesAssociationUpdate", association);
        }

        public void Delete(int candidateAssociationId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesAssociationDelete", candidateAssociationId);
        }

        public IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // With candidateId 42 and no prefix this yields "MAAFF.[AFFMANR] = 42"; the prefix
            // keeps the qualifier in step with the chosen table set.
            string whereClause = Prefix + "MAAFF.[AFFMANR] = " + candidateId;
            const int userIDFilter = 0;
            return DatabaseCustomConnection(m_connectionString).ExecuteReader(
                                                                            "REST_uspUniversalPagingGet"
                                                                            , Tables
                                                                            , PrimaryKey
                                                                            , AddPrefixToSortColumn(sortColumn)
                                                                            , pageNumber
                                                                            , pageSize
                                                                            , Fields
                                                                            , whereClause
                                                                            , Group
                                                                            , null
                                                                            , null
                                                                            , userIDFilter
                                                                            );
        }

        public object CountGetAll(int candidateId)
        {
            string whereClause = Prefix + "MAAFF.[AFFMANR] = " + candidateId;
            // Uses the same Tables, Fields, whereClause and Group as GetAll, so the count covers
            // exactly the rows GetAll pages through. The two trailing nulls fill the slots where
            // other DAOs here pass a user name and 301.
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", Tables, Fields, whereClause, Group, null, null);
        }

        public IDataReader GetById(int associationId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_usp" + Prefix + "CandidatesAssociationGetById", associationId);
        }
        #endregion
    }
}
