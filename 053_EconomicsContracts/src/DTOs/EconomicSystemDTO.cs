/*
 * Holds per-WLOperatorId settings: an optional AppId, a token, an optional invoice flag and the
 * linked EconomicAppDTO.
 */
namespace Economics.Contracts.DTOs
{
    public class EconomicSystemDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public int? AppId { get; set; }
        public string Token { get; set; }

        public bool? InvoiceEnabled { get; set; }
        public virtual EconomicAppDTO EconomicApp { get; set; }
    }
}
