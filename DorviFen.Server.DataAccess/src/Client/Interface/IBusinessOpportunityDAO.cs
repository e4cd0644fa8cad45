/*
 * Paged business opportunity searches, either by a where clause or by client system group, a
 * from/to date window and a list of users. Each search has a count that takes the same filter
 * without the paging arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface IBusinessOpportunityDAO
	{
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
		IDataReader GetByClientSystemGroup(string systemGroup, DateTime from, DateTime to, List<string> users,
			string sortColumn, int pageNumber, int pageSize);
		object CountGetByClientSystemGroup(string systemGroup, DateTime from, DateTime to, List<string> users);
	}
}
