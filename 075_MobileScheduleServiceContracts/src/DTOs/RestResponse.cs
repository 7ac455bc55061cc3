/*
 * Wraps a result in RestResponse<T>, with Success as the flag, Data holding the payload and Fault
 * describing an error.
 */
namespace MobileScheduleService.Contracts.DTOs
{
    public class RestFault
    {
        public string Error { get; set; }
        public string ErrorDetail { get; set; }
        public int ErrorStatusCode { get; set; }

        /// <summary>
        /// This is the only constructor, so a RestFault cannot be created without all three values.
        /// </summary>
        public RestFault(string error, string errorDetail, int errorStatusCode)
        {
            Error = error;
            ErrorDetail = errorDetail;
            ErrorStatusCode = errorStatusCode;
        }
    }

    public class RestResponse<T>
    {
        public bool Success { get; set; }
        public T Data { get; set; }
        public RestFault Fault { get; set; }
    }
}
