/*
 * Exception carrying the HTTP method and request URI of a call that came back 403;
 * IdentityTokenDelegatingHandler throws it instead of returning the response. The parameterless
 * form leaves both null.
 */
using System;
using System.Net.Http;

namespace Authentication
{
    public class ForbiddenAccessException : Exception
    {
        private string path;
        private HttpMethod method;

        public ForbiddenAccessException()
        {
        }

        public ForbiddenAccessException(HttpMethod httpMethod, string path)
        {
            Path = path;
            Method = httpMethod;
        }

        public string Path { get => path; private set => path = value; }
        public HttpMethod Method { get => method; private set => method = value; }
    }
}
