using System;

namespace OfferSystem.Contracts.DTOs
{
    /// <summary>
    /// Contract numbers and period saved with an offer; the dates and binding period stay null
    /// until they are known.
    /// </summary>
    public class OfferContractInformationDTO
    {
        public int OfferId { get; set; }
        public string ContractNumber { get; set; }
        public string AgreementNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? BindingPeriod { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
