/*
 * Reads and writes candidate certificate rows in one of two table sets chosen once in the
 * constructor. With isSmartCV false it uses MACERT and the REST_usp…Certificate procedures; with
 * true it uses dbo.SCV_MACERT and procedures named with the SCV_ prefix. Lists and counts are
 * filtered on CERTMANR for one candidate, while insert, update, delete and lookup by id call the
 * named procedures.
 */
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.DataAccess.Candidate
{
    public class CandidateCertificateDAO : DAOBase, ICandidateCertificateDAO
    {
        private string m_connectionString;
        private readonly string Tables = "MACERT";
        private readonly string Prefix = string.Empty;
        private readonly string Fields = "*";
        private static readonly string Group = string.Empty;        

        /// <summary>
        /// Readonly fields can still be assigned here, so the isSmartCV choice holds for the
        /// object's whole life; Fields stays "*" either way.
        /// </summary>
        public CandidateCertificateDAO(string connectionString, bool isSmartCV)
        {
            m_connectionString = connectionString;

            if (isSmartCV)
            {
                Tables = "dbo.SCV_MACERT";
                Prefix = "SCV_";
                Fields = "*";
            }
        }

        public object Create(object[] candidateCertificate)
        {

            // Example: with isSmartCV the name becomes "REST_uspSCV_CandidatesCertificateInsert",
            // without it "REST_uspCandidatesCertificateInsert".
            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_usp" + Prefix + "CandidatesCertificateInsert", candidateCertificate);
        }

        public void Update(object[] candidateCertificate)
        {

            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesCertificateUpdate", candidateCertificate);
        }

        public void Delete(int candidateCertificateId)
        {
            DatabaseCustomConnection(m_connectionString).ExecuteNonQuery("REST_usp" + Prefix + "CandidatesCertificateDelete", candidateCertificateId);
        }
     

        public IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize)
        {
            // Example: candidateId 5 gives "CERTMANR = 5", the same text CountGetAll builds.
            var where = string.Format("CERTMANR = {0}", candidateId);
            int total = 0;

            // Rows come from the composite-key paging procedure while the count uses the generic
            // count procedure; both get the same table, field list and filter.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader(
                "REST_uspUniversalPagingCompositePKGet",
                Tables, sortColumn, pageNumber, pageSize, Fields, where, Group, null, null, total);
        }

        public object CountGetAll(int candidateId)
        {
            var where = string.Format("CERTMANR = {0}", candidateId);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
                    Tables, Fields, where, Group, null, null);
        }

        public IDataReader GetById(int candidateCertificateId)
        {
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_usp" + Prefix + "CandidatesCertificateGetById", candidateCertificateId);
        }
    }
}
