using GoogleIntegration.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace GoogleIntegration.Contracts.DTOs
{
    public class GoogleContactDTO
    {
        /// <summary>
        /// Lists start empty so callers can add items without a null check; Name and the other
        /// single-value members stay null until set.
        /// </summary>
        public GoogleContactDTO()
        {
            PhoneNumbers = new List<PhoneNumberDTO>();
            Locations = new List<string>();
            ContactGroupResourceNames = new List<string>();
        }
        public virtual string Name { get; set; }

        public virtual List<PhoneNumberDTO> PhoneNumbers { get; set; }

        public virtual EmailAddressDTO EmailAddress { get; set; }

        //
        // Summary:
        //     Gets or sets the external system's identifier for the user.
        public virtual string ExternalId { get; set; }

        public virtual DateTime? Birthday { get; set; }

        public virtual OrganizationDTO Organization { get; set; }


        public virtual AddressDTO Address { get; set; }

        public virtual List<string> Locations { get; set; }

        public virtual List<string> ContactGroupResourceNames { get; set; }

        public virtual byte[] ContactPhoto { get; set; }

        //
        // Summary:
        //     The unique id of the resource
        public virtual string ResourceName { get; set; }

        //
        // Summary:
        //     Gets or sets the ETag for this resource
        public string ETag { get; set; }

        /// <summary>
        /// Change state of this contact; the default value is Unchanged, the first enum member.
        /// </summary>
        public GoogleEntityState State { get; set; }
    }
}
