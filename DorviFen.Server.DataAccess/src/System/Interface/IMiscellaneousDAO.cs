namespace DorviFen.Server.DataAccess.System.Interface
{
	public interface IMiscellaneousDAO
	{
		/// <summary>
		/// A single member that takes a time value as a string and returns nothing.
		/// </summary>
		void TestTimeout(string time);
	}
}
