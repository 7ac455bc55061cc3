/*
 * Pairs a result of any type with an HTTP status code and a message.
 */
using System.Net;

namespace ErpService.Contracts.DTO
{
    public class ResponseResultDTO<TResult>
    {
        public TResult Result { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public string Message { get; set; }
    }
}
