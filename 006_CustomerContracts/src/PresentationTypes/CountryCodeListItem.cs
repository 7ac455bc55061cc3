/*
 * Wraps a country code DTO as a checkable list entry with a combined display name.
 */
using CustomerContracts.Contracts.DTOs;

namespace CustomerContracts.PresentationTypes
{
    public class CountryCodeListItem
    {
        /// <summary>
        /// Set once at construction; Id and Name read through it on every access.
        /// </summary>
        private readonly CountryCodeDTO countryCode;
        private bool isEnabled;
        private bool isChecked;
        
        public CountryCodeListItem(CountryCodeDTO countryCode, bool isEnabled)
        {
            this.countryCode = countryCode;
            this.isEnabled = isEnabled;
        }
        
        public int Id => this.countryCode.Id;
        /// <summary>
        /// Combines three DTO fields, e.g. Name Denmark, Code 45 and Iso2Code DK give "Denmark (45
        /// DK)".
        /// </summary>
        public string Name => $"{this.countryCode.Name} ({this.countryCode.Code} {this.countryCode.Iso2Code})";
        public bool IsChecked { get => isChecked; set => this.isChecked = value; }
        public bool IsEnabled { get => isEnabled; set => this.isEnabled = value; }
        public CountryCodeDTO CountryCode => this.countryCode;
    }
}
