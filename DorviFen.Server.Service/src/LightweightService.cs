/*
 * Exposes positions, position offers, offer candidates, assigned candidates and partners, clients,
 * candidate resumes and applications as service operations, and hands each request to a matching
 * logic object from the Lightweight business layer. Every public method takes the same path: it
 * builds a fresh logic object through one of the private factories, turns text ids into ints with
 * ServiceHelper.ParseIntId or URL-decodes a where clause with HttpUtility.UrlDecode, and returns
 * what the logic object returns. No state survives between calls, because the class has no
 * instance fields and per-call instancing gives each request its own service object. Lists are
 * paged by sortField, pageNumber and pageSize, and most lists have a Count sibling that takes the
 * same filter, so a caller can learn the total behind the pages.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Lightweight;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.Service.Helper;
using System.Web;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// Allowed compatibility lets the service run whether or not the host turns on ASP.NET
    /// compatibility mode, and per-call instancing creates a new LightweightService for every
    /// request, so the methods below can build their own logic objects without any locking.
    /// </summary>
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [AspNetCompatibilityRequirements(
        RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class LightweightService : ILightweightService
    {
        /// <summary>
        /// Being public, static and read-only, this name is fixed once the type initializes, and
        /// other code can read it without an instance.
        /// </summary>
        public static readonly string Route = "Lightweight";

        /// <summary>
        /// Each factory returns a new logic object on every call, so no logic instance is shared
        /// between operations or requests. The factories return interfaces, and every operation
        /// below goes through them, so they are the one place that decides which implementation
        /// this service uses.
        /// </summary>
        private IClientBLL CreateClientLogic()
        {
            return new ClientBLL();
        }

        private ICandidateResumeBLL CreateCandidateResumeLogic()
        {
            return new CandidateResumeBLL();
        }

        private IPositionBLL CreatePositionLogic()
        {
            return new PositionBLL();
        }

        private IPositionOfferBLL CreatePositionOfferLogic()
        {
            return new PositionOfferBLL();
        }

        private IPositionOfferCandidateBLL CreatePositionOfferCandidateLogic()
        {
            return new PositionOfferCandidateBLL();
        }

        private IPositionAssignedCandidateBLL CreatePositionAssignedCandidateLogic()
        {
            return new PositionAssignedCandidateBLL();
        }

        private IPositionAssignedPartnerBLL CreatePositionAssignedPartnerLogic()
        {
            return new PositionAssignedPartnerBLL();
        }

        private IApplicationBLL CreateApplicationLogic()
        {
            return new ApplicationBLL();
        }

        #region Position Service
        /// <summary>
        /// The DTO goes to the logic layer as received, and the int that PositionBLL.Create returns
        /// is passed back to the caller unchanged.
        /// </summary>
        public int PositionCreate(PositionLDTO position)
        {
            var positionBll = CreatePositionLogic();
            return positionBll.Create(position);
        }

        public void PositionUpdate(string id, PositionLDTO position)
        {
            var positionBll = CreatePositionLogic();
            var positionId = ServiceHelper.ParseIntId(id);
            positionBll.Update(position);
        }

        public void PositionDelete(string id)
        {
            var positionBll = CreatePositionLogic();
            var positionId = ServiceHelper.ParseIntId(id);
            // The logic layer deletes by int key, so the text id must be converted before the
            // call.
            positionBll.Delete(positionId);
        }

        /// <summary>
        /// Sorting and paging are left to the logic layer, since sortField, pageNumber and pageSize
        /// pass through untouched. PositionCountGetAll gives the total the pages are cut from: for
        /// example, 45 positions with pageSize 20 span 3 pages.
        /// </summary>
        public List<PositionLDTO> PositionGetAll(string sortField, int pageNumber, int pageSize)
        {
            var positionBll = CreatePositionLogic();
            return positionBll.GetAll(sortField, pageNumber, pageSize);
        }

        public int PositionCountGetAll()
        {
            var positionBll = CreatePositionLogic();
            return positionBll.CountGetAll();
        }

        public List<PositionLDTO> PositionGetByClient(string id, string sortField, int pageNumber, int pageSize)
        {
            var positionBll = CreatePositionLogic();
            // The client id arrives as text and is parsed inline, so sending the same string, for
            // example "12", here and to PositionCountGetByClient selects both this page and its
            // matching total.
            return positionBll.GetByClient(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }

        public int PositionCountGetByClient(string id)
        {
            var positionBll = CreatePositionLogic();
            return positionBll.CountGetByClient(ServiceHelper.ParseIntId(id));
        }

        public PositionLDTO PositionGetById(string id)
        {
            var positionBll = CreatePositionLogic();
            return positionBll.GetById(ServiceHelper.ParseIntId(id));
        }

        /// <summary>
        /// UrlDecode turns percent escapes and plus signs back into characters: "status%3D1"
        /// becomes "status=1" and "a+b" becomes "a b". A null where clause decodes to null.
        /// </summary>
        public List<PositionLDTO> PositionSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var positionBll = CreatePositionLogic();
            return positionBll.Search(decodeWhereClause, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Decodes exactly as PositionSearch does, so the same raw where clause sent to both
        /// reaches the logic layer as the same string, and the count covers the filter the pages
        /// were drawn from.
        /// </summary>
        public int PositionCountSearch(string whereClause)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var positionBll = CreatePositionLogic();
            return positionBll.CountSearch(decodeWhereClause);
        }

        /// <summary>
        /// Here hours is already an int, unlike in PositionGetCritical, so turning the request
        /// value into a number is left to the service contract's binding rather than done in this
        /// method.
        /// </summary>
        public List<PositionLDTO> PositionGetNewlyAssigned(int hours, string user, string sortField, int pageNumber, int pageSize)
        {
            var positionBll = CreatePositionLogic();
            return positionBll.GetNewlyAssigned(hours, user, sortField, pageNumber, pageSize);
        }

        public int PositionCountGetNewlyAssigned(int hours, string user)
        {
            var positionBll = CreatePositionLogic();
            return positionBll.CountGetNewlyAssigned(hours, user);
        }

        /// <summary>
        /// Because hours comes in as text, a missing or non-numeric value is still accepted.
        /// int.TryParse with its default integer style reads "48" and " 48 " as 48 and "-5" as -5.
        /// Null, "", "abc", "2.5" and values beyond the Int32 range all fail, and in those cases
        /// null is sent to GetCritical instead.
        /// </summary>
        public List<PositionLDTO> PositionGetCritical(string hours, string user, string sortField, int pageNumber, int pageSize)
        {
            var positionBll = CreatePositionLogic();
	        int numberHours;
	        if (int.TryParse(hours, out numberHours))
	        {
	            return positionBll.GetCritical(numberHours, user, sortField, pageNumber, pageSize);
	        }
	        // When parsing fails, null rather than 0 reaches the logic layer, which leaves the
	        // meaning of an absent hour limit to GetCritical.
	        return positionBll.GetCritical(null, user, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Uses the same parse-or-null rule as PositionGetCritical, so for any input string the
        /// count and the list filter by the same hours value, either the parsed int or null.
        /// </summary>
        public int PositionCountGetCritical(string hours, string user)
        {
            var positionBll = CreatePositionLogic();
            int numberHours;
            if (int.TryParse(hours, out numberHours))
            {
                return positionBll.CountGetCritical(numberHours, user);
            }
            return positionBll.CountGetCritical(null, user);
        }
        #endregion

        #region PositionOffer Service
        /// <summary>
        /// The int returned by the offer logic's Create goes back to the caller unchanged.
        /// </summary>
        public int PositionOfferCreate(PositionOfferLDTO offer)
        {
            var positionOfferBll = CreatePositionOfferLogic();
            return positionOfferBll.Create(offer);
        }

        public void PositionOfferUpdate(string id, PositionOfferLDTO offer)
        {
            var positionBll = CreatePositionOfferLogic();
            var offerId = ServiceHelper.ParseIntId(id);
            positionBll.Update(offer);
        }

        public void PositionOfferDelete(string id)
        {
            var positionOfferBll = CreatePositionOfferLogic();
            positionOfferBll.Delete(ServiceHelper.ParseIntId(id));
        }

        /// <summary>
        /// Offers are listed under one position, whose id arrives as an int rather than as text.
        /// PositionOfferCountGetAll takes the same positionId to give the total for these pages.
        /// </summary>
        public List<PositionOfferLDTO> PositionOfferGetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            var positionOfferBll = CreatePositionOfferLogic();
            return positionOfferBll.GetAll(positionId, sortField, pageNumber, pageSize);
        }

        public int PositionOfferCountGetAll(int positionId)
        {
            var positionOfferBll = CreatePositionOfferLogic();
            return positionOfferBll.CountGetAll(positionId);
        }

        /// <summary>
        /// The client id is parsed inline from text, the same way as the client-scoped position
        /// list above.
        /// </summary>
        public List<PositionOfferLDTO> PositionOfferGetByClient(string id, string sortField, int pageNumber, int pageSize)
        {
            var positionOfferBll = CreatePositionOfferLogic();
            return positionOfferBll.GetByClient(ServiceHelper.ParseIntId(id), sortField, pageNumber, pageSize);
        }

        public int PositionOfferCountGetByClient(string id)
        {
            var positionOfferBll = CreatePositionOfferLogic();
            var positionId = ServiceHelper.ParseIntId(id);
            return positionOfferBll.CountGetByClient(positionId);
        }

        public PositionOfferLDTO PositionOfferGetById(string id)
        {
            var positionOfferBll = CreatePositionOfferLogic();
            return positionOfferBll.GetById(ServiceHelper.ParseIntId(id));
        }
        #endregion

        #region PositionOfferCandidate Service
        /// <summary>
        /// Returns nothing, unlike PositionOfferCreate. Rows of this kind are addressed afterwards
        /// by the pair of offer id and candidate id that Delete and GetById take.
        /// </summary>
        public void PositionOfferCandidateCreate(PositionOfferCandidateLDTO offerCandidate)
        {
            var positionOfferCandidateBll = CreatePositionOfferCandidateLogic();
            positionOfferCandidateBll.Create(offerCandidate);
        }

        public void PositionOfferCandidateUpdate(string offerId, string candidateId, PositionOfferCandidateLDTO offerCandidate)
        {
            var positionOfferCandidateBll = CreatePositionOfferCandidateLogic();
            var intOfferId = ServiceHelper.ParseIntId(offerId);
	        var intCandidateId = ServiceHelper.ParseIntId(candidateId);
	        positionOfferCandidateBll.Update(offerCandidate);
        }

        public void PositionOfferCandidateDelete(string offerId, string candidateId)
        {
            var positionOfferCandidateBll = CreatePositionOfferCandidateLogic();
            // Both parts of the composite key are parsed and passed in order, offer first and
            // candidate second. Swapping the arguments would address a different pair.
            positionOfferCandidateBll.Delete(ServiceHelper.ParseIntId(offerId), ServiceHelper.ParseIntId(candidateId));
        }

        /// <summary>
        /// Lists the candidates of one offer, with offerId already an int, paged the same way as
        /// the other lists. PositionOfferCandidateCountGetAll takes the same offerId for the total.
        /// </summary>
        public List<PositionOfferCandidateLDTO> PositionOfferCandidateGetAll(int offerId, string sortField, int pageNumber, int pageSize)
        {
            var positionOfferCandidateBll = CreatePositionOfferCandidateLogic();
            return positionOfferCandidateBll.GetAll(offerId, sortField, pageNumber, pageSize);
        }

        public int PositionOfferCandidateCountGetAll(int offerId)
        {
            var positionOfferCandidateBll = CreatePositionOfferCandidateLogic();
            return positionOfferCandidateBll.CountGetAll(offerId);
        }

        public PositionOfferCandidateLDTO PositionOfferCandidateGetById(string offerId, string candidateId)
        {
            var positionOfferCandidateBll = CreatePositionOfferCandidateLogic();
            // Both ids are parsed before the logic layer sees them, in the same
            // offer-then-candidate order that Delete uses.
            return positionOfferCandidateBll.GetById(ServiceHelper.ParseIntId(offerId), ServiceHelper.ParseIntId(candidateId));
        }
        #endregion

        #region PositionAssignedCandidate Service
        /// <summary>
        /// Returns the int from the assigned-candidate logic's Create. Unlike offer candidates,
        /// these rows are addressed by a single id in Delete and GetById.
        /// </summary>
        public int PositionAssignedCandidateCreate(PositionAssignedCandidateLDTO positionAssignedCandidate)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            return positionAssignedCandidateBll.Create(positionAssignedCandidate);
        }

        public void PositionAssignedCandidateUpdate(string id, PositionAssignedCandidateLDTO positionAssignedCandidate)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            var positionAssignedCandidateId = ServiceHelper.ParseIntId(id);
            positionAssignedCandidateBll.Update(positionAssignedCandidate);
        }

        public void PositionAssignedCandidateDelete(string id)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            positionAssignedCandidateBll.Delete(ServiceHelper.ParseIntId(id));
        }

        /// <summary>
        /// Assigned candidates are listed per position, with positionId already an int.
        /// PositionAssignedCandidateCountGetAll takes the same positionId for the total.
        /// </summary>
        public List<PositionAssignedCandidateLDTO> PositionAssignedCandidateGetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            return positionAssignedCandidateBll.GetAll(positionId, sortField, pageNumber, pageSize);
        }

        public int PositionAssignedCandidateCountGetAll(int positionId)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            return positionAssignedCandidateBll.CountGetAll(positionId);
        }

        /// <summary>
        /// Here the logic object is built before the where clause is decoded. The order has no
        /// effect, because decoding touches no shared state.
        /// </summary>
        public List<PositionAssignedCandidateLDTO> PositionAssignedCandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            return positionAssignedCandidateBll.Search(decodeWhereClause, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Decodes the same way as PositionAssignedCandidateSearch, so the count and the paged list
        /// receive an identical filter string.
        /// </summary>
        public int PositionAssignedCandidateCountSearch(string whereClause)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            return positionAssignedCandidateBll.CountSearch(decodeWhereClause);
        }
        
        public PositionAssignedCandidateLDTO PositionAssignedCandidateGetById(string id)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            return positionAssignedCandidateBll.GetById(ServiceHelper.ParseIntId(id));
        }

        /// <summary>
        /// Only whereClause is URL-decoded, while fields, separator and sortField reach MiniSearch
        /// as received. No page number or page size is taken, so nothing here limits the result to
        /// a page, and this service has no count operation to pair with it.
        /// </summary>
        public List<MiniDTO<int>> PositionAssignedCandidateMiniSearch(string whereClause, string fields,
            string separator, string sortField)
        {
            var positionAssignedCandidateBll = CreatePositionAssignedCandidateLogic();
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            return positionAssignedCandidateBll.MiniSearch(decodeWhereClause, fields, separator, sortField);
        }
        #endregion

        #region PositionAssignedPartner Service
        /// <summary>
        /// Returns nothing. An assigned partner is addressed afterwards by its position id and
        /// client id, the pair that Delete and GetById take.
        /// </summary>
        public void PositionAssignedPartnerCreate(PositionAssignedPartnerLDTO assignedPartner)
        {
            var assignedPartnerBll = CreatePositionAssignedPartnerLogic();
            assignedPartnerBll.Create(assignedPartner);
        }

        public void PositionAssignedPartnerUpdate(string positionId, string clientId, PositionAssignedPartnerLDTO assignedPartner)
        {
            var clientBll = CreatePositionAssignedPartnerLogic();
            var intPositionId = ServiceHelper.ParseIntId(positionId);
            var intClientId = ServiceHelper.ParseIntId(clientId);
            clientBll.Update(assignedPartner);
        }

        public void PositionAssignedPartnerDelete(string positionId, string clientId)
        {
            var assignedPartnerBll = CreatePositionAssignedPartnerLogic();
            // Position id comes first and client id second, matching the order of this method's
            // parameters. Reversing them would target another partner assignment.
            assignedPartnerBll.Delete(ServiceHelper.ParseIntId(positionId), ServiceHelper.ParseIntId(clientId));
        }

        /// <summary>
        /// Partners are listed under one position, with positionId already an int.
        /// PositionAssignedPartnerCountGetAll gives the total for the same position.
        /// </summary>
        public List<PositionAssignedPartnerLDTO> PositionAssignedPartnerGetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            var assignedPartnerBll = CreatePositionAssignedPartnerLogic();
            return assignedPartnerBll.GetAll(positionId, sortField, pageNumber, pageSize);
        }

        public int PositionAssignedPartnerCountGetAll(int positionId)
        {
            var assignedPartnerBll = CreatePositionAssignedPartnerLogic();
            return assignedPartnerBll.CountGetAll(positionId);
        }

        public PositionAssignedPartnerLDTO PositionAssignedPartnerGetById(string positionId, string clientId)
        {
            var assignedPartnerBll = CreatePositionAssignedPartnerLogic();
            // Parses both key parts in the same position-then-client order as Delete, so a pair
            // that can be read can also be removed with the same two strings.
            return assignedPartnerBll.GetById(ServiceHelper.ParseIntId(positionId), ServiceHelper.ParseIntId(clientId));
        }
        #endregion

        #region Client Service
        /// <summary>
        /// The int returned by the client logic's Create goes back to the caller unchanged.
        /// </summary>
        public int ClientCreate(ClientLDTO client)
        {
            var clientBll = CreateClientLogic();
            return clientBll.Create(client); ;
        }

        public void ClientUpdate(string id, ClientLDTO client)
        {
            var clientBll = CreateClientLogic();
            var clientId = ServiceHelper.ParseIntId(id);
            clientBll.Update(client);
        }

        public void ClientDelete(string id)
        {
            var clientBll = CreateClientLogic();
            var clientId = ServiceHelper.ParseIntId(id);
            clientBll.Delete(clientId);
        }

        /// <summary>
        /// Sorting and paging pass straight to the client logic, and ClientCountGetAll gives the
        /// total for computing the number of pages.
        /// </summary>
        public List<ClientLDTO> ClientGetAll(string sortField, int pageNumber, int pageSize)
        {
            var clientBll = CreateClientLogic();
            return clientBll.GetAll(sortField, pageNumber, pageSize);
        }

        public int ClientCountGetAll()
        {
            var clientBll = CreateClientLogic();
            return clientBll.CountGetAll();
        }
        
        /// <summary>
        /// The id is parsed into a local before the lookup. What is returned when no client matches
        /// is decided by the logic layer.
        /// </summary>
        public ClientLDTO ClientGetById(string id)
        {
            var clientBll = CreateClientLogic();
            var clientId = ServiceHelper.ParseIntId(id);
            return clientBll.GetById(clientId);
        }

        /// <summary>
        /// The where clause is URL-decoded before the logic object is created, so escapes such as
        /// "%20" reach ClientBLL.Search as plain characters.
        /// </summary>
        public List<ClientLDTO> ClientSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var clientBll = CreateClientLogic();
            return clientBll.Search(decodeWhereClause, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Uses the same decoding as ClientSearch, so a where clause shared by both calls filters
        /// the count and the pages alike.
        /// </summary>
        public int ClientCountSearch(string whereClause)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var clientBll = CreateClientLogic();
            return clientBll.CountSearch(decodeWhereClause);
        }
        #endregion

        #region CandidateResume Service
        /// <summary>
        /// The resume section offers only lookup and search, and nothing in this service creates,
        /// changes or removes a resume.
        /// </summary>
        public CandidateResumeLDTO CandidateResumeGetById(string id)
        {
            var candidateResumeBll = CreateCandidateResumeLogic();
            var candidateResumeId = ServiceHelper.ParseIntId(id);
            return candidateResumeBll.GetById(candidateResumeId);
        }

        /// <summary>
        /// The decoded where clause and the paging arguments go to CandidateResumeBLL.Search.
        /// CandidateResumeCountSearch decodes the same way to give the total.
        /// </summary>
        public List<CandidateResumeLDTO> CandidateResumeSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var candidateResumeBll = CreateCandidateResumeLogic();
            return candidateResumeBll.Search(decodeWhereClause, sortField, pageNumber, pageSize);
        }

        public int CandidateResumeCountSearch(string whereClause)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var candidateResumeBll = CreateCandidateResumeLogic();
            return candidateResumeBll.CountSearch(decodeWhereClause);
        }
        #endregion

        #region Application Service
        /// <summary>
        /// The int returned by ApplicationBLL.Create is handed back to the caller unchanged.
        /// </summary>
        public int ApplicationCreate(ApplicationLDTO application)
        {
            var applicationBll = CreateApplicationLogic();
            return applicationBll.Create(application);; ;
        }

        public void ApplicationUpdate(string id, ApplicationLDTO application)
        {
            var applicationBll = CreateApplicationLogic();
            var applicationId = ServiceHelper.ParseIntId(id);
            applicationBll.Update(application);
        }

        public void ApplicationDelete(string id)
        {
            var applicationBll = CreateApplicationLogic();
            var applicationId = ServiceHelper.ParseIntId(id);
            applicationBll.Delete(applicationId);
        }

        /// <summary>
        /// Lists every application a page at a time, and ApplicationCountGetAll supplies the total
        /// across all pages.
        /// </summary>
        public List<ApplicationLDTO> ApplicationGetAll(string sortField, int pageNumber, int pageSize)
        {
            var applicationBll = CreateApplicationLogic();
            return applicationBll.GetAll(sortField, pageNumber, pageSize);
        }

        public int ApplicationCountGetAll()
        {
            var applicationBll = CreateApplicationLogic();
            return applicationBll.CountGetAll();
        }
        
        public ApplicationLDTO ApplicationGetById(string id)
        {
            var applicationBll = CreateApplicationLogic();
            var applicationId = ServiceHelper.ParseIntId(id);
            return applicationBll.GetById(applicationId);
        }

        /// <summary>
        /// Decodes the where clause the same way as the other Search operations, then passes it
        /// with the paging arguments to ApplicationBLL.Search.
        /// </summary>
        public List<ApplicationLDTO> ApplicationSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var applicationBll = CreateApplicationLogic();
            return applicationBll.Search(decodeWhereClause, sortField, pageNumber, pageSize);
        }

        public int ApplicationCountSearch(string whereClause)
        {
            var decodeWhereClause = HttpUtility.UrlDecode(whereClause);
            var applicationBll = CreateApplicationLogic();
            return applicationBll.CountSearch(decodeWhereClause);
        }

        /// <summary>
        /// The candidate id is parsed from text and used to list that candidate's applications.
        /// ApplicationCountGetByCandidate parses the same way to give the total.
        /// </summary>
        public List<ApplicationLDTO> ApplicationGetByCandidate(string id, string sortField, int pageNumber, int pageSize)
        {
            var applicationBll = CreateApplicationLogic();
            var candidateId = ServiceHelper.ParseIntId(id);
            return applicationBll.GetByCandidate(candidateId, sortField, pageNumber, pageSize);
        }

        public int ApplicationCountGetByCandidate(string id)
        {
            var applicationBll = CreateApplicationLogic();
            var candidateId = ServiceHelper.ParseIntId(id);
            return applicationBll.CountGetByCandidate(candidateId);
        }

        /// <summary>
        /// Mirrors the candidate-scoped list, but filters by a position id parsed from text.
        /// ApplicationCountGetByPosition pairs with it for the total.
        /// </summary>
        public List<ApplicationLDTO> ApplicationGetByPosition(string id, string sortField, int pageNumber, int pageSize)
        {
            var applicationBll = CreateApplicationLogic();
            var positionId = ServiceHelper.ParseIntId(id);
            return applicationBll.GetByPosition(positionId, sortField, pageNumber, pageSize);
        }

        public int ApplicationCountGetByPosition(string id)
        {
            var applicationBll = CreateApplicationLogic();
            var positionId = ServiceHelper.ParseIntId(id);
            return applicationBll.CountGetByPosition(positionId);
        }
        #endregion
    }
}
