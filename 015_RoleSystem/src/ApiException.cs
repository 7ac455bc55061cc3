/*
 * Exception whose constructors only pass the message and inner exception to the base; status code,
 * content and user-facing message are set afterwards through properties.
 */
using System;

namespace RoleSystem
{
    public class ApiException : Exception
    {
        public ApiException()
        {
        }

        public ApiException(string message) : base(message)
        {
        }

        public ApiException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public int StatusCode { get; set; }
        public string Content { get; set; }
        public string UserFriendlyMessage { get; set; }
    }
}
