/*
 * Declares a single operation that creates a log entry from a LogDTO.
 */
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface ILogBLL
    {
        void Create(LogDTO user);
    }
}
