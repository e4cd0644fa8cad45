/*
 * Exposes application records over a WCF service: each operation builds a fresh ApplicationBLL,
 * converts string route ids to ints through ServiceHelper, URL-decodes where clauses, and hands
 * everything to the business layer, returning its results unchanged. No state is kept between
 * calls, so operations can be called in any order. Paging works through paired list and count
 * methods that take the same filter.
 */
using DorviFen.Common.DTO.Application;
using DorviFen.Server.Service.Contracts;
using System.Collections.Generic;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.BusinessLogic.Application.Interface;
using DorviFen.Server.BusinessLogic.Application;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// PerCall gives every request its own instance. ASP.NET compatibility is allowed rather than
    /// required, so the host decides whether HttpContext is available. Faults raised below go
    /// through HttpErrorHandler.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    public class ApplicationService : IApplicationService
    {
        public static readonly string Route = "Application";

        #region MethodFactories

        /// <summary>
        /// This is the single point where the business object is created; every operation calls it,
        /// so replacing the implementation here changes all of them.
        /// </summary>
        private IApplicationBLL CreateApplicationLogic()
        {
            return new ApplicationBLL();
        }

        #endregion

        #region IApplicationService Members

        public int ApplicationCreate(ApplicationDTO application)
        {
            IApplicationBLL logic = CreateApplicationLogic();
            return logic.Create(application);
        }

        public void ApplicationUpdate(string id, ApplicationDTO application)
        {
            IApplicationBLL logic = CreateApplicationLogic();
            ServiceHelper.ParseIntId(id);
            logic.Update(application);
        }

        public void ApplicationDelete(string id)
        {
            IApplicationBLL logic = CreateApplicationLogic();
            int changingId = ServiceHelper.ParseIntId(id);
            logic.Delete(changingId);
        }

        /// <summary>
        /// Returns one page only; ApplicationCountGetAll reports the total without paging.
        /// </summary>
        public List<ApplicationDTO> ApplicationGetAll(string sortField, int pageNumber, int pageSize)
        {
            IApplicationBLL logic = CreateApplicationLogic();
            return logic.GetAll(sortField, pageNumber, pageSize);
        }

        public int ApplicationCountGetAll()
        {
            IApplicationBLL logic = CreateApplicationLogic();

            return logic.CountGetAll();
        }

        public ApplicationDTO ApplicationGetById(string id)
        {
            IApplicationBLL logic = CreateApplicationLogic();
            int changingId = ServiceHelper.ParseIntId(id);
            return logic.GetById(changingId);
        }

        public List<ApplicationDTO> ApplicationSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // UrlDecode turns %xx sequences and '+' into characters, so 'Status%20%3D%201' arrives
            // as 'Status = 1', and a literal plus has to be sent as %2B.
            string whereClauseDecoded = HttpUtility.UrlDecode(whereClause);
            IApplicationBLL logic = CreateApplicationLogic();
            return logic.Search(whereClauseDecoded, sortField, pageNumber, pageSize);
        }

        public int ApplicationCountSearch(string whereClause)
        {
            string whereClauseDecoded = HttpUtility.UrlDecode(whereClause);
            IApplicationBLL logic = CreateApplicationLogic();
            return logic.CountSearch(whereClauseDecoded);
        }

        public List<ApplicationDTO> ApplicationGetByCandidate(string id, string sortField, int pageNumber, int pageSize)
        {
            IApplicationBLL logic = CreateApplicationLogic();
            // The route id arrives as a string and is converted before the query; the sort and
            // page arguments go through untouched.
            int changingId = ServiceHelper.ParseIntId(id);

            return logic.GetByCandidate(changingId, sortField, pageNumber, pageSize);
        }

        public int ApplicationCountGetByCandidate(string id)
        {
            IApplicationBLL logic = CreateApplicationLogic();

            int changingId = ServiceHelper.ParseIntId(id);

            return logic.CountGetByCandidate(changingId);
        }

        #endregion
    }
}
