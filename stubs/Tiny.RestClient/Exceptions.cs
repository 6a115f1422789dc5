// Stand-in for the exceptions of the Tiny.RestClient library that 003_VisitaVirtual's RESTClient catches.
using System;
using System.Net;

namespace Tiny.RestClient
{
    // The server answered with a status that is not a success.
    public class HttpException : Exception
    {
        public HttpException(Uri uri, HttpStatusCode statusCode, string reasonPhrase)
            : base("Error HTTP " + (int)statusCode + " (" + reasonPhrase + ") en " + uri)
        {
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
        }

        public HttpStatusCode StatusCode { get; }

        public string ReasonPhrase { get; }
    }

    // The server could not be reached.
    public class ConnectionException : Exception
    {
        public ConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
