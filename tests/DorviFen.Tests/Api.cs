/*
 * Sends the tests' HTTP requests to the host and turns the answers into objects. Send builds each
 * request from the base address plus the path and adds the stored Authorization value when one was
 * given. It writes a JSON body for POST, PUT or any non-null body, and it captures status, content
 * type and text even for error statuses. Call sits on Send: a status of 300 or more becomes an
 * ApiException holding the Response, and otherwise Read deserializes the body as XML or JSON,
 * chosen by its first non-blank character. Get, Post, Put and Delete only fix the method and pass
 * their body or null.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using DorviFen.Common.DTO.Exceptions;

namespace DorviFen.Tests
{
    /// <summary>
    /// HTTP calls to the host as a client makes them: JSON bodies, the Authorization header of a token.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// Joined to every path by plain concatenation with no separator added, so it must end
        /// where the paths begin.
        /// </summary>
        private readonly string m_baseAddress;
        /// <summary>
        /// Sent verbatim as the Authorization header; a null value sends no header at all.
        /// </summary>
        private readonly string m_authorization;

        public Api(string baseAddress, string authorization)
        {
            m_baseAddress = baseAddress;
            m_authorization = authorization;
        }

        public T Get<T>(string path)
        {
            return Call<T>("GET", path, null);
        }

        public T Post<T>(string path, object body)
        {
            return Call<T>("POST", path, body);
        }

        public T Put<T>(string path, object body)
        {
            return Call<T>("PUT", path, body);
        }

        public void Delete(string path)
        {
            // Asking for object skips reading the body, but a failing status still throws, so a
            // refused delete surfaces as ApiException.
            Call<object>("DELETE", path, null);
        }

        /// <summary>
        /// Calls and answers the deserialized body; a status other than 2xx throws ApiException with the fault.
        /// </summary>
        public T Call<T>(string method, string path, object body)
        {
            Response response = Send(method, path, body);
            // Any status of 300 or more counts as failure, redirects included. Send has already
            // turned error answers into a Response, so this is where they become exceptions.
            if ((int)response.Status >= 300)
            {
                throw new ApiException(response);
            }
            // Callers of Post<object>, Put<object> and Delete get null here. An empty body also
            // answers default, for example 0 for Get<int>.
            if (typeof(T) == typeof(object) || response.Body.Length == 0)
            {
                return default(T);
            }
            return Read<T>(response);
        }

        public Response Send(string method, string path, object body)
        {
            var request = (HttpWebRequest)WebRequest.Create(m_baseAddress + path);
            request.Method = method;
            request.Accept = "application/json";
            request.KeepAlive = false;
            if (m_authorization != null)
            {
                request.Headers[HttpRequestHeader.Authorization] = m_authorization;
            }
            // A POST or PUT with no body still sends an empty body with Content-Length 0. A GET or
            // DELETE sends a body only when one is given.
            if (body != null || method == "POST" || method == "PUT")
            {
                // Mono's WCF needs a content type on every request with a body.
                request.ContentType = "application/json";
                byte[] content = body == null ? new byte[0] : Serialize(body);
                request.ContentLength = content.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(content, 0, content.Length);
                }
            }

            HttpWebResponse webResponse;
            try
            {
                // GetResponse throws WebException for 4xx and 5xx statuses, and the catch below
                // keeps that response so tests can read the fault. Failures that carry no response
                // are not caught and propagate.
                webResponse = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                webResponse = (HttpWebResponse)ex.Response;
            }
            using (webResponse)
            using (var reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
            {
                // The body is read fully as UTF-8 before the response is disposed, and a missing
                // content type becomes the empty string.
                return new Response { Status = webResponse.StatusCode, ContentType = webResponse.ContentType ?? string.Empty, Body = reader.ReadToEnd() };
            }
        }

        public static byte[] Serialize(object body)
        {
            using (var stream = new MemoryStream())
            {
                // Uses the runtime type of body, so a string is written as a JSON string literal;
                // the where clauses the tests post arrive quoted and escaped.
                new DataContractJsonSerializer(body.GetType()).WriteObject(stream, body);
                return stream.ToArray();
            }
        }

        public static T Read<T>(Response response)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(response.Body)))
            {
                // A body that starts with '<' after leading whitespace is read as DataContract XML
                // and anything else as JSON, with the same T either way.
                XmlObjectSerializer serializer = response.Body.TrimStart().StartsWith("<")
                    ? (XmlObjectSerializer)new DataContractSerializer(typeof(T))
                    : new DataContractJsonSerializer(typeof(T));
                return (T)serializer.ReadObject(stream);
            }
        }
    }

    public class Response
    {
        public HttpStatusCode Status { get; set; }

        public string ContentType { get; set; }

        public string Body { get; set; }

        public DorviFenAPIFault Fault
        {
            // Parses the body again on each access through Read, so the same XML-or-JSON choice
            // applies to faults.
            get { return Api.Read<DorviFenAPIFault>(this); }
        }
    }

    public class ApiException : Exception
    {
        /// <summary>
        /// The message is the numeric status followed by the raw body, for example "400 " and then
        /// the fault text.
        /// </summary>
        public ApiException(Response response)
            : base((int)response.Status + " " + response.Body)
        {
            Response = response;
        }

        public Response Response { get; private set; }
    }
}
