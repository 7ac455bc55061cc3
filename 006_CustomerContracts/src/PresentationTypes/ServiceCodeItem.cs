/*
 * Wraps a service code DTO as a checkable list entry that starts editable and unchecked.
 */
using CustomerContracts.Contracts.DTOs;

namespace CustomerContracts.PresentationTypes
{
    public class ServiceCodeItem
    {
        private ServiceCodeDTO servicecode;
        private bool isReadOnly;
        private bool isChecked;
        
        public ServiceCodeItem(ServiceCodeDTO serviceCode)
        {
            this.servicecode = serviceCode;
            this.isReadOnly = false;
        }

        /// <summary>
        /// A null DTO name reads as an empty string, so bound text gets "" instead of null.
        /// </summary>
        public string Name => this.servicecode.Name ?? "";
        public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }
        public bool IsChecked { get => isChecked; set => this.isChecked = value; }
        public ServiceCodeDTO ServiceCode { get => servicecode; set => this.servicecode = value; }
    }
}
