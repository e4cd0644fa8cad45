/*
 * Declares the WCF REST contract through which clients create, update, delete, list, count and
 * search contracts, projects, candidate-to-project assignments, tables of hours, timesheets and
 * TimesheetDocumentOnly records. Each resource gets a URI prefix under one service endpoint, and
 * the HTTP verb in each route picks the action. Most list operations have a matching count
 * operation that takes the same filter but no sort or paging values, so a client calls both to
 * page through results. Search operations take a filter string as the POST body, with sort and
 * paging values in the query string. Routes are bound to parameters by name, so a URI segment's
 * position need not match the parameter order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Contract;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.Service.Contracts
{
    /// <summary>
    /// The WebGet and WebInvoke attributes make every operation reachable over plain HTTP through a
    /// web-style endpoint, with URI variables bound to same-named parameters.
    /// </summary>
    [ServiceContract]
    public interface IContractService
    {
        /// <summary>
        /// The empty template maps a POST to the endpoint root onto this operation, with the
        /// ContractDTO read from the request body; the Int32 result is the value later passed back
        /// as the String {id} in the update, delete and get routes.
        /// </summary>
        [Description("Creates new contract in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "", Method = "POST")]
        Int32 ContractCreate(ContractDTO contract);

        /// <summary>
        /// Ids travel as String because path-segment variables in a UriTemplate bind only to
        /// strings, so any conversion to a number has to happen in the implementation.
        /// </summary>
        [Description("Updates contract in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "PUT")]
        void ContractUpdate(String id, ContractDTO contract);

        /// <summary>
        /// Shares the {id} route with ContractUpdate and ContractGetById, and the HTTP verb alone
        /// decides which of the three runs.
        /// </summary>
        [Description("Deletes contract from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "DELETE")]
        void ContractDelete(String id);

        /// <summary>
        /// sortField, pageNumber and pageSize come from the query string, where the framework
        /// converts the page values to Int32, so a non-numeric value fails before the operation is
        /// invoked.
        /// </summary>
        [Description("Gets all contracts with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ContractDTO> ContractGetAll(String sortField, Int32 pageNumber, Int32 pageSize);

        /// <summary>
        /// The literal count segment takes precedence over the {id} variable in template matching,
        /// so GET /count reaches this operation and not ContractGetById; with a count of 45 and a
        /// pageSize of 20, a client needs 3 pages.
        /// </summary>
        [Description("Gets number of records for ContractGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "/count")]
        Int32 ContractCountGetAll();

        /// <summary>
        /// GET on {id} returns a single ContractDTO, the same shape ContractCreate and
        /// ContractUpdate take in their request bodies.
        /// </summary>
        [Description("Gets contract by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "{id}")]
        ContractDTO ContractGetById(String id);

        /// <summary>
        /// The id here belongs to a CandidateAssignedToProject record, yet the route sits under the
        /// contract root, so it returns the contracts tied to one candidate-to-project assignment.
        /// </summary>
        [Description("Gets contract by CandidateAssignedToProject's id.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ContractDTO> ContractGetByCandidateAssignedToProject(String id, String sortField, Int32 pageNumber, Int32 pageSize);

        /// <summary>
        /// Counts the same set as ContractGetByCandidateAssignedToProject for the same id, without
        /// sort or paging values.
        /// </summary>
        [Description("Gets number of records for ContractGetByCandidateAssignedToProject function.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/{id}/count")]
        Int32 ContractCountGetByCandidateAssignedToProject(String id);

        /// <summary>
        /// whereClause is the one parameter not bound to the URI, so it is read from the POST body,
        /// while the sort and paging values stay in the query string.
        /// </summary>
        [Description("Gets contracts by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<ContractDTO> ContractSearch(String whereClause, String sortField, Int32 pageNumber, Int32 pageSize);

        /// <summary>
        /// Also POST, because the filter string travels in the body and must match the one sent to
        /// ContractSearch for the count to describe the same result set.
        /// </summary>
        [Description("Gets number of records for ContractSearch function.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "/where/count", Method = "POST")]
        Int32 ContractCountSearch(String whereClause);

        /// <summary>
        /// Returns MiniDTO&lt;Int32&gt; items rather than full DTOs, with fields, separator and
        /// sortField in the query string; this search has no paging parameters, unlike
        /// ContractSearch.
        /// </summary>
        [Description("Gets very light contract by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "/wheremini?fields={fields}&separator={separator}&sortField={sortField}", Method = "POST")]
        List<MiniDTO<Int32>> ContractMiniSearch(String whereClause, String fields, String separator, String sortField);



        /// <summary>
        /// Project routes share this service endpoint under the Project prefix; POST to that prefix
        /// creates a project from the body and returns its Int32 id.
        /// </summary>
        [Description("Creates new project in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Project", Method = "POST")]
        Int32 ProjectCreate(ProjectDTO project);

        /// <summary>
        /// Takes the project's id from the Project/{id} path and the new ProjectDTO values from the
        /// request body.
        /// </summary>
        [Description("Updates project in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Project/{id}", Method = "PUT")]
        void ProjectUpdate(String id, ProjectDTO project);

        [Description("Deletes project from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Project/{id}", Method = "DELETE")]
        void ProjectDelete(String id);

        [Description("Gets all projects with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Project?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ProjectDTO> ProjectGetAll(String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for ProjectGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Project/count")]
        Int32 ProjectCountGetAll();

        /// <summary>
        /// candidateId is a path segment after the literal Candidate segment, which keeps this
        /// route apart from Project/{id} and Project/count.
        /// </summary>
        [Description("Gets all projects for given candidate with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Project/Candidate/{candidateId}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ProjectDTO> ProjectGetByCandidate(String candidateId, String sortField, Int32 pageNumber, Int32 pageSize);

        /// <summary>
        /// Counts the same projects ProjectGetByCandidate would return for the same candidateId,
        /// ignoring sort and paging.
        /// </summary>
        [Description("Gets number of records for ProjectGetByCandidate function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Project/Candidate/{candidateId}/count")]
        Int32 ProjectCountGetByCandidate(String candidateId);

        [Description("Gets project by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Project/{id}")]
        ProjectDTO ProjectGetById(String id);


        /// <summary>
        /// Candidate-to-project assignments have their own CandidateAssignedToProject prefix; the
        /// Int32 result is the id that the Contract and TimesheetDocumentOnly routes later take as
        /// their CandidateAssignedToProject id.
        /// </summary>
        [Description("Creates new candidate association to project in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "CandidateAssignedToProject", Method = "POST")]
        Int32 CandidateAssignedToProjectCreate(CandidateAssignedToProjectDTO candidateAssignedToProject);

        [Description("Updates candidate association to project in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "CandidateAssignedToProject/{id}", Method = "PUT")]
        void CandidateAssignedToProjectUpdate(String id, CandidateAssignedToProjectDTO candidateAssignedToProject);

        /// <summary>
        /// Bound to HTTP DELETE on CandidateAssignedToProject/{id}; the verb, not the Description
        /// text, decides which request reaches this operation.
        /// </summary>
        [Description("Creates new candidate association to project in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "CandidateAssignedToProject/{id}", Method = "DELETE")]
        void CandidateAssignedToProjectDelete(String id);

        [Description("Gets all candidate association to projects with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectGetAll(String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for CandidateAssignedToProjectGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/count")]
        Int32 CandidateAssignedToProjectCountGetAll();

        [Description("Gets candidate association to project by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/{id}")]
        CandidateAssignedToProjectDTO CandidateAssignedToProjectGetById(String id);

        /// <summary>
        /// The literal Project segment before {id} means the id names a project, and the result
        /// lists every assignment made for that project.
        /// </summary>
        [Description("Gets candidate association to project by project's id.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/Project/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectGetByProject(String id, String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for CandidateAssignedToProjectGetByProject function.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/Project/{id}/count")]
        Int32 CandidateAssignedToProjectCountGetByProject(String id);

        /// <summary>
        /// Same shape as the Project variant, but the literal Candidate segment makes {id} a
        /// candidate's id.
        /// </summary>
        [Description("Gets candidate association to project by candidate's id.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/Candidate/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectGetByCandidate(String id, String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for CandidateAssignedToProjectGetByCandidate function.")]
        [OperationContract]
        [WebGet(UriTemplate = "CandidateAssignedToProject/Candidate/{id}/count")]
        Int32 CandidateAssignedToProjectCountGetByCandidate(String id);

        /// <summary>
        /// As in ContractSearch, the filter string is the POST body, and the sort and paging values
        /// come from the query string.
        /// </summary>
        [Description("Gets candidate association to project by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "CandidateAssignedToProject/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<CandidateAssignedToProjectDTO> CandidateAssignedToProjectSearch(String whereClause, String sortField, Int32 pageNumber, Int32 pageSize);

        /// <summary>
        /// Send the same whereClause as CandidateAssignedToProjectSearch so the count matches the
        /// rows that paging runs over.
        /// </summary>
        [Description("Gets number of records for CandidateAssignedToProjectSearch function.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "CandidateAssignedToProject/where/count", Method = "POST")]
        Int32 CandidateAssignedToProjectCountSearch(String whereClause);



        /// <summary>
        /// Tables of hours live under the TableOfHours prefix, and creation returns an Int32 id as
        /// the other create operations do.
        /// </summary>
        [Description("Creates new table of hours in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "TableOfHours", Method = "POST")]
        Int32 TableOfHoursCreate(TableOfHoursDTO tableOfHours);

        [Description("Updates table of hours in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "TableOfHours/{id}", Method = "PUT")]
        void TableOfHoursUpdate(String id, TableOfHoursDTO tableOfHours);

        [Description("Deletes table of hours from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "TableOfHours/{id}", Method = "DELETE")]
        void TableOfHoursDelete(String id);


        /// <summary>
        /// Paged listing of every table of hours, ordered by sortField.
        /// </summary>
        [Description("Gets all tables of hours with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "TableOfHours?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<TableOfHoursDTO> TableOfHoursGetAll(String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for TableOfHoursGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "TableOfHours/count")]
        Int32 TableOfHoursCountGetAll();

        [Description("Gets table of hours by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "TableOfHours/{id}")]
        TableOfHoursDTO TableOfHoursGetById(String id);

        /// <summary>
        /// The literal Contract segment makes {id} a contract's id, so the result holds the tables
        /// of hours attached to one contract.
        /// </summary>
        [Description("Gets table of hours by contract's id.")]
        [OperationContract]
        [WebGet(UriTemplate = "TableOfHours/Contract/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<TableOfHoursDTO> TableOfHoursGetByContract(String id, String sortField, Int32 pageNumber, Int32 pageSize);

        /// <summary>
        /// Takes the same contract id as TableOfHoursGetByContract and returns the size of that
        /// filtered set.
        /// </summary>
        [Description("Gets number of records for TableOfHoursGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "TableOfHours/Contract/{id}/count")]
        Int32 TableOfHoursCountGetByContract(String id);


        /// <summary>
        /// Unlike the other create operations this returns nothing, so a caller addresses the new
        /// timesheet by its id together with year, day and month.
        /// </summary>
        [Description("Creates new timesheet in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Timesheet", Method = "POST")]
        void TimesheetCreate(TimesheetDTO timesheet);

        /// <summary>
        /// The URI orders the segments year, day, month while the parameters read year, month, day;
        /// binding is by name, so a caller must put the day segment before the month, for example
        /// .../2/2024/15/3 for the fifteenth of March.
        /// </summary>
        [Description("Updates timesheet in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Timesheet/{id}/{year}/{day}/{month}", Method = "PUT")]
        void TimesheetUpdate(String id, String year, String month, String day, TimesheetDTO timesheet);

        /// <summary>
        /// Uses the same composite id, year, day and month route as the update, so all four
        /// segments are needed to name one timesheet.
        /// </summary>
        [Description("Deletes timesheet from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Timesheet/{id}/{year}/{day}/{month}", Method = "DELETE")]
        void TimesheetDelete(String id, String year, String month, String day);

        [Description("Gets all timesheets with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Timesheet?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<TimesheetDTO> TimesheetGetAll(String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for TimesheetGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Timesheet/count")]
        Int32 TimesheetCountGetAll();

        /// <summary>
        /// GET with the same four-segment key returns one timesheet, with day before month in the
        /// URI.
        /// </summary>
        [Description("Gets timesheet by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Timesheet/{id}/{year}/{day}/{month}")]
        TimesheetDTO TimesheetGetById(String id, String year, String month, String day);

        /// <summary>
        /// The literal TimesheetDocumentOnly segment makes {id} the id of a TimesheetDocumentOnly
        /// record, so this lists the timesheets belonging to one document.
        /// </summary>
        [Description("Gets timesheets by TimesheetDocumentOnly id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Timesheet/TimesheetDocumentOnly/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<TimesheetDTO> TimesheetGetByTimesheetDocumentOnly(String id, String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for TimesheetGetByTimesheetDocumentOnly function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Timesheet/TimesheetDocumentOnly/{id}/count")]
        Int32 TimesheetCountGetByTimesheetDocumentOnly(String id);


        [Description("Creates new TimesheetDocumentOnly in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "TimesheetDocumentOnly", Method = "POST")]
        Int32 TimesheetDocumentOnlyCreate(TimesheetDocumentOnlyDTO timesheetDocumentOnly);

        /// <summary>
        /// Posts to the Month route rather than the TimesheetDocumentOnly root, so one request
        /// creates the document along with timesheet entries for the days of its month, and returns
        /// the document's Int32 id.
        /// </summary>
        [Description("Creates new TimesheetDocumentOnly along with empty timesheet entries for each day of given month.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "TimesheetDocumentOnly/Month", Method = "POST")]
        Int32 TimesheetDocumentOnlyCreateForMonth(TimesheetDocumentOnlyDTO timesheetDocumentOnly);

        [Description("Updates TimesheetDocumentOnly in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "TimesheetDocumentOnly/{id}", Method = "PUT")]
        void TimesheetDocumentOnlyUpdate(String id, TimesheetDocumentOnlyDTO timesheetDocumentOnly);

        [Description("Deletes TimesheetDocumentOnly from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "TimesheetDocumentOnly/{id}", Method = "DELETE")]
        void TimesheetDocumentOnlyDelete(String id);

        [Description("Gets all TimesheetDocumentOnly entities with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "TimesheetDocumentOnly?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<TimesheetDocumentOnlyDTO> TimesheetDocumentOnlyGetAll(String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for TimesheetDocumentOnlyGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "TimesheetDocumentOnly/count")]
        Int32 TimesheetDocumentOnlyCountGetAll();

        /// <summary>
        /// projectId, candidateId, year and month are all path segments in that order and all
        /// arrive as strings, with sort and paging values in the query string.
        /// </summary>
        [Description("Gets all TimesheetDocumentOnly entities for given project, candidate, year and month.")]
        [OperationContract]
        [WebGet(UriTemplate = "TimesheetDocumentOnly/ProjectAndCandidateAndMonthDate/{projectId}/{candidateId}/{year}/{month}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<TimesheetDocumentOnlyDTO> TimesheetDocumentOnlyGetByProjectAndCandidateAndMonthDate(String projectId, String candidateId, String year, String month, String sortField, Int32 pageNumber, Int32 pageSize);

        /// <summary>
        /// Takes the same four path values as the listing route, without sort or paging, and
        /// returns the size of that set.
        /// </summary>
        [Description("Gets number of records for TimesheetDocumentOnlyGetByProjectAndCandidateAndMonthDate function.")]
        [OperationContract]
        [WebGet(UriTemplate = "TimesheetDocumentOnly/ProjectAndCandidateAndMonthDate/{projectId}/{candidateId}/{year}/{month}/count")]
        Int32 TimesheetDocumentOnlyCountGetByProjectAndCandidateAndMonthDate(String projectId, String candidateId, String year, String month);

        [Description("Gets TimesheetDocumentOnly by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "TimesheetDocumentOnly/{id}")]
        TimesheetDocumentOnlyDTO TimesheetDocumentOnlyGetById(String id);

        /// <summary>
        /// {id} follows the literal CandidateAssignedToProject segment, so it is the id of an
        /// assignment and not of a candidate.
        /// </summary>
        [Description("Gets TimesheetDocumentOnly by candidate's id.")]
        [OperationContract]
        [WebGet(UriTemplate = "TimesheetDocumentOnly/CandidateAssignedToProject/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<TimesheetDocumentOnlyDTO> TimesheetDocumentOnlyGetByCandidateAssignedToProject(String id, String sortField, Int32 pageNumber, Int32 pageSize);

        [Description("Gets number of records for TimesheetDocumentOnlyGetByCandidate function.")]
        [OperationContract]
        [WebGet(UriTemplate = "TimesheetDocumentOnly/CandidateAssignedToProject/{id}/count")]
        Int32 TimesheetDocumentOnlyCountGetByCandidateAssignedToProject(String id);
    }
}
