/*
 * Declares document operations scoped by DorviFenModule: create, and delete one document or all
 * under a parent. It also declares paged directory listings per parent or by filter string with
 * counts, lookups by id or file name, and plain text extraction. There is no Update member.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Universal.Interface
{
    /// <summary>
    ///  Document Business Logic Layer
    /// </summary>
    public interface IDocumentBLL
    {
        int Create(DocumentDTO document);
        void Delete(DorviFenModule module, int documentId);
        void DeleteAllByParent(DorviFenModule module, int parentId);
        List<DocumentDTO> GetDirList(DorviFenModule module, int parentId, string sortField, int pageNumber, int pageSize);
        int CountGetDirList(DorviFenModule module, int parentId);
        /// <summary>
        /// GetById and GetByName both take an isReadOnly flag alongside their keys.
        /// </summary>
        DocumentDTO GetById(DorviFenModule module, int documentId, bool isReadOnly);
        DocumentDTO GetByName(DorviFenModule module, int parentId, string fileName, bool isReadOnly);
        List<DocumentDTO> SearchDirList(DorviFenModule module, string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearchDirList(DorviFenModule module, string whereClause);
        /// <summary>
        /// Overloaded: one form takes a DocumentDTO already in hand, the other a module and a
        /// document id.
        /// </summary>
        string GetPlainText(DocumentDTO document);
        string GetPlainText(DorviFenModule module, int documentId);
    }
}
