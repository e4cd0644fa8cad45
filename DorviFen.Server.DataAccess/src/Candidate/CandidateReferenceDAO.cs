/*
 * Reads and writes candidate reference rows joined to their candidate row, in one of two table
 * sets chosen at construction. The isSmartCV flag switches the join, field list, key column and
 * procedure-name prefix together to their SCV_ forms, so every later query and procedure call
 * follows that one choice. Lists are paged by a generic procedure, filtered on REFMANR for one
 * candidate, and the caller's sort column is first qualified with the table it comes from.
 */
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    public class CandidateReferenceDAO : DAOBase, ICandidateReferenceDAO
    {
        private string m_connectionString;
        /// <summary>
        /// The inner join keeps only references whose REFMANR matches an MA row, and Fields adds
        /// MA's ERFDATUM, AENDDATUM, CREATOR and LAST_EDITOR to each reference row.
        /// </summary>
        private readonly string Tables = "dbo.MAREF INNER JOIN dbo.MA ON MAREF.REFMANR = MA.NR";
        private readonly string Prefix = string.Empty;
        private readonly string Fields = "MAREF.*, MA.ERFDATUM, MA.AENDDATUM, MA.CREATOR, MA.LAST_EDITOR";
        private readonly string PrimaryKey = "MAREF.REFNO";
        private static readonly string Group = string.Empty;

        public CandidateReferenceDAO(string connectionString, bool isSmartCV)
        {
            m_connectionString = connectionString;

            if (isSmartCV)
            {
                Tables = "dbo.SCV_MAREF INNER JOIN dbo.SCV_MA ON SCV_MAREF.REFMANR = SCV_MA.NR";
                Prefix = "SCV_";
                Fields = "SCV_MAREF.*, SCV_MA.ERFDATUM, SCV_MA.AENDDATUM, SCV_MA.CREATOR, SCV_MA.LAST_EDITOR";
                PrimaryKey = "SCV_MAREF.REFNO";
            }
        }

        /// <summary>
        /// The four columns selected from the MA side of the join get the MA qualifier and any
        /// other name gets MAREF. Example: with isSmartCV, "ERFDATUM" becomes "SCV_MA.ERFDATUM";
        /// without it, "REFNO" becomes "MAREF.REFNO".
        /// </summary>
        private string AddPrefixToSortColumn(string sortColumn)
        {
            // Matching is case-sensitive, so "erfdatum" falls through to the MAREF branch; a null
            // sortColumn throws here.
            if (sortColumn.Equals("ERFDATUM", global::System.StringComparison.InvariantCulture)
                || sortColumn.Equals("AENDDATUM", global::System.StringComparison.InvariantCulture)
                || sortColumn.Equals("CREATOR", global::System.StringComparison.InvariantCulture)
                || sortColumn.Equals("LAST_EDITOR", global::System.StringComparison.InvariantCulture))
            {
                return Prefix + "MA." + sortColumn;
            }

            return Prefix + "MAREF." + sortColumn;
        }

        public object Create(object[] reference)
        {

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_usp" + Prefix + "CandidatesReferenceInsert", reference);
        }

        public void Update(object[] reference)
        {

            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesReferenceUpdate", reference);
        }

        public void Delete(int candidateReferenceId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesReferenceDelete", candidateReferenceId);
        }
     

        public IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // Example: candidateId 9 gives "MAREF.[REFMANR] = 9", or "SCV_MAREF.[REFMANR] = 9"
            // with isSmartCV.
            var where = Prefix + "MAREF.[REFMANR] = " + candidateId.ToString();
            int total = 0;

            // The sort column is qualified before the call, while PrimaryKey is already qualified
            // by the constructor's choice.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader(
                "REST_uspUniversalPagingGet", 
                Tables, PrimaryKey, AddPrefixToSortColumn(sortColumn), pageNumber, pageSize, Fields, where, Group, null, null, total);
        }

        public object CountGetAll(int candidateId)
        {
            var where = Prefix + "MAREF.[REFMANR] = " + candidateId.ToString();

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet", 
                Tables, Fields, where, Group, null, null);
        }

        public IDataReader GetById(int referenceId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_usp" + Prefix + "CandidatesReferenceGetById", referenceId);
        }    
    }
}
