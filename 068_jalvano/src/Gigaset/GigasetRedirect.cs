/*
 * Defines command kinds for device redirection and an XML-RPC proxy interface for a remote
 * auto-provisioning service. The XML-RPC library builds an implementation that sends each
 * interface method to the RPC method named in its attribute, at the URL set on the interface.
 * Registration takes MAC addresses, a provisioning URL and a provider name; the list variants take
 * arrays of MACs. Each call returns an untyped object array that the caller must interpret.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Metadata;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows.Forms;
using CookComputing.XmlRpc;
using jalvano;
using jalvoTra;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ListView;

namespace jalvano.Gigaset
{
    [Flags]
    public enum GigasetCommandType
    {
        List = 0,
        Register = 1,
        Deregister = 2,
        Check = 3,
        RegisterAll = 4,
        DeregisterAll = 5,
        URLOrMACTest = 6
    }


    #region GigasetRedirect class
    [XmlRpcUrl("http://prov.gigaset.net/apxml/rpc.do")]
    public interface IGigasetRedirect : IXmlRpcProxy
    {
        [XmlRpcMethod("autoprov.listDevices")]
        object[] listDevices();

        [XmlRpcMethod("autoprov.checkDevice")]
        object[] checkDevice(string mac);

        [XmlRpcMethod("autoprov.deregisterDevice")]
        object[] deregisterDevice(string mac);

        [XmlRpcMethod("autoprov.deregisterDeviceList")]
        object[] deregisterDeviceList(string[] mac);

        [XmlRpcMethod("autoprov.registerDeviceList")]
        object[] registerDeviceList(string[] mac, string url, string provider);

        [XmlRpcMethod("autoprov.registerDevice")]
        object[] registerDevice(string mac, string url, string provider);
    }

    #endregion
}
