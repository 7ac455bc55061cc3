/*
 * Returns one email address with its formatted contacts; Contacts stays null until assigned.
 */
using System.Collections.Generic;

namespace GoogleIntegration.Contracts.DTOs
{
    public class ContactsResponseDTO
    {
        public string EmailAddress { get; set; }

        public List<GoogleContactFormattedDTO> Contacts { get; set; }
    }
}
