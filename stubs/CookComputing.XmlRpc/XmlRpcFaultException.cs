// Stand-in for XML-RPC.NET (CookComputing.XmlRpc): the fault a server answers with.
using System;

namespace CookComputing.XmlRpc
{
    /// <summary>Raised when the server answers a call with an XML-RPC fault.</summary>
    public class XmlRpcFaultException : Exception
    {
        public XmlRpcFaultException(int faultCode, string faultString)
            : base("Server returned a fault exception: [" + faultCode + "] " + faultString)
        {
            FaultCode = faultCode;
            FaultString = faultString;
        }

        public int FaultCode { get; }

        public string FaultString { get; }
    }
}
