/*
 * Starts the web application by filling the shared Unity container and then mapping each service's
 * route name to its service type and host factory. TokenService is hosted through
 * BasicServiceHostFactory, while every other service goes through one shared
 * TokenServiceHostFactory. Routes collects the same route names that RegisterRoutes maps.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using Unity;
using Unity.Lifetime;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.Service.Security;
using System.ServiceModel.Activation;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Description;
using System.Web.Routing;
using DorviFen.Server.Service.Security.Interface;

namespace DorviFen.Server.Service
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Holds one entry per route added in RegisterRoutes, in the same order. Adding a service
        /// means updating both places.
        /// </summary>
        public static readonly List<string> Routes = new List<string>
            {
                TokenService.Route,
                CommonService.Route,
                SystemService.Route,
                CandidateService.Route,
                PositionService.Route,
                ClientService.Route,
                ContractService.Route,
                ApplicationService.Route,
                SmartCVService.Route,
                LightweightService.Route,
                BusinessIntelligenceService.Route
            };

        void Application_Start(object sender, EventArgs e)
        {
            // The container is filled before routes exist, so no request can reach a service
            // before ITokenRepository is registered.
            InitializeContainer();
            RegisterRoutes();
        }

        void RegisterRoutes()
        {
            var basicHostFactory = new BasicServiceHostFactory();
            var tokenIssuingHostFactory = new TokenServiceHostFactory();

            // Only TokenService uses the basic factory; every route below shares the single
            // tokenIssuingHostFactory instance.
            RouteTable.Routes.Add(new ServiceRoute(TokenService.Route, basicHostFactory, typeof(TokenService)));
            RouteTable.Routes.Add(new ServiceRoute(CommonService.Route, tokenIssuingHostFactory, typeof(CommonService)));
            RouteTable.Routes.Add(new ServiceRoute(SystemService.Route, tokenIssuingHostFactory, typeof(SystemService)));
            RouteTable.Routes.Add(new ServiceRoute(CandidateService.Route, tokenIssuingHostFactory, typeof(CandidateService)));
            RouteTable.Routes.Add(new ServiceRoute(PositionService.Route, tokenIssuingHostFactory, typeof(PositionService)));
            RouteTable.Routes.Add(new ServiceRoute(ClientService.Route, tokenIssuingHostFactory, typeof(ClientService)));
            RouteTable.Routes.Add(new ServiceRoute(ContractService.Route, tokenIssuingHostFactory, typeof(ContractService)));
            RouteTable.Routes.Add(new ServiceRoute(ApplicationService.Route, tokenIssuingHostFactory, typeof(ApplicationService)));
            RouteTable.Routes.Add(new ServiceRoute(SmartCVService.Route, tokenIssuingHostFactory, typeof(SmartCVService)));
            RouteTable.Routes.Add(new ServiceRoute(LightweightService.Route, tokenIssuingHostFactory, typeof(LightweightService)));
            RouteTable.Routes.Add(new ServiceRoute(BusinessIntelligenceService.Route, tokenIssuingHostFactory, typeof(BusinessIntelligenceService)));

            // Keeps requests for elmah.axd out of the service routes, so that path is handled
            // outside them.
            RouteTable.Routes.Ignore("elmah.axd");
        }

        void InitializeContainer()
        {
            // ContainerControlledLifetimeManager makes the container return one
            // InMemoryTokenRepository for every resolve. Tokens stored in it are therefore shared
            // by all requests for as long as the process lives.
            UnityInstance.Container.RegisterType<ITokenRepository, InMemoryTokenRepository>(new ContainerControlledLifetimeManager());
        }
    }
}
