using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.Service.Contracts
{
	/// <summary>
	/// Interface that describes current system.
	/// </summary>
	[ServiceContract]
	public interface ICommonService
	{
		/// <summary>
		/// Creates new contact in the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="contact">Contact.</param>
		/// <returns>The id of the created contact.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Contact/{moduleName}", Method = "POST")]
		[Description("Creates new contact in the system.")]
		Int32 ContactCreate(string moduleName, ContactDTO contact);

		/// <summary>
		/// Updates contact in the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">Contact ID.</param>
		/// <param name="contact">Contact.</param>
		[Description("Updates contact in the system.")]
		[OperationContract]
		[WebInvoke(UriTemplate = "Contact/{moduleName}/{id}", Method = "PUT")]
		void ContactUpdate(string moduleName, string id, ContactDTO contact);

		/// <summary>
		/// Deletes contact from the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">Contact ID.</param>
		[OperationContract]
		[WebInvoke(UriTemplate = "Contact/{moduleName}/{id}", Method = "DELETE")]
		[Description("Deletes contact from the system.")]
		void ContactDelete(string moduleName, string id);

		/// <summary>
		/// Gets all contact entities for given module with paging and sorting functionality.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <param name="pageNumber">Page number.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>The contact entities.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Contact/{moduleName}?parentId={parentId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
		[Description("Gets all contact entities for given module with paging and sorting functionality.")]
		List<ContactDTO> ContactGetAll(string moduleName, int parentId, string sortField, int pageNumber, int pageSize);

		/// <summary>
		/// Gets number of records for ContactGetAll function.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <returns>Number of records.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Contact/{moduleName}/count?parentId={parentId}")]
		[Description("Gets number of records for ContactGetAll function.")]
		Int32 ContactCountGetAll(string moduleName, int parentId);

		/// <summary>
		/// Gets contact entity for given module by id.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">ID</param>
		/// <returns>Contact with given ID.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Contact/{moduleName}/{id}")]
		[Description("Gets contact entity for given module by id.")]
		ContactDTO ContactGetById(string moduleName, string id);

		/// <summary>
		/// Gets contact entities with date range for given module with paging and sorting functionality.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <param name="from">From date.</param>
		/// <param name="to">To date.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <param name="pageNumber">Page number.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>The contact entities.</returns>
		[Description("Gets contact entities with date range for given module with paging and sorting functionality.")]
		[OperationContract]
		[WebGet(UriTemplate = "Contact/{moduleName}/Date?parentId={parentId}&from={from}&to={to}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
		List<ContactDTO> ContactGetByDate(string moduleName, int parentId, DateTime from, DateTime to, string sortField, int pageNumber, int pageSize);

		/// <summary>
		/// Gets number of records for ContactGetByDate function.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <param name="from">From date.</param>
		/// <param name="to">To date.</param>
		/// <returns>Number of records.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Contact/{moduleName}/Date/count?parentId={parentId}&from={from}&to={to}")]
		[Description("Gets number of records for ContactGetByDate function.")]
		Int32 ContactCountGetByDate(string moduleName, int parentId, DateTime from, DateTime to);

		/// <summary>
		/// Gets contacts by custom filtering expression.
		/// </summary>
		/// <param name="moduleName">Module name. One of "WO", "Project", "Project Resource", "Estimate", "Credit", 
		/// "Timesheets", "Purchase", "Bank", "Inventory Transfer", "Inventory Adjustment", "Inventory Audit", 
		/// "Asset Transfer", "Other Income", "Other Cost", "Deposit", "Invoice", "Asset Disposal".</param>
		/// <param name="whereClause">Where clause.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <param name="pageNumber">Page number.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>The contact enitites.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Contact/{moduleName}/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
		[Description("Gets contacts by custom filtering expression.")]
		List<ContactDTO> ContactSearch(string moduleName, string whereClause, string sortField, int pageNumber, int pageSize);

		/// <summary>
		/// Gets number of records for ContactSearch function.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="whereClause">Where clause.</param>
		/// <returns>Number of records.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Contact/{moduleName}/where/count", Method = "POST")]
		[Description("Gets number of records for ContactSearch function.")]
		Int32 ContactCountSearch(string moduleName, string whereClause);

		/// <summary>
		/// Gets very light contact by custom filtering expression.
		/// </summary>
		/// <param name="moduleName">Module name. One of "WO", "Project", "Project Resource", "Estimate", "Credit", 
		/// "Timesheets", "Purchase", "Bank", "Inventory Transfer", "Inventory Adjustment", "Inventory Audit", 
		/// "Asset Transfer", "Other Income", "Other Cost", "Deposit", "Invoice", "Asset Disposal".</param>	
		/// <param name="whereClause">Where clause.</param>
		/// <param name="fields">Contact fields to return.</param>
		/// <param name="separator">Fields separator to use.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <returns>List of contact IDs and field lists.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Contact/{moduleName}/wheremini?fields={fields}&separator={separator}&sortField={sortField}", Method = "POST")]
		[Description("Gets very light contact by custom filtering expression.")]
		List<MiniDTO<int>> ContactMiniSearch(string moduleName, string whereClause, string fields, string separator, string sortField);


		/// <summary>
		/// Creates new reminder in the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="reminder">Reminder.</param>
		/// <returns>The id of the created reminder.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Reminder/{moduleName}", Method = "POST")]
		[Description("Creates new reminder in the system.")]
		Int32 ReminderCreate(string moduleName, ReminderDTO reminder);

		/// <summary>
		/// Updates reminder in the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">Reminder ID.</param>
		/// <param name="reminder">Reminder.</param>
		[OperationContract]
		[WebInvoke(UriTemplate = "Reminder/{moduleName}/{id}", Method = "PUT")]
		[Description("Updates reminder in the system.")]
		void ReminderUpdate(string moduleName, string id, ReminderDTO reminder);

		/// <summary>
		/// Deletes reminder from the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">Reminder ID.</param>
		[OperationContract]
		[WebInvoke(UriTemplate = "Reminder/{moduleName}/{id}", Method = "DELETE")]
		[Description("Deletes reminder from the system.")]
		void ReminderDelete(string moduleName, string id);

		/// <summary>
		/// Gets all reminder entities for given module with paging and sorting functionality.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <param name="pageNumber">Page number.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>The reminder entities.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Reminder/{moduleName}?parentId={parentId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
		[Description("Gets all reminder entities for given module with paging and sorting functionality.")]
		List<ReminderDTO> ReminderGetAll(string moduleName, int parentId, string sortField, int pageNumber, int pageSize);

		/// <summary>
		/// Gets number of records for ReminderGetAll function.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <returns>Number of records.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Reminder/{moduleName}/count?parentId={parentId}")]
		[Description("Gets number of records for ReminderGetAll function.")]
		Int32 ReminderCountGetAll(string moduleName, int parentId);

		/// <summary>
		/// Gets reminder entity for given module by id.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">ID</param>
		/// <returns>Reminder with given ID.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Reminder/{moduleName}/{id}")]
		[Description("Gets reminder entity for given module by id.")]
		ReminderDTO ReminderGetById(string moduleName, string id);

		/// <summary>
		/// Gets reminder entities with date range for given module with paging and sorting functionality.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <param name="from">From date.</param>
		/// <param name="to">To date.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <param name="pageNumber">Page number.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>The reminder enitites.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Reminder/{moduleName}/Date?parentId={parentId}&from={from}&to={to}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
		[Description("Gets reminder entities with date range for given module with paging and sorting functionality.")]
		List<ReminderDTO> ReminderGetByDate(string moduleName, int parentId, DateTime from, DateTime to, string sortField, int pageNumber, int pageSize);

		/// <summary>
		/// Gets number of records for ReminderGetByDate function.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <param name="from">From date.</param>
		/// <param name="to">To date.</param>
		/// <returns>Number of records.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Reminder/{moduleName}/Date/count?parentId={parentId}&from={from}&to={to}")]
		[Description("Gets number of records for ReminderGetByDate function.")]
		Int32 ReminderCountGetByDate(string moduleName, int parentId, DateTime from, DateTime to);


		/// <summary>
		/// Creates new document in the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="document">Document.</param>
		/// <returns>The id of the created document.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Document/{moduleName}", Method = "POST")]
		[Description("Creates new document in the system.")]
		int DocumentCreate(string moduleName, DocumentDTO document);

		/// <summary>
		/// Deletes document from the system.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">Document ID.</param>
		[OperationContract]
		[WebInvoke(UriTemplate = "Document/{moduleName}/{id}", Method = "DELETE")]
		[Description("Deletes document from the system.")]
		void DocumentDelete(string moduleName, string id);

		/// <summary>
		/// Gets all document entities for given module with paging and sorting functionality.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <param name="pageNumber">Page number.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>The document entities.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Document/{moduleName}?parentId={parentId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
		[Description("Gets all document entities for given module with paging and sorting functionality.")]
		List<DocumentDTO> DocumentGetDirList(string moduleName, int parentId, string sortField, int pageNumber, int pageSize);

		/// <summary>
		/// Gets number of files for given module and parent.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <returns>Number of files.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Document/{moduleName}/count?parentId={parentId}")]
		[Description("Gets number of files for given module and parent.")]
		int DocumentCountGetDirList(string moduleName, int parentId);

		/// <summary>
		/// Gets document entity for given module by id.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="id">ID</param>
		/// <returns>Document with given ID.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Document/{moduleName}/id/{id}?readOnly={isReadOnly}")]
		[Description("Gets document entity for given module by id.")]
		DocumentDTO DocumentGetById(string moduleName, string id, bool isReadOnly);

		/// <summary>
		/// Gets all document entities for given module by name.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="name">Name of the document.</param>
		/// <param name="parentId">Parent ID.</param>
		/// <returns>Document with given name.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Document/{moduleName}/Name/{name}?parentId={parentId}&readOnly={isReadOnly}")]
		[Description("Gets all document entities for given module by name.")]
		DocumentDTO DocumentGetByName(string moduleName, string name, int parentId, bool isReadOnly);

		/// <summary>
		/// Gets documents by custom filtering expression.
		/// </summary>
		/// <param name="moduleName">Module name. One of "WO", "Project", "Project Resource", "Estimate", "Credit", 
		/// "Timesheets", "Purchase", "Bank", "Inventory Transfer", "Inventory Adjustment", "Inventory Audit", 
		/// "Asset Transfer", "Other Income", "Other Cost", "Deposit", "Invoice", "Asset Disposal".</param>
		/// <param name="whereClause">Where clause.</param>
		/// <param name="sortField">Name of the sorting field.</param>
		/// <param name="pageNumber">Page number.</param>
		/// <param name="pageSize">Page size.</param>
		/// <returns>The document enitites.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Document/{moduleName}/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
		[Description("Gets documents by custom filtering expression.")]
		List<DocumentDTO> DocumentSearchDirList(string moduleName, string whereClause, string sortField, int pageNumber, int pageSize);

		/// <summary>
		/// Gets number of records for DocumentSearch function.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="whereClause">Where clause.</param>
		/// <returns>Number of records.</returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Document/{moduleName}/where/count", Method = "POST")]
		[Description("Gets number of records for DocumentSearch function.")]
		int DocumentCountSearchDirList(string moduleName, string whereClause);

		/// <summary>
		/// Gets the plain text from the given document.
		/// Supported formats: PDF, DOCX, HTML, RTF.
		/// </summary>
		/// <param name="document"> Document. </param>
		/// <returns> The plain text. </returns>
		[OperationContract]
		[WebInvoke(UriTemplate = "Document/PlainText", Method = "POST")]
		[Description("Gets the plain text from the given document. Supported formats: PDF, DOCX, HTML, RTF.")]
		String DocumentPlainText(DocumentDTO document);

		/// <summary>
		/// Gets the plain text from the given document.
		/// Supported formats: PDF, DOCX, HTML, RTF.
		/// </summary>
		/// <param name="moduleName">Module name.</param>
		/// <param name="documentId">Document Id.</param>
		/// <returns> The plain text. </returns>
		[OperationContract]
		[WebGet(UriTemplate = "Document/{moduleName}/PlainText/{documentId}")]
		[Description("Gets the plain text from the given document. Supported formats: PDF, DOCX, HTML, RTF.")]
		String DocumentPlainTextFromExistingFile(string moduleName, string documentId);

		/// <summary>
		/// Gets all custom tabs.
		/// </summary>
		/// <returns>User defined tabs list.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Tab")]
		[Description("Gets all custom tabs.")]
		List<UserDefinedTabDTO> UserDefinedTabGetAll();

		/// <summary>
		/// Gets all custom tabs for given module.
		/// </summary>
		/// <param name="moduleName">Module name. One of "Project", "Work Order", "Contragent", "Employee", "Bank", "Estimate".</param>
		/// <returns>List of user defined tabs.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Tab/Module/{moduleName}")]
		[Description("Gets all custom tabs for given module.")]
		List<UserDefinedTabDTO> UserDefinedTabGetByModule(string moduleName);

		/// <summary>
		/// Gets all custom tabs by tab name.
		/// </summary>
		/// <param name="tabName">Name of the tab.</param>
		/// <returns> User-defined tab list. </returns>
		[OperationContract]
		[WebGet(UriTemplate = "Tab/Name/{tabName}")]
		[Description("Gets all custom tabs by tab name.")]
		List<UserDefinedTabDTO> UserDefinedTabGetByName(string tabName);

		/// <summary>
		/// Gets all column descriptions for a tab.
		/// </summary>
		/// <param name="tabId">Tab ID.</param>
		/// <returns>List of column descriptions.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Column/Tab/{tabId}")]
		[Description("Gets all column descriptions for a tab.")]
		List<UserDefinedFieldDTO> UserDefinedFieldGetByTabId(string tabId);

		/// <summary>
		/// Gets column description by index.
		/// </summary>
		/// <param name="tabId">Tab ID.</param>
		/// <param name="index">Column index.</param>
		/// <returns>Column description.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Column/Tab/{tabId}/{index}")]
		[Description("Gets column description by index.")]
		UserDefinedFieldDTO UserDefinedFieldGetByIndex(string tabId, string index);

		/// <summary>
		/// Gets column description by name.
		/// </summary>
		/// <param name="name">Column description name.</param>
		/// <returns>Column description.</returns>
		[OperationContract]
		[WebGet(UriTemplate = "Column/Name/{name}")]
		[Description("Gets column description by name.")]
		UserDefinedFieldDTO UserDefinedFieldGetByName(string name);
	}
}
