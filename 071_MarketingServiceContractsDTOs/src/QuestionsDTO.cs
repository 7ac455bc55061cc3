/*
 * Search inputs for a company lookup; CVR and CVRP are nullable, so either can be omitted.
 */
namespace MarketingService.Contracts.DTOs
{
    public class QuestionsDTO
    {
        public int? CVR { get; set; }

        public int? CVRP { get; set; }

        public string Name { get; set; }

        public string[] PhoneNumbers { get; set; }
    }
}
