/*
 * Envelope returned by every AsteriskClient call: a success flag, a payload and a fault.
 */
namespace Communicator.Light.Client.Responses
{
    public class RestResponse<T>
    {
        public bool Success;

        public T Data;

        public RestFault Fault;
    }
}
