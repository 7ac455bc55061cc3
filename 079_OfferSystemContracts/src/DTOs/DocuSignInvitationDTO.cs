/*
 * Records an invitation per WLOperatorId. It stores the state as free text rather than an enum,
 * along with who created it and when.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class DocuSignInvitationDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }        
        public string State { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
