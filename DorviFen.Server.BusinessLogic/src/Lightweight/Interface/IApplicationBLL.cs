/*
 * Declares operations on applications in lightweight form: create, update, delete, lookup by id,
 * and paged lists. The lists cover all applications, a filter string, one candidate or one
 * position. Each paged list has a Count method taking the same filter, which a caller can pair
 * with it to work out the number of pages.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
    public interface IApplicationBLL
    {
        int Create(ApplicationLDTO application);
        void Update(ApplicationLDTO application);
        void Delete(int applicationId);
        List<ApplicationLDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        ApplicationLDTO GetById(int applicationId);
        List<ApplicationLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int CountSearch(string whereClause);
        List<ApplicationLDTO> GetByCandidate(int candidateId, string sortField, int pageNumber, int pageSize);
        int CountGetByCandidate(int candidateId);
        List<ApplicationLDTO> GetByPosition(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetByPosition(int positionId);
    }
}
