/*
 * Describes one service code: its invoice name, type id, a long unit count with its unit name, and
 * a ShowInStatistics flag that may be null.
 */
namespace ContractRating.Contracts.DTOs
{
    public class ServiceCodeDTO
    {
        public int Id { get; set; }

        public string InvoiceName { get; set; }

        public int ServiceCodeTypeId { get; set; }

        public long Units { get; set; }

        public string UnitName { get; set; }

        public bool? ShowInStatistics { get; set; }
    }
}
