/*
 * Serves contacts, reminders, documents, and user-defined tabs and fields through one WCF
 * contract, where most operations are scoped by a module name taken from the route. Each operation
 * creates a fresh business object from the matching factory, turns the route module into a
 * DorviFenModule and string ids into ints through ServiceHelper, URL-decodes any where clause, and
 * forwards the call to the business layer. Create and update operations instead compare the route
 * module with the module carried inside the DTO and reject a mismatch with error 1026 before any
 * business object does work. No fields hold data, so calls are independent of each other.
 */
using System;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.Service.Contracts;
using System.Collections.Generic;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.BusinessLogic.Universal;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// Same hosting setup as the other services: a new instance per request, ASP.NET compatibility
    /// allowed but not required, and HttpErrorHandler installed for faults.
    /// </summary>
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class CommonService : ICommonService
    {
        public static readonly string Route = "Common";

        #region Method Factories

        /// <summary>
        /// The five factories each return a new business object per call. Operations never share
        /// one, so nothing carries over between requests or between operations in the same request.
        /// </summary>
        IDocumentBLL CreateDocumentLogic()
        {
            return new DocumentBLL();
        }

        IUserDefinedTabBLL CreateUserDefinedTabLogic()
        {
            return new UserDefinedTabBLL();
        }

        IUserDefinedFieldBLL CreateUserDefinedFieldLogic()
        {
            return new UserDefinedFieldBLL();
        }

        IContactBLL CreateContactLogic()
        {
            return new ContactBLL();
        }

        IReminderBLL CreateReminderLogic()
        {
            return new ReminderBLL();
        }

        #endregion

        #region ICommonService Members

        public int ContactCreate(string moduleName, ContactDTO contact)
        {
            // The enum's name text is compared with the route segment using ordinary
            // case-sensitive string comparison. A route value that differs from the DTO's module
            // only in letter case is therefore refused, and the business layer is never reached on
            // a mismatch.
            if (contact.Module.ToString() != moduleName)
            {
                // The same code 1026 and message format appear in each mismatch check in this
                // class; the message lists the route module first, then the DTO module.
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIWrongArgumentException(
                    1026,
                    string.Format(DorviFen.Server.Service.Resources.Messages.InconsistentModuleDataMessageFormat, 
                    moduleName, contact.Module.ToString()));
            }

            IContactBLL logic = CreateContactLogic();
            return logic.Create(contact);
        }

        /// <summary>
        /// Create and update methods never call ParseModule; the route value is only checked
        /// against the DTO's module, and the DTO itself goes to the business layer.
        /// </summary>
        public void ContactUpdate(string moduleName, string id, ContactDTO contact)
        {
            if (contact.Module.ToString() != moduleName)
            {
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIApplicationException(
                    1026,
                    string.Format(DorviFen.Server.Service.Resources.Messages.InconsistentModuleDataMessageFormat,
                    moduleName, contact.Module.ToString()));
            }

            IContactBLL logic = CreateContactLogic();
            ServiceHelper.ParseIntId(id);
            logic.Update(contact);
        }

        public void ContactDelete(string moduleName, string id)
        {
            // The id is parsed before the module, so when both are invalid, any failure from the
            // id parse comes first; GetById parses them in the opposite order.
            IContactBLL logic = CreateContactLogic();
            int changingId = ServiceHelper.ParseIntId(id);
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            logic.Delete(dorviFenModule, changingId);
        }

        /// <summary>
        /// parentId is passed through as an int with no ServiceHelper conversion, along with the
        /// module, sort field and paging values.
        /// </summary>
        public List<ContactDTO> ContactGetAll(string moduleName, int parentId, string sortField, int pageNumber, int pageSize)
        {
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetAll(dorviFenModule, parentId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Takes the same module and parentId as ContactGetAll but without paging, so the two can
        /// be paired to count pages.
        /// </summary>
        public int ContactCountGetAll(string moduleName, int parentId)
        {
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.CountGetAll(dorviFenModule, parentId);
        }

        public ContactDTO ContactGetById(string moduleName, string id)
        {
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            int changingId = ServiceHelper.ParseIntId(id);
            return logic.GetById(dorviFenModule, changingId);
        }

        /// <summary>
        /// The from and to bounds are forwarded unchanged, so whether they are inclusive and how
        /// their time parts are treated is decided in the business layer.
        /// </summary>
        public List<ContactDTO> ContactGetByDate(string moduleName, int parentId, DateTime from, DateTime to, string sortField, int pageNumber, int pageSize)
        {
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetByDate(dorviFenModule, parentId, from, to, sortField, pageNumber, pageSize);
        }

        public int ContactCountGetByDate(string moduleName, int parentId, DateTime from, DateTime to)
        {
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.CountGetByDate(dorviFenModule, parentId, from, to);
        }

        public List<ContactDTO> ContactSearch(string moduleName, string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // UrlDecode maps %xx and '+' to characters. For example, 'Name%3D%27A%2BB%27' becomes
            // Name='A+B', while an unencoded 'A+B' becomes 'A B'.
            string whereClauseDecoded = HttpUtility.UrlDecode(whereClause);
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.Search(dorviFenModule, whereClauseDecoded, sortField, pageNumber, pageSize);
        }

        public int ContactCountSearch(string moduleName, string whereClause)
        {
            string whereClauseDecoded = HttpUtility.UrlDecode(whereClause);
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.CountSearch(dorviFenModule, whereClauseDecoded);
        }

        /// <summary>
        /// fields, separator and sortField pass through unchanged; only the where clause is
        /// URL-decoded before the module is parsed.
        /// </summary>
        public List<MiniDTO<int>> ContactMiniSearch(string moduleName, string whereClause, string fields, string separator, string sortField)
        {
            string whereClauseDecoded = HttpUtility.UrlDecode(whereClause);
            IContactBLL logic = CreateContactLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);

            return logic.MiniSearch(dorviFenModule, whereClauseDecoded, fields, separator, sortField);
        }

        /// <summary>
        /// Reminders follow the contact pattern: create and update check the DTO module against the
        /// route, and the other operations parse the module and pass it with the id or parentId.
        /// </summary>
        public int ReminderCreate(string moduleName, ReminderDTO reminder)
        {
            if (reminder.Module.ToString() != moduleName)
            {
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIApplicationException(
                    1026,
                    string.Format(DorviFen.Server.Service.Resources.Messages.InconsistentModuleDataMessageFormat,
                    moduleName, reminder.Module.ToString()));
            }

            IReminderBLL logic = CreateReminderLogic();
            return logic.Create(reminder);
        }

        public void ReminderUpdate(string moduleName, string id, ReminderDTO reminder)
        {
            if (reminder.Module.ToString() != moduleName)
            {
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIApplicationException(
                    1026,
                    string.Format(DorviFen.Server.Service.Resources.Messages.InconsistentModuleDataMessageFormat,
                    moduleName, reminder.Module.ToString()));
            }

            IReminderBLL logic = CreateReminderLogic();
            ServiceHelper.ParseIntId(id);
            logic.Update(reminder);
        }

        public void ReminderDelete(string moduleName, string id)
        {
            IReminderBLL logic = CreateReminderLogic();
            int changingId = ServiceHelper.ParseIntId(id);
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            logic.Delete(dorviFenModule, changingId);
        }

        public List<ReminderDTO> ReminderGetAll(string moduleName, int parentId, string sortField, int pageNumber, int pageSize)
        {
            IReminderBLL logic = CreateReminderLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetAll(dorviFenModule, parentId, sortField, pageNumber, pageSize);
        }

        public int ReminderCountGetAll(string moduleName, int parentId)
        {
            IReminderBLL logic = CreateReminderLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.CountGetAll(dorviFenModule, parentId);
        }

        public ReminderDTO ReminderGetById(string moduleName, string id)
        {
            IReminderBLL logic = CreateReminderLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            int changingId = ServiceHelper.ParseIntId(id);
            return logic.GetById(dorviFenModule, changingId);
        }

        /// <summary>
        /// Same date-range shape as ContactGetByDate, with a matching count in
        /// ReminderCountGetByDate.
        /// </summary>
        public List<ReminderDTO> ReminderGetByDate(string moduleName, int parentId, DateTime from, DateTime to, string sortField, int pageNumber, int pageSize)
        {
            IReminderBLL logic = CreateReminderLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetByDate(dorviFenModule, parentId, from, to, sortField, pageNumber, pageSize);
        }

        public int ReminderCountGetByDate(string moduleName, int parentId, DateTime from, DateTime to)
        {
            IReminderBLL logic = CreateReminderLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.CountGetByDate(dorviFenModule, parentId, from, to);
        }

        /// <summary>
        /// Creation applies the same route-versus-DTO module check as contacts and reminders before
        /// the business call.
        /// </summary>
        public int DocumentCreate(string moduleName, DocumentDTO document)
        {
            if (document.Module.ToString() != moduleName)
            {
                throw new DorviFen.Common.DTO.Exceptions.DorviFenAPIApplicationException(
                    1026,
                    string.Format(DorviFen.Server.Service.Resources.Messages.InconsistentModuleDataMessageFormat,
                    moduleName, document.Module.ToString()));
            }

            IDocumentBLL logic = CreateDocumentLogic();
            return logic.Create(document);
        }

        public void DocumentDelete(string moduleName, string id)
        {
            IDocumentBLL logic = CreateDocumentLogic();
            int changingId = ServiceHelper.ParseIntId(id);
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            logic.Delete(dorviFenModule, changingId);
        }

        /// <summary>
        /// Lists the document entries under parentId for the module, one page at a time;
        /// DocumentCountGetDirList gives the unpaged total.
        /// </summary>
        public List<DocumentDTO> DocumentGetDirList(string moduleName, int parentId, string sortField, int pageNumber, int pageSize)
        {
            IDocumentBLL logic = CreateDocumentLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetDirList(dorviFenModule, parentId, sortField, pageNumber, pageSize);
        }

        public int DocumentCountGetDirList(string moduleName, int parentId)
        {
            IDocumentBLL logic = CreateDocumentLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.CountGetDirList(dorviFenModule, parentId);
        }

        /// <summary>
        /// isReadOnly is forwarded with the parsed id and module; its effect is decided in the
        /// business layer.
        /// </summary>
        public DocumentDTO DocumentGetById(string moduleName, string id, bool isReadOnly)
        {
            IDocumentBLL logic = CreateDocumentLogic();
            int changingId = ServiceHelper.ParseIntId(id);
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetById(dorviFenModule, changingId, isReadOnly);
        }

        public DocumentDTO DocumentGetByName(string moduleName, string name, int parentId, bool isReadOnly)
        {
            IDocumentBLL logic = CreateDocumentLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            // The business method takes parentId before name, the reverse of this operation's
            // parameter order, so any reordering of either list must keep this mapping right.
            return logic.GetByName(dorviFenModule, parentId, name, isReadOnly);
        }

        /// <summary>
        /// Uses the same decode-then-parse order as the contact search and pairs with
        /// DocumentCountSearchDirList for the total.
        /// </summary>
        public List<DocumentDTO> DocumentSearchDirList(string moduleName, string whereClause, string sortField, int pageNumber, int pageSize)
        {
            string whereClauseDecoded = HttpUtility.UrlDecode(whereClause);
            IDocumentBLL logic = CreateDocumentLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.SearchDirList(dorviFenModule, whereClauseDecoded, sortField, pageNumber, pageSize);
        }

        public int DocumentCountSearchDirList(string moduleName, string whereClause)
        {
            string whereClauseDecoded = HttpUtility.UrlDecode(whereClause);
            IDocumentBLL logic = CreateDocumentLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.CountSearchDirList(dorviFenModule, whereClauseDecoded);
        }

        /// <summary>
        /// Works on a DocumentDTO sent in the request and needs no module or id.
        /// DocumentPlainTextFromExistingFile instead looks the document up by module and id through
        /// a different GetPlainText overload.
        /// </summary>
        public string DocumentPlainText(DocumentDTO document)
        {
            IDocumentBLL logic = CreateDocumentLogic();
            return logic.GetPlainText(document);
        }

        public string DocumentPlainTextFromExistingFile(string moduleName, string documentId)
        {
            IDocumentBLL logic = CreateDocumentLogic();
            int changingId = ServiceHelper.ParseIntId(documentId);
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetPlainText(dorviFenModule, changingId);
        }

        /// <summary>
        /// Tab listing takes no arguments; UserDefinedTabGetByModule narrows it with a parsed
        /// module.
        /// </summary>
        public List<UserDefinedTabDTO> UserDefinedTabGetAll()
        {
            IUserDefinedTabBLL logic = CreateUserDefinedTabLogic();
            return logic.GetAll();
        }

        public List<UserDefinedTabDTO> UserDefinedTabGetByModule(string moduleName)
        {
            IUserDefinedTabBLL logic = CreateUserDefinedTabLogic();
            DorviFenModule dorviFenModule = ServiceHelper.ParseModule(moduleName);
            return logic.GetByModule(dorviFenModule);
        }

        /// <summary>
        /// Returns a list rather than a single tab, even though the lookup is by name.
        /// </summary>
        public List<UserDefinedTabDTO> UserDefinedTabGetByName(string tabName)
        {
            IUserDefinedTabBLL logic = CreateUserDefinedTabLogic();
            return logic.GetByName(tabName);
        }

        public List<UserDefinedFieldDTO> UserDefinedFieldGetByTabId(string tabId)
        {
            // The tab id is converted from the route string before all fields of that tab are
            // fetched.
            IUserDefinedFieldBLL logic = CreateUserDefinedFieldLogic();
            int changingId = ServiceHelper.ParseIntId(tabId);
            return logic.GetAllByTabId(changingId);
        }

        /// <summary>
        /// Both the tab id and the field index come in as route strings and go through ParseIntId.
        /// The tab id is parsed first, so its failure is reported before the index's.
        /// </summary>
        public UserDefinedFieldDTO UserDefinedFieldGetByIndex(string tabId, string index)
        {
            IUserDefinedFieldBLL logic = CreateUserDefinedFieldLogic();
            int tabChangingId = ServiceHelper.ParseIntId(tabId);
            int changingId = ServiceHelper.ParseIntId(index);
            return logic.GetByIndex(tabChangingId, changingId);
        }

        /// <summary>
        /// Looks a field up by name alone, with no tab id, unlike the index lookup.
        /// </summary>
        public UserDefinedFieldDTO UserDefinedFieldGetByName(string name)
        {
            IUserDefinedFieldBLL logic = CreateUserDefinedFieldLogic();
            return logic.GetByName(name);
        }
        #endregion
    }
}
