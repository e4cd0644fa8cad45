/*
 * Client data access: create and update, with or without user-defined field values, paged reads
 * and searches paired with counts, hierarchy checks and counts over nullable group, company,
 * location and department ids, and system group membership.
 */
using System.Data;
using DorviFen.Common.DTO.Universal;
using System.Collections.Generic;

namespace DorviFen.Server.DataAccess.Client.Interface
{
	public interface IClientDAO
	{
		object Create(object[] client);
		object Create(object[] client, List<UserDefinedFieldValueDTO> customFields);
		void Update(object[] client);
		void Update(object[] client, List<UserDefinedFieldValueDTO> customFields);
		void Delete(int clientId);

		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int clientId);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
		IDataReader ExtendedSearch(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountExtendedSearch(string whereClause);
		/// <summary>
		/// Takes all four hierarchy levels as nullable ids, so a level can be left null, and
		/// returns an untyped scalar that the caller has to convert.
		/// </summary>
		object IsGroupHierarchyValid(int? groupId, int? companyId, int? locationId, int? departmentId);
		object CountGetByCorporateGroup(int? groupId);
		object CountGetByCompany(int? companyId);
		object CountGetByLocation(int? locationId);
		object CountGetByDepartment(int? departmentId);
		/// <summary>
		/// Membership changes one client-group pair per call; RemoveFromSystemGroup takes the same
		/// pair of ids to undo it.
		/// </summary>
		void AddToSystemGroup(int clientId, int groupId);
		void RemoveFromSystemGroup(int clientId, int groupId);
	}
}
