/*
 * Read-only position queries. They cover all positions, one client, a where clause, positions
 * newly assigned to a user after a start time, and critical positions for a user. Every paged read
 * has a count that takes the same filter without the sort and paging arguments.
 */
using System;
using System.Data;

namespace DorviFen.Server.DataAccess.Lightweight.Interface
{
	public interface IPositionDAO
	{
        IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
        object CountGetAll();
        IDataReader GetById(int id);
        IDataReader GetByClient(int clientId, string sortColumn, int pageNumber, int pageSize);
        object CountGetByClient(int clientId);
        IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
        object CountSearch(string whereClause);
        IDataReader GetNewlyAssigned(DateTime startTime, string user, string sortColumn, int pageNumber, int pageSize);
        object CountGetNewlyAssigned(DateTime startTime, string user);
        /// <summary>
        /// Unlike GetNewlyAssigned, startTime is nullable here, so the call can be made without a
        /// start time.
        /// </summary>
        IDataReader GetCritical(DateTime? startTime, string user, string sortColumn, int pageNumber, int pageSize);
        object CountGetCritical(DateTime? startTime, string user);
	}
}
