/*
 * The nested namespace blocks place this class in Statistics.Contracts.DTOs, the same namespace as
 * the other DTOs.
 */
namespace Statistics.Contracts
{
    namespace DTOs
    {
        public class MobileNumberMinimalDTO
        {
            public int ID { get; set; }
            public string MSISDN { get; set; }
            public string InvoiceText { get; set; }
        }
    }
}
