/*
 * Exposes the contract area as service operations: contracts, projects, candidate assignments to
 * projects, tables of hours, timesheets and timesheet documents. Each operation builds a fresh
 * business-logic object and hands it the request's arguments. String ids taken from the route are
 * turned into integers through ServiceHelper.ParseIntId before the logic call, and free-text
 * filter clauses are URL-decoded first. Sort fields and paging values pass through unchanged, and
 * most list operations have a count operation taking the same filter. The only field is the static
 * route name, so operations share no state and can be called in any order.
 */
using System.Collections.Generic;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.BusinessLogic.Contract;
using DorviFen.Server.Service.Helper;
using System.ServiceModel.Activation;
using System.Web;
using System.IdentityModel.Selectors;
using DorviFen.Server.Service.Security;
using System.ServiceModel;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// These attributes make WCF build a new ContractService for every call, permit ASP.NET
    /// compatibility mode, and attach the error behavior with HttpErrorHandler. Together with the
    /// factory methods below, nothing created here outlives one request.
    /// </summary>
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ContractService : IContractService
    {
        /// <summary>
        /// Global registers this service under this path segment and also lists it in
        /// Global.Routes. Changing the value moves every operation of this service to a new URL
        /// prefix.
        /// </summary>
        public static readonly string Route = "Contract";

        /// <summary>
        /// Each factory returns a new logic object on every call, so no logic instance is shared
        /// between operations or requests. Swapping an implementation only means changing its
        /// factory.
        /// </summary>
        private IContractBLL CreateContractLogic()
        {
            return new ContractBLL();
        }

        private IProjectBLL CreateProjectLogic()
        {
            return new ProjectBLL();
        }

        private ICandidateAssignedToProjectBLL CreateCandidateAssignedToProjectLogic()
        {
            return new CandidateAssignedToProjectBLL();
        }

        private ITableOfHoursBLL CreateTableOfHoursLogic()
        {
            return new TableOfHoursBLL();
        }

        private ITimesheetBLL CreateTimesheetLogic()
        {
            return new TimesheetBLL();
        }

        private ITimesheetDocumentOnlyBLL CreateTimesheetDocumentOnlyLogic()
        {
            return new TimesheetDocumentOnlyBLL();
        }

        /// <summary>
        /// The DTO is passed on as received, and the caller gets back whatever int the contract
        /// logic's Create yields.
        /// </summary>
        public int ContractCreate(ContractDTO contract)
        {
            var contractLogic = CreateContractLogic();
            return contractLogic.Create(contract);
        }

        public void ContractUpdate(string id, ContractDTO contract)
        {
            var contractLogic = CreateContractLogic();
            // The parsed id is not kept: ParseIntId runs before the update, but Update receives
            // only the DTO, not this id.
            ServiceHelper.ParseIntId(id);
            contractLogic.Update(contract);
        }

        public void ContractDelete(string id)
        {
            var contractLogic = CreateContractLogic();
            // Delete needs the numeric form, so a route value of "42" reaches the logic as 42.
            int idRes = ServiceHelper.ParseIntId(id);
            contractLogic.Delete(idRes);
        }

        /// <summary>
        /// Sort and paging values go to the logic untouched. This layer sets no defaults and checks
        /// no ranges, so a zero or negative page value reaches GetAll exactly as sent.
        /// </summary>
        public List<ContractDTO> ContractGetAll(string sortField, int pageNumber, int pageSize)
        {
            var contractLogic = CreateContractLogic();
            return contractLogic.GetAll(sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Takes no filter, matching ContractGetAll, so the two form the list-and-total pair for
        /// unfiltered paging.
        /// </summary>
        public int ContractCountGetAll()
        {
            var contractLogic = CreateContractLogic();
            return contractLogic.CountGetAll();
        }

        public ContractDTO ContractGetById(string id)
        {
            var contractLogic = CreateContractLogic();
            // The route id is parsed before lookup, and the result of GetById is returned as is.
            int idRes = ServiceHelper.ParseIntId(id);
            return contractLogic.GetById(idRes);
        }
        public List<ContractDTO> ContractGetByCandidateAssignedToProject(string id, string sortField, int pageNumber, int pageSize)
        {
            var contractLogic = CreateContractLogic();
            // The candidate-assignment id is parsed inline; the count operation below parses the
            // same id the same way, so list and total describe one set.
            return contractLogic.GetByCandidateAssignedToProject(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }
        public int ContractCountGetByCandidateAssignedToProject(string id)
        {
            var contractLogic = CreateContractLogic();
            return contractLogic.CountGetByCandidateAssignedToProject(ServiceHelper.ParseIntId(id));
        }
        public List<ContractDTO> ContractSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // The clause arrives URL-encoded and is decoded here, so "Status%3D1" becomes
            // "Status=1" and '+' turns into a space. The count and mini variants decode the same
            // way, so a client must encode the clause identically for all three.
            string whereClauseConverted = HttpUtility.UrlDecode(whereClause);
            var contractLogic = CreateContractLogic();
            return contractLogic.Search(whereClauseConverted, sortField, pageNumber, pageSize);
        }

        public int ContractCountSearch(string whereClause)
        {
            string whereClauseConverted = HttpUtility.UrlDecode(whereClause);
            var contractLogic = CreateContractLogic();
            return contractLogic.CountSearch(whereClauseConverted);
        }

        /// <summary>
        /// Only whereClause is decoded; fields, separator and sortField reach MiniSearch raw, so
        /// any encoding in them arrives at the logic unchanged.
        /// </summary>
        public List<MiniDTO<int>> ContractMiniSearch(string whereClause, string fields, string separator, string sortField)
        {
            string whereClauseConverted = HttpUtility.UrlDecode(whereClause);
            var contractLogic = CreateContractLogic();
            return contractLogic.MiniSearch(whereClauseConverted, fields, separator, sortField);
        }

        /// <summary>
        /// Project operations repeat the contract pattern, with a fresh ProjectBLL for each call.
        /// </summary>
        public int ProjectCreate(ProjectDTO project)
        {
            var projectLogic = CreateProjectLogic();
            return projectLogic.Create(project);
        }

        public void ProjectUpdate(string id, ProjectDTO project)
        {
            var projectLogic = CreateProjectLogic();
            // As in ContractUpdate, the id is parsed and then dropped, and Update receives only
            // the DTO.
            ServiceHelper.ParseIntId(id);
            projectLogic.Update(project);
        }

        public void ProjectDelete(string id)
        {
            var projectLogic = CreateProjectLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            projectLogic.Delete(idRes);
        }

        public List<ProjectDTO> ProjectGetAll(string sortField, int pageNumber, int pageSize)
        {
            var projectLogic = CreateProjectLogic();
            return projectLogic.GetAll(sortField, pageNumber, pageSize);
        }

        public int ProjectCountGetAll()
        {
            var projectLogic = CreateProjectLogic();
            return projectLogic.CountGetAll();
        }

        public List<ProjectDTO> ProjectGetByCandidate(string candidateId, string sortField, int pageNumber, int pageSize)
        {
            var projectLogic = CreateProjectLogic();
            // The candidate id is parsed into candidateIdRes before the logic call;
            // ProjectCountGetByCandidate parses it the same way so its total matches this list.
            int candidateIdRes = ServiceHelper.ParseIntId(candidateId);
            return projectLogic.GetByCandidate(candidateIdRes, sortField, pageNumber, pageSize);
        }

        public int ProjectCountGetByCandidate(string candidateId)
        {
            var projectLogic = CreateProjectLogic();
            int candidateIdRes = ServiceHelper.ParseIntId(candidateId);
            return projectLogic.CountGetByCandidate(candidateIdRes);
        }

        public ProjectDTO ProjectGetById(string id)
        {
            var projectLogic = CreateProjectLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            return projectLogic.GetById(idRes);
        }

        /// <summary>
        /// Assignment operations follow the same pattern and can be listed by project, by candidate
        /// or by a decoded filter.
        /// </summary>
        public int CandidateAssignedToProjectCreate(CandidateAssignedToProjectDTO candidateAssignedToProject)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.Create(candidateAssignedToProject);
        }

        public void CandidateAssignedToProjectUpdate(string id, CandidateAssignedToProjectDTO candidateAssignedToProject)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            // The id is parsed and dropped here as well; Update sees only the DTO.
            ServiceHelper.ParseIntId(id);
            candidateAssignedToProjectLogic.Update(candidateAssignedToProject);
        }

        public void CandidateAssignedToProjectDelete(string id)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            candidateAssignedToProjectLogic.Delete(idRes);
        }

        public List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectGetAll(string sortField, int pageNumber, int pageSize)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.GetAll(sortField, pageNumber, pageSize);
        }

        public int CandidateAssignedToProjectCountGetAll()
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.CountGetAll();
        }

        public CandidateAssignedToProjectDTO CandidateAssignedToProjectGetById(string id)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            return candidateAssignedToProjectLogic.GetById(idRes);
        }

        public List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectGetByProject(string id, string sortField, int pageNumber, int pageSize)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            // The project id is parsed inline; the count below takes the same id so its total
            // describes the same set.
            return candidateAssignedToProjectLogic.GetByProject(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }

        public int CandidateAssignedToProjectCountGetByProject(string id)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.CountGetByProject(ServiceHelper.ParseIntId(id));
        }

        public List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectGetByCandidate(string id, string sortField, int pageNumber, int pageSize)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.GetByCandidate(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }

        public int CandidateAssignedToProjectCountGetByCandidate(string id)
        {
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.CountGetByCandidate(ServiceHelper.ParseIntId(id));
        }

        public List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // Decodes the filter exactly like ContractSearch before passing it to the assignment
            // logic.
            string whereClauseConverted = HttpUtility.UrlDecode(whereClause);
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.Search(whereClauseConverted, sortField, pageNumber, pageSize);
        }

        public int CandidateAssignedToProjectCountSearch(string whereClause)
        {
            string whereClauseConverted = HttpUtility.UrlDecode(whereClause);
            var candidateAssignedToProjectLogic = CreateCandidateAssignedToProjectLogic();
            return candidateAssignedToProjectLogic.CountSearch(whereClauseConverted);
        }

        /// <summary>
        /// Table-of-hours operations follow the same pattern and can also be listed per contract
        /// id.
        /// </summary>
        public int TableOfHoursCreate(TableOfHoursDTO tableOfHours)
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            return tableOfHoursLogic.Create(tableOfHours);
        }

        public void TableOfHoursUpdate(string id, TableOfHoursDTO tableOfHours)
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            // The id is parsed and dropped; Update receives only the DTO.
            ServiceHelper.ParseIntId(id);
            tableOfHoursLogic.Update(tableOfHours);
        }

        public void TableOfHoursDelete(string id)
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            tableOfHoursLogic.Delete(idRes);
        }

        public List<TableOfHoursDTO> TableOfHoursGetAll(string sortField, int pageNumber, int pageSize)
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            return tableOfHoursLogic.GetAll(sortField, pageNumber, pageSize);
        }

        public int TableOfHoursCountGetAll()
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            return tableOfHoursLogic.CountGetAll();
        }

        public TableOfHoursDTO TableOfHoursGetById(string id)
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            return tableOfHoursLogic.GetById(idRes);
        }
        public List<TableOfHoursDTO> TableOfHoursGetByContract(string id, string sortField, int pageNumber, int pageSize)
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            // The contract id is parsed inline, and TableOfHoursCountGetByContract uses it the
            // same way for the matching total.
            return tableOfHoursLogic.GetByContract(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }
        public int TableOfHoursCountGetByContract(string id)
        {
            var tableOfHoursLogic = CreateTableOfHoursLogic();
            return tableOfHoursLogic.CountGetByContract(ServiceHelper.ParseIntId(id));
        }

        /// <summary>
        /// Unlike the other Create operations this returns nothing, so the caller receives no id
        /// from it.
        /// </summary>
        public void TimesheetCreate(TimesheetDTO timesheet)
        {
            var timesheetLogic = CreateTimesheetLogic();
            timesheetLogic.Create(timesheet);
        }

        public void TimesheetUpdate(string timesheetDocumentOnlyId, string year, string month, string day, TimesheetDTO timesheet)
        {
            var timesheetLogic = CreateTimesheetLogic();
            // Timesheet entries are addressed by four route values: document id, year, month and
            // day. Each one is parsed here and then dropped, and Update receives only the DTO.
            ServiceHelper.ParseIntId(timesheetDocumentOnlyId);
            ServiceHelper.ParseIntId(year);
            ServiceHelper.ParseIntId(month);
            ServiceHelper.ParseIntId(day);
            timesheetLogic.Update(timesheet);
        }

        public void TimesheetDelete(string timesheetDocumentOnlyId, string year, string month, string day)
        {
            var timesheetLogic = CreateTimesheetLogic();
            // All four values are parsed in argument order and passed together as the entry's key.
            // No date range check happens at this layer, so a month of "13" reaches Delete as 13.
            timesheetLogic.Delete(ServiceHelper.ParseIntId(timesheetDocumentOnlyId), ServiceHelper.ParseIntId(year), ServiceHelper.ParseIntId(month), ServiceHelper.ParseIntId(day));
        }

        public List<TimesheetDTO> TimesheetGetAll(string sortField, int pageNumber, int pageSize)
        {
            var timesheetLogic = CreateTimesheetLogic();
            return timesheetLogic.GetAll(sortField, pageNumber, pageSize);
        }

        public int TimesheetCountGetAll()
        {
            var timesheetLogic = CreateTimesheetLogic();
            return timesheetLogic.CountGetAll();
        }

        public TimesheetDTO TimesheetGetById(string timesheetDocumentOnlyId, string year, string month, string day)
        {
            var timesheetLogic = CreateTimesheetLogic();
            // Reads one entry by the same four-part key as TimesheetDelete, parsed the same way.
            return timesheetLogic.GetById(ServiceHelper.ParseIntId(timesheetDocumentOnlyId), ServiceHelper.ParseIntId(year), ServiceHelper.ParseIntId(month), ServiceHelper.ParseIntId(day));
        }
        public List<TimesheetDTO> TimesheetGetByTimesheetDocumentOnly(string timesheetDocumentOnlyId, string sortField, int pageNumber, int pageSize)
        {
            var timesheetLogic = CreateTimesheetLogic();
            // Lists the entries of one timesheet document; the count below takes the same document
            // id.
            return timesheetLogic.GetByTimesheetDocumentOnly(ServiceHelper.ParseIntId(timesheetDocumentOnlyId), sortField, pageNumber, pageSize);
        }
        public int TimesheetCountGetByTimesheetDocumentOnly(string timesheetDocumentOnlyId)
        {
            var timesheetLogic = CreateTimesheetLogic();
            return timesheetLogic.CountGetByTimesheetDocumentOnly(ServiceHelper.ParseIntId(timesheetDocumentOnlyId));
        }

        /// <summary>
        /// Create and CreateForMonth take the same DTO type and both return the logic's int. This
        /// layer treats them alike, so the difference lies entirely in the logic method chosen.
        /// </summary>
        public int TimesheetDocumentOnlyCreate(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            return timesheetDocumentOnlyLogic.Create(timesheetDocumentOnly);
        }

        public int TimesheetDocumentOnlyCreateForMonth(TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            return timesheetDocumentOnlyLogic.CreateForMonth(timesheetDocumentOnly);
        }

        public void TimesheetDocumentOnlyUpdate(string id, TimesheetDocumentOnlyDTO timesheetDocumentOnly)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            // The id is parsed and dropped; Update receives only the DTO.
            ServiceHelper.ParseIntId(id);
            timesheetDocumentOnlyLogic.Update(timesheetDocumentOnly);
        }

        public void TimesheetDocumentOnlyDelete(string id)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            // The numeric id is the only thing Delete receives.
            timesheetDocumentOnlyLogic.Delete(idRes);
        }

        public List<TimesheetDocumentOnlyDTO> TimesheetDocumentOnlyGetAll(string sortField, int pageNumber, int pageSize)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            return timesheetDocumentOnlyLogic.GetAll(sortField, pageNumber, pageSize);
        }

        public int TimesheetDocumentOnlyCountGetAll()
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            return timesheetDocumentOnlyLogic.CountGetAll();
        }

        public List<TimesheetDocumentOnlyDTO> TimesheetDocumentOnlyGetByProjectAndCandidateAndMonthDate(string projectId, string candidateId, string year, string month, string sortField, int pageNumber, int pageSize)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            // Project, candidate, year and month are parsed in turn before the single query, so a
            // malformed value in any of them is met before the logic runs.
            int projectIdRes = ServiceHelper.ParseIntId(projectId);
            int candidateIdRes = ServiceHelper.ParseIntId(candidateId);
            int yearRes = ServiceHelper.ParseIntId(year);
            int monthRes = ServiceHelper.ParseIntId(month);
            return timesheetDocumentOnlyLogic.GetByProjectAndCandidateAndMonthDate(projectIdRes, candidateIdRes, yearRes, monthRes, sortField, pageNumber, pageSize);
        }
        public int TimesheetDocumentOnlyCountGetByProjectAndCandidateAndMonthDate(string projectId, string candidateId, string year, string month)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            // Parses the same four values in the same order as the list operation above, so the
            // total and the pages agree on one filter.
            int projectIdRes = ServiceHelper.ParseIntId(projectId);
            int candidateIdRes = ServiceHelper.ParseIntId(candidateId);
            int yearRes = ServiceHelper.ParseIntId(year);
            int monthRes = ServiceHelper.ParseIntId(month);
            return timesheetDocumentOnlyLogic.CountGetByProjectAndCandidateAndMonthDate(projectIdRes, candidateIdRes, yearRes, monthRes);
        }

        public TimesheetDocumentOnlyDTO TimesheetDocumentOnlyGetById(string id)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            int idRes = ServiceHelper.ParseIntId(id);
            return timesheetDocumentOnlyLogic.GetById(idRes);
        }
        public List<TimesheetDocumentOnlyDTO> TimesheetDocumentOnlyGetByCandidateAssignedToProject(string id, string sortField, int pageNumber, int pageSize)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            // Lists documents by candidate-assignment id; the count below parses the same id
            // inline.
            return timesheetDocumentOnlyLogic.GetByCandidateAssignedToProject(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }
        public int TimesheetDocumentOnlyCountGetByCandidateAssignedToProject(string id)
        {
            var timesheetDocumentOnlyLogic = CreateTimesheetDocumentOnlyLogic();
            return timesheetDocumentOnlyLogic.CountGetByCandidateAssignedToProject(ServiceHelper.ParseIntId(id));
        }
    }
}
