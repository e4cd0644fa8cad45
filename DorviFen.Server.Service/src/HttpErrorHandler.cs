/*
 * Turns any exception raised in a WCF REST operation into an HTTP error response. When an HTTP
 * context exists, the exception and each exception in its chain are logged to Elmah. The
 * exception's type selects the status code. A DorviFenAPIFault carrying the error code, the
 * message and the assembly version is then serialized as XML or JSON, depending on the request's
 * Accept header. ProvideFault replaces the outgoing fault message in place, and HandleError does
 * nothing.
 */
using System;
using System.Linq;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using DorviFen.Common.DTO.Exceptions;
using System.Web;
using System.Net.Mail;
using Elmah;
using DorviFen.Server.Service.Data.Repositories.Mocks;
using DorviFen.Server.Service.Resources;
using System.ServiceModel.Web;
using DorviFen.Server.Service.Helper;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Net;
using System.Xml;

namespace DorviFen.Server.Service
{
    public class HttpErrorHandler : IErrorHandler
    {
        /// <summary>
        /// Returning false reports the error as not handled here, so WCF keeps its default handling
        /// of the session and instance context.
        /// </summary>
        public bool HandleError(Exception error)
        {
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            var exception = error as DorviFenAPIException;

            // -1 is the code sent for any exception that is not a DorviFenAPIException, and for a
            // null error.
            int ErrorCode = -1;
            if (exception != null)
            {
                ErrorCode = exception.ErrorCode;
            }

            // Elmah's ErrorSignal.FromCurrentContext needs an HttpContext, so when the service
            // runs without one nothing is logged and only the fault is built.
            if (error != null && HttpContext.Current != null)
            {
                ErrorSignal.FromCurrentContext().Raise(error);
                if (exception != null)
                {
                    foreach (var ex1 in exception.ExceptionChain)
                    {
                        ErrorSignal.FromCurrentContext().Raise(ex1);
                    }
                }
            }

            string errorMessage = error == null ? Messages.UnknownErrorMessage : error.Message;


            System.Net.HttpStatusCode oHttpStatusCode;
            // The checks run in this order, so an exception that matches both types gets 401, not
            // 400. Every other exception, and a null error, gets 500.
            if (error is DorviFenAPISecurityException)
            {
                oHttpStatusCode = System.Net.HttpStatusCode.Unauthorized;
            }
            else if (error is DorviFenAPIApplicationException)
            {
                oHttpStatusCode = System.Net.HttpStatusCode.BadRequest;
            }
            else
            { oHttpStatusCode = System.Net.HttpStatusCode.InternalServerError; }

            var returnedFault = new
                                    FaultException<DorviFenAPIFault>(new DorviFenAPIFault
                                    {
                                        ErrorCode = ErrorCode,
                                        Message = errorMessage,
                                        Version = AssemblyInfo.AssemblyVersion
                                    });

            // Reads the fault's Detail through reflection, which returns the DorviFenAPIFault just
            // built. Its runtime type is what both serializers below are created for.
            var exe = returnedFault.GetType().GetProperty("Detail").GetGetMethod().Invoke(returnedFault, null);

            XmlObjectSerializer serializer;
            WebContentFormat fromat;

            // The test is a case-sensitive substring match, so "application/xml" and "text/xml"
            // select XML. A missing Accept header, or any value without "xml", selects JSON.
            if(WebOperationContext.Current.IncomingRequest.Accept != null && WebOperationContext.Current.IncomingRequest.Accept.Contains("xml"))
            {
                fromat = WebContentFormat.Xml;
                serializer = new DataContractSerializer(exe.GetType());
            }
            else
            {
                fromat = WebContentFormat.Json;
                serializer = new DataContractJsonSerializer(exe.GetType());
            }

            fault = Message.CreateMessage(version, string.Empty, exe, serializer);

            // This property tells the WCF web encoder which body format to write, so it must agree
            // with the serializer chosen above.
            var wbmfp = new WebBodyFormatMessageProperty(fromat);

            fault.Properties.Add(WebBodyFormatMessageProperty.Name, wbmfp);

            var resp = new HttpResponseMessageProperty();
            // The Content-Type is copied verbatim from the request's Accept header.
            resp.Headers[HttpResponseHeader.ContentType] = WebOperationContext.Current.IncomingRequest.Accept;
            resp.StatusCode = oHttpStatusCode;
            resp.StatusDescription = "dorviFen REST API Error";
            fault.Properties.Add(HttpResponseMessageProperty.Name, resp);
        }
    }
}
