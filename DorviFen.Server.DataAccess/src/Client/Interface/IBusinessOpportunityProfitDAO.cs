/*
 * A paged search by where clause, plus a count that takes the same clause.
 */
using System.Data;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface IBusinessOpportunityProfitDAO
	{
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
