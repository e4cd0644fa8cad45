using System.Collections.Generic;
using System.ServiceModel;
using System.ComponentModel;
using DorviFen.Common.DTO.Application;
using System.ServiceModel.Web;

namespace DorviFen.Server.Service.Contracts
{
    /// <summary>
    /// Contract interface for application service
    /// </summary>
    [ServiceContract]
    public interface IApplicationService
    {
        #region Basic CRUD

        /// <summary>
        /// Creates new application in the system
        /// </summary>
        /// <param name="application">Application entity</param>
        /// <returns>Integer with id of added application</returns>
        [Description("Creates new application in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "", Method = "POST")]
        int ApplicationCreate(ApplicationDTO application);

        /// <summary>
        /// UPdates application in the system
        /// </summary>
        /// <param name="id">Id of updated application</param>
        /// <param name="application">Application entity</param>
        [Description("Updates application in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "PUT")]
        void ApplicationUpdate(string id, ApplicationDTO application);

        /// <summary>
        /// Deletes application from the system
        /// </summary>
        /// <param name="id">Id of deleted application</param>
        [Description("Deletes application from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "DELETE")]
        void ApplicationDelete(string id);
        #endregion
        /// <summary>
        /// Gets all applications with paging and sorting functionality
        /// </summary>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all applications</returns>
        [Description("Gets all applications with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ApplicationDTO> ApplicationGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ApplicationGetAll function
        /// </summary>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ApplicationGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "/count")]
        int ApplicationCountGetAll();

        /// <summary>
        /// Gets application by its id
        /// </summary>
        /// <param name="id">Application id</param>
        /// <returns>Application entity</returns>
        [Description("Gets application by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "{id}")]
        ApplicationDTO ApplicationGetById(string id);

        /// <summary>
        /// Gets applications by custom filtering expression
        /// </summary>
        /// <param name="whereClause">Filtering expression</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of found applications</returns>
        [Description("Gets applications by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate="/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method="POST")]
        List<ApplicationDTO> ApplicationSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ApplicationSearch function
        /// </summary>
        /// <param name="whereClause">Filtering expression</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ApplicationSearch function.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "/where/count", Method = "POST")]
        int ApplicationCountSearch(string whereClause);

        /// <summary>
        /// Gets applications by candidateId
        /// </summary>
        /// <param name="id">Candidate's id</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of applications grouped by candidates</returns>
        [Description("Gets applications by candidateId.")]
        [OperationContract]
        [WebGet(UriTemplate = "/Candidate/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ApplicationDTO> ApplicationGetByCandidate(string id, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ApplicationGetByCandidate function
        /// </summary>
        /// <param name="id">Candidate's id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ApplicationGetByCandidate function.")]
        [OperationContract]
        [WebGet(UriTemplate = "/Candidate/{id}/count")]
        int ApplicationCountGetByCandidate(string id);
    }
}
