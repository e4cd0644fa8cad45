using System;
using System.Diagnostics;

namespace DorviFen.Common.DTO.Helper
{
    public static class DebugUtility
    {
        /// <summary>
        /// Writes the exception with its inner exceptions to the trace log.
        /// </summary>
        public static void DumpException(Exception exception)
        {
            Trace.TraceError(exception == null ? "(no exception)" : exception.ToString());
        }
    }
}
