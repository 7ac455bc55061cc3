/*
 * Builds a pipe-separated login string from the machine name, the first IPv4 address, the
 * application name and the company number.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace jalvoTra.Helpers
{
    public static class LoginParamHelper
    {
        public static string GetParam( string appname, Int32 company)
        {
            return Environment.MachineName + "|" + LocalIPAddress() + "|" + appname + "|" + company;
        }



        private static string LocalIPAddress()
        {
            try
            {
                IPHostEntry host;
                string localIP = "";
                host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress ip in host.AddressList)
                {
                    // Only the first IPv4 address in the resolved list is taken, and IPv6 entries
                    // are skipped.
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        localIP = ip.ToString();
                        break;
                    }
                }
                return localIP;
            }
            catch (Exception)
            {
                // Resolution failures give an empty address, which leaves an empty field between
                // two pipes.
                return "";	
            }
        }
    }


}
