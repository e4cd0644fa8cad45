/*
 * Declares business logic for timesheet document records: create, update and delete, lookup by int
 * id, and three paged list queries. Each list query takes a sort field, page number and page size.
 * Each has a Count method that takes the same filter without those three arguments.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Contract;

namespace DorviFen.Server.BusinessLogic.Contract.Interface
{
    public interface ITimesheetDocumentOnlyBLL
    {
        int Create(TimesheetDocumentOnlyDTO timesheetDocumentOnly);
        /// <summary>
        /// Takes the same argument as Create and also returns an int.
        /// </summary>
        int CreateForMonth(TimesheetDocumentOnlyDTO timesheetDocumentOnly);
        void Update(TimesheetDocumentOnlyDTO timesheetDocumentOnly);
        void Delete(int timesheetDocumentOnlyId);
        List<TimesheetDocumentOnlyDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        /// <summary>
        /// Year and month are passed as separate ints. CountGetByProjectAndCandidateAndMonthDate
        /// takes the same four filter values without sort and paging.
        /// </summary>
        List<TimesheetDocumentOnlyDTO> GetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month, string sortField, int pageNumber, int pageSize);
        int CountGetByProjectAndCandidateAndMonthDate(int projectId, int candidateId, int year, int month);
        TimesheetDocumentOnlyDTO GetById(int timesheetDocumentOnlyId);
        List<TimesheetDocumentOnlyDTO> GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortField, int pageNumber, int pageSize);
        int CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId);
    }
}
