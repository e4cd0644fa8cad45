namespace DorviFen.Common.DTO.Exceptions
{
    /// <summary>
    /// A request the API can't serve as asked; answered as a client error like every
    /// DorviFenAPIApplicationException.
    /// </summary>
    public class DorviFenAPINotSupportedException : DorviFenAPIApplicationException
    {
        public DorviFenAPINotSupportedException(int errorCode, string message)
            : base(errorCode, message)
        {
        }
    }
}
