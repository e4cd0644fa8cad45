namespace DorviFen.Server.DataAccess.System.Interface
{
	/// <summary>
	/// A single insert that takes its values as an object array and returns nothing.
	/// </summary>
	public interface ILogDAO
	{
		void Create(object[] user);
	}
}
