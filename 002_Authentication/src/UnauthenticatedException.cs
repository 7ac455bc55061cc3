/*
 * Carries the HTTP status of a failed token refresh other than 401, as thrown by
 * IdentityTokenDelegatingHandler.
 */
using System;
using System.Net;

namespace Authentication
{
    public class UnauthenticatedException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }

        public UnauthenticatedException(string message, HttpStatusCode statusCode)
        : base(message)
        {
            StatusCode = statusCode;
        }
    }
}
