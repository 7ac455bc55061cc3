using System.Net;

namespace IdentityService.DTO
{
    /// <summary>
    /// Result of an HTTP call with its status code and status description.
    /// </summary>
    public class ResponseResult<TResult>
    {
        //
        // Summary:
        //     A serializable object for
        //     HAL.
        public TResult Result { get; set; }

        //
        // Summary:
        //     Gets or sets the HTTP response status code.
        public HttpStatusCode StatusCode { get; set; }

        //
        // Summary:
        //     Gets or sets the HTTP response status description.
        public string Message { get; set; }
    }
}
