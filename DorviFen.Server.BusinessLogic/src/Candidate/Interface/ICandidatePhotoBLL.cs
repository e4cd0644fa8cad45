/*
 * Declares photo operations by photo id. Here Create returns nothing, so callers get no new id
 * back.
 */
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;

using DorviFen.Common.DTO.Candidate;

namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidatePhotoBLL
    {
        void      Create(CandidatePhotoDTO photo);
        void      Update(CandidatePhotoDTO photo);
        void      Delete(int photoId);
        CandidatePhotoDTO       GetById(int photoId);
    }
}
