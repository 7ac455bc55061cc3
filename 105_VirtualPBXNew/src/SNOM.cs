/*
 * Registers a phone's MAC address with a redirect service over XML-RPC, choosing one of two
 * provisioning URLs by the m3 flag. StartProxy builds the proxy that RegisterSnomPhone uses, and
 * RegisterSnomPhone calls it itself before each registration.
 */
using CookComputing.XmlRpc;
using System;
using System.Net.Security;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Net;

namespace VirtualPBXNew
{
    public class SNOM
    {
        SnomRedirect proxy;
        object[] ret;

        public object[] RegisterSnomPhone(string MAC, bool m3)
        {
            StartProxy();
            // Up to three attempts with a one-second pause after each failure, the third included;
            // the first successful reply is returned as is.
            for (int retry = 1; retry <= 3; retry++)
                try
                {
                    if (m3)
                        ret = proxy.registerPhone(MAC, "http://config.provisioning.example/");
                    else
                        ret = proxy.registerPhone(MAC, "https://p.provisioning.example/p.php?mac={mac}");
                    return ret;
                }
                catch (Exception)
                {
                    Thread.Sleep(1000);
                }
            return new object[] { false, "Failed" };
        }

        public void StartProxy()
        {
            // Sets a process-wide callback, affecting every HTTPS request in the application, not
            // only this proxy.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateCertificate);

            proxy = (SnomRedirect)XmlRpcProxyGen.Create(typeof(SnomRedirect));
            proxy.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", "USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER"))));
            proxy.KeepAlive = false;
            proxy.Timeout = 20000; // 20 sekunder
        }

        private bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
