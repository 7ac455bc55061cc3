/*
 * One employee entry of a subscription, carrying the subscription id, employee id, Graph id and
 * company id.
 */
namespace TeamsPresence.Contracts.DTOs
{
    public class GraphSubscriptionEmployeeDTO
    {
        public int Id { get; set; }
        public int GraphSubscriptionId { get; set; }
        public int EmployeeId { get; set; }
        public string GraphId { get; set; }
        public int CompanyId { get; set; }
    }
}
