// Stand-in for XML-RPC.NET (CookComputing.XmlRpc): the attributes that name a proxy's endpoint and remote methods.
using System;

namespace CookComputing.XmlRpc
{
    /// <summary>The endpoint a proxy interface calls.</summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class XmlRpcUrlAttribute : Attribute
    {
        public XmlRpcUrlAttribute(string uri) { Uri = uri; }

        public string Uri { get; }
    }

    /// <summary>The remote name of a proxy method.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute() { }

        public XmlRpcMethodAttribute(string method) { Method = method; }

        public string Method { get; }
    }
}
