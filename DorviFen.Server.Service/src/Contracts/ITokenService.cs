/*
 * Exposes a token lifecycle as REST routes over WCF. A POST to the root issues a token from the
 * body request and the Authorization header credentials. The tokenId path then serves GET, PUT to
 * renew and DELETE to cancel.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.Token;

namespace DorviFen.Server.Service.Contracts
{
    [ServiceContract]
    public interface ITokenService
    {
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "")]
        [Description("Issues new token if credentials in Authorization header are correct.")]
        RequestSecurityTokenResponseDTO IssueToken(RequestSecurityTokenDTO request);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "{tokenId}")]
        [Description("Extends token's validity period if consumer is eligible for this.")]
        RequestSecurityTokenResponseDTO RenewToken(string tokenId);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "{tokenId}")]
        [Description("Cancels token if consumer is eligible for this.")]
        void CancelToken(string tokenId);

        /// <summary>
        /// GetToken shares its tokenId path with renew and cancel, and only the HTTP verb chooses
        /// among them. tokenId is a string because it is bound from a path segment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "{tokenId}")]
        [Description("Cancels token if consumer is eligible for this.")]
        RequestSecurityTokenResponseDTO GetToken(string tokenId);
        
    }
}
