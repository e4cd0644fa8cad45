/*
 * Creates the WCF hosts for REST endpoints. Each host is a WebServiceHost whose authorization runs
 * through TokenAuthorizationManager, with principal handling switched to custom mode.
 */
#region Includes
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

using DorviFen.Server.Service.Security;
#endregion

namespace DorviFen.Server.Service.Helper
{
    public class TokenServiceHostFactory : ServiceHostFactory
    {
        #region Methods

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            // In custom mode WCF takes the caller's principal from the "Principal" entry of the
            // authorization context, which is the entry the authorization manager code fills in.
            var serviceHost = new WebServiceHost(serviceType, baseAddresses)
                                  {
                                      Authorization =
                                          {
                                              ServiceAuthorizationManager =
                                                  new TokenAuthorizationManager(),
                                              PrincipalPermissionMode = PrincipalPermissionMode.Custom
                                          }
                                  };

            return serviceHost;
        }

        #endregion
    }
}
