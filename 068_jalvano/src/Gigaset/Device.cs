using System;

namespace jalvano
{
    /// <summary>
    /// A phone registered with the Gigaset provisioning service: its MAC address, the provider and
    /// provisioning address it is registered with, when it last asked, and its phone type.
    /// </summary>
    public class Device
    {
        public string MACAddress { get; set; }

        public string ProvidersName { get; set; }

        public string ProvisioningURL { get; set; }

        public DateTime LastRequest { get; set; }

        public string PhoneType { get; set; }

        public override string ToString() => $"{MACAddress} {ProvidersName} {ProvisioningURL} {LastRequest} {PhoneType}";
    }
}
