/*
 * An application-level API exception. The parameterless constructor sets error code 0 and an empty
 * message.
 */
namespace DorviFen.Common.DTO.Exceptions
{
    public class DorviFenAPIApplicationException : DorviFenAPIException
    {
        public DorviFenAPIApplicationException()
            : base(0, string.Empty)
        {
        }

        public DorviFenAPIApplicationException(int errorCode, string message)
            : base(errorCode, message)
        {
        }
    }
}
