/*
 * Contract data access with plain and custom-field forms of create and update. Paged reads cover
 * all contracts, a where clause or one candidate-to-project assignment, and each has a count that
 * takes that filter without the paging arguments.
 */
using DorviFen.Common.DTO.Universal;
using System.Collections.Generic;
using System.Data;

namespace DorviFen.Server.DataAccess.Contract.Interface
{
	public interface IContractDAO
	{
		object Create(object[] contract);
		object Create(object[] contract, List<UserDefinedFieldValueDTO> customFields);
		void Update(object[] contract);
		void Update(object[] contract, List<UserDefinedFieldValueDTO> customFields);
		void Delete(int contractId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int contractId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
		/// <summary>
		/// Takes the id of a candidate-to-project assignment, the same id that
		/// ICandidateAssignedToProjectDAO creates and deletes.
		/// </summary>
		IDataReader GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId);
	}
}
