/*
 * Groups a mobile, its support data and a filtered list of public mobile IP addresses, with an
 * optional callback for cancelling an add. The first constructor lets mobile and support data
 * default to null and leaves the callback unset. The second takes all four values.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;
using ADialogs = WPFDialogs;

namespace Mobiles.DTO
{
    public class MobileDetailsDTO
    {
        public MobileDetailsDTO(List<PublicMobileIpAddressDTO> filteredPublicMobileIpAddresses,
                                Mobile mobile = null,
                                MobileSupportData supportData = null)
        {
            this.Mobile = mobile;
            this.SupportData = supportData;
            this.FilteredPublicMobileIpAddresses = filteredPublicMobileIpAddresses;
        }

        public MobileDetailsDTO(Mobile mobile,
                                MobileSupportData supportData,
                                Action<Mobile> cancelAdd, List<PublicMobileIpAddressDTO> filteredPublicMobileIpAddresses)
        {
            this.Mobile = mobile;
            this.SupportData = supportData;
            this.FilteredPublicMobileIpAddresses = filteredPublicMobileIpAddresses;
            this.CancelAdd = cancelAdd;
        }

        public Mobile Mobile { get; set; }
        public MobileSupportData SupportData { get; set; }

        public List<PublicMobileIpAddressDTO> FilteredPublicMobileIpAddresses { get; set; }

        /// <summary>
        /// The first constructor leaves this null, so check it before invoking.
        /// </summary>
        public Action<Mobile> CancelAdd { get; set; }
    }
}
