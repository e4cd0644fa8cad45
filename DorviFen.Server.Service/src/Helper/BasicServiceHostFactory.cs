/*
 * Hosts a service as a WCF web endpoint whose access checks are run by BasicAuthorizationManager.
 */
using System;
using System.ServiceModel.Activation;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Description;
using DorviFen.Server.Service.Security;

namespace DorviFen.Server.Service.Helper
{
    public class BasicServiceHostFactory : ServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            // With PrincipalPermissionMode.Custom, WCF takes the caller principal from the
            // authorization context instead of Windows or ASP.NET roles.
            return new WebServiceHost(serviceType, baseAddresses)
            {
                Authorization = {
                       ServiceAuthorizationManager = new BasicAuthorizationManager(),
                       PrincipalPermissionMode = PrincipalPermissionMode.Custom
                    }
            };
        }
    }
}
