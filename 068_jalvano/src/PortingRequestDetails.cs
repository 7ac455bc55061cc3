/*
 * Groups a porting request with its customer number, country code and line ids.
 */
namespace jalvano
{
    using System.Collections.Generic;

    using BackendService.OCH.Contracts.DTO.Transport;
    using BackendService.TORNELIX.Contracts.DTO.Transport;

    internal class PortingRequestDetails
    {
        public PortingRequestDetails()
        {
            // The list starts empty so callers can add IDs without a null check.
            PortingLineIDs = new List<int>();
        }

        public CreatePortingRequestDTO Request { get; set; }

        public string ExternalCustomerNumber { get; set; }

        public IList<int> PortingLineIDs { get; set; }

        public string CountryCode { get; set; }
    }
}
