/*
 * Candidate data access in which create and update each come in two forms, plain or with a list of
 * user-defined field values. Every paged query has a Count twin that takes the same filter without
 * the sort and paging arguments, so the total it returns covers all pages of that query.
 */
using System.Data;
using DorviFen.Common.DTO.Universal;
using System.Collections.Generic;

namespace DorviFen.Server.DataAccess.Candidate.Interface
{
	public interface ICandidateDAO
	{
		object Create(object[] candidate);
		/// <summary>
		/// Same as the plain Create but also receives the user-defined field values; the Update
		/// overload below follows the same pattern.
		/// </summary>
		object Create(object[] candidate, List<UserDefinedFieldValueDTO> customFields);
		void Update(object[] candidate);
		void Update(object[] candidate, List<UserDefinedFieldValueDTO> customFields);
		void Delete(int candidateId);
		IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
		object CountGetAll();
		IDataReader GetById(int candidateId);
		/// <summary>
		/// Filters on first and last name together; CountGetByName must get the same pair for its
		/// total to match these pages.
		/// </summary>
		IDataReader GetByName(string firstName, string lastName, string sortColumn, int pageNumber, int pageSize);
		object CountGetByName(string firstName, string lastName);
		IDataReader GetByPartner(string partner, string sortColumn, int pageNumber, int pageSize);
		object CountGetByPartner(string partner);
		IDataReader GetByCompany(string company, string sortColumn, int pageNumber, int pageSize);
		object CountGetByCompany(string company);
		IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		object CountSearch(string whereClause);
	}
}
