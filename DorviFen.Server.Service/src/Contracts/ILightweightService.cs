namespace DorviFen.Server.Service.Contracts
{
    #region Usings

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using DorviFen.Common.DTO.Lightweight;
    using DorviFen.Common.DTO.Universal;

    #endregion

    /// <summary>
    /// Defines a service contract for our WCF communication.
    /// </summary>
    [ServiceContract]
    public interface ILightweightService
    {
        #region Position Operations

        /// <summary>
        /// Creates new position in the system.
        /// </summary>
        /// <param name="position">Position to insert</param>
        /// <returns>Id of created Position</returns>
        [Description("Creates new position in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position", Method = "POST")]
        int PositionCreate(PositionLDTO position);

        /// <summary>
        /// Updates position in the system.
        /// </summary>
        /// <param name="id">Id of position to update</param>
        /// <param name="position">New position state to update to</param>
        [Description("Updates position in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/{id}", Method = "PUT")]
        void PositionUpdate(string id, PositionLDTO position);

        /// <summary>
        /// Deletes position from the system.
        /// </summary>
        /// <param name="id">Id of Position to delete</param>
        [Description("Deletes position from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/{id}", Method = "DELETE")]
        void PositionDelete(string id);

        /// <summary>
        /// Gets all positions with paging and sorting functionality.
        /// </summary>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of Position</returns>
        [Description("Gets all positions with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionLDTO> PositionGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionGetAll function.
        /// </summary>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/count")]
        int PositionCountGetAll();

        /// <summary>
        /// Gets all positions for given client.
        /// </summary>
        /// <param name="id"> id of client</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of positions</returns>
        [Description("Gets all positions for given client.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Client/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionLDTO> PositionGetByClient(string id, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionGetByClientId function.
        /// </summary>
        /// <param name="id">client id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionGetByClientId function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Client/{id}/count")]
        int PositionCountGetByClient(string id);

        /// <summary>
        /// Gets position by its id.
        /// </summary>
        /// <param name="id">Id of position</param>
        /// <returns>Position</returns>
        [Description("Gets position by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/{id}")]
        PositionLDTO PositionGetById(string id);

        /// <summary>
        /// Gets positions by custom filtering expression.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of Position</returns>
        [Description("Gets positions by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<PositionLDTO> PositionSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionSearch function.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionSearch function.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/where/count", Method = "POST")]
        int PositionCountSearch(string whereClause);

        /// <summary>
        /// Gets newly assigned positions.
        /// </summary>
        /// <param name="hours">hours</param>
        /// <param name="user">user</param>
        /// <param name="sortField">sort field</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of positions</returns>
        [Description("Gets newly assigned positions.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/NewlyAssigned?hours={hours}&user={user}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionLDTO> PositionGetNewlyAssigned(int hours, string user, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionGetNewlyAssigned function.
        /// </summary>
        /// <param name="hours">Hours</param>
        /// <param name="user">User</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Position/NewlyAssigned/count?hours={hours}&user={user}")]
        [Description("Gets number of records for PositionGetNewlyAssigned function.")]
        int PositionCountGetNewlyAssigned(int hours, string user);

        /// <summary>
        /// Gets critical positions.
        /// </summary>
        /// <param name="hours">Hours</param>
        /// <param name="user">user</param>
        /// <param name="sortField">sort field</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of positions</returns>
        [Description("Gets critical positions.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Critical?hours={hours}&user={user}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionLDTO> PositionGetCritical(string hours, string user, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionGetCritical function.
        /// </summary>
        /// <param name="hours">Hours</param>
        /// <param name="user">User</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Position/Critical/count?hours={hours}&user={user}")]
        [Description("Gets number of records for PositionGetCritical function.")]
        int PositionCountGetCritical(string hours, string user);

        /// <summary>
        /// Creates new position offer in the system.
        /// </summary>
        /// <param name="offer">Position offer to insert</param>
        /// <returns>Id of created offer</returns>
        [Description("Creates new position offer in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/Offer", Method = "POST")]
        int PositionOfferCreate(PositionOfferLDTO offer);

        /// <summary>
        /// Updates position offer in the system.
        /// </summary>
        /// <param name="id">Id of position offer to update</param>
        /// <param name="offer">New position offer state to update to</param>
        [Description("Updates position offer in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/Offer/{id}", Method = "PUT")]
        void PositionOfferUpdate(string id, PositionOfferLDTO offer);

        /// <summary>
        /// Deletes position offer from the system.
        /// </summary>
        /// <param name="id">Id of position offer to delete</param>
        [Description("Deletes position offer from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/Offer/{id}", Method = "DELETE")]
        void PositionOfferDelete(string id);

        /// <summary>
        /// Gets all offer entities for given position with paging and sorting functionality.
        /// </summary>
        /// <param name="positionId">position id</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of position offers</returns>
        [Description("Gets all offer entities for given position with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Offer?positionId={positionId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionOfferLDTO> PositionOfferGetAll(int positionId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionOfferGetAll function.
        /// </summary>
        /// <param name="positionId">position id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionOfferGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Offer/count?positionId={positionId}")]
        int PositionOfferCountGetAll(int positionId);

        /// <summary>
        /// Gets all offer entities for given client.
        /// </summary>
        /// <param name="id"> id of client</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of offers</returns>
        [Description("Gets all offer entities for given client.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Offer/Client/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionOfferLDTO> PositionOfferGetByClient(string id, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionOfferGetByClient function.
        /// </summary>
        /// <param name="id">client id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionOfferGetByClient function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Offer/Client/{id}/count")]
        int PositionOfferCountGetByClient(string id);

        /// <summary>
        /// Gets offer by id.
        /// </summary>
        /// <param name="id">Id of position offer</param>
        /// <returns>Position offer</returns>
        [Description("Gets offer by id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/Offer/{id}")]
        PositionOfferLDTO PositionOfferGetById(string id);

        /// <summary>
        /// Creates new candidate assignment to the offer in the system.
        /// </summary>
        /// <param name="offerCandidate">candidate assignment to the offer to insert</param>
        [Description("Creates new candidate assignment to the offer in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/OfferCandidate", Method = "POST")]
        void PositionOfferCandidateCreate(PositionOfferCandidateLDTO offerCandidate);

        /// <summary>
        /// Updates candidate assignment to the offer in the system.
        /// </summary>
        /// <param name="offerId">offer id</param>
        /// <param name="candidateId">candidate id</param>
        /// <param name="offerCandidate">candidate assignment to the offer state to update to</param>
        [Description("Updates candidate assignment to the offer in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/OfferCandidate/{offerId}/{candidateId}", Method = "PUT")]
        void PositionOfferCandidateUpdate(string offerId, string candidateId, PositionOfferCandidateLDTO offerCandidate);

        /// <summary>
        /// Deletes candidate assignment to the offer from the system.
        /// </summary>
        /// <param name="offerId">offer id</param>
        /// <param name="candidateId">candidate id</param>
        [Description("Deletes candidate assignment to the offer from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/OfferCandidate/{offerId}/{candidateId}", Method = "DELETE")]
        void PositionOfferCandidateDelete(string offerId, string candidateId);

        /// <summary>
        /// Gets all candidate assignment to the offer for given offer with paging and sorting functionality.
        /// </summary>
        /// <param name="offerId">offer id</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of candidate assignment to the offer</returns>
        [Description("Gets all candidate assignment to the offer for given offer with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/OfferCandidate?offerId={offerId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionOfferCandidateLDTO> PositionOfferCandidateGetAll(int offerId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionOfferCandidateGetAll function.
        /// </summary>
        /// <param name="offerId">offer id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionOfferCandidateGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/OfferCandidate/count?offerId={offerId}")]
        int PositionOfferCandidateCountGetAll(int offerId);

        /// <summary>
        /// Gets lightweight candidate assignment to the offer by id.
        /// </summary>
        /// <param name="offerId">offer id</param>
        /// <param name="candidateId">candidate id</param>
        /// <returns>Lightweight candidate assignment to the offer</returns>
        [Description("Gets lightweight candidate assignment to the offer by id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/OfferCandidate/{offerId}/{candidateId}")]
        PositionOfferCandidateLDTO PositionOfferCandidateGetById(string offerId, string candidateId);

        /// <summary>
        /// Creates new candidate assignment to the position in the system.
        /// </summary>
        /// <param name="offer">candidate assignment to the position to insert</param>
        /// <returns>Id of candidate assignment</returns>
        [Description("Creates new candidate assignment to the position in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedCandidate", Method = "POST")]
        int PositionAssignedCandidateCreate(PositionAssignedCandidateLDTO offer);

        /// <summary>
        /// Updates position offer in the system.
        /// </summary>
        /// <param name="id">Id of candidate assignment to update</param>
        /// <param name="assignedCandidate">New candidate assignment state to update to</param>
        [Description("Updates position offer in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedCandidate/{id}", Method = "PUT")]
        void PositionAssignedCandidateUpdate(string id, PositionAssignedCandidateLDTO assignedCandidate);

        /// <summary>
        /// Deletes candidate assignment to the position from the system.
        /// </summary>
        /// <param name="id">Id of candidate assignment to delete</param>
        [Description("Deletes candidate assignment to the position from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedCandidate/{id}", Method = "DELETE")]
        void PositionAssignedCandidateDelete(string id);

        /// <summary>
        /// Gets all candidate assignment to the position with paging and sorting functionality.
        /// </summary>
        /// <param name="positionId">position id</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of candidate assignment to the position</returns>
        [Description("Gets all candidate assignment to the position with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/AssignedCandidate?positionId={positionId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionAssignedCandidateLDTO> PositionAssignedCandidateGetAll(int positionId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionAssignedCandidateGetAll function.
        /// </summary>
        /// <param name="positionId">position id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionAssignedCandidateGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/AssignedCandidate/count?positionId={positionId}")]
        int PositionAssignedCandidateCountGetAll(int positionId);

        /// <summary>
        /// Gets all candidate assignment to the position by custom filtering expression.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of candidate assignment to the position</returns>
        [Description("Gets all candidate assignment to the position by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedCandidate/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<PositionAssignedCandidateLDTO> PositionAssignedCandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionAssignedCandidateGetAll function.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedCandidate/where/count", Method = "POST")]
        [Description("Gets number of records for PositionAssignedCandidateGetAll function.")]
        int PositionAssignedCandidateCountSearch(string whereClause);

        /// <summary>
        /// Gets candidate assignment to the position by id.
        /// </summary>
        /// <param name="id">Id of candidate assignment entity</param>
        /// <returns>Candidate assignment</returns>
        [Description("Gets candidate assignment to the position by id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/AssignedCandidate/{id}")]
        PositionAssignedCandidateLDTO PositionAssignedCandidateGetById(string id);

        /// <summary>
        /// Gets very light candidate assignment by custom filtering expression.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <param name="fields">Fields to include in key value pair</param>
        /// <param name="separator">separator to put between fields</param>
        /// <param name="sortField">Field to sort with</param>
        /// <returns>Very light candidate assignment</returns>
        [Description("Gets very light candidate assignment by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedCandidate/wheremini?fields={fields}&separator={separator}&sortField={sortField}", Method = "POST")]
        List<MiniDTO<int>> PositionAssignedCandidateMiniSearch(string whereClause, string fields, string separator, string sortField);

        /// <summary>
        /// Creates new partner (client) assignment to the position in the system.
        /// </summary>
        /// <param name="assignedPartner">partner assignment to the position to insert</param>
        [Description("Creates new partner (client) assignment to the position in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedPartner", Method = "POST")]
        void PositionAssignedPartnerCreate(PositionAssignedPartnerLDTO assignedPartner);

        /// <summary>
        /// Updates new partner (client) assignment to the position in the system.
        /// </summary>
        /// <param name="positionId">Id of position</param>
        /// <param name="clientId">Id of client</param>
        /// <param name="assignedPartner">partner assignment to the position to update</param>
        [Description("Updates new partner (client) assignment to the position in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedPartner/{positionId}/{clientId}", Method = "PUT")]
        void PositionAssignedPartnerUpdate(string positionId, string clientId, PositionAssignedPartnerLDTO assignedPartner);

        /// <summary>
        /// Deletes partner (client) assignment to the position from the system.
        /// </summary>
        /// <param name="positionId">Id of position</param>
        /// <param name="clientId">Id of client</param>
        [Description("Deletes partner (client) assignment to the position from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Position/AssignedPartner/{positionId}/{clientId}", Method = "DELETE")]
        void PositionAssignedPartnerDelete(string positionId, string clientId);

        /// <summary>
        /// Gets all partner (client) assignment to the position with paging and sorting functionality.
        /// </summary>
        /// <param name="positionId">position id</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of partner (client) assignment to the position</returns>
        [Description("Gets all partner (client) assignment to the position with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/AssignedPartner?positionId={positionId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<PositionAssignedPartnerLDTO> PositionAssignedPartnerGetAll(int positionId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for PositionAssignedPartnerGetAll function.
        /// </summary>
        /// <param name="positionId">position id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for PositionAssignedPartnerGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/AssignedPartner/count?positionId={positionId}")]
        int PositionAssignedPartnerCountGetAll(int positionId);

        /// <summary>
        /// Gets partner (client) assignment to the position by position id and client id.
        /// </summary>
        /// <param name="positionId">Id of position</param>
        /// <param name="clientId">Id of client</param>
        /// <returns>Candidate assignment</returns>
        [Description("Gets partner (client) assignment to the position by position id and client id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Position/AssignedPartner/{positionId}/{clientId}")]
        PositionAssignedPartnerLDTO PositionAssignedPartnerGetById(string positionId, string clientId);
        
        #endregion

        #region Client Operations

        /// <summary>
        /// Creates new client in the system.
        /// </summary>
        /// <param name="client">client to insert</param>
        /// <returns>Id of created client</returns>
        [Description("Creates new client in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Client", Method = "POST")]
        int ClientCreate(ClientLDTO client);

        /// <summary>
        /// Updates client in the system.
        /// </summary>
        /// <param name="id">Id of client to update</param>
        /// <param name="client">New client state to update to</param>
        [Description("Updates client in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Client/{id}", Method = "PUT")]
        void ClientUpdate(string id, ClientLDTO client);

        /// <summary>
        /// Deletes client from the system.
        /// </summary>
        /// <param name="id">Id of client to delete</param>
        [Description("Deletes client from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Client/{id}", Method = "DELETE")]
        void ClientDelete(string id);

        /// <summary>
        /// Gets all clients with paging and sorting functionality.
        /// </summary>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of Client</returns>
        [Description("Gets all clients with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Client?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ClientLDTO> ClientGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ClientGetAll function.
        /// </summary>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ClientGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Client/count")]
        int ClientCountGetAll();

        /// <summary>
        /// Gets client by its id.
        /// </summary>
        /// <param name="id">Id of client</param>
        /// <returns>Client</returns>
        [Description("Gets client by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Client/{id}")]
        ClientLDTO ClientGetById(string id);

        /// <summary>
        /// Gets clients by custom filtering expression.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of Client</returns>
        [Description("Gets clients by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Client/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<ClientLDTO> ClientSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ClientSearch function.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "Client/where/count", Method = "POST")]
        [Description("Gets number of records for ClientSearch function.")]
        int ClientCountSearch(string whereClause);

        #endregion

        #region Candidate Operations

        /// <summary>
        /// Gets candidate's resume by its id.
        /// </summary>
        /// <param name="id">Id of candidate's resume</param>
        /// <returns>Candidate's resume</returns>
        [Description("Gets candidate's resume by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Candidate/Resume/{id}")]
        CandidateResumeLDTO CandidateResumeGetById(string id);

        /// <summary>
        /// Gets candidates resumes by custom filtering expression.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of candidates resumes</returns>
        [Description("Gets candidates resumes by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Candidate/Resume/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<CandidateResumeLDTO> CandidateResumeSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateResumeSearch function.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for CandidateResumeSearch function.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Candidate/Resume/where/count", Method = "POST")]
        int CandidateResumeCountSearch(string whereClause);
        
        #endregion

        #region Application Operations

        /// <summary>
        /// Creates new application in the system.
        /// </summary>
        /// <param name="application">application to insert</param>
        /// <returns>Id of created application</returns>
        [Description("Creates new application in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Application", Method = "POST")]
        int ApplicationCreate(ApplicationLDTO application);

        /// <summary>
        /// Updates application in the system.
        /// </summary>
        /// <param name="id">Id of application to update</param>
        /// <param name="application">New application state to update to</param>
        [Description("Updates application in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Application/{id}", Method = "PUT")]
        void ApplicationUpdate(string id, ApplicationLDTO application);

        /// <summary>
        /// Deletes application from the system.
        /// </summary>
        /// <param name="id">Id of application to delete</param>
        [Description("Deletes application from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Application/{id}", Method = "DELETE")]
        void ApplicationDelete(string id);

        /// <summary>
        /// Gets all applications with paging and sorting functionality.
        /// </summary>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of Application</returns>
        [Description("Gets all applications with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Application?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ApplicationLDTO> ApplicationGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ApplicationGetAll function.
        /// </summary>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ApplicationGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Application/count")]
        int ApplicationCountGetAll();

        /// <summary>
        /// Gets application by its id.
        /// </summary>
        /// <param name="id">Id of application</param>
        /// <returns>Application</returns>
        [Description("Gets application by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Application/{id}")]
        ApplicationLDTO ApplicationGetById(string id);

        /// <summary>
        /// Gets applications by custom filtering expression.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <param name="sortField">field to sort with</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of Application</returns>
        [Description("Gets applications by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Application/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<ApplicationLDTO> ApplicationSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ApplicationSearch function.
        /// </summary>
        /// <param name="whereClause">sql open contains query with fields and parameters</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ApplicationSearch function.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Application/where/count", Method = "POST")]
        int ApplicationCountSearch(string whereClause);

        /// <summary>
        /// Gets applications by candidateId.
        /// </summary>
        /// <param name="id">Id of candidate</param>
        /// <param name="sortField">sort field</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>Application</returns>
        [Description("Gets applications by candidateId.")]
        [OperationContract]
        [WebGet(UriTemplate = "Application/Candidate/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ApplicationLDTO> ApplicationGetByCandidate(string id, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ApplicationGetByCandidate function.
        /// </summary>
        /// <param name="id">Id of candidate</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ApplicationGetByCandidate function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Application/Candidate/{id}/count")]
        int ApplicationCountGetByCandidate(string id);

        /// <summary>
        /// Gets applications by positionId.
        /// </summary>
        /// <param name="id">Id of position</param>
        /// <param name="sortField">sort field</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">rows on page</param>
        /// <returns>List of applications</returns>
        [Description("Gets applications by positionId.")]
        [OperationContract]
        [WebGet(UriTemplate = "Application/Position/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<ApplicationLDTO> ApplicationGetByPosition(string id, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for ApplicationGetByPosition function.
        /// </summary>
        /// <param name="id">Id of position</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for ApplicationGetByPosition function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Application/Position/{id}/count")]
        int ApplicationCountGetByPosition(string id);

        #endregion
    }
}
