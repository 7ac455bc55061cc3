/*
 * Wraps a response in a success flag and a message; the generic subclass adds a typed Data
 * payload.
 */
namespace Economics.Contracts.DTOs
{
    public class HttpResponseDTO<T> : HttpResponseDTO
    {
        public T Data { get; set; }
    }

    public class HttpResponseDTO
    {
        public bool Success { get; set; }
        public string ResponseMessage { get; set; }
    }
}
