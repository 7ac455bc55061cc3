// Stand-in for XML-RPC.NET (CookComputing.XmlRpc): the settings every generated proxy carries.
using System.Net;

namespace CookComputing.XmlRpc
{
    /// <summary>HTTP settings of a generated proxy, used for each call it makes.</summary>
    public interface IXmlRpcProxy
    {
        WebHeaderCollection Headers { get; }

        bool KeepAlive { get; set; }

        int Timeout { get; set; }

        ICredentials Credentials { get; set; }
    }
}
