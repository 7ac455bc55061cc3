// Stand-in for the phone makers' provisioning redirect servers (Gigaset's and Snom's XML-RPC
// services, which command the phones): each keeps the MACs registered with it, with their
// provisioning URLs, in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace Services
{
    /// <summary>
    /// The XML-RPC methods the provisioning screens call, under "/xmlrpc/gigaset" (autoprov.…) and
    /// "/xmlrpc/snom" (redirect.…): register adds a MAC with its provisioning URL, deregister
    /// removes it, check and list read back. A MAC is the part before the '-' that the screens add
    /// to a phone's extension. Each answer is an array: its first value says whether the call did
    /// its work.
    /// </summary>
    internal sealed class RedirectService
    {
        public const string Path = "/xmlrpc/";

        private sealed class Phone
        {
            public string Url;
            public string Provider;
            public DateTime Registered;
        }

        private readonly Dictionary<string, Dictionary<string, Phone>> services = new Dictionary<string, Dictionary<string, Phone>>();

        /// <summary>Answers one methodCall posted to the service's path: the methodResponse, or a fault.</summary>
        public string Answer(string path, string body)
        {
            try
            {
                XElement call = XDocument.Parse(body).Root;
                string method = (string)call.Element("methodName");
                List<object> args = call.Element("params")?.Elements("param").Select(p => Read(p.Element("value"))).ToList() ?? new List<object>();
                lock (services)
                {
                    if (!services.TryGetValue(path, out Dictionary<string, Phone> phones))
                        services[path] = phones = new Dictionary<string, Phone>(StringComparer.OrdinalIgnoreCase);
                    return Response(Call(phones, method.Substring(method.IndexOf('.') + 1), args));
                }
            }
            catch (Exception e)
            {
                return new XElement("methodResponse", new XElement("fault", Write(new Dictionary<string, object> { ["faultCode"] = 1, ["faultString"] = e.Message }))).ToString();
            }
        }

        private static object[] Call(Dictionary<string, Phone> phones, string method, List<object> args)
        {
            switch (method)
            {
                case "registerDevice":
                case "registerPhone":
                    return new object[] { true, Register(phones, (string)args[0], (string)args[1], args.Count > 2 ? (string)args[2] : null) };
                case "registerDeviceList":
                    return new object[] { true }.Concat(((object[])args[0]).Select(mac => Register(phones, (string)mac, (string)args[1], (string)args[2]))).ToArray();
                case "deregisterDevice":
                case "deregisterPhone":
                    return Deregister(phones, (string)args[0]);
                case "deregisterDeviceList":
                    return new object[] { true }.Concat(((object[])args[0]).Select(mac => Deregister(phones, (string)mac)[1])).ToArray();
                case "checkDevice":
                case "checkPhone":
                    string checkedMac = Mac((string)args[0]);
                    return phones.TryGetValue(checkedMac, out Phone phone)
                        ? new object[] { true, checkedMac, phone.Url, phone.Provider ?? string.Empty }
                        : new object[] { false, checkedMac, "The MAC address is not registered." };
                case "listDevices":
                    return phones.Select(p => (object)new object[] { p.Key, p.Value.Provider ?? string.Empty, p.Value.Url, p.Value.Registered.ToString("s", CultureInfo.InvariantCulture) }).ToArray();
                case "listPhones":
                    return phones.Select(p => (object)(p.Key + " " + p.Value.Url)).ToArray();
                default:
                    throw new InvalidOperationException("The stand-in does not answer " + method);
            }
        }

        /// <summary>Registers the MAC; the answer "OK:" gives the password the phone is provisioned with.</summary>
        private static string Register(Dictionary<string, Phone> phones, string mac, string url, string provider)
        {
            phones[Mac(mac)] = new Phone { Url = url, Provider = provider, Registered = DateTime.UtcNow };
            var password = new byte[6];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(password);
            return "OK:" + BitConverter.ToString(password).Replace("-", "").ToLowerInvariant();
        }

        private static object[] Deregister(Dictionary<string, Phone> phones, string mac)
        {
            bool removed = phones.Remove(Mac(mac));
            return new object[] { removed, removed ? "OK" : "The MAC address is not registered." };
        }

        private static string Mac(string extension) => (extension ?? string.Empty).Split(new[] { '-' }, 2)[0];

        private static string Response(object value) =>
            new XDeclaration("1.0", "utf-8", null) + new XElement("methodResponse", new XElement("params", new XElement("param", Write(value)))).ToString(SaveOptions.DisableFormatting);

        private static XElement Write(object value)
        {
            switch (value)
            {
                case bool flag: return new XElement("value", new XElement("boolean", flag ? "1" : "0"));
                case int number: return new XElement("value", new XElement("int", number));
                case object[] items: return new XElement("value", new XElement("array", new XElement("data", items.Select(Write))));
                case Dictionary<string, object> members: return new XElement("value", new XElement("struct", members.Select(m => new XElement("member", new XElement("name", m.Key), Write(m.Value)))));
                default: return new XElement("value", new XElement("string", value?.ToString() ?? string.Empty));
            }
        }

        /// <summary>A parameter: a string (also an untyped value) or an array of them.</summary>
        private static object Read(XElement value)
        {
            XElement typed = value?.Elements().FirstOrDefault();
            if (typed == null)
                return value?.Value;
            return typed.Name.LocalName == "array"
                ? typed.Element("data")?.Elements("value").Select(Read).ToArray() ?? new object[0]
                : (object)typed.Value;
        }
    }
}
