/*
 * Error description attached to a failed RestResponse. ConverterHelper fills it when a body cannot
 * be read, putting the HTTP status in ErrorStatusCode.
 */
namespace Communicator.Light.Client.Responses
{
    public class RestFault
    {
        public string Error { get; set; }

        public string ErrorDetail { get; set; }

        public int ErrorStatusCode { get; set; }

        public RestFault(string error, string errorDetail, int errorStatusCode)
        {
            Error = error;
            ErrorDetail = errorDetail;
            ErrorStatusCode = errorStatusCode;
        }
    }
}
