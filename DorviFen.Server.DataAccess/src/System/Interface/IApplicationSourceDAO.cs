/*
 * A single lookup that returns an untyped scalar, not a reader, from an assigned-candidate id and
 * three strings.
 */
namespace DorviFen.Server.DataAccess.System.Interface
{
	public interface IApplicationSourceDAO
	{
		object GetById(int positionAssignedCandidateId, string byEmail, string byMail, string consultant);
	}
}
