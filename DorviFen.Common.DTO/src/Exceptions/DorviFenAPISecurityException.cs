/*
 * Passes only a code and a message to DorviFenAPIException, so its exception chain is empty.
 */
namespace DorviFen.Common.DTO.Exceptions
{
    public class DorviFenAPISecurityException : DorviFenAPIException
    {
        public DorviFenAPISecurityException(int errorCode, string message)
            : base(errorCode, message)
        {
        }
    }
}
