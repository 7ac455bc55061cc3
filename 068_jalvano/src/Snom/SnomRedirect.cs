/*
 * XML-RPC proxy for a remote phone redirection service. The library builds an implementation that
 * sends each method to the RPC name in its attribute at the interface's HTTPS endpoint, to
 * register, deregister, list or check phones by MAC address.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Metadata;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows.Forms;
using CookComputing.XmlRpc;
using jalvano;
using jalvoTra;

namespace jalvano.Snom
{
    #region SnomRedirect class
    [XmlRpcUrl("https://secure-provisioning.snom.com:8083/xmlrpc/")]
    public interface SnomRedirect : IXmlRpcProxy
    {
        [XmlRpcMethod("redirect.deregisterPhone")]
        object[] deregisterPhone(string mac);

        [XmlRpcMethod("redirect.registerPhone")]
        object[] registerPhone(string mac, string RegisterURL);

        [XmlRpcMethod("redirect.listPhones")]
        object[] listPhones(string PhoneType);

        [XmlRpcMethod("redirect.checkPhone")]
        object[] checkPhone(string mac);
     
    }

   
    #endregion
}
