/*
 * Declares one operation, TestTimeout, which takes its time value as a string.
 */
namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface IMiscellaneousBLL
    {
        void TestTimeout(string time);
    }
}
