/*
 * Position data access with plain and custom-field forms of create and update. Paged reads by all,
 * client or where clause each have a count, alongside a candidate-aware search and client contact
 * links that are read for many positions at once and changed one pair at a time.
 */
using System.Data;
using System.Collections.Generic;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.DataAccess.Position.Interface
{
	public interface IPositionDAO
	{
		object Create(object[] position);
		object Create(object[] position, List<UserDefinedFieldValueDTO> customFields);
		void Update(object[] position);
		void Update(object[] entity, List<UserDefinedFieldValueDTO> customFields);
		void Delete(int positionId);

        IDataReader GetAll(string sortColumn, int pageNumber, int pageSize);
        object CountGetAll();
        IDataReader GetById(int id);
        IDataReader GetByClient(int clientId, string sortColumn, int pageNumber, int pageSize);
        object CountGetByClient(int clientId);
        IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize);
		/// <summary>
		/// Takes a candidateId and a Fields string besides the usual search arguments, and no count
		/// is declared for this search.
		/// </summary>
		IDataReader SearchWithApplications(int candidateId, string Fields, string whereClause, string sortColumn, int pageNumber, int pageSize);
        object CountSearch(string whereClause);     
		/// <summary>
		/// Accepts an array of position ids, so the contacts for several positions come back in one
		/// reader.
		/// </summary>
		IDataReader GetOtherClientContacts(int[] positionsId);
        /// <summary>
        /// Adds one position-client contact link; DeleteClientContact removes a link given the same
        /// pair.
        /// </summary>
        void AddClientContact(int positionId, int clientId);
        void DeleteClientContact(int positionId, int clientId);
	}
}
