/*
 * Declares the Position service's web contract: each operation maps to an HTTP method and a URI
 * template under the service's base address, covering positions and five kinds of related records
 * (offers, candidates on offers, assigned candidates, assigned partners and views). Each group
 * follows one pattern: create, update and delete by key, a paged and sorted listing, a matching
 * count operation for the same filter, and a fetch by key. Search operations take their filter
 * text as the request body rather than in the URI. Path segments are bound as strings, so ids
 * arrive as text, while query values such as page numbers are bound to ints.
 */
using System.ServiceModel;
using System.Collections.Generic;
using System.ComponentModel;
using DorviFen.Common.DTO.Position;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.Service.Contracts {

  /// <summary>
  /// Only a contract: the implementing class and hosting decide what the operations do. Templates
  /// are relative, so "" addresses the service root and "Offer/{id}" sits beneath it.
  /// </summary>
  [ServiceContract]
  public interface IPositionService {

    #region Position

    /// <summary>
    /// With the default bare body style the single unbound parameter, the position, is read from
    /// the POST body; the int result is whatever the implementation returns for the created record.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "", Method = "POST")]
    [Description("Creates new position in the system.")]
    int PositionCreate(PositionDTO position);

    /// <summary>
    /// The id is a string because WCF binds URI path variables only to strings, so the
    /// implementation must parse it and handle non-numeric text itself.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "{id}", Method = "PUT")]
    [Description("Updates position in the system.")]
    void PositionUpdate(string id, PositionDTO position);

    /// <summary>
    /// Same route as update and fetch by id; only the HTTP method (DELETE) selects this operation.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "{id}", Method = "DELETE")]
    [Description("Deletes position from the system.")]
    void PositionDelete(string id);

    /// <summary>
    /// Five parameters bind from the path and query, and whereClause is the single unbound
    /// parameter, so it is read from the POST body. Only one parameter can be unbound under the
    /// default bare body style. Note that this template spells the query variable Fields, while the
    /// mini search uses fields.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "WithApplications/{candidateId}/where?Fields={Fields}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
    [Description("Gets all positions including the HasApplications field with paging and sorting functionality.")]
    List<PositionDTO> PositionSearchWithApplications(string candidateId, string whereClause, string Fields, string sortField, int pageNumber, int pageSize);

    /// <summary>
    /// Query variables typed int are converted from text. A call such as
    /// ?sortField=Name&amp;pageNumber=2&amp;pageSize=20 binds 2 and 20, and a value that is not a
    /// number fails conversion before the method runs.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all positions with paging and sorting functionality.")]
    List<PositionDTO> PositionGetAll(string sortField, int pageNumber, int pageSize);

    /// <summary>
    /// The count for PositionGetAll, which callers pair with it to work out page totals. The
    /// literal segment "count" is matched ahead of the "{id}" variable template, so this route is
    /// not taken as a position id.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/count")]
    [Description("Gets number of records for PositionGetAll function.")]
    int PositionCountGetAll();

    /// <summary>
    /// The client id comes from the path as a string, and the paging values come from the query as
    /// with PositionGetAll.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "Client/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all positions for given client.")]
    List<PositionDTO> PositionGetByClient(string id, string sortField, int pageNumber, int pageSize);

    /// <summary>
    /// Returns the total for the same client filter as PositionGetByClient, without paging.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "Client/{id}/count")]
    [Description("Gets number of records for PositionGetByClientId function.")]
    int PositionCountGetByClient(string id);

    [OperationContract]
    [WebGet(UriTemplate = "{id}")]
    [Description("Gets position by its id.")]
    PositionDTO PositionGetById(string id);

    /// <summary>
    /// POST is used so that the filter text travels in the body; only sorting and paging go in the
    /// URI.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
    [Description("Gets positions by custom filtering expression.")]
    List<PositionDTO> PositionSearch(string whereClause, string sortField, int pageNumber, int pageSize);

    /// <summary>
    /// The count for PositionSearch. It takes the same body filter but has no paging, so a client
    /// can compute pages as the count divided by pageSize, rounded up.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/where/count", Method = "POST")]
    [Description("Gets number of records for PositionSearch function.")]
    int PositionCountSearch(string whereClause);

    /// <summary>
    /// This change is exposed through WebGet, so it is reached by an HTTP GET with both ids as int
    /// query values.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/addcc?positionId={positionId}&clientId={clientId}")]
    [Description("Add client to position's contact list.")]
    void PositionAddClientContact(int positionId, int clientId);

    /// <summary>
    /// Mirrors PositionAddClientContact, using the same two int query values over GET.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "/deletecc?positionId={positionId}&clientId={clientId}")]
    [Description("Delete client to position's contact list.")]
    void PositionDeleteClientContact(int positionId, int clientId);

    /// <summary>
    /// Returns MiniDTO&lt;int&gt; items rather than full DTOs. The fields and separator query
    /// values are handed to the implementation to shape each item, the filter is read from the
    /// body, and there is no paging, unlike PositionSearch.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/wheremini?fields={fields}&separator={separator}&sortField={sortField}", Method = "POST")]
    [Description("Gets very ligtht positions by custom filtering expression.")]
    List<MiniDTO<int>> PositionMiniSearch(string whereClause, string fields, string separator, string sortField);

    #endregion

    #region PositionOffer

    /// <summary>
    /// Offers are addressed under the "Offer" prefix, so their routes do not collide with the
    /// position routes at the root.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "Offer", Method = "POST")]
    [Description("Creates new position offer in the system.")]
    int PositionOfferCreate(PositionOfferDTO offer);

    [OperationContract]
    [WebInvoke(UriTemplate = "Offer/{id}", Method = "PUT")]
    [Description("Updates position offer in the system.")]
    void PositionOfferUpdate(string id, PositionOfferDTO offer);

    [OperationContract]
    [WebInvoke(UriTemplate = "Offer/{id}", Method = "DELETE")]
    [Description("Deletes position offer from the system.")]
    void PositionOfferDelete(string id);

    /// <summary>
    /// Unlike positions, offers are listed per position: positionId is a required part of the
    /// filter here, not a path segment.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "Offer?positionId={positionId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all offer entities for given position with paging and sorting functionality.")]
    List<PositionOfferDTO> PositionOfferGetAll(int positionId, string sortField, int pageNumber, int pageSize);

    /// <summary>
    /// Counts the offers for the same positionId as PositionOfferGetAll.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "Offer/count?positionId={positionId}")]
    [Description("Gets number of records for PositionOfferGetAll function.")]
    int PositionOfferCountGetAll(int positionId);

    /// <summary>
    /// The literal "Client" segment wins over "Offer/{id}", so this route and its count are not
    /// read as offer ids.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "Offer/Client/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all offer entities for given client.")]
    List<PositionOfferDTO> PositionOfferGetByClient(string id, string sortField, int pageNumber, int pageSize);

    [OperationContract]
    [WebGet(UriTemplate = "Offer/Client/{id}/count")]
    [Description("Gets number of records for PositionOfferGetByClient function.")]
    int PositionOfferCountGetByClient(string id);

    [OperationContract]
    [WebGet(UriTemplate = "Offer/{id}")]
    [Description("Gets offer by id.")]
    PositionOfferDTO PositionOfferGetById(string id);

    #endregion

    #region PositionOfferCandidate

    /// <summary>
    /// Returns void: an assignment is keyed by the offer and candidate pair, which the caller
    /// already holds in the DTO, so there is no generated id to hand back.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "OfferCandidate", Method = "POST")]
    [Description("Creates new candidate assignment to the offer in the system.")]
    void PositionOfferCandidateCreate(PositionOfferCandidateDTO offerCandidate);

    /// <summary>
    /// Composite key: both path segments are needed to address one assignment, and both arrive as
    /// strings to be parsed.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "OfferCandidate/{offerId}/{candidateId}", Method = "PUT")]
    [Description("Updates candidate assignment to the offer in the system.")]
    void PositionOfferCandidateUpdate(string offerId, string candidateId, PositionOfferCandidateDTO offerCandidate);

    [OperationContract]
    [WebInvoke(UriTemplate = "OfferCandidate/{offerId}/{candidateId}", Method = "DELETE")]
    [Description(" Deletes candidate assignment to the offer from the system.")]
    void PositionOfferCandidateDelete(string offerId, string candidateId);

    /// <summary>
    /// Lists the assignments for one offer, with offerId taken from the query as an int.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "OfferCandidate?offerId={offerId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all candidate assignment to the offer for given offer with paging and sorting functionality.")]
    List<PositionOfferCandidateDTO> PositionOfferCandidateGetAll(int offerId, string sortField, int pageNumber, int pageSize);

    [OperationContract]
    [WebGet(UriTemplate = "OfferCandidate/count?offerId={offerId}")]
    [Description("Gets number of records for PositionOfferCandidateGetAll function.")]
    int PositionOfferCandidateCountGetAll(int offerId);

    /// <summary>
    /// Fetches a single assignment by the same two-segment key used for update and delete.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "OfferCandidate/{offerId}/{candidateId}")]
    [Description("Gets candidate assignment to the offer by id.")]
    PositionOfferCandidateDTO PositionOfferCandidateGetById(string offerId, string candidateId);

    #endregion

    #region PositionAssignedCandidate

    /// <summary>
    /// Assigned candidates, unlike offer candidates, have a single id: create returns an int and
    /// the other operations take one "{id}" segment.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedCandidate", Method = "POST")]
    [Description("Creates new candidate assignment to the position in the system.")]
    int PositionAssignedCandidateCreate(PositionAssignedCandidateDTO offer);

    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedCandidate/{id}", Method = "PUT")]
    [Description("Updates position offer in the system.")]
    void PositionAssignedCandidateUpdate(string id, PositionAssignedCandidateDTO assignedCandidate);

    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedCandidate/{id}", Method = "DELETE")]
    [Description("Deletes candidate assignment to the position from the system.")]
    void PositionAssignedCandidateDelete(string id);

    /// <summary>
    /// Scoped to one position through the positionId query value; for other filters use
    /// PositionAssignedCandidateSearch.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "AssignedCandidate?positionId={positionId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all candidate assignment to the position with paging and sorting functionality.")]
    List<PositionAssignedCandidateDTO> PositionAssignedCandidateGetAll(int positionId, string sortField, int pageNumber, int pageSize);

    [OperationContract]
    [WebGet(UriTemplate = "AssignedCandidate/count?positionId={positionId}")]
    [Description("Gets number of records for PositionAssignedCandidateGetAll function.")]
    int PositionAssignedCandidateCountGetAll(int positionId);

    [OperationContract]
    [WebGet(UriTemplate = "AssignedCandidate/{id}")]
    [Description("Gets candidate assignment to the position by id.")]
    PositionAssignedCandidateDTO PositionAssignedCandidateGetById(string id);

    /// <summary>
    /// The filter is read from the POST body, as in PositionSearch, with sorting and paging in the
    /// query.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedCandidate/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
    [Description("Gets candidate assignment to position by custom filtering expression.")]
    List<PositionAssignedCandidateDTO> PositionAssignedCandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize);

    /// <summary>
    /// Counts the records for the same body filter as PositionAssignedCandidateSearch.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedCandidate/where/count", Method = "POST")]
    [Description("Gets number of records for PositionAssignedCandidateSearch function.")]
    int PositionAssignedCandidateCountSearch(string whereClause);
        
    #endregion

    #region PositionAssignedPartner

    /// <summary>
    /// Partner assignments use a composite key, positionId with clientId, so create returns
    /// nothing, as for offer candidates.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedPartner", Method = "POST")]
    [Description("Creates new partner (client) assignment to the position in the system.")]
    void PositionAssignedPartnerCreate(PositionAssignedPartnerDTO assignedPartner);

    /// <summary>
    /// Both key parts come from the path as strings, while the DTO with the new values comes from
    /// the body.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedPartner/{positionId}/{clientId}", Method = "PUT")]
    [Description("Updates new partner (client) assignment to the position in the system.")]
    void PositionAssignedPartnerUpdate(string positionId, string clientId, PositionAssignedPartnerDTO assignedPartner);

    [OperationContract]
    [WebInvoke(UriTemplate = "AssignedPartner/{positionId}/{clientId}", Method = "DELETE")]
    [Description("Deletes partner (client) assignment to the position from the system.")]
    void PositionAssignedPartnerDelete(string positionId, string clientId);

    /// <summary>
    /// Lists the partners for one position, with positionId bound from the query as an int.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "AssignedPartner?positionId={positionId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all partner (client) assignment to the position with paging and sorting functionality.")]
    List<PositionAssignedPartnerDTO> PositionAssignedPartnerGetAll(int positionId, string sortField, int pageNumber, int pageSize);

    [OperationContract]
    [WebGet(UriTemplate = "AssignedPartner/count?positionId={positionId}")]
    [Description("Gets number of records for PositionAssignedPartnerGetAll function.")]
    int PositionAssignedPartnerCountGetAll(int positionId);

    /// <summary>
    /// The same two-segment route as update and delete, selected here by GET.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "AssignedPartner/{positionId}/{clientId}")]
    [Description("Gets partner (client) assignment to the position by position id and client id.")]
    PositionAssignedPartnerDTO PositionAssignedPartnerGetById(string positionId, string clientId);
        
    #endregion

    #region PositionViews

    /// <summary>
    /// Views follow the offer pattern under the "Views" prefix: a single id, an int result from
    /// create, and listings scoped by positionId.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "Views", Method = "POST")]
    [Description("Creates new position Views in the system.")]
    int PositionViewsCreate(PositionViewsDTO views);

    [OperationContract]
    [WebInvoke(UriTemplate = "Views/{id}", Method = "PUT")]
    [Description("Updates position Views in the system.")]
    void PositionViewsUpdate(string id, PositionViewsDTO views);

    [OperationContract]
    [WebInvoke(UriTemplate = "Views/{id}", Method = "DELETE")]
    [Description("Deletes position Views from the system.")]
    void PositionViewsDelete(string id);

    /// <summary>
    /// The paged listing of views for one position; its total comes from PositionViewsCountGetAll.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "Views?positionId={positionId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
    [Description("Gets all Views entities for given position with paging and sorting functionality.")]
    List<PositionViewsDTO> PositionViewsGetAll(int positionId, string sortField, int pageNumber, int pageSize);

    [OperationContract]
    [WebGet(UriTemplate = "Views/count?positionId={positionId}")]
    [Description("Gets number of records for PositionViewsGetAll function.")]
    int PositionViewsCountGetAll(int positionId);

    /// <summary>
    /// The "count" literal used by PositionViewsCountGetAll is matched before this "{id}" template.
    /// </summary>
    [OperationContract]
    [WebGet(UriTemplate = "Views/{id}")]
    [Description("Gets Views by id.")]
    PositionViewsDTO PositionViewsGetById(string id);

    #endregion

  }

}
