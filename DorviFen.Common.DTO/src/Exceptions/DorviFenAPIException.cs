using System;
using System.Collections.Generic;

namespace DorviFen.Common.DTO.Exceptions
{
    /// <summary>
    /// An error of the API with the code that the client gets, and the exceptions that led to it.
    /// </summary>
    public class DorviFenAPIException : Exception
    {
        public DorviFenAPIException(int errorCode, string message)
            : this(errorCode, message, new Exception[0])
        {
        }

        public DorviFenAPIException(int errorCode, string message, params Exception[] chain)
            : base(message)
        {
            ErrorCode = errorCode;
            ExceptionChain = chain ?? new Exception[0];
        }

        public int ErrorCode { get; private set; }

        public IEnumerable<Exception> ExceptionChain { get; private set; }
    }
}
