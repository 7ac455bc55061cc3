/*
 * Looks up addresses for a street through the country-address client and reduces the result to at
 * most one chosen address. With a postal code, the Danish lookup is queried with street and code.
 * Without one, GetMoreAddresses uses the Danish lookup for an empty or "DK" country code and the
 * general country lookup otherwise. A single hit is returned directly, several hits are offered in
 * an AddressSelectionForm with two code columns hidden, and no hit gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using jalvano;
using ErpService.Contracts.DTO;
using jalvoTra;
using ApiClients.CountryAddressAPI;
using Telerik.WinControls.UI;

namespace jalvano.CPRPostdistrikt
{
    public class CountryAddress
    {
        private readonly ICountryAddressClient countryAddressClient;

        public CountryAddress(ICountryAddressClient countryAddressClient)
        {
            this.countryAddressClient = countryAddressClient;
        }

        /// <summary>
        /// Only the streetname variable is required go wild on the different parameters for different results
        /// </summary>
        public async Task<AddressDTO> ShowAddressSelectionForm(string streetname, string countrycode = null, string postalcode = null)
        {
            List<AddressDTO> addresses;

            if (string.IsNullOrEmpty(postalcode))
            {
                addresses = await GetMoreAddresses(streetname, countrycode);
            }
            else
            {
                addresses = await countryAddressClient.GetDKCPRPostdistrikt(streetname, postalcode);
            }

            AddressDTO selectedAddress = null;

            // An empty list matches neither branch, so null is returned without showing a dialog.
            if (addresses.Count == 1)
            {
                selectedAddress = addresses.FirstOrDefault();
            }
            else if (addresses.Count > 1)
            {
                var hiddenColumns = new List<string>() { "KomKod", "VejKod" };

                using (AddressSelectionForm selectionBox = new AddressSelectionForm(addresses, hiddenColumns))
                {
                    // Closing the dialog without picking a row leaves the result null.
                    if (selectionBox.ShowDialog() == DialogResult.OK)
                    {
                        selectedAddress = selectionBox.selectedAddress;
                    }
                    else
                    {
                        selectedAddress = null;
                    }
                }
            }

            return selectedAddress;
        }
        private async Task<List<AddressDTO>> GetMoreAddresses(string streetname, string countrycode = null)
        {
            List<AddressDTO> dt;
            // Whitespace-only codes count as missing, but the "DK" match is case-sensitive, so
            // "dk" goes to the general country lookup.
            if (string.IsNullOrWhiteSpace(countrycode) || countrycode == "DK")
            {
                dt = await countryAddressClient.GetDKCPRPostdistrikt(streetname);
            }
            else
            {
                dt = await countryAddressClient.GetCountryAddresses(streetname, countrycode);
            }
            return dt;
        }
    }
}
