/*
 * Declares contact operations shared across modules. Most members take a DorviFenModule to pick
 * the module and, for lists, a parent id within it. Paged lists cover all contacts of a parent,
 * those between two dates, or a filter string, each with a Count method taking the same filter.
 * MiniSearch returns unpaged MiniDTO<int> items.
 */
using System;
using System.Collections.Generic;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Universal.Interface
{
    /// <summary>
    ///  Contact Business Logic Layer
    /// </summary>
    public interface IContactBLL
    {
        /// <summary>
        /// Create and Update take no module argument, unlike every other member here.
        /// </summary>
        int Create(ContactDTO contact);
        void Update(ContactDTO contact);
        void Delete(DorviFenModule module, int contactId);
        List<ContactDTO> GetAll(DorviFenModule module, int parentId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(DorviFenModule module, int parentId);
        List<ContactDTO> GetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate, string sortField, int pageNumber, int pageSize);
        int CountGetByDate(DorviFenModule module, int parentId, DateTime fromDate, DateTime toDate);
        ContactDTO GetById(DorviFenModule module, int contactId);
        List<ContactDTO> Search(DorviFenModule module, string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(DorviFenModule module, string whereClause);
        /// <summary>
        /// Takes no paging arguments; the caller names the fields and a separator string.
        /// </summary>
        List<MiniDTO<int>> MiniSearch(DorviFenModule module, string whereClause, string fields, string separator, string sortField);
    }
}
