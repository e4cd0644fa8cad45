/*
 * Create, update and delete for candidate certificates, plus a paged read limited to one
 * candidateId and a matching count, so callers can page through one candidate's certificates.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateCertificateDAO
	{
		object Create(object[] candidateCertificate);
		void Update(object[] candidateCertificate);
		void Delete(int candidateCertificateId);

		IDataReader GetAll(int candidateId, string sortColumn, int pageNumber, int pageSize);
		object CountGetAll(int candidateId);
		IDataReader GetById(int candidateCertificateId);
	}
}
