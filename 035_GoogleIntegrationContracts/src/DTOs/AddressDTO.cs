using System;

namespace GoogleIntegration.Contracts.DTOs
{
        /// <summary>
        /// Address shape for a contact; FormattedValue holds the whole address as one unstructured
        /// string.
        /// </summary>
        public class AddressDTO
        {
            public virtual string City { get; set; }

            //
            // Summary:
            //     Gets or sets the unstructured value of the address.
            public virtual string FormattedValue { get; set; }

            public virtual string PostalCode { get; set; }

            public virtual string StreetAddress { get; set; }

            public virtual string Type { get; set; }
        }
    }
