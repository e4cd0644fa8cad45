/*
 * Exposes positions and their related offers, offer candidates, assigned candidates, assigned
 * partners and views as service operations. Each operation builds a fresh business-logic object
 * and forwards its arguments to it, returning whatever that object returns. Most string ids taken
 * from the request go through ParseIntId, while ids already declared as int are forwarded
 * unchanged. Where clauses are URL-decoded here before they reach any search method. No state is
 * kept between calls, because the service is created per call and each operation builds its own
 * logic object, so operations may be called in any order.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Position;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.Service.Helper;
using System.Collections.Generic;
using System.Web;

namespace DorviFen.Server.Service
{
    /// <summary>
    /// HttpErrorHandler is attached through ServiceErrorBehavior. PerCall makes WCF create a new
    /// PositionService for every request, and Allowed lets the service run whether or not ASP.NET
    /// compatibility mode is switched on for the host.
    /// </summary>
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PositionService : IPositionService
    {
        /// <summary>
        /// A single shared, read-only value for the whole type: every instance sees the same
        /// string, and it cannot be reassigned after type initialisation.
        /// </summary>
        public static readonly string Route = "Position";

        #region Private methods

        /// <summary>
        /// Each factory below returns a new concrete BLL object typed as its interface, so swapping
        /// the concrete class here changes it for every operation in that group at once.
        /// </summary>
        private IPositionBLL CreatePositionLogic()
        {
            return new PositionBLL();
        }

        private IPositionOfferBLL CreatePositionOfferLogic()
        {
            return new PositionOfferBLL();
        }

        private IPositionViewsBLL CreatePositionViewsLogic()
        {
            return new PositionViewsBLL();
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

        #endregion

        #region IPositionService Members

        /// <summary>
        /// Create's int result goes back to the caller unchanged, so whatever the BLL returns for a
        /// new position is what the client receives.
        /// </summary>
        public int PositionCreate(PositionDTO position)
        {
            IPositionBLL logic = CreatePositionLogic();
            return logic.Create(position);
        }

        public void PositionUpdate(string id, PositionDTO position)
        {
            IPositionBLL logic = CreatePositionLogic();
            int intid = id.ParseIntId();
            logic.Update(position);
        }

        public void PositionDelete(string id)
        {
            // The string id from the request is converted with ParseIntId, and the result is what
            // Delete receives.
            IPositionBLL logic = CreatePositionLogic();
            int intid = id.ParseIntId();
            logic.Delete(intid);
        }

        /// <summary>
        /// Paging and sorting arguments are passed straight through without checks, so any range
        /// rules for pageNumber and pageSize are left to the BLL.
        /// </summary>
        public List<PositionDTO> PositionGetAll(string sortField, int pageNumber, int pageSize)
        {
            IPositionBLL logic = CreatePositionLogic();
            return logic.GetAll(sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Takes no filter, so it pairs with PositionGetAll rather than with the client or search
        /// variants.
        /// </summary>
        public int PositionCountGetAll()
        {
            IPositionBLL logic = CreatePositionLogic();
            return logic.CountGetAll();
        }

        /// <summary>
        /// Only the client id is converted. The sort and paging values are forwarded as given, in
        /// the same order as PositionGetAll.
        /// </summary>
        public List<PositionDTO> PositionGetByClient(string id, string sortField, int pageNumber, int pageSize)
        {
            IPositionBLL logic = CreatePositionLogic();
            return logic.GetByClient(id.ParseIntId(), sortField, pageNumber, pageSize);
        }

        public int PositionCountGetByClient(string id)
        {
            IPositionBLL logic = CreatePositionLogic();
            return logic.CountGetByClient(id.ParseIntId());
        }

        public PositionDTO PositionGetById(string id)
        {
            IPositionBLL logic = CreatePositionLogic();
            return logic.GetById(id.ParseIntId());
        }

        public List<PositionDTO> PositionSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // UrlDecode turns escaped characters back into text, so "a%3D1" becomes "a=1"; it also
            // turns '+' into a space. The decoded text, not the raw request value, is what reaches
            // Search.
            string whereClause_ = HttpUtility.UrlDecode(whereClause);
            IPositionBLL logic = CreatePositionLogic();
            return logic.Search(whereClause_, sortField, pageNumber, pageSize);
        }

        public int PositionCountSearch(string whereClause)
        {
            
            // Decoded the same way as in PositionSearch, so a count and a page built from the same
            // encoded clause see the same text.
            string whereClause_ = HttpUtility.UrlDecode(whereClause);
            IPositionBLL logic = CreatePositionLogic();
            return logic.CountSearch(whereClause_);
        }

        public List<MiniDTO<int>> PositionMiniSearch(string whereClause, string fields, string separator, string sortField)
        {
            // Only the where clause is decoded. The fields, separator and sort values are
            // forwarded exactly as received.
            string whereClause_ = HttpUtility.UrlDecode(whereClause);
            IPositionBLL logic = CreatePositionLogic();
            return logic.MiniSearch(whereClause_, fields, separator, sortField);
        }

        /// <summary>
        /// Both ids arrive already as ints, so no parsing happens here before the BLL call.
        /// </summary>
        public void PositionAddClientContact(int positionId, int clientId)
        {
            IPositionBLL logic = CreatePositionLogic();
            logic.AddClientContact(positionId, clientId);
        }

        public void PositionDeleteClientContact(int positionId, int clientId)
        {
            IPositionBLL logic = CreatePositionLogic();
            logic.DeleteClientContact(positionId, clientId);
        }

        public System.Collections.Generic.List<PositionDTO> PositionSearchWithApplications(string candidateId, string whereClause, string Fields, string sortField, int pageNumber, int pageSize)
        {
            // The where clause is decoded here, just as in the other search operations.
            string whereClause_ = HttpUtility.UrlDecode(whereClause);
            IPositionBLL logic = CreatePositionLogic();
            // An empty or null candidateId becomes 0; any other value goes through int.Parse, so
            // "12" gives 12 and a non-numeric value such as "abc" throws FormatException. The
            // arguments are then passed in the order candidate, fields, decoded clause, sort, page
            // number, page size.
            return logic.SearchWithApplications(candidateId == "" || candidateId == null ? 0 : int.Parse(candidateId), Fields, whereClause_, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Offer operations follow the same pattern as the position ones, but they use
        /// IPositionOfferBLL and are scoped by position id for listing and counting.
        /// </summary>
        public int PositionOfferCreate(PositionOfferDTO offer)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            return logic.Create(offer);
        }

        public void PositionOfferUpdate(string id, PositionOfferDTO offer)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            int intid = id.ParseIntId();
            logic.Update(offer);
        }

        public void PositionOfferDelete(string id)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            logic.Delete(id.ParseIntId());
        }

        public List<PositionOfferDTO> PositionOfferGetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            return logic.GetAll(positionId, sortField, pageNumber, pageSize);
        }

        public int PositionOfferCountGetAll(int positionId)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            return logic.CountGetAll(positionId);
        }

        public List<PositionOfferDTO> PositionOfferGetByClient(string id, string sortField, int pageNumber, int pageSize)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            return logic.GetByClient(id.ParseIntId(), sortField, pageNumber, pageSize);
        }

        public int PositionOfferCountGetByClient(string id)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            return logic.CountGetByClient(id.ParseIntId());
        }

        public PositionOfferDTO PositionOfferGetById(string id)
        {
            IPositionOfferBLL logic = CreatePositionOfferLogic();
            return logic.GetById(id.ParseIntId());
        }

        /// <summary>
        /// Offer candidates have no single id. Unlike the other Create operations, this Create
        /// returns nothing, and the record is addressed by the offer id and candidate id pair.
        /// </summary>
        public void PositionOfferCandidateCreate(PositionOfferCandidateDTO offerCandidate)
        {
            IPositionOfferCandidateBLL logic = CreatePositionOfferCandidateLogic();
            logic.Create(offerCandidate);
        }

        public void PositionOfferCandidateUpdate(string offerId, string candidateId, PositionOfferCandidateDTO offerCandidate)
        {
            IPositionOfferCandidateBLL logic = CreatePositionOfferCandidateLogic();
            int intoffer = offerId.ParseIntId();
            int intcandidate = candidateId.ParseIntId();
            logic.Update(offerCandidate);
        }

        public void PositionOfferCandidateDelete(string offerId, string candidateId)
        {
            IPositionOfferCandidateBLL logic = CreatePositionOfferCandidateLogic();
            // Both halves of the key are converted with ParseIntId before Delete, in the order
            // offer first, then candidate.
            logic.Delete(offerId.ParseIntId(), candidateId.ParseIntId());
        }

        public List<PositionOfferCandidateDTO> PositionOfferCandidateGetAll(int offerId, string sortField, int pageNumber, int pageSize)
        {
            IPositionOfferCandidateBLL logic = CreatePositionOfferCandidateLogic();
            return logic.GetAll(offerId, sortField, pageNumber, pageSize);
        }

        public int PositionOfferCandidateCountGetAll(int offerId)
        {
            IPositionOfferCandidateBLL logic = CreatePositionOfferCandidateLogic();
            return logic.CountGetAll(offerId);
        }

        /// <summary>
        /// Lookup uses the same offer-then-candidate key order as Delete.
        /// </summary>
        public PositionOfferCandidateDTO PositionOfferCandidateGetById(string offerId, string candidateId)
        {
            IPositionOfferCandidateBLL logic = CreatePositionOfferCandidateLogic();
            return logic.GetById(offerId.ParseIntId(), candidateId.ParseIntId());
        }

        /// <summary>
        /// Assigned candidates use a single string id and, unlike the other groups apart from
        /// positions, also support a where-clause search.
        /// </summary>
        public int PositionAssignedCandidateCreate(PositionAssignedCandidateDTO positionAssignedCandidate)
        {
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            return logic.Create(positionAssignedCandidate);
        }

        public void PositionAssignedCandidateUpdate(string id, PositionAssignedCandidateDTO positionAssignedCandidate)
        {
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            int intid = id.ParseIntId();
            logic.Update(positionAssignedCandidate);
        }

        public void PositionAssignedCandidateDelete(string id)
        {
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            logic.Delete(id.ParseIntId());
        }

        public List<PositionAssignedCandidateDTO> PositionAssignedCandidateGetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            return logic.GetAll(positionId, sortField, pageNumber, pageSize);
        }

        public int PositionAssignedCandidateCountGetAll(int positionId)
        {
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            return logic.CountGetAll(positionId);
        }

        public PositionAssignedCandidateDTO PositionAssignedCandidateGetById(string id)
        {
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            return logic.GetById(id.ParseIntId());
        }

        public List<PositionAssignedCandidateDTO> PositionAssignedCandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // The clause is decoded before Search, matching PositionSearch.
            string whereClause_ = HttpUtility.UrlDecode(whereClause);
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            return logic.Search(whereClause_, sortField, pageNumber, pageSize);
        }

        public int PositionAssignedCandidateCountSearch(string whereClause)
        {
            // The clause is decoded the same way as in PositionAssignedCandidateSearch, so counts
            // line up with the search results.
            string whereClause_ = HttpUtility.UrlDecode(whereClause);
            IPositionAssignedCandidateBLL logic = CreatePositionAssignedCandidateLogic();
            return logic.CountSearch(whereClause_);
        }

        /// <summary>
        /// Assigned partners are keyed by position id and client id, and Create returns nothing,
        /// mirroring the offer-candidate group.
        /// </summary>
        public void PositionAssignedPartnerCreate(PositionAssignedPartnerDTO assignedPartner)
        {
            IPositionAssignedPartnerBLL logic = CreatePositionAssignedPartnerLogic();
            logic.Create(assignedPartner);
        }

        public void PositionAssignedPartnerUpdate(string positionId, string clientId, PositionAssignedPartnerDTO assignedPartner)
        {
            IPositionAssignedPartnerBLL logic = CreatePositionAssignedPartnerLogic();
            int intPosition = positionId.ParseIntId();
            int intClient = clientId.ParseIntId();
            logic.Update(assignedPartner);
        }

        public void PositionAssignedPartnerDelete(string positionId, string clientId)
        {
            IPositionAssignedPartnerBLL logic = CreatePositionAssignedPartnerLogic();
            // The key order is position first, then client, both converted with ParseIntId.
            logic.Delete(positionId.ParseIntId(), clientId.ParseIntId());
        }

        public List<PositionAssignedPartnerDTO> PositionAssignedPartnerGetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            IPositionAssignedPartnerBLL logic = CreatePositionAssignedPartnerLogic();
            return logic.GetAll(positionId, sortField, pageNumber, pageSize);
        }

        public int PositionAssignedPartnerCountGetAll(int positionId)
        {
            IPositionAssignedPartnerBLL logic = CreatePositionAssignedPartnerLogic();
            return logic.CountGetAll(positionId);
        }

        public PositionAssignedPartnerDTO PositionAssignedPartnerGetById(string positionId, string clientId)
        {
            IPositionAssignedPartnerBLL logic = CreatePositionAssignedPartnerLogic();
            return logic.GetById(positionId.ParseIntId(), clientId.ParseIntId());
        }

        /// <summary>
        /// View records return an int from Create and use a single string id, like positions.
        /// </summary>
        public int PositionViewsCreate(PositionViewsDTO views)
        {
            IPositionViewsBLL logic = CreatePositionViewsLogic();
            return logic.Create(views);
        }

        public void PositionViewsUpdate(string id, PositionViewsDTO views)
        {
            IPositionViewsBLL logic = CreatePositionViewsLogic();
            int intId = id.ParseIntId();
            logic.Update(views);
        }

        public void PositionViewsDelete(string id)
        {
            IPositionViewsBLL logic = CreatePositionViewsLogic();
            logic.Delete(id.ParseIntId());
        }

        /// <summary>
        /// Listing is scoped by an int position id passed through as is, alongside the unchanged
        /// sort and paging values.
        /// </summary>
        public List<PositionViewsDTO> PositionViewsGetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            IPositionViewsBLL logic = CreatePositionViewsLogic();
            return logic.GetAll(positionId, sortField, pageNumber, pageSize);
        }

        public int PositionViewsCountGetAll(int positionId)
        {
            IPositionViewsBLL logic = CreatePositionViewsLogic();
            return logic.CountGetAll(positionId);
        }

        /// <summary>
        /// The id is converted with ParseIntId, and GetById's result is returned directly to the
        /// caller.
        /// </summary>
        public PositionViewsDTO PositionViewsGetById(string id)
        {
            IPositionViewsBLL logic = CreatePositionViewsLogic();
            return logic.GetById(id.ParseIntId());
        }


        #endregion
    }
}
