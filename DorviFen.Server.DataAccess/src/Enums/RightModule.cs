/*
 * Module numbers with explicit values, so reordering the members leaves their numbers unchanged;
 * no member has the value 5.
 */
namespace DorviFen.Server.DataAccess.Enums
{
	public enum RightModule
	{
		Application = 1,
		Candiate = 2,
		Client = 3,
		Position = 4,
		Contract = 6,
		SmartCV = 300,
		CandidatePosition = 301,
		OfferedCandidate = 302
	}
}
