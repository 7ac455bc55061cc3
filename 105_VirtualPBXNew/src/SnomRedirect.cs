using CookComputing.XmlRpc;

namespace VirtualPBXNew
{
    /// <summary>
    /// XML-RPC proxy of the phone maker's redirection service. Remote names are in the
    /// "redirect." group, and each call returns object[].
    /// </summary>
    [XmlRpcUrl("https://secure-provisioning.snom.com:8083/xmlrpc/")]
    public interface SnomRedirect : IXmlRpcProxy
    {
        [XmlRpcMethod("redirect.registerPhone")]
        object[] registerPhone(string mac, string RegisterURL);
    }
}
