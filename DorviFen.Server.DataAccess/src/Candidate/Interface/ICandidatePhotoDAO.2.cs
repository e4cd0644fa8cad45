/*
 * Photo create, update and delete, with a lookup by id only; no listing or count is declared.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidatePhotoDAO
	{
		object Create(object[] photo);
		void Update(object[] photo);
		void Delete(int photoId);

		IDataReader GetById(int photoId);
	}
}
