/*
 * Summary data for one company: a nullable acceptance time, a contact count and an invite-state
 * list that is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace HubSpotIntegration.Contracts.DTOs
{
    public class CompanyInformationDTO
    {
        public DateTime? Accepted { get; set; }
        public int Contacts { get; set; }
        public List<InviteStateDTO> InviteStates { get; set; }
    }
}
